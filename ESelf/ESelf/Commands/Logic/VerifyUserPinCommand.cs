/*
 * Checks the PIN from the PIN view model against the stored PIN behind a loading dialog and hides
 * the keyboard. On a match it starts the token hub and raises PinVerificationPassed. A mismatch
 * marks the PIN view model incorrect. Any exception is logged to App Center Crashes, with a flag
 * telling whether an auth token was obtained, and is not rethrown. Every attempt, whether it
 * passes or not, blocks the command for five seconds through _nextUsageTime. CanExecute is checked
 * again right away and once more by a one-shot timer six seconds later.
 */
using Acr.UserDialogs;
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.ViewModels.Onboarding;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;

namespace ESelf.Commands.Logic
{
    public class VerifyUserPinCommand : BaseAsyncCommand
    {
        private const int DelayInS = 5;
        private const string Decrypting = "Odszyfrowywanie sejfu..";
        /// <summary>
        /// Starts at DateTime.MinValue, so the first attempt is allowed, and is updated in the
        /// finally block of each run.
        /// </summary>
        private DateTime _nextUsageTime;
        private IProgressDialog _progressDialog;
        private readonly IBaseViewModel _baseViewModel;
        private readonly PinViewModel _pinViewModel;
        private readonly IPersonalDataService _personalDataService;
        private readonly IUserDialogs _userDialogs;

        private readonly WeakEventManager _pinVerificationPassedManager = new WeakEventManager();
        public event EventHandler PinVerificationPassed
        {
            add { _pinVerificationPassedManager.AddEventHandler(value); }
            remove { _pinVerificationPassedManager.RemoveEventHandler(value); }
        }

        public VerifyUserPinCommand(IBaseViewModel baseViewModel, PinViewModel pinViewModel, 
            IPersonalDataService personalDataService, IUserDialogs userDialogs)
        {
            _baseViewModel = baseViewModel;
            _pinViewModel = pinViewModel;
            _personalDataService = personalDataService;
            _userDialogs = userDialogs;
            pinViewModel.PropertyChanged += UpdateSelfCanExecute;
        }

        private void UpdateSelfCanExecute(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCanExecuteChanged();
        }

        public override bool CanExecute(object parameter)
        {
            // Example: an attempt that finishes at time t keeps the command disabled until
            // DateTime.Now passes t plus 5 seconds, even when the code is all digits.
            return _pinViewModel.Code.All(c => char.IsNumber(c)) && _nextUsageTime < DateTime.Now;
        }

        public override async Task ExecuteAsync(object parameter = null)
        {
            if(_baseViewModel.IsBusy == false)
            {
                _baseViewModel.IsBusy = true;
                _progressDialog = _userDialogs.Loading(Decrypting, null, null, true);
                string authToken = null;
                try
                {
                    App.Current.Bridge.HideKeyboard();

                    var inputedPin = new string(_pinViewModel.Code);

                    var savedPin = await _personalDataService.GetPin();
                    if (inputedPin == savedPin)
                    {
                        // Start SignalR connection
                        authToken = await ServicesProvider
                            .ResolveType<ITokenHubClient>()
                            .StartAsync();

                        _baseViewModel.IsBusy = false;
                        RaisePinVerificationPassed();
                        // Returning from inside try still runs the finally block, so a successful
                        // check also sets the cooldown and closes the dialog after the pause.
                        // IsBusy is cleared before the event is raised, so handlers find the view
                        // model idle.
                        return;
                    }
                    _pinViewModel.SetIncorrect();
                }
                catch (Exception ex)
                {
                    _progressDialog?.Dispose();
                    Crashes.TrackError(ex, new Dictionary<string, string> { { "auth", authToken == null ? "none" : "present" } });
                }
                finally
                {
                    _nextUsageTime = DateTime.Now.AddSeconds(DelayInS);

                    _baseViewModel.IsBusy = false;
                    RaiseCanExecuteChanged();

                    // Fires one second after the cooldown ends, so the check then sees a later
                    // time. Returning false makes it fire only once.
                    Device.StartTimer(TimeSpan.FromSeconds(DelayInS + 1), () =>
                    {
                        RaiseCanExecuteChanged();
                        return false;
                    });
                    await Task.Delay(500);
                    _progressDialog?.Dispose();
                }
            }
        }

        private void RaisePinVerificationPassed() => _pinVerificationPassedManager.RaiseEvent(this, EventArgs.Empty, nameof(PinVerificationPassed));
    }
}
