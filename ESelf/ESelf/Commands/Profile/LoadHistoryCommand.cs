/*
 * Reloads the shared report list from the history service and tells listeners when it is done. The
 * list is cleared before the request and filled in the order the service returns. The layout
 * status is set to Loading, then to Empty, None or Error. ReportsLoaded fires only after a
 * successful load.
 */
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Base;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace ESelf.Commands.Profile
{
    public class LoadHistoryCommand : BaseAsyncCommand
    {
        /// <summary>
        /// Subscribers are held through the toolkit's WeakEventManager, so subscribing does not
        /// keep a subscriber alive.
        /// </summary>
        public event EventHandler<ICollection<Report>> ReportsLoaded
        {
            add => _reportsLoadedManager.AddEventHandler(value);
            remove => _reportsLoadedManager.RemoveEventHandler(value);
        }

        readonly WeakEventManager<ICollection<Report>> _reportsLoadedManager = new WeakEventManager<ICollection<Report>>();

        private readonly IBaseViewModel _baseViewModel;

        private readonly ICollection<Report> _history;

        private readonly IHistoryService _historyService;

        public LoadHistoryCommand(
            IBaseViewModel baseViewModel,
            ICollection<Report> history,
            IHistoryService historyService)
        {
            _baseViewModel = baseViewModel;
            _history = history;
            _historyService = historyService;
        }

        public async override Task ExecuteAsync(object parameter = null)
        {
            _baseViewModel.SetOperationStatus(LayoutState.Loading);
            try
            {
                // Because the list is cleared first, a failed request leaves it empty alongside
                // the Error status.
                _history.Clear();
                foreach (var report in await _historyService.GetReports())
                {
                    _history.Add(report);
                }
                // An empty history shows the list's "no data" text.
                _baseViewModel.SetOperationStatus(_history.Count == 0 ? LayoutState.Empty : LayoutState.None);
                RaiseHistoryLoaded(_history);
            }
            catch (Exception ex)
            {
                _baseViewModel.SetOperationStatus(LayoutState.Error);
                Crashes.TrackError(ex);
            }
            finally
            {
                // IsBusy is cleared on every outcome; the flag is not checked or set before
                // loading.
                _baseViewModel.IsBusy = false;
            }
        }

        /// <summary>
        /// Passes this command as the sender, along with the same collection instance that was just
        /// filled.
        /// </summary>
        private void RaiseHistoryLoaded(ICollection<Report> reports) =>
            _reportsLoadedManager.RaiseEvent(this, reports, nameof(ReportsLoaded));
    }
}
