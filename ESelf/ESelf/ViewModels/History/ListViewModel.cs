/*
 * View model for the history list. It owns the Report collection the view binds to, and it builds
 * a load command that fills that collection through the history service. It also builds navigation
 * commands to the main screen, the profile list and report details, all bound to the given view.
 */
using ESelf.Commands.Navigation;
using ESelf.Commands.Profile;
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Base;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace ESelf.ViewModels.History
{
    public class ListViewModel : BaseViewModel
    {
        public ObservableCollection<Report> History { get; } = new ObservableCollection<Report>();

        public ICommand LoadHistoryCommand { get; }
        public ICommand NavigateToReportDetailsCommand { get; }
        public ICommand NavigateToProfilesCommand { get; }
        public ICommand NavigateToMainPersonalScreenCommand { get; }

        public ListViewModel(ContentView view)
        {
            // The command gets the same History instance the view binds to, so items it adds
            // appear in the list directly.
            LoadHistoryCommand = new LoadHistoryCommand(this, History, ServicesProvider.ResolveType<IHistoryService>());
            // The two navigation commands disable fade and use different animation durations: 500
            // ms back to the main screen and 250 ms to the profiles.
            NavigateToMainPersonalScreenCommand = new NavigateToMainPersonalScreenCommand(view, this).SetFadeEnabled(false).SetAnimationDuration(500);
            NavigateToProfilesCommand = new NavigateToUserProfilesCommand(view, this).SetFadeEnabled(false).SetAnimationDuration(250);
            NavigateToReportDetailsCommand = new NavigateToReportDetailsCommand(view, this);
        }
    }
}
