/*
 * Verifies an SMS code through the phone login service while holding the shared view model's
 * IsBusy flag. Firebase errors are logged, shown as an alert and rethrown; other errors are logged
 * and rethrown.
 */
using ESelf.Exceptions;
using ESelf.Services;
using ESelf.ViewModels.Base;
using Acr.UserDialogs;
using Microsoft.AppCenter.Crashes;
using System;
using System.Threading.Tasks;

namespace ESelf.Commands.Logic
{
    /// <summary>
    /// Passes the text parameter to VerifySMS; any parameter that is not a string is ignored.
    /// </summary>
    public class ConfirmSMSCodeCommand : BaseAsyncCommand
    {
        private readonly IBaseViewModel _baseViewModel;
        private readonly IPhoneLoginService _phoneLoginService;

        public ConfirmSMSCodeCommand(IBaseViewModel baseViewModel, IPhoneLoginService phoneLoginService)
        {
            _baseViewModel = baseViewModel;
            _phoneLoginService = phoneLoginService;
        }

        public override async Task ExecuteAsync(object parameter = null)
        {
            // A call made while the view model is busy returns at once, so a second tap cannot
            // start another verification.
            if (_baseViewModel.IsBusy == false)
            {
                if (parameter is string smsCode)
                {
                    _baseViewModel.IsBusy = true;
                    try
                    {
                        await _phoneLoginService.VerifySMS(smsCode);
                    }
                    catch (FirebaseException ex)
                    {
                        Crashes.TrackError(ex);
                        // The alert is awaited, so the exception reaches the caller only after the
                        // user dismisses the dialog.
                        await UserDialogs.Instance.AlertAsync(ex.Message);
                        throw;
                    }
                    catch(Exception ex)
                    {
                        Crashes.TrackError(ex);
                        throw;
                    }
                    finally
                    {
                        // In the Firebase case this runs only after the alert closes, so the view
                        // stays busy while it is open.
                        _baseViewModel.IsBusy = false;
                    }
                }
            }
        }
    }
}
