/*
 * Backs a screen that confirms deleting one report. It keeps the report and wires two commands:
 * one returns to the history list, the other deletes the entry through the history service and
 * then returns. A back press goes to history with the report passed as the parameter.
 */
using ESelf.Commands;
using ESelf.Commands.Navigation;
using ESelf.Commands.Profile;
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.ViewModels.Main;
using System.Windows.Input;
using Xamarin.Forms;

namespace ESelf.ViewModels.History
{
    public class ReportDeletionViewModel : BaseViewModel, IBackButton
    {
        public Report Report { get; private set; }
        public DataStateInformtion Main { get; } = new DataStateInformtion();

        public ICommand NavigateToHistoryCommand { get; }
        public ICommand DeleteAndNavigateToHistoryCommand { get; }
        
        public ReportDeletionViewModel(ContentView view,Report report)
        {
            this.Report = report;
            NavigateToHistoryCommand = new NavigateToHistoryCommand(view, this, Main, ServicesProvider.ResolveType<IPersonalDataService>());
            // The delete command takes the Report property assigned above, so that assignment must
            // come first, or the command would receive null.
            var deleteReportEntry = new DeleteReportEntryCommand(this, Report, ServicesProvider.ResolveType<IHistoryService>());
            // Deletes the entry first, then returns to the history list.
            DeleteAndNavigateToHistoryCommand = new ExecuteMultipleCommandsAtOnceCommand(deleteReportEntry, NavigateToHistoryCommand);
        }

        public bool BackButtonPressed()
        {
            // Returning true marks the back press as handled by this navigation.
            NavigateToHistoryCommand.Execute(Report);
            return true;
        }
    }
}
