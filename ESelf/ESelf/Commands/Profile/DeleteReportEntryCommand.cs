/*
 * Deletes the one Report given at construction through the history service while holding the view
 * model's busy flag. A call made while busy does nothing. A failure is logged to App Center
 * Crashes and rethrown, so callers still see it, and the busy flag is cleared either way.
 */
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Base;
using Microsoft.AppCenter.Crashes;
using System;
using System.Threading.Tasks;

namespace ESelf.Commands.Profile
{
    public class DeleteReportEntryCommand : BaseAsyncCommand
    {
        private readonly IBaseViewModel _baseViewModel;
        /// <summary>
        /// Fixed for each command instance, so ExecuteAsync ignores its parameter.
        /// </summary>
        private readonly Report _report;
        private readonly IHistoryService _reportService;

        public DeleteReportEntryCommand(IBaseViewModel baseViewModel, Report report, IHistoryService reportService)
        {
            _baseViewModel = baseViewModel;
            _report = report;
            _reportService = reportService;
        }

        public override async Task ExecuteAsync(object parameter = null)
        {
            if (_baseViewModel.IsBusy == false)
            {
                _baseViewModel.IsBusy = true;
                try
                {
                    await _reportService.DeleteReport(_report);
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                    throw;
                }
                finally
                {
                    _baseViewModel.IsBusy = false;
                }
            }
        }
    }
}
