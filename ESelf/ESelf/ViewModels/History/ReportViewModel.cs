/*
 * Backs the detail screen of one report. It offers commands to open web and mail links through
 * user dialogs, return to the history list, or move to the deletion screen. A back press goes to
 * history with a null parameter, while the deletion screen passes its report.
 */
using Acr.UserDialogs;
using ESelf.Commands.Navigation;
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.ViewModels.Main;
using System.Windows.Input;
using Xamarin.Forms;

namespace ESelf.ViewModels.History
{
    public class ReportViewModel : BaseViewModel, IBackButton
    {
        public Report Report { get; private set; }
        /// <summary>
        /// Each view model gets its own Main instance, which is handed to the history navigation
        /// command together with the personal data service.
        /// </summary>
        public DataStateInformtion Main { get; } = new DataStateInformtion();

        public ICommand NavigateToHistoryCommand { get; }
        public ICommand NavigateToReportDeleteCommand { get; }
        public ICommand OpenMailCommand { get; }
        public ICommand OpenWebCommand { get; }

        public ReportViewModel(ContentView view,Report report)
        {
            this.Report = report;
            OpenWebCommand = new OpenWebCommand(this, UserDialogs.Instance);
            OpenMailCommand = new OpenMailCommand(this, UserDialogs.Instance);
            NavigateToHistoryCommand = new NavigateToHistoryCommand(view, this,Main, ServicesProvider.ResolveType<IPersonalDataService>());
            NavigateToReportDeleteCommand = new NavigateToReportDeleteCommand(view, this);
        }

        public bool BackButtonPressed()
        {
            // Returning true means the default back behavior does not also run.
            NavigateToHistoryCommand.Execute(null);
            return true;
        }
    }
}
