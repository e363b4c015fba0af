/*
 * Logs the user out by wiping stored personal data and then resetting the app-wide service states.
 * The shared view model's busy flag makes overlapping calls do nothing.
 */
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Base;
using Microsoft.AppCenter.Crashes;
using System;

namespace ESelf.Commands.Profile
{
    /// <summary>
    /// Clears personal data and app state synchronously; errors are logged and swallowed.
    /// </summary>
    public class LogoutUserCommand : BaseCommand
    {
        private readonly IBaseViewModel _baseViewModel;

        private readonly IPersonalDataService _personalDataService;

        public LogoutUserCommand(
            IBaseViewModel baseViewModel,
            IPersonalDataService personalDataService)
        {
            _baseViewModel = baseViewModel;
            _personalDataService = personalDataService;
        }

        public override void Execute(object parameter = null)
        {
            if (_baseViewModel.IsBusy)
            {
                return;
            }

            _baseViewModel.IsBusy = true;
            try
            {
                // If ClearAll throws, ClearStates is skipped, so the app-wide state is left as it
                // was.
                _personalDataService.ClearAll();
                App.Current.ServicesProvider.ClearStates();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
            finally
            {
                // Cleared even after a failure, so later commands on the same view model are not
                // blocked.
                _baseViewModel.IsBusy = false;
            }
        }
    }
}
