/*
 * Page that binds a shopping transaction to a view model built from the transaction data and the
 * page itself. When the PIN view model reports "Cleaned", the first PIN field is focused and
 * scrolled into view. On appearing, the header text is hidden and the first user profile loads.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Threading.Tasks;
using System.ComponentModel;

using ESelf.Models;
using ESelf.ViewModels.Request;

namespace ESelf.Views.Request
{
    /// <summary>
    /// Page view for shopping acceptance, takes parameter of type [<see cref="ShoppingAcceptanceViewModel"/>]
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShoppingAcceptanceView : Base.ViewWithMenu
    {
        /// <summary>
        /// Assigned only by the constructor that takes the transaction.
        /// </summary>
        readonly ShoppingAcceptanceViewModel _vm;

        public ShoppingAcceptanceView()
        {
            InitializeComponent();
        }

        public ShoppingAcceptanceView(ShoppingTransactionRequestForMobileDTO dto) : this()
        {
            BindingContext = _vm = new ShoppingAcceptanceViewModel(this, dto);
        
            // Links PIN clearing to refocusing and scrolling on this page.
            _vm.PinViewModel.PropertyChanged += OnPinPropertyChanged;

        }

        private async void OnPinPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Cleaned")
            {
                FirstChar.Focus();
                // The position is taken before the delay, so the scroll goes to where the field
                // was at focus time.
                Point point = ScreenCoords.GetScreenCoords(FirstChar);

                // delay scroll for 150ms for animation
                await Task.Delay(150);

                await scrollView.ScrollToAsync(point.X, point.Y, true);
            }

        }

        private void Appearing(object sender, EventArgs e)
        {
            // Header text stays hidden while this page shows.
            App.Current.HeaderTextVisibleController.Visible = false;

            _vm.LoadFirstUserProfileCommand.Execute(null);
        }
    }
}
