/*
 * Starts the token hub, asks it to generate a token and passes the result to the shared TokenData.
 * A run is skipped while the view model is busy. Every failure is logged to App Center Crashes,
 * with a flag telling whether the hub returned an auth token, and is shown to the user as a toast
 * instead of being thrown. A hub error stops the hub and, while a retry remains, runs the whole
 * command again.
 */
using Acr.UserDialogs;
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.ViewModels.Main;
using Microsoft.AppCenter.Crashes;
using Microsoft.AspNetCore.SignalR;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ESelf.Commands.Logic
{
    public class LoadTokenCommand : BaseAsyncCommand
    {
        private readonly IBaseViewModel _baseViewModel;
        private readonly TokenData _tokenData;
        private readonly IUserDialogs _userDialogs;
        private readonly ITokenHubClient _hub;
        /// <summary>
        /// The value is decremented before the test and never reset. Starting from 2, only the
        /// first hub error in this instance's lifetime gives a retry.
        /// </summary>
        private int _retryLimit = 2;

        public LoadTokenCommand(IBaseViewModel baseViewModel, TokenData tokenData, IUserDialogs userDialogs, ITokenHubClient hub)
        {
            _baseViewModel = baseViewModel;
            _tokenData = tokenData;
            _userDialogs = userDialogs;
            _hub = hub;
        }

        public override async Task ExecuteAsync(object parameter = null)
        {
            if (_baseViewModel.IsBusy == false)
            {
                _baseViewModel.IsBusy = true;
                string authToken = null;
                try
                {
                    authToken = await _hub.StartAsync();

                    TokenModel token = await _hub.GenerateToken();

                    _tokenData.SetData(token);
                }
                catch (HubException ex)
                {
                    Crashes.TrackError(ex, new Dictionary<string, string> { { "auth", authToken == null ? "none" : "present" } });

                    await _hub.Stop();
                    if (--_retryLimit > 0)
                    {
                        // Cleared before the nested call because ExecuteAsync does nothing while
                        // IsBusy is true.
                        _baseViewModel.IsBusy = false;
                        // The "retrying" message shows before the retry, which may replace it with
                        // its own toast.
                        _userDialogs.Toast("Wygenerowanie tokenu nie powiodło się! Ponawianie próby.. ");

                        await ExecuteAsync(parameter);
                    }
                    else
                    {
                        _userDialogs.Toast("Wygenerowanie tokenu nie powiodło się!");
                    }
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex, new Dictionary<string, string> { { "auth", authToken == null ? "none" : "present" } });
                    // Errors that are not hub errors get no retry and leave the hub running.
                    _userDialogs.Toast("Wygenerowanie tokenu nie powiodło się!");
                }
                finally
                {
                    _baseViewModel.IsBusy = false;
                }
            }
        }
    }
}
