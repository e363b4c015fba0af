/*
 * Supplies fixed storage key strings through IPersonalDataConfiguration, with one read-only
 * property per key, each returning the matching private constant.
 */
namespace ESelf.Configuration
{
    public class PersonalDataConfiguration : IPersonalDataConfiguration
    {
        /// <summary>
        /// The values are constants, so every instance returns identical keys and nothing here can
        /// change them at run time.
        /// </summary>
        private const string PinStorageValue = "Storage.Pin";
        private const string FullNameStorageValue = "Storage.FullName";
        private const string MailStorageValue = "Storage.Mail";
        private const string PhoneNumberStorageValue = "Storage.PhoneNumber";
        private const string ProfilePreparedValue = "Storage.ProfilePrepared";
        private const string HistoryExistValue = "Storage.HistoryExist";

        public string PinStorage => PinStorageValue; 
        public string FullNameStorage => FullNameStorageValue; 
        public string MailStorage => MailStorageValue;
        public string PhoneNumberStorage => PhoneNumberStorageValue;
        public string ProfilePrepared => ProfilePreparedValue;
        public string HistoryExist => HistoryExistValue;
    }
}
