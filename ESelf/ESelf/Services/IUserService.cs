using System.Threading.Tasks;

namespace ESelf.Services
{
    /// <summary>
    /// The user's account on the server: PIN, tokens and the account itself.
    /// </summary>
    public interface IUserService
    {
        Task SendPin(string pin);

        /// <summary>
        /// Reads the PIN kept on the server and stores it on the device; null when there is none.
        /// </summary>
        Task<string> SyncPin();

        Task ClearTokens();

        Task DeleteAccount();
    }
}
