/*
 * Shows a shopping confirmation page that hides the app-wide header text, loads its layout, and
 * can bind a view model built from this page and a supplied model.
 */
using ESelf.Models;
using ESelf.ViewModels.Request;
using ESelf.Views.Base;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Request
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShoppingConfirmationView : ViewWithMenu
    {
        public ShoppingConfirmationView()
        {
            App.Current.HeaderTextVisibleController.Visible = false;
            InitializeComponent();

        }

        /// <summary>
        /// Chaining to the parameterless constructor hides the header and loads the layout before
        /// the binding context is assigned.
        /// </summary>
        public ShoppingConfirmationView(ShoppingProfileAndDtoModel dto) : this()
        {
            BindingContext = new ShoppingConfirmationViewModel(this, dto);
        }
    }
}
