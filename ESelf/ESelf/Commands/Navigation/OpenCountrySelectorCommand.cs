/*
 * Opens a country selection popup for the CountryModel passed as the parameter. The command hands
 * the popup the command it should run when a country is picked. It pushes the popup first and then
 * lets it load its countries. IsBusy covers the whole sequence, and errors are reported to App
 * Center Crashes.
 */
using ESelf.Models;
using ESelf.Popups;
using ESelf.ViewModels.Base;
using Microsoft.AppCenter.Crashes;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ESelf.Commands.Navigation
{
    public class OpenCountrySelectorCommand : BaseAsyncCommand
    {
        private readonly IBaseViewModel _parent;
        private readonly ICommand _countrySelectedCommand;

        public OpenCountrySelectorCommand(IBaseViewModel parent, ICommand countrySelectedCommand)
        {
            this._parent = parent;
            _countrySelectedCommand = countrySelectedCommand;
        }

        public override async Task ExecuteAsync(object parameter = null)
        {
            // The call is ignored while the parent is busy or when the parameter is not a
            // CountryModel.
            if (_parent.IsBusy == false && parameter is CountryModel phoneAndCountry)
            {
                _parent.IsBusy = true;
                try
                {
                    var popup = new ChooseCountryPopup(phoneAndCountry) { CountrySelectedCommand = this._countrySelectedCommand };
                    await PopupNavigation.Instance.PushAsync(popup);
                    // Countries load only after the popup is on screen, so busy stays set until
                    // loading finishes.
                    await popup.LoadCountries();
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                }
                // This is reached after an error too, because the catch swallows the exception.
                _parent.IsBusy = false;
            }
        }
    }
}
