/*
 * Compares the PIN typed into the PIN view model with the stored PIN and reports a mismatch by
 * throwing, so the caller decides what happens next. A loading dialog shows while the stored PIN
 * is read. The shared busy flag blocks a second run and is cleared before the result is judged. A
 * match ends quietly after a short pause. A mismatch marks the PIN view model incorrect and throws
 * WrongPinException, and any error while reading is passed on unchanged.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using ESelf.ViewModels.Base;
using ESelf.ViewModels.Onboarding;
using ESelf.Exceptions;
using ESelf.Services;

namespace ESelf.Commands.Logic
{
    public class CheckUserPinThrowableCommand : BaseAsyncCommand
    {
        private const string Decrypting = "Odszyfrowywanie sejfu..";
        private readonly IBaseViewModel _baseViewModel;
        private readonly PinViewModel _pinViewModel;
        private readonly IPersonalDataService _personalDataService;
        private readonly IUserDialogs _userDialogs;

        public CheckUserPinThrowableCommand(IBaseViewModel baseViewModel, PinViewModel pinViewModel, 
            IPersonalDataService personalDataService, IUserDialogs userDialogs)
        {
            _baseViewModel = baseViewModel;
            _pinViewModel = pinViewModel;
            _personalDataService = personalDataService;
            _userDialogs = userDialogs;
        }

        public override async Task ExecuteAsync(object parameter = null)
        {
            // A call made while the view model is busy returns at once, with no dialog and no
            // exception.
            if(_baseViewModel.IsBusy == false)
            {
                _baseViewModel.IsBusy = true;

                var loading = _userDialogs.Loading(Decrypting, null, null, true);

                bool result = false;
                try
                {
                    var inputedPin = new string(_pinViewModel.Code);

                    var savedPin = await _personalDataService.GetPin();
                    result = inputedPin == savedPin;
                }
                catch(Exception)
                {
                    loading?.Dispose();
                    throw;
                }
                finally
                {
                    _baseViewModel.IsBusy = false;
                }

                if (!result)
                {
                    _pinViewModel.SetIncorrect();
                    loading?.Dispose();
                    throw new WrongPinException();
                }

                await Task.Delay(500);
                loading?.Dispose();
            }
        }
    }
}
