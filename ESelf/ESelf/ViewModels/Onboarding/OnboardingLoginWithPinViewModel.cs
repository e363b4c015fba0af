/*
 * Unlocks the app with a PIN during onboarding. The constructor wires VerifyUserPinCommand to the
 * PIN entry model and subscribes to its PinVerificationPassed event. When that event fires,
 * history loading, profile syncing and the slide to the main personal screen start together and
 * are awaited as a group. Constructing the view model also sets the RestartPasswordMode preference
 * to false, which is the flag OnboardingInfoViewModel checks before routing to PIN login. Two
 * commands lead back to the login view, one of them for restarting the password.
 */
using System;
using System.Windows.Input;
using ESelf.Commands;
using ESelf.Commands.Logic;
using ESelf.Commands.Navigation;
using ESelf.Commands.Profile;
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.Views;
using ESelf.Views.Main;
using ESelf.Views.Onboarding;
using Acr.UserDialogs;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace ESelf.ViewModels.Onboarding
{
    public class OnboardingLoginWithPinViewModel : BaseViewModel
    {
        public PinViewModel PinViewModel { get; } = new PinViewModel();

        public VerifyUserPinCommand VerifyUserPinCommand { get; }
        public ICommand NavigateToLoginViewCommand { get; }

        public ICommand NavigateToLoginViewWithPasswordRestartCommand { get; }

        private IBaseAsyncCommand _loadHistoryCommand { get; }

        private IBaseAsyncCommand _navigateToMainPersonalScreenCommand { get; }
        private IBaseAsyncCommand _loadUserProfilesCommand { get; }

        public OnboardingLoginWithPinViewModel(OnboardingLoginWithPinView view)
        {
            _loadHistoryCommand = new LoadHistoryCommand(this, 
                                                    new List<Report>(),
                                                    ServicesProvider.ResolveType<IHistoryService>());
            _loadUserProfilesCommand = new SyncUserProfilesCommand(ServicesProvider.ResolveType<IProfileService>());

            _navigateToMainPersonalScreenCommand = new SlideFromLeftCommand<OnboardingLoginWithPinView, MainPersonalScreenView>(view, this);

            VerifyUserPinCommand = new VerifyUserPinCommand(this, PinViewModel, ServicesProvider.ResolveType<IPersonalDataService>(), UserDialogs.Instance);

            NavigateToLoginViewWithPasswordRestartCommand = new NavigateToLoginViewWithPasswordRestartCommand(view, this);
            NavigateToLoginViewCommand = new NavigateToLoginViewCommand(view, this);

            VerifyUserPinCommand.PinVerificationPassed += NavigateOnPinVerificationPassed;
            
            // With the flag false, a later PinSaved on the info screen routes to PIN login again
            // unless something sets it back to true.
            Preferences.Set("RestartPasswordMode", false);
        }

        private async void NavigateOnPinVerificationPassed(object sender, EventArgs e)
        {
            // The three tasks run concurrently, so navigation can begin before history and
            // profiles finish loading; because the handler is async void, an exception from any of
            // them does not reach the event raiser.
            await System.Threading.Tasks.Task.WhenAll
                (
                    _loadHistoryCommand.ExecuteAsync(),
                    _loadUserProfilesCommand.ExecuteAsync(),
                    _navigateToMainPersonalScreenCommand.ExecuteAsync()
                );
        }

    }
}
