/*
 * Turns profile calls into Refit requests and converts between UserProfile and the wire DTOs
 * through the DTO factories. Fetching the profiles also stores their names in Preferences.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ESelf.Configuration;
using ESelf.Models;
using ESelf.Services.Refit;
using Xamarin.Essentials;

namespace ESelf.Services
{
    public class ProfileService : IProfileService
    {
        private readonly IPersonalDataRefitService _refitService;

        public ProfileService(IPersonalDataRefitService refitService)
        {
            _refitService = refitService;
        }

        /// <summary>
        /// Also keeps the profile names, comma-joined, for the unique name rule.
        /// </summary>
        public async Task<ICollection<UserProfile>> GetProfiles()
        {
            var profiles = (await _refitService.GetProfiles()).Select(UserProfileFactory.Create).ToList();
            // Profiles named Home and Work give "Home,Work", and no profiles give an empty string;
            // a name that holds a comma can't be told apart from two names.
            Preferences.Set(PreferenceKeys.ProfileNames, string.Join(",", profiles.Select(p => p.ProfileName)));
            return profiles;
        }

        public Task CreateProfile(UserProfile profile) => _refitService.CreateProfile(ProfileSimpleDTOFactory.Create(profile));

        /// <summary>
        /// The main profile goes to its own route as a PersonalDataSimpleDTO; every other profile
        /// goes to the general route as a ProfileSimpleDTO.
        /// </summary>
        public Task UpdateProfile(UserProfile profile) => profile.MainProfile
            ? _refitService.UpdateMainProfile(PersonalDataSimpleDTOFactory.Create(profile))
            : _refitService.UpdateProfile(ProfileSimpleDTOFactory.Create(profile));

        public Task DeleteProfile(UserProfile profile) => _refitService.DeleteProfile(profile.Id);
    }
}
