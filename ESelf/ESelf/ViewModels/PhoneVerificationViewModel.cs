/*
 * Drives SMS code verification: six one-character fields are joined into Code, and the view model
 * reacts to events from the phone login service. Showing the page requests an SMS and then starts
 * a 30-second resend countdown. A received code fills the fields and is confirmed at once. A wrong
 * code clears the fields and shows the error message, and a successful login moves on to the
 * introduction screen. The back button slides back to LoginView.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using ESelf.Commands;
using ESelf.Commands.Logic;
using ESelf.Commands.Navigation;
using ESelf.Services;
using ESelf.Services.Factory;
using ESelf.ViewModels.Base;
using ESelf.Views;

namespace ESelf.ViewModels
{
    public class PhoneVerificationViewModel : BaseViewModel, IBackButton
    {
        /// <summary>
        /// Holds the name "WrongSMSCode", which is raised as a property change when a wrong code
        /// arrives, so observers can react to that event by name.
        /// </summary>
        public const string WrongSmsProperty = nameof(WrongSMSCode);
        private readonly IPhoneLoginService _phoneLoginService;

        private bool _loggedIn;
        private bool _wrongCode;
        private string _firstChar;
        private string _secondChar;
        private string _thirdChar;
        private string _fourthChar;
        private string _fifthChar;
        private string _sixthChar;

        public bool LoggedIn
        {
            get => _loggedIn;
            set => SetProperty(ref _loggedIn, value);
        }

        public bool WrongCode
        {
            get => _wrongCode;
            set => SetProperty(ref _wrongCode, value);
        }

        /// <summary>
        /// Joins the first character of each field into a six-character string, and an empty or
        /// null field becomes '\0'. For example, entering only 1, 2 and 3 yields "123" followed by
        /// three '\0' characters. Reading Code also resets WrongCode to false.
        /// </summary>
        public string? Code
        {
            get
            {
                WrongCode = false;
                var smsArray = new char[6];
                smsArray[0] = FirstChar?.FirstOrDefault() ?? default;
                smsArray[1] = SecondChar?.FirstOrDefault() ?? default;
                smsArray[2] = ThirdChar?.FirstOrDefault() ?? default;
                smsArray[3] = FourthChar?.FirstOrDefault() ?? default;
                smsArray[4] = FifthChar?.FirstOrDefault() ?? default;
                smsArray[5] = SixthChar?.FirstOrDefault() ?? default;

                return new string(smsArray);
            }
        }

        public string? FirstChar
        {
            get => _firstChar;
            set
            {
                SetProperty(ref _firstChar, value);
                // Each character setter raises a change for Code, because Code is computed from
                // all six fields and has no setter of its own.
                OnPropertyChanged(nameof(Code));
            }
        }

        public string? SecondChar
        {
            get => _secondChar;
            set
            {
                SetProperty(ref _secondChar, value);
                OnPropertyChanged(nameof(Code));
            }
        }

        public string? ThirdChar
        {
            get => _thirdChar;
            set
            {
                SetProperty(ref _thirdChar, value);
                OnPropertyChanged(nameof(Code));
            }
        }

        public string? FourthChar
        {
            get => _fourthChar;
            set
            {
                SetProperty(ref _fourthChar, value);

                OnPropertyChanged(nameof(Code));
            }
        }

        public string? FifthChar
        {
            get => _fifthChar;
            set
            {
                SetProperty(ref _fifthChar, value);

                OnPropertyChanged(nameof(Code));
            }
        }

        public string? SixthChar
        {
            get => _sixthChar;
            set
            {
                SetProperty(ref _sixthChar, value);
                OnPropertyChanged(nameof(Code));
            }
        }

        public IBaseAsyncCommand NavigateFromPhoneVerificationToIntroductionCommand { get; }
        public ICommand RequestPhoneVerificationCodeCommand { get; }
        public ICommand ConfirmSMSCodeCommand { get; }
        public ICommand NavigateToPhoneVerificationCommand { get; }
        public PhoneVerificationTimer PhoneVerificationTimer { get; } = new();

        public PhoneVerificationViewModel(PhoneVerificationView view)
        {
            // The service is created first because the commands below take it, and its three
            // events are then wired to handlers in this class.
            _phoneLoginService = PhoneLoginFactory.Create();
            NavigateFromPhoneVerificationToIntroductionCommand = new NavigateFromPhoneVerificationToIntroductionCommand(view, this);
            RequestPhoneVerificationCodeCommand = new RequestPhoneVerificationCodeCommand(this, PhoneVerificationTimer, _phoneLoginService);
            ConfirmSMSCodeCommand = new ConfirmSMSCodeCommand(this, _phoneLoginService);
            _phoneLoginService.CodeReceived += ReceivedCode;
            _phoneLoginService.LoggedIn += UserLoggedIn;
            _phoneLoginService.WrongSMS += WrongSMSCode;
            NavigateToPhoneVerificationCommand = new SlideFromLeftCommand<PhoneVerificationView, LoginView>(view, this);
        }

        private async void WrongSMSCode(Exception ex)
        {
            // The fields are cleared before WrongCode is set, because any read of Code prompted by
            // these changes resets WrongCode to false.
            FirstChar = SecondChar = ThirdChar = FourthChar = FifthChar = SixthChar = "";
            WrongCode = true;
            OnPropertyChanged(WrongSmsProperty);
            await UserDialogs.Instance.AlertAsync(ex.Message);
        }

        private async void UserLoggedIn(string _)
        {
            LoggedIn = true;
            // IsBusy is cleared before navigating, so the page is no longer marked busy while
            // navigation runs.
            IsBusy = false;
            await NavigateFromPhoneVerificationToIntroductionCommand.ExecuteAsync();
        }

        public bool BackButtonPressed()
        {
            NavigateToPhoneVerificationCommand.Execute(null);
            // Returns true in every case, after sliding back to LoginView.
            return true;
        }

        private void ReceivedCode(string codeAsString)
        {
            // The code must have at least six characters: a shorter string throws
            // IndexOutOfRangeException, and any characters past the sixth are ignored.
            FirstChar = codeAsString[0].ToString();
            SecondChar = codeAsString[1].ToString();
            ThirdChar = codeAsString[2].ToString();
            FourthChar = codeAsString[3].ToString();
            FifthChar = codeAsString[4].ToString();
            SixthChar = codeAsString[5].ToString();

            // Confirms the code just assembled from the six fields, without waiting for user
            // input.
            ConfirmSMSCodeCommand.Execute(Code);
        }

        public async Task OnAppearing()
        {
            await _phoneLoginService.RequestSMSConfirmation();
            // The target is set only after the SMS request completes, so a request that throws
            // leaves the countdown unstarted.
            PhoneVerificationTimer.TargetTime = DateTime.Now.AddSeconds(30);
        }
    }
}
