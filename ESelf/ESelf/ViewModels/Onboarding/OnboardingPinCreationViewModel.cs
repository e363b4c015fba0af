/*
 * View model for the onboarding PIN creation step. It holds the PinViewModel for the four-digit
 * entry and builds a save command that uses the personal data, user, profile and history services.
 * NavigateCommand combines that save with a slide to the PIN login view.
 */
using ESelf.Commands;
using ESelf.Commands.Logic;
using ESelf.Commands.Navigation;
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.Views.Onboarding;
using System.Windows.Input;

namespace ESelf.ViewModels.Onboarding
{
    public class OnboardingPinCreationViewModel : BaseViewModel
    {
        public ICommand NavigateCommand { get; }
        public ICommand SaveUserPinCommand { get; }
        public ICommand SlideFromRightCommand { get; }
        public PinViewModel PinViewModel { get; } = new PinViewModel();

        public OnboardingPinCreationViewModel(OnboardingPinCreationView view)
        {
            SaveUserPinCommand = new SaveUserPinCommand(this, PinViewModel, ServicesProvider.ResolveType<IPersonalDataService>(), ServicesProvider.ResolveType<IUserService>(), ServicesProvider.ResolveType<IProfileService>(), ServicesProvider.ResolveType<IHistoryService>());
            SlideFromRightCommand = new SlideFromRightCommand<OnboardingPinCreationView, OnboardingLoginWithPinView>(view, this);
            // Combines saving the PIN with the slide to OnboardingLoginWithPinView.
            NavigateCommand = new ExecuteMultipleCommandsAtOnceCommand(SaveUserPinCommand, SlideFromRightCommand);
        }
    }
}
