/*
 * Maps each IPersonalDataService call onto Xamarin.Essentials SecureStorage under a key named by
 * the configuration. Strings are stored as given, and the two flags are stored as the text that
 * bool.ToString gives.
 */
using System.Threading.Tasks;
using ESelf.Configuration;
using Xamarin.Essentials;

namespace ESelf.Services
{
    /// <summary>
    /// Keeps the user's data in the device's secure storage.
    /// </summary>
    public class PersonalDataService : IPersonalDataService
    {
        private readonly IPersonalDataConfiguration _configuration;

        public PersonalDataService(IPersonalDataConfiguration configuration)
        {
            _configuration = configuration;
        }

        public Task<string> GetPin() => SecureStorage.GetAsync(_configuration.PinStorage);

        public Task SetPin(string pin) => SecureStorage.SetAsync(_configuration.PinStorage, pin);

        public Task SetFullName(string fullName) => SecureStorage.SetAsync(_configuration.FullNameStorage, fullName);

        public Task SetMail(string mail) => SecureStorage.SetAsync(_configuration.MailStorage, mail);

        public Task<string> GetPhoneNumber() => SecureStorage.GetAsync(_configuration.PhoneNumberStorage);

        public Task SetPhoneNumber(string phoneNumber) => SecureStorage.SetAsync(_configuration.PhoneNumberStorage, phoneNumber);

        /// <summary>
        /// True only when the stored text is exactly "True", as bool.ToString writes it; a missing
        /// key makes GetAsync give null, and so false.
        /// </summary>
        public async Task<bool> GetProfilePrepared() => await SecureStorage.GetAsync(_configuration.ProfilePrepared) == bool.TrueString;

        public Task SetProfilePrepared(bool prepared) => SecureStorage.SetAsync(_configuration.ProfilePrepared, prepared.ToString());

        public async Task<bool> GetHistoryExist() => await SecureStorage.GetAsync(_configuration.HistoryExist) == bool.TrueString;

        public Task SetHistoryExist(bool exist) => SecureStorage.SetAsync(_configuration.HistoryExist, exist.ToString());

        /// <summary>
        /// Removes every SecureStorage entry of the app, not only the keys named here, and does not
        /// wait on any task.
        /// </summary>
        public void ClearAll() => SecureStorage.RemoveAll();
    }
}
