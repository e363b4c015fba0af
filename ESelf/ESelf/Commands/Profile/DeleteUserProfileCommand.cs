/*
 * Removes the bound profile through the profile service, using the view model's busy flag to block
 * re-entry. The constructor subscribes to the profile's PropertyChanged, so any edit, such as
 * clearing ProfileName, re-raises CanExecuteChanged and the delete action enables or disables with
 * it. Service failures reach the caller unchanged, and IsBusy is reset whether the delete succeeds
 * or fails.
 */
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Base;
using Microsoft.AppCenter.Crashes;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace ESelf.Commands.Profile
{
    /// <summary>
    /// Deletes the bound profile; enabled only while the profile has a non-empty name.
    /// </summary>
    public class DeleteUserProfileCommand : BaseAsyncCommand
    {
        private readonly IBaseViewModel _baseViewModel;

        private readonly UserProfile _userProfile;

        private readonly IProfileService _profileService;

        public DeleteUserProfileCommand(
            IBaseViewModel baseViewModel,
            UserProfile userProfile,
            IProfileService profileService)
        {
            _baseViewModel = baseViewModel;
            _userProfile = userProfile;
            _profileService = profileService;
            _userProfile.PropertyChanged += BindSelfRaiseCanExecute;
        }

        private void BindSelfRaiseCanExecute(object sender, PropertyChangedEventArgs e)
            => RaiseCanExecuteChanged(null);

        /// <summary>
        /// A null profile counts as not executable rather than throwing.
        /// </summary>
        public override bool CanExecute(object parameter) => !string.IsNullOrEmpty(_userProfile?.ProfileName);

        public async override Task ExecuteAsync(object parameter = null)
        {
            // A second call made while any operation on the shared view model is busy returns
            // without deleting.
            if (_baseViewModel.IsBusy)
            {
                return;
            }

            _baseViewModel.IsBusy = true;
            try
            {
                // No layout state is set around this call, so any loading or error display is left
                // as it was.
                await _profileService.DeleteProfile(_userProfile);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                _baseViewModel.IsBusy = false;
            }
        }
    }
}
