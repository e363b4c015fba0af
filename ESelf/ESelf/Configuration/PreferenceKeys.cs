/*
 * Holds, as constants, the string keys under which preferences are stored.
 */
namespace ESelf.Configuration
{
    public class PreferenceKeys
    {
        /// <summary>
        /// nameof yields the identifier itself, so this key's value is PhoneVerificationId;
        /// RestartPasswordMode works the same way.
        /// </summary>
        public const string PhoneVerificationId = nameof(PhoneVerificationId);
        public const string LoggedInKey = "loggedIn";
        public const string RestartPasswordMode = nameof(RestartPasswordMode);
        public const string LastInteractedProfile = "Storage.LastInteractedProfile ";
        public const string LastSelectedProfile = "Storage.LastSelectedProfile ";
        public const string ProfileNames = "Storage.ProfileNames ";
        public const string FocusFirstEmptyField = "Storage.FocusFirstEmptyField ";
        public const string LastUserProfileInNewsletter = "Storage.LastUserProfileInNewsletter ";
        public const string LastUserProfileInShopping = "Storage.LastUserProfileInShopping ";
    }
}
