using System.Threading.Tasks;

namespace ESelf.Services
{
    /// <summary>
    /// The user's data kept on the device, under the keys of IPersonalDataConfiguration.
    /// </summary>
    public interface IPersonalDataService
    {
        Task<string> GetPin();

        Task SetPin(string pin);

        Task SetFullName(string fullName);

        Task SetMail(string mail);

        Task<string> GetPhoneNumber();

        Task SetPhoneNumber(string phoneNumber);

        Task<bool> GetProfilePrepared();

        Task SetProfilePrepared(bool prepared);

        Task<bool> GetHistoryExist();

        Task SetHistoryExist(bool exist);

        void ClearAll();
    }
}
