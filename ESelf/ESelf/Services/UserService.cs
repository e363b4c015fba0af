/*
 * Calls the account routes of the personal-data Refit client and wraps the PIN in a PinHolder to
 * send it or unwraps it on receipt; only SyncPin also writes to the device store.
 */
using System.Threading.Tasks;
using ESelf.Models;
using ESelf.Services.Refit;

namespace ESelf.Services
{
    public class UserService : IUserService
    {
        private readonly IPersonalDataRefitService _refitService;
        private readonly IPersonalDataService _personalDataService;

        public UserService(IPersonalDataRefitService refitService, IPersonalDataService personalDataService)
        {
            _refitService = refitService;
            _personalDataService = personalDataService;
        }

        public Task SendPin(string pin) => _refitService.SendPin(new PinHolder { Pin = pin });

        public async Task<string> SyncPin()
        {
            var pin = (await _refitService.GetPin())?.Pin;
            // A null response, a null PIN or an all-blank one leaves the device PIN as it was, but
            // it is still returned.
            if (!string.IsNullOrWhiteSpace(pin))
                await _personalDataService.SetPin(pin);
            return pin;
        }

        public Task ClearTokens() => _refitService.DeactivateUserToken();

        public Task DeleteAccount() => _refitService.DeleteAccount();
    }
}
