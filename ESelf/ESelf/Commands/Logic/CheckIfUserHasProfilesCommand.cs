/*
 * Asks the personal data service whether the user's profile is prepared and stores the answer in
 * UserCreatedProfile on the shared DataStateInformtion object. Any exception from the service is
 * reported to App Center Crashes and swallowed. In that case the flag keeps its previous value.
 */
using ESelf.Services;
using ESelf.ViewModels.Main;
using Microsoft.AppCenter.Crashes;
using System;
using System.Threading.Tasks;

namespace ESelf.Commands.Logic
{
    public class CheckIfUserHasProfilesCommand : BaseAsyncCommand
    {
        readonly DataStateInformtion _main;
        readonly IPersonalDataService _personalDataService;

        public CheckIfUserHasProfilesCommand(DataStateInformtion main, IPersonalDataService personalDataService)
        {
            this._main = main;
            this._personalDataService = personalDataService;
        }

        public override async Task ExecuteAsync(object parameter = null)
        {
            try
            {
                this._main.UserCreatedProfile = await _personalDataService.GetProfilePrepared();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }
    }
}
