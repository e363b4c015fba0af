/*
 * Creates a profile from the bound UserProfile once its validators pass, and sets the view model's
 * busy flag and layout state around the service call. Success leaves a marker in Preferences that
 * LoadUserProfilesCommand reads when choosing which profile to select.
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
using Xamarin.Forms;

namespace ESelf.Commands.Profile
{
    public class CreateProfileCommand : BaseAsyncCommand
    {
        private readonly IBaseViewModel _baseViewModel;

        private readonly UserProfile _userProfile;

        private readonly IProfileService _profileService;

        public CreateProfileCommand(
            IBaseViewModel baseViewModel,
            UserProfile userProfile,
            IProfileService profileService)
        {
            _baseViewModel = baseViewModel;
            _userProfile = userProfile;
            _profileService = profileService;
            // Any property change on the profile re-raises CanExecuteChanged, so bound controls
            // re-query the three validators.
            _userProfile.PropertyChanged += BindSelfRaiseCanExecute;
        }

        private void BindSelfRaiseCanExecute(object sender, PropertyChangedEventArgs e)
            => RaiseCanExecuteChanged(null);

        public override bool CanExecute(object parameter)
            => _userProfile.ProfileNameValidator.IsValid &&
                _userProfile.MailValidator.IsValid &&
                _userProfile.FirstNameValidator.IsValid;

        public async override Task ExecuteAsync(object parameter = null)
        {
            if (_baseViewModel.IsBusy)
            {
                return;
            }
            // ICommand callers can execute without asking CanExecute first, so validity is checked
            // again here, though only the name and mail validators are checked.
            if (!_userProfile.ProfileNameValidator.IsValid ||
                !_userProfile.MailValidator.IsValid)
            {
                return;
            }

            _baseViewModel.IsBusy = true;
            _baseViewModel.SetOperationStatus(LayoutState.Loading);
            try
            {
                await _profileService.CreateProfile(_userProfile);
                // Storing int.MaxValue under this exact key makes LoadUserProfilesCommand select
                // the second-to-last profile on its next run.
                Preferences.Set("Storage.LastSelectedProfile ", int.MaxValue);
                _baseViewModel.SetOperationStatus(LayoutState.None);
            }
            catch (Exception)
            {
                // Marks the layout as failed and then rethrows; the finally block still clears
                // IsBusy.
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
