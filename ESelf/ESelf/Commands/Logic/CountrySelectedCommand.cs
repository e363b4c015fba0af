/*
 * Sets a CountryModel passed as the command parameter as the parent view model's selected country,
 * guarded by the parent's busy flag. Any error from the setter is logged to App Center Crashes and
 * swallowed.
 */
using ESelf.ViewModels.Base;
using Microsoft.AppCenter.Crashes;
using System;
using System.Threading.Tasks;
using ESelf.Models;

namespace ESelf.Commands.Logic
{
    public class CountrySelectedCommand : BaseAsyncCommand
    {
        private readonly ICountryViewModel _parent;

        public CountrySelectedCommand(ICountryViewModel parent) : base()
        {
            _parent = parent;
        }

        /// <summary>
        /// Allows only a CountryModel, the one parameter ExecuteAsync acts on.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            return parameter is CountryModel;
        }

        public override async Task ExecuteAsync(object parameter = null)
        {
            if (_parent.IsBusy == false)
            {
                if (parameter is CountryModel country)
                {
                    _parent.IsBusy = true;
                    try
                    {
                        _parent.SelectedCountry = country;
                    }
                    catch (Exception ex)
                    {
                        Crashes.TrackError(ex);
                    }
                    // This reset is not in a finally block, but the catch takes every Exception,
                    // so the flag is still cleared after a failed set.
                    _parent.IsBusy = false;
                }
            }
        }
    }
}
