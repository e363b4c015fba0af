/*
 * Stores the PIN from the PIN view model locally and sends it through the user service, then loads
 * the profiles and the reports together. The first loaded profile is checked for filled fields.
 * The profile is recorded as prepared when there is more than one profile or the first one is
 * filled, and then the logged-in preference is set. CanExecute allows only a code made entirely of
 * digits and is checked again on every change to the PIN view model.
 */
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.ViewModels.Onboarding;
using System;
using System.Linq;
using System.Threading.Tasks;
using ESelf.Converters;
using Xamarin.Essentials;

namespace ESelf.Commands.Logic
{
    public class SaveUserPinCommand : BaseAsyncCommand
    {
        private readonly IBaseViewModel _baseViewModel;
        private readonly PinViewModel _pinViewModel;
        private readonly IPersonalDataService _personalDataService;
        private readonly IProfileService _profileService;
        private readonly IUserService _userService;
        private readonly IHistoryService _historyService;

        public SaveUserPinCommand(IBaseViewModel baseViewModel, PinViewModel pinViewModel, 
            IPersonalDataService personalDataService, IUserService userService, 
                IProfileService profileService, IHistoryService historyService)
        {
            _baseViewModel = baseViewModel;
            _pinViewModel = pinViewModel;
            pinViewModel.PropertyChanged += UpdateSelfCanExecute;
            _personalDataService = personalDataService;
            _userService = userService;
            _profileService = profileService;
            _historyService = historyService;
        }

        private void UpdateSelfCanExecute(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCanExecuteChanged();
        }

        public override bool CanExecute(object parameter)
        {
            // All returns true for an empty sequence, so an empty code also passes this check.
            return _pinViewModel.Code.All(c => char.IsNumber(c));
        }

        public override async Task ExecuteAsync(object parameter = null)
        {
            if (_baseViewModel.IsBusy == false)
            {
                _baseViewModel.IsBusy = true;
                try
                {
                    var code = new string(_pinViewModel.Code);
                    await Task.WhenAll(
                        _personalDataService.SetPin(code),
                        _userService.SendPin(code)
                        );

                    var profilesTask = _profileService.GetProfiles();
                    var reportTask = _historyService.GetReports();

                    // Both loads start before either is awaited, so they run at the same time. The
                    // Result reads below come after this wait, so they do not block.
                    await Task.WhenAll(reportTask, profilesTask);

                    // First throws when no profiles are returned, and that error goes to the
                    // caller.
                    var firstProfile = profilesTask.Result.First();
                    firstProfile.SetFilledStatus(FieldNames.AllFields);

                    await _personalDataService.SetProfilePrepared(profilesTask.Result.Count > 1 || firstProfile.Filled);

                    Preferences.Set("loggedIn", true);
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
}
