/*
 * Keeps one CountryModel in a bindable property, so a page can bind a country to this view through
 * the Xamarin.Forms property system rather than a plain field.
 */
using ESelf.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Controls
{
    /// <summary>
    /// A country's flag, calling code and name.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CountryControl : ContentView
    {
        /// <summary>
        /// Registered with no default value or change callback, so Country starts null and setting
        /// it only stores the value.
        /// </summary>
        public static readonly BindableProperty CountryProperty =
            BindableProperty.Create(nameof(Country), typeof(CountryModel), typeof(CountryControl));

        public CountryModel Country
        {
            get => (CountryModel)GetValue(CountryProperty);
            set => SetValue(CountryProperty, value);
        }

        public CountryControl()
        {
            InitializeComponent();
        }
    }
}
