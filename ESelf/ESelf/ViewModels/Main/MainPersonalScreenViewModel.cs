/*
 * View model for the main personal screen. It resolves services and builds the screen's navigation
 * and check commands. A single DataStateInformtion instance, Main, is handed to both
 * CheckIfUserHasProfilesCommand and NavigateToHistoryCommand, so state that one command writes
 * there is visible to the other and to the view.
 */
using ESelf.Commands.Logic;
using ESelf.Commands.Navigation;
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.ViewModels.Main;
using System.Windows.Input;
using Xamarin.Forms;

namespace ESelf.ViewModels.Main
{
    public class MainPersonalScreenViewModel : BaseViewModel
    {
        public ICommand NavigateToTokenCommand { get; }
        public ICommand NavigateToFirstProfileEditionCommand { get; }
        public ICommand NavigateToAboutApplicationCommand { get; }
        public ICommand NavigateToProfilesCommand { get; }
        public ICommand NavigateToHistoryCommand { get; }
        public ICommand FadeToTokenCommand { get; }
        public ICommand CheckIfUserHasProfilesCommand { get; }
        public DataStateInformtion Main { get; } = new DataStateInformtion();

        public MainPersonalScreenViewModel(ContentView view)
        {
            // Resolved once and shared by the history navigation command and the profile check.
            var personalDataService = ServicesProvider.ResolveType<IPersonalDataService>();

            NavigateToFirstProfileEditionCommand = new NavigateToFirstProfileEditionCommand(view,this, ServicesProvider.ResolveType<IProfileService>());
            NavigateToAboutApplicationCommand = new NavigateToAboutApplicationCommand(view, this);
            NavigateToProfilesCommand = new NavigateToUserProfilesCommand(view, this);
            NavigateToHistoryCommand = new NavigateToHistoryCommand(view,this, Main, personalDataService);
            // FadeToTokenCommand is backed by NavigateToTokenCommand, and there is no separate
            // NavigateToTokenCommand property.
            CheckIfUserHasProfilesCommand = new CheckIfUserHasProfilesCommand(Main, personalDataService);
            FadeToTokenCommand = new NavigateToTokenCommand(view, this);
        }
    }
}
