/*
 * Confirms account deletion with a six-character SMS code. On appearing it requests a code and
 * then sets a 30-second timer target. The phone login service drives the rest through three
 * events: CodeReceived fills the six single-character fields, WrongSMS clears them and shows the
 * error, and LoggedIn deletes the account and navigates to the login view. Every character setter
 * also raises a change notification for Code, whose getter assembles the six fields into one
 * string.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using ESelf.Commands;
using ESelf.Commands.Logic;
using ESelf.Commands.Navigation;
using ESelf.Commands.Profile;
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.Views.Other;
using Xamarin.Forms;

namespace ESelf.ViewModels.Other
{
    public class DeleteAccountConfirmationViewModel : BaseViewModel, IBackButton
    {
        /// <summary>
        /// Raised after a wrong code as an extra property name, alongside WrongCode's own
        /// notification.
        /// </summary>
        public const string WrongSmsProperty = "WrongSMSCode";

        public PhoneVerificationTimer PhoneVerificationTimer { get; } = new PhoneVerificationTimer();


        private bool _wrongCode;

        public bool WrongCode
        {
            get => _wrongCode;
            set => SetProperty(ref _wrongCode, value);
        }

        public string Code
        {
            get
            {
                // Reading Code clears the wrong-code flag, so that flag lasts only until the next
                // read, and any edit to a character box prompts such a read through the Code
                // notification.
                WrongCode = false;
                
                // Empty or null boxes become '\0', so the result always has six characters; for
                // example, only "1" and "2" entered gives "12" followed by four '\0' characters.
                var code = new char[6];

                code[0] = FirstChar?.FirstOrDefault() ?? '\0';
                code[1] = SecondChar?.FirstOrDefault() ?? '\0';
                code[2] = ThirdChar?.FirstOrDefault() ?? '\0';
                code[3] = FourthChar?.FirstOrDefault() ?? '\0';
                code[4] = FifthChar?.FirstOrDefault() ?? '\0';
                code[5] = SixthChar?.FirstOrDefault() ?? '\0';

                return new string(code);
            }    
        }

        private string _firstChar;

        public string FirstChar
        {
            get => _firstChar;
            set
            {
                SetProperty(ref _firstChar, value);
                OnPropertyChanged(nameof(Code));
            }
        }

        private string _secondChar;

        public string SecondChar
        {
            get => _secondChar;
            set
            {
                SetProperty(ref _secondChar, value);
                OnPropertyChanged(nameof(Code));
            }
        }

        private string _thirdChar;

        public string ThirdChar
        {
            get => _thirdChar;
            set
            {
                SetProperty(ref _thirdChar, value);
                OnPropertyChanged(nameof(Code));
            }
        }

        private string _fourthChar;

        public string FourthChar
        {
            get => _fourthChar;
            set
            {
                SetProperty(ref _fourthChar, value);
                OnPropertyChanged(nameof(Code));
            }
        }

        private string _fifthChar;

        public string FifthChar
        {
            get => _fifthChar;
            set
            {
                SetProperty(ref _fifthChar, value);
                OnPropertyChanged(nameof(Code));
            }
        }

        private string _sixthChar;

        public string SixthChar
        {
            get => _sixthChar;
            set
            {
                SetProperty(ref _sixthChar, value);
                OnPropertyChanged(nameof(Code));
            }
        }

        public ICommand NavigateToAccountDeleteCommand { get; }
        public IBaseAsyncCommand RequestPhoneVerificationCodeCommand { get; }
        public ICommand ConfirmSMSCodeCommand { get; }

        private ICommand DeleteUserAccountCommand { get; }

        private ICommand NavigateToLoginViewCommand { get; }

        private readonly IPhoneLoginService _phoneLoginService;

        public DeleteAccountConfirmationViewModel(ContentView view)
        {
            _phoneLoginService = ServicesProvider.ResolveType<IPhoneLoginService>();
            
            DeleteUserAccountCommand = new DeleteUserAccountCommand(this, ServicesProvider.ResolveType<IUserService>(), App.Current.Bridge);
            NavigateToLoginViewCommand = new NavigateToLoginViewCommand(view, this);

            NavigateToAccountDeleteCommand = new NavigateToAccountDeleteCommand(view, this)
                .SetFadeEnabled(false)
                .SetAnimationDuration(250);

            RequestPhoneVerificationCodeCommand = new RequestPhoneVerificationCodeCommand(this, PhoneVerificationTimer, _phoneLoginService);
            ConfirmSMSCodeCommand = new ConfirmSMSCodeCommand(this, _phoneLoginService);

            // These service events, not the commands' return values, decide what happens after a
            // code is requested or confirmed.
            _phoneLoginService.CodeReceived += ReceivedCode;
            _phoneLoginService.LoggedIn += ContinueDeleteAccount;
            _phoneLoginService.WrongSMS += WrongSmsCode;
        }

        /// <summary>
        /// Runs on a successful SMS login and clears the busy state. It then deletes the account
        /// and moves to the login view through one combined command. The string argument is not
        /// used.
        /// </summary>
        private void ContinueDeleteAccount(string obj)
        {
            IsBusy = false;

            var commands = new ExecuteMultipleCommandsAtOnceCommand(DeleteUserAccountCommand, NavigateToLoginViewCommand);

            commands.Execute(null);
        }

        private async void WrongSmsCode(Exception ex)
        {
            // The chained assignment sets all six boxes to empty, and each setter raises its own
            // Code notification.
            FirstChar =
                SecondChar =
                    ThirdChar =
                        FourthChar =
                            FifthChar =
                                SixthChar = string.Empty;

            // The fields are cleared and flagged before the alert is awaited, so the reset does
            // not wait for the user to dismiss the dialog.
            WrongCode = true;
            OnPropertyChanged(WrongSmsProperty);

            await UserDialogs.Instance.AlertAsync(ex.Message);
        }

        public async Task OnApperaing()
        {
            await RequestPhoneVerificationCodeCommand.ExecuteAsync();
            // The 30 seconds count from when the request finishes, not from when the screen
            // appeared.
            PhoneVerificationTimer.TargetTime = DateTime.Now.AddSeconds(30);
        }

        public bool BackButtonPressed()
        {
            // Returns to the account-delete screen with true as the command parameter, then
            // reports the press as handled.
            NavigateToAccountDeleteCommand.Execute(true);
            return true;
        }

        private void ReceivedCode(string codeAsString)
        {
            // Takes indexes 0 to 5 and ignores any further characters; a string shorter than six
            // throws IndexOutOfRangeException, and a null one throws NullReferenceException.
            FirstChar = codeAsString[0].ToString();
            SecondChar = codeAsString[1].ToString();
            ThirdChar = codeAsString[2].ToString();
            FourthChar = codeAsString[3].ToString();
            FifthChar = codeAsString[4].ToString();
            SixthChar = codeAsString[5].ToString();
        }
    }
}
