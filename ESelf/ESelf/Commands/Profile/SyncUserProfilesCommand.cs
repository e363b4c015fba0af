/*
 * Fetches the profiles from the profile service and discards the result, reporting any failure to
 * App Center instead of throwing. Any effect comes from the service itself; this command sets no
 * busy flag and no layout state.
 */
using ESelf.Services;
using Microsoft.AppCenter.Crashes;
using System;
using System.Threading.Tasks;

namespace ESelf.Commands.Profile
{
    public class SyncUserProfilesCommand : BaseAsyncCommand
    {
        private readonly IProfileService _profileService;

        public SyncUserProfilesCommand(
            IProfileService profileService)
        {
            _profileService = profileService;
        }

        public async override Task ExecuteAsync(object parameter = null)
        {
            try
            {
                await _profileService.GetProfiles();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }
    }
}
