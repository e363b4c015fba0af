using System;
using System.Threading.Tasks;

namespace ESelf.Services
{
    /// <summary>
    /// Sign-in by SMS code to the phone number saved on the device.
    /// </summary>
    public interface IPhoneLoginService
    {
        event Action<string> CodeReceived;

        event Action<string> LoggedIn;

        event Action<Exception> WrongSMS;

        Task RequestSMSConfirmation();

        Task VerifySMS(string smsCode);
    }
}
