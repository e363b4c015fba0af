/*
 * Accepts a newsletter request over the token hub for the profile in the command parameter, stores
 * that profile's id in preferences and reloads the report history. Nothing happens unless the view
 * model is idle and the parameter is a NewsletterProfileAndDtoModel. A hub error stops the hub and
 * may run the whole sequence once more. Other errors are logged to App Center Crashes, with a flag
 * telling whether the hub returned an auth token, and then rethrown.
 */
using ESelf.Models;
using ESelf.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ESelf.Services;
using Xamarin.Essentials;
using Microsoft.AspNetCore.SignalR;
using Microsoft.AppCenter.Crashes;

namespace ESelf.Commands.Logic
{
    public class ConfirmNewsletterProfileCommand : BaseAsyncCommand
    {
        private readonly IBaseViewModel _baseViewModel;
        private readonly IHistoryService _historyService;
        private readonly ITokenHubClient _hub;
        /// <summary>
        /// The count goes down across every run of this instance and is not reset after a success,
        /// so the one retry is used up by the first hub error the instance ever meets.
        /// </summary>
        private int _retryLimit = 2;

        public ConfirmNewsletterProfileCommand(IBaseViewModel baseViewModel, IHistoryService historyService, ITokenHubClient hub)
        {
            _baseViewModel = baseViewModel;
            _historyService = historyService;
            _hub = hub;
        }

        public override async Task ExecuteAsync(object parameter = null)
        {
            if (_baseViewModel.IsBusy == false)
            {
                NewsletterProfileAndDtoModel combo = parameter as NewsletterProfileAndDtoModel;
                if (combo != null)
                {
                    _baseViewModel.IsBusy = true;
                    string authToken = null;
                    try
                    {
                        authToken = await _hub.StartAsync();

                        await _hub.AcceptNewsletterRequest(combo.Profile.Id);

                        Xamarin.Essentials.Preferences.Set("Storage.LastUserProfileInNewsletter ", combo.Profile.Id);

                        // History is marked outdated before GetReports is awaited, so the reload
                        // comes after the request has been accepted and its id stored.
                        _historyService.MarkAsOutdated();
                        await _historyService.GetReports();

                    }
                    catch (HubException)
                    {
                        await _hub.Stop();
                        // With a starting value of 2 the first hub error retries once; later
                        // errors stop the hub and are rethrown, so the caller does not go on.
                        if (--_retryLimit > 0)
                        {
                            _baseViewModel.IsBusy = false;
                            // The retry runs inside this catch. If it succeeds, the outer call
                            // ends normally without rethrowing, and both the inner and the outer
                            // finally blocks clear IsBusy.
                            await ExecuteAsync(parameter);
                        }
                        else
                        {
                            throw;
                        }
                    }
                    catch (Exception ex)
                    {
                        Crashes.TrackError(ex, new Dictionary<string, string> { { "auth", authToken == null ? "none" : "present" } });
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
}
