/*
 * View model for the onboarding personal-data step. It holds the form's PersonalDataViewModel and
 * builds a command that saves that data through the personal data service and App.Current.Bridge.
 * NavigateCommand combines the save with a slide from this view to the PIN creation view.
 */
using System.Windows.Input;
using ESelf.Commands;
using ESelf.Commands.Logic;
using ESelf.Commands.Navigation;
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.Views.Onboarding;

namespace ESelf.ViewModels.Onboarding
{
    public class OnboardingPersonalDataViewModel : BaseViewModel
    {
        public ICommand NavigateCommand { get; }
        public ICommand SlideFromRightCommand { get; }
        public IBaseAsyncCommand SaveUserPersonalDataCommand { get; }
        public PersonalDataViewModel PersonalDataViewModel { get; } = new PersonalDataViewModel();

        public OnboardingPersonalDataViewModel(OnboardingPersonalDataView view)
        {
            var bridge = App.Current.Bridge;
            SaveUserPersonalDataCommand = new SaveUserPersonalDataCommand(this,PersonalDataViewModel, bridge, ServicesProvider.ResolveType<IPersonalDataService>());
            SlideFromRightCommand = new SlideFromRightCommand<OnboardingPersonalDataView, OnboardingPinCreationView>(view, this);
            // Combines the save and the slide into the one command the view uses to move on.
            NavigateCommand = new ExecuteMultipleCommandsAtOnceCommand(SaveUserPersonalDataCommand,SlideFromRightCommand);

            // Makes controls bound to the save command re-query CanExecute once everything is
            // built.
            SaveUserPersonalDataCommand.RaiseCanExecuteChanged();
        }

    }
}
