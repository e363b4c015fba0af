/*
 * Shows a searchable list of countries and passes the chosen one to a command the caller supplies.
 * LoadCountries builds the list from ISO 3166 regions and their phone dialing codes, fills
 * VisibleCountries and binds the list and the current-country control, so it must run before the
 * search bar is used. Search text filters the shared static list into VisibleCountries, and
 * tapping an item sets SelectedCountry. Confirm runs CountrySelectedCommand with that choice and
 * closes the popup.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ESelf.Models;
using ESelf.Utils;
using PhoneNumbers;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace ESelf.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChooseCountryPopup
    {
        #region Private Fields

        /// <summary>
        /// Static, so all instances share it; each LoadCountries call replaces it, and search
        /// filters whichever list was built last.
        /// </summary>
        private static List<CountryModel> s_countries;

        private CountryModel _selectedCountry;

        #endregion

        #region Constructors

        public ChooseCountryPopup(CountryModel selectedCountry)
        {
            InitializeComponent();
            // CurrentCountryControl shows this value only after LoadCountries binds it.
            SelectedCountry = selectedCountry;
        }

        #endregion

        #region Public Properties

        public ICommand CountrySelectedCommand { get; set; }

        public ObservableCollection<CountryModel> VisibleCountries { get; private set; }

        public CountryModel SelectedCountry
        {
            get => _selectedCountry;
            set
            {
                _selectedCountry = value;
                OnPropertyChanged(nameof(SelectedCountry));
            }
        }

        #endregion

        #region Event Handlers

        private void CloseBtn_Clicked(object sender, System.EventArgs e)
        {
            PopupNavigation.Instance.PopAsync();
        }

        private void ConfirmBtn_Clicked(object sender, System.EventArgs e)
        {
            // If no command was assigned, confirming just closes. The argument is null if the list
            // selection was cleared.
            CountrySelectedCommand?.Execute(SelectedCountry);
            PopupNavigation.Instance.PopAsync();
        }

        #endregion

        #region Public Methods

        public Task LoadCountries()
        {
            PhoneNumberUtil phoneNumberUtil = PhoneNumberUtil.GetInstance();

            s_countries = new List<CountryModel>();

            List<RegionInfo> regions = CountryUtils.GetCountriesByIso3166();

            // For example, region "US" gives code "1" and a flag file named "us".
            s_countries.AddRange(regions.Select(region => new CountryModel
            {
                CountryCode = phoneNumberUtil.GetCountryCodeForRegion(region.TwoLetterISORegionName).ToString(),
                CountryName = region.EnglishName,
                FlagUrl = "https://hatscripts.github.io/circle-flags/flags/" + region.TwoLetterISORegionName.ToLower() + ".svg"
            }));

            VisibleCountries = new ObservableCollection<CountryModel>(s_countries);

            CommonCountriesList.SetBinding(ItemsView.ItemsSourceProperty,
                                   new Binding(nameof(VisibleCountries), source: this));

            CurrentCountryControl.SetBinding(Controls.CountryControl.CountryProperty,
                                   new Binding(nameof(SelectedCountry), source: this));

            // All the work above is synchronous, so the returned task is already complete.
            return Task.CompletedTask;
        }

        #endregion

        #region Private Methods

        private void SearchBar_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // VisibleCountries is null until LoadCountries runs.
            VisibleCountries.Clear();

            // Case-insensitive substring match on name or code: "ger" matches "Germany", and "44"
            // matches code "44". Blank text restores the full list.
            var countries = !string.IsNullOrWhiteSpace(SearchBar.Text)
                ? s_countries.Where(country => country.CountryName.Contains(SearchBar.Text, System.StringComparison.InvariantCultureIgnoreCase) ||
                                               country.CountryCode.Contains(SearchBar.Text, System.StringComparison.InvariantCultureIgnoreCase))
                : s_countries;

            countries.ForEach(country => VisibleCountries.Add(country));
        }

        private void CommonCountriesList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection sets null.
            SelectedCountry = e.CurrentSelection.FirstOrDefault() as CountryModel;
        }

        #endregion
    }
}
