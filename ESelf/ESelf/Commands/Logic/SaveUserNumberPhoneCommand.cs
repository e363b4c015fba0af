/*
 * Checks and saves a phone number typed without its country prefix. The number is built as "+",
 * then the selected country's numeric code, then the input with its dashes removed.
 * PhoneNumberUtil checks this string against the region for that code, and ExecuteAsync sends the
 * same string to the personal-data service. Errors are passed on to the caller after the busy flag
 * is cleared.
 */
using PhoneNumbers;
using ESelf.Services;
using ESelf.ViewModels.Base;
using Microsoft.AppCenter.Crashes;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ESelf.Commands.Logic
{
    public class SaveUserNumberPhoneCommand : BaseAsyncCommand
    {
        private readonly PhoneNumberUtil _phoneNumberUtil;
        private readonly ICountryViewModel _baseViewModel;
        private readonly IPersonalDataService _personalDataService;

        public SaveUserNumberPhoneCommand(ICountryViewModel baseViewModel, IPersonalDataService personalDataService)
        {
            _phoneNumberUtil = PhoneNumberUtil.GetInstance();

            _baseViewModel = baseViewModel;
            _personalDataService = personalDataService;
        }

        public override bool CanExecute(object parameter)
        {
            // A parameter that is not a string, or text of fewer than two characters, is rejected
            // before any parsing. Example: country code "48" and input "123-456-789" give
            // "+48123456789", which is then checked against the region PhoneNumberUtil returns for
            // 48.
            if (parameter is string rawPhoneNumber && rawPhoneNumber?.Length > 1)
            {
                string formatted = "+" + _baseViewModel.SelectedCountry.CountryCode + rawPhoneNumber?.Replace("-", "");
                // int.Parse throws if the country code is not numeric; text that does not parse as
                // a number, such as "--", is not possible.
                string region = _phoneNumberUtil.GetRegionCodeForCountryCode(int.Parse(_baseViewModel.SelectedCountry.CountryCode));
                return _phoneNumberUtil.IsPossibleNumber(formatted, region);
            }
            return false;
        }

        public override async Task ExecuteAsync(object parameter = null)
        {
            if (_baseViewModel.IsBusy == false)
            {
                // ExecuteAsync does not call CanExecute again, so any string that reaches it is
                // saved without the possibility check.
                if (parameter is string rawPhoneNumber)
                {
                    _baseViewModel.IsBusy = true;

                    try
                    {
                        await _personalDataService.SetPhoneNumber("+" + _baseViewModel.SelectedCountry.CountryCode + rawPhoneNumber.Replace("-", ""));
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                    finally
                    {
                        _baseViewModel.IsBusy = false;
                    }
                }
            }
        }
    }
}
