/*
 * Backs the about-app screen with commands for opening web and mail links and for moving to
 * history, the main screen, profiles and account deletion. Each navigation command has fade
 * disabled and its own animation duration. The back command is a right-slide whose concrete target
 * comes from a factory, and the hardware back button runs it.
 */
using System.Windows.Input;
using ESelf.Commands.Navigation;
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.ViewModels.Main;
using ESelf.Views.Main;
using Xamarin.Forms;

namespace ESelf.ViewModels.Other
{
    public class AboutAppViewModel : BaseViewModel, IBackButton
    {

        public ICommand NavigateToProfilesCommand { get; }
        public ICommand NavigateToHistoryCommand { get; }
        public ICommand NavigateToMainPersonalScreenCommand { get; }

        public ICommand NavigateToAccountDeleteCommand { get; }

        public ICommand OpenWebCommand { get; }
        public ICommand OpenMailCommand { get; }
        public ICommand NavigateBack { get; }

        /// <summary>
        /// Handed to NavigateToHistoryCommand, so that command and the view work on the same
        /// instance.
        /// </summary>
        public DataStateInformtion Main { get; } = new DataStateInformtion();

        public AboutAppViewModel(ContentView view)
        {
            OpenWebCommand = new OpenWebCommand(this, Acr.UserDialogs.UserDialogs.Instance);
            OpenMailCommand = new OpenMailCommand(this, Acr.UserDialogs.UserDialogs.Instance);

            NavigateToHistoryCommand = new NavigateToHistoryCommand(view, this, Main, ServicesProvider.ResolveType<IPersonalDataService>())
                .SetFadeEnabled(false)
                .SetAnimationDuration(250);

            NavigateToMainPersonalScreenCommand = new NavigateToMainPersonalScreenCommand(view, this)
                .SetFadeEnabled(false)
                .SetAnimationDuration(500);

            NavigateToProfilesCommand = new NavigateToUserProfilesCommand(view, this)
                .SetFadeEnabled(false)
                .SetAnimationDuration(250);

            NavigateToAccountDeleteCommand = new NavigateToAccountDeleteCommand(view, this)
                .SetFadeEnabled(false)
                .SetAnimationDuration(250);

            // Both generic arguments are just ContentView, so the concrete MainPersonalScreenView
            // has to come from this factory.
            NavigateBack = new SlideFromRightCommand<ContentView, ContentView>(view, this)
                .SetTargetFactory(() => new MainPersonalScreenView())
                .SetFadeEnabled(false)
                .SetAnimationDuration(250);
        }

        public bool BackButtonPressed()
        {
            NavigateBack.Execute(null);
            return true;
        }


    }
}
