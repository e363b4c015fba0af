/*
 * Persists edits to the bound profile through the profile service and sets the view model's busy
 * flag and layout state around the call. Subscribing to the profile's PropertyChanged makes each
 * edit re-raise CanExecuteChanged, so the save action follows the mail, profile-name and
 * first-name validators. After a successful save, the profile's id is stored as the last selected
 * profile. LoadUserProfilesCommand reads that id to reselect the profile and then resets it to 0.
 */
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Base;
using Microsoft.AppCenter.Crashes;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;

namespace ESelf.Commands.Profile
{
    /// <summary>
    /// Saves edits to the bound profile and records its id so the next list load reselects it.
    /// </summary>
    public class UpdateProfileCommand : BaseAsyncCommand
    {
        private readonly IBaseViewModel _baseViewModel;

        private readonly UserProfile _userProfile;

        private readonly IProfileService _profileService;

        public UpdateProfileCommand(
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

        public override bool CanExecute(object parameter)
            => _userProfile.MailValidator.IsValid &&
                _userProfile.ProfileNameValidator.IsValid &&
                _userProfile.FirstNameValidator.IsValid;

        public async override Task ExecuteAsync(object parameter = null)
        {
            // Returns at once while another operation holds the shared busy flag, with no status
            // change.
            if (_baseViewModel.IsBusy)
            {
                return;
            }
            // FirstNameValidator is checked only by CanExecute, not here.
            if (!_userProfile.MailValidator.IsValid ||
                !_userProfile.ProfileNameValidator.IsValid)
            {
                return;
            }
            _baseViewModel.IsBusy = true;
            _baseViewModel.SetOperationStatus(LayoutState.Loading);
            try
            {
                // If UpdateProfile throws, the preference is not written, so the next list load
                // keeps whatever marker was stored before.
                await _profileService.UpdateProfile(_userProfile);
                // Same key as in the create and load commands, trailing space included.
                Preferences.Set("Storage.LastSelectedProfile ", _userProfile.Id);
                _baseViewModel.SetOperationStatus(LayoutState.None);
            }
            catch (Exception)
            {
                // The error layout is set before rethrowing, so the view shows the failure while
                // the caller still gets the exception.
                _baseViewModel.SetOperationStatus(LayoutState.Error);
                throw;
            }
            finally
            {
                _baseViewModel.IsBusy = false;
            }
        }
    }
}
