/*
 * Requests an SMS confirmation code and then blocks further requests for 30 seconds. After a
 * successful request, the next allowed time is stored and copied to the shared
 * PhoneVerificationTimer, and CanExecute compares the current time with it. Property changes on
 * the timer and a one-shot device timer both trigger a new CanExecute check, so the command
 * becomes available again without any user input.
 */
using ESelf.Services;
using ESelf.ViewModels;
using ESelf.ViewModels.Base;
using Microsoft.AppCenter.Crashes;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ESelf.Commands.Logic
{
    public class RequestPhoneVerificationCodeCommand : BaseAsyncCommand
    {
        private const int _delayInS = 30;
        private readonly IBaseViewModel _baseViewModel;
        private readonly PhoneVerificationTimer _phoneVerificationTimer;
        private readonly IPhoneLoginService _phoneLoginService;
        /// <summary>
        /// Starts at DateTime.MinValue, so the first request is always allowed. A failed request
        /// leaves the value unchanged.
        /// </summary>
        private DateTime _nextCodeVerification = DateTime.MinValue;

        public RequestPhoneVerificationCodeCommand(IBaseViewModel baseViewModel, 
                                                    PhoneVerificationTimer phoneVerificationTimer, 
                                                        IPhoneLoginService phoneLoginService)
        {
            _baseViewModel = baseViewModel;
            _phoneVerificationTimer = phoneVerificationTimer;
            _phoneLoginService = phoneLoginService;
            phoneVerificationTimer.PropertyChanged += RaiseSelfCanExecute;
        }

        private void RaiseSelfCanExecute(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCanExecuteChanged();
        }

        public override bool CanExecute(object parameter)
        {
            return DateTime.Now > _nextCodeVerification;
        }

        public override async Task ExecuteAsync(object parameter = null)
        {
            if(_baseViewModel.IsBusy == false)
            {
                _baseViewModel.IsBusy = true;
                try
                {
                    await _phoneLoginService.RequestSMSConfirmation();
                    _nextCodeVerification = DateTime.Now.AddSeconds(_delayInS);
                    _phoneVerificationTimer.TargetTime = _nextCodeVerification;
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                }
                finally
                {
                    _baseViewModel.IsBusy = false;
                }

                // Fires 31 seconds later, one second after the block ends, so the check then finds
                // DateTime.Now past the stored time. Returning false stops the timer after one
                // tick. It is scheduled even when the request failed.
                Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(_delayInS + 1), () =>
                {
                    RaiseCanExecuteChanged();
                    return false;
                });
            }
        }
    }
}
