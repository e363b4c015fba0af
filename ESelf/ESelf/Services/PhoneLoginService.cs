/*
 * Signs in in two steps. RequestSMSConfirmation hands the saved phone number to the Firebase
 * client with two callbacks: one stores the returned verification id in Preferences, and the other
 * raises WrongSMS. VerifySMS then trades the typed code for the user string and raises LoggedIn.
 */
using System;
using System.Threading.Tasks;
using ESelf.Configuration;
using ESelf.Exceptions;
using Xamarin.Essentials;

namespace ESelf.Services
{
    /// <summary>
    /// Firebase phone sign-in for the number saved on the device. The verification id the
    /// request returns is kept in the preferences; a wrong code is reported through WrongSMS.
    /// </summary>
    public class PhoneLoginService : IPhoneLoginService
    {
        private readonly IFirebaseClient _firebaseClient;
        private readonly IPersonalDataService _personalDataService;

        public event Action<string> CodeReceived;
        public event Action<string> LoggedIn;
        public event Action<Exception> WrongSMS;

        public PhoneLoginService(IFirebaseClient firebaseClient, IPersonalDataService personalDataService)
        {
            _firebaseClient = firebaseClient;
            _personalDataService = personalDataService;
        }

        public async Task RequestSMSConfirmation()
        {
            var phoneNumber = await _personalDataService.GetPhoneNumber();
            // The call's outcome arrives only through these callbacks, which may run after this
            // method has returned.
            _firebaseClient.RequestVerifyPhoneNumber(phoneNumber,
                verificationId => Preferences.Set(PreferenceKeys.PhoneVerificationId, verificationId),
                exception => WrongSMS?.Invoke(exception));
        }

        public async Task VerifySMS(string smsCode)
        {
            string user;
            try
            {
                user = await _firebaseClient.GetUserCredentials(smsCode);
            }
            catch (FirebaseException exception)
            {
                WrongSMS?.Invoke(exception);
                return;
            }
            LoggedIn?.Invoke(user);
        }
    }
}
