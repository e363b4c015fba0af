/*
 * Asks the user service to clear its tokens and logs any failure to App Center Crashes instead of
 * passing it on, so callers never get an error from this command.
 */
using ESelf.Services;
using ESelf.ViewModels.Base;
using Microsoft.AppCenter.Crashes;
using System;
using System.Threading.Tasks;

namespace ESelf.Commands.Logic
{
    public class ClearTokensCommand : BaseAsyncCommand
    {
        private readonly IUserService _userService;

        public ClearTokensCommand(IUserService userService)
        {
            _userService = userService;
        }

        public override async Task ExecuteAsync(object parameter = null)
        {
            try
            {
                await _userService.ClearTokens();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }
    }
}
