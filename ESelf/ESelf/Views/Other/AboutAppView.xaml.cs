/*
 * Builds the about-app page from its XAML, hides the app-wide header text, then binds a view model
 * that is handed this page.
 */
using Acr.UserDialogs;
using ESelf.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Other
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutAppView : ViewWithMenu
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public AboutAppView()
        {
            InitializeComponent();
            //// wyłączenie tekstu nagłówka
            App.Current.HeaderTextVisibleController.Visible = false;
            // Set after InitializeComponent, so the XAML-built controls already exist when the
            // view model receives this page.
            this.BindingContext = new ESelf.ViewModels.Other.AboutAppViewModel(this);
        }
    }
}
