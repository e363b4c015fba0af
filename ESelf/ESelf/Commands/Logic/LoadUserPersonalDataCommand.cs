/*
 * Fills the personal-data view model from the Firebase user profile. When a name is present and
 * the user service returns a non-blank synced PIN, it then loads the profiles and raises PinSaved.
 * The command listens to the view model and its Mail object, so CanExecute is checked again
 * whenever either one changes. CanExecute needs a non-blank first name and a valid mail. Errors
 * are logged to App Center Crashes and swallowed, and the loading dialog and busy flag are reset
 * in every case.
 */
using ESelf.ViewModels.Base;
using ESelf.ViewModels.Onboarding;
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Microsoft.AppCenter.Crashes;
using ESelf.Models;
using ESelf.Services;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;

namespace ESelf.Commands.Logic
{
    public class LoadUserPersonalDataCommand : BaseAsyncCommand
    {
        private const string LoadingText = "Pobieranie danych..";
        private readonly IBaseViewModel _baseViewModel;
        private readonly PersonalDataViewModel _personalDataViewModel;
        private readonly IFirebaseClient _firebaseClient;
        private readonly IProfileService _profileService;
        private readonly IUserDialogs _userDialogs;
        private readonly IUserService _userService;

        public LoadUserPersonalDataCommand(IBaseViewModel baseViewModel, PersonalDataViewModel personalDataViewModel,
            IFirebaseClient nativeBridge, IUserService userService, IProfileService profileService, IUserDialogs userDialogs)
        {
            _baseViewModel = baseViewModel;
            _personalDataViewModel = personalDataViewModel;
            // Mail is dereferenced here, so it must already be set when the command is built. Both
            // handlers stay attached for as long as these objects live.
            personalDataViewModel.PropertyChanged += UpdateSelfCanExecute;
            personalDataViewModel.Mail.PropertyChanged += UpdateSelfCanExecute;
            _firebaseClient = nativeBridge;
            _userService = userService;
            _profileService = profileService;
            _userDialogs = userDialogs;
        }

        private void UpdateSelfCanExecute(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCanExecuteChanged();
        }

        public override bool CanExecute(object parameter)
        {
            return !string.IsNullOrWhiteSpace(_personalDataViewModel.FirstName) && _personalDataViewModel.Mail.IsValid;
        }

        public override async Task ExecuteAsync(object parameter = null)
        {
            if (_baseViewModel.IsBusy == false)
            {
                _baseViewModel.IsBusy = true;
                try
                {
                    var result = _firebaseClient.GetUserProfile();
                    _personalDataViewModel.FirstName = result.FullName;
                    _personalDataViewModel.Mail.Value = result.Email;

                    // A blank FullName skips SyncPin entirely. A name with a blank synced PIN
                    // skips loading the profiles. PinSaved is raised only after both checks pass
                    // and GetProfiles succeeds.
                    bool canLoadProfiles = !string.IsNullOrWhiteSpace(result.FullName);

                    if (canLoadProfiles)
                        canLoadProfiles = !string.IsNullOrWhiteSpace(await _userService.SyncPin());

                    if (canLoadProfiles)
                    {
                        _userDialogs.ShowLoading(LoadingText);
                        await _profileService.GetProfiles();
                        RaisePinSaved();
                    }
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                }
                finally
                {
                    // HideLoading is called even on paths where ShowLoading never ran.
                    _userDialogs.HideLoading();
                    _baseViewModel.IsBusy = false;
                }
            }
        }

        /// <summary>
        /// Subscribers are held through a weak event manager, so this command's reference alone
        /// does not keep a subscriber alive.
        /// </summary>
        private readonly WeakEventManager _pinSavedManager = new WeakEventManager();
        public event EventHandler PinSaved
        {
            add { _pinSavedManager.AddEventHandler(value); }
            remove { _pinSavedManager.RemoveEventHandler(value); }
        }
        private void RaisePinSaved() => _pinSavedManager.RaiseEvent(this, EventArgs.Empty, nameof(PinSaved));
    }
}
