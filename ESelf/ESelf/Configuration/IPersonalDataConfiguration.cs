/*
 * Read-only strings named for stored personal data (full name, mail, phone number and PIN), plus
 * two more named for profile preparation and history.
 */
namespace ESelf.Configuration
{
    public interface IPersonalDataConfiguration
    {
        public string FullNameStorage { get; }

        public string MailStorage { get; }

        public string PhoneNumberStorage { get; }

        public string PinStorage { get; }

        public string ProfilePrepared { get; }

        public string HistoryExist { get; }
    }
}
