/*
 * Decides which onboarding screen the "next" action leads to by loading the user's stored personal
 * data when the screen appears. The constructor builds the slide navigation commands and
 * subscribes to the loader's PinSaved event. When that event fires outside password-reset mode, it
 * marks the user as logged in and points NextCommand at the PIN login screen. OnApperaing awaits
 * the loader and then, only if the event has not already chosen NextCommand, picks PIN creation or
 * personal-data entry. The hardware back button slides to the phone login view.
 */
using System;
using Acr.UserDialogs;
using ESelf.Commands;
using ESelf.Commands.Logic;
using ESelf.Commands.Navigation;
using ESelf.Commands.Profile;
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.Views;
using ESelf.Views.Onboarding;
using System.Windows.Input;
using Xamarin.Essentials;

namespace ESelf.ViewModels.Onboarding
{
    public class OnboardingInfoViewModel : BaseViewModel, IBackButton
    {

        private ICommand _nextCommand;
        public ICommand NextCommand
        {
            get => _nextCommand;
            private set => SetProperty(ref _nextCommand, value);
        }

        public ICommand NavigateToPersonalDataCommand { get; }
        public ICommand NavigateToPinCreationCommand { get; }
        public ICommand NavigateToPhoneVerificationCommand { get; }
        public IBaseAsyncCommand LoadHistoryCommand { get; }
        public IBaseAsyncCommand NavigateToLoginCommand { get; }
        public LoadUserPersonalDataCommand LoadUserPersonalDataCommand { get; }

        /// <summary>
        /// Filled by LoadUserPersonalDataCommand and read afterwards by OnApperaing to choose the
        /// next screen.
        /// </summary>
        private readonly PersonalDataViewModel personalDataViewModel = new PersonalDataViewModel();

        public OnboardingInfoViewModel(OnboardingInfoView view)
        {
            NavigateToPersonalDataCommand = new SlideFromRightCommand<OnboardingInfoView, OnboardingPersonalDataView>(view, this);
            
            LoadUserPersonalDataCommand = new LoadUserPersonalDataCommand(
                this, personalDataViewModel, App.Current.Bridge, ServicesProvider.ResolveType<IUserService>(),
                ServicesProvider.ResolveType<IProfileService>(), UserDialogs.Instance);
            // Can fire during the load awaited in OnApperaing, so NextCommand may already be set
            // when that await returns.
            LoadUserPersonalDataCommand.PinSaved += NavigateToLogin;

            LoadHistoryCommand = new LoadHistoryCommand(this,
                                                        new System.Collections.Generic.List<Report>(),
                                                        ServicesProvider.ResolveType<IHistoryService>());

            NavigateToPhoneVerificationCommand =
                new SlideFromLeftCommand<OnboardingInfoView, LoginView>(view, this);
            
            NavigateToLoginCommand = new SlideFromRightCommand<OnboardingInfoView, OnboardingLoginWithPinView>(view, this);
            
            NavigateToPinCreationCommand = new SlideFromRightCommand<OnboardingInfoView, OnboardingPinCreationView>(view, this);

            App.Current.Bridge.HideKeyboard();
        }

        private async void NavigateToLogin(object sender, EventArgs e)
        {
            //reset password handling
            if (!Preferences.Get("RestartPasswordMode", false))
            {
                Xamarin.Essentials.Preferences.Set("loggedIn", true);
                IsBusy = false;
                NextCommand = NavigateToLoginCommand;
            }
        }

        public async void OnApperaing()
        {
            await LoadUserPersonalDataCommand.ExecuteAsync();
            // A non-null NextCommand here means PinSaved already routed to PIN login, and that
            // choice is kept.
            if (NextCommand != null)
            {
                return;
            }
            // Either field is enough: a first name "Ann" with an empty mail still leads to PIN
            // creation, and only when both are empty or null does the flow go to personal-data
            // entry.
            if (personalDataViewModel.FirstName?.Length > 0 || personalDataViewModel.Mail.Value?.Length > 0)
            {
                NextCommand = NavigateToPinCreationCommand;
            }
            else
            {
                NextCommand = NavigateToPersonalDataCommand;
            }
        }

        public bool BackButtonPressed()
        {
            NavigateToPhoneVerificationCommand.Execute(null);
            // Returns true after starting the slide to the login view.
            return true;
        }
    }
}
