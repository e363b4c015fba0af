using System.Collections.Generic;
using System.Threading.Tasks;
using ESelf.Models;

namespace ESelf.Services
{
    /// <summary>
    /// The user's personal data profiles kept on the server.
    /// </summary>
    public interface IProfileService
    {
        Task<ICollection<UserProfile>> GetProfiles();

        Task CreateProfile(UserProfile profile);

        Task UpdateProfile(UserProfile profile);

        Task DeleteProfile(UserProfile profile);
    }
}
