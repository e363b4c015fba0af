/*
 * Adds a chosen country to the base busy and status members.
 */
using ESelf.Models;

namespace ESelf.ViewModels.Base
{
    public interface ICountryViewModel : IBaseViewModel
    {
        CountryModel SelectedCountry { get; set; }
    }
}
