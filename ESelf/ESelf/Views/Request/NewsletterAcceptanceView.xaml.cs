/*
 * Builds the page's view model from the request DTO and makes it the binding context. It also
 * listens to the view model's PIN model: a "Cleaned" notification puts focus on the first PIN box
 * and scrolls it into view after a 150 ms pause. On appearing, the page hides the header text and
 * loads the first user profile.
 */
using ESelf.Models;
using ESelf.ViewModels.Request;
using ESelf.Views.Base;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Request
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsletterAcceptanceView : ViewWithMenu
    {
        private readonly NewsletterAcceptanceViewModel _vm;
        /// <summary>
        /// Leaves _vm null, so Appearing would throw on a page built only through this constructor.
        /// </summary>
        public NewsletterAcceptanceView()
            => InitializeComponent();

        public NewsletterAcceptanceView(NewsletterTransactionRequestForMobileDTO dto) : this()
        {
            BindingContext = _vm = new NewsletterAcceptanceViewModel(this, dto);
            _vm.PinViewModel.PropertyChanged += OnPinPropertyChanged;
        }

        private async void OnPinPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Cleaned")
            {
                FirstChar.Focus();
                // The position is captured before the delay, so the scroll goes to where the box
                // was right after focusing.
                Point point = ScreenCoords.GetScreenCoords(FirstChar);
                await Task.Delay(150);
                await scrollView.ScrollToAsync(point.X, point.Y, true);
            }
        }

        private void Appearing(object sender, EventArgs e)
        {
            App.Current.HeaderTextVisibleController.Visible = false;
            _vm.LoadFirstUserProfileCommand.Execute(null);
        }
    }
}
