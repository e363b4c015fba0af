/*
 * Backs the login screen: it holds the chosen country and the typed phone number, and it builds
 * the commands the view binds to. One personal-data instance from PersonalDataFactory is shared by
 * the logout and save-number commands. NavigateNext combines saving the number with moving on to
 * phone verification, and whether it can run is re-checked after every change to the number.
 */
using System.Windows.Input;
using ESelf.Commands;
using ESelf.Commands.Logic;
using ESelf.Commands.Navigation;
using ESelf.Commands.Profile;
using ESelf.Models;
using ESelf.Services.Factory;
using ESelf.Utils;
using ESelf.ViewModels.Base;
using ESelf.Views;

namespace ESelf.ViewModels
{
    public class LoginViewModel : BaseViewModel,ICountryViewModel
    {
        private CountryModel? _selectedCountry;
        private string? _phoneNumber;

        public CountryModel? SelectedCountry
        {
            get => _selectedCountry;
            set => SetProperty(ref _selectedCountry, value);
        }

        public string? PhoneNumber
        {
            get => _phoneNumber;
            set
            {
                SetProperty(ref _phoneNumber, value);
                // The null-conditional call is needed because NavigateNext is assigned only in the
                // constructor. After that, each edit lets the bound control re-query whether
                // NavigateNext can run.
                NavigateNext?.RaiseCanExecuteChanged();
            }
        }

        public IBaseAsyncCommand NavigateNext { get; }
        public ICommand OpenWebCommand { get; }
        public ICommand LogoutUserCommand { get; }
        public ICommand ShowPopupCommand { get; }
        public ICommand CountrySelectedCommand { get; }
        public ICommand NavigateCommand { get; }
        public ICommand SaveUserNumber { get; }

        public LoginViewModel(LoginView view)
        {
            // The screen starts with the country found under this name already selected.
            SelectedCountry = CountryUtils.GetCountryModelByName("Poland");
            var personalData = PersonalDataFactory.Create();

            CountrySelectedCommand = new CountrySelectedCommand(this);
            // CountrySelectedCommand must be built before this line, because the selector command
            // receives it.
            ShowPopupCommand = new OpenCountrySelectorCommand(this, CountrySelectedCommand);
            OpenWebCommand = new OpenWebCommand(this, Acr.UserDialogs.UserDialogs.Instance);
            LogoutUserCommand = new LogoutUserCommand(this, personalData);
            NavigateCommand = new NavigateFromLoginToPhoneVerificationCommand(view, this);
            SaveUserNumber = new SaveUserNumberPhoneCommand(this, personalData);
            // This is built last because it needs both SaveUserNumber and NavigateCommand to exist
            // already.
            NavigateNext = new ExecuteMultipleCommandsAtOnceCommand(SaveUserNumber, NavigateCommand);
        }
    }
}
