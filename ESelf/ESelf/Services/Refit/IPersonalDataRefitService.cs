/*
 * Refit routes for the user account, its PIN and the profiles, relative to the HttpClient's base
 * address; UserService and ProfileService each wrap a client made from it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ESelf.Models;
using Refit;

namespace ESelf.Services.Refit
{
    public interface IPersonalDataRefitService
    {
        [Post("/api/user/pin")]
        Task SendPin([Body] PinHolder pin);

        [Get("/api/user/pin")]
        Task<PinHolder> GetPin();

        [Delete("/api/user")]
        Task DeleteAccount();

        [Delete("/api/user/token")]
        Task DeactivateUserToken();

        [Get("/api/profiles")]
        Task<ICollection<ProfileSimpleDTO>> GetProfiles();

        [Post("/api/profiles")]
        Task CreateProfile([Body] ProfileSimpleDTO profile);

        [Put("/api/profiles")]
        Task UpdateProfile([Body] ProfileSimpleDTO profile);

        /// <summary>
        /// The main profile has its own route and body type; ProfileService picks this route or
        /// UpdateProfile by the profile's MainProfile flag.
        /// </summary>
        [Put("/api/profiles/main")]
        Task UpdateMainProfile([Body] PersonalDataSimpleDTO personal);

        [Delete("/api/profiles/{profileId}")]
        Task DeleteProfile(int profileId);
    }
}
