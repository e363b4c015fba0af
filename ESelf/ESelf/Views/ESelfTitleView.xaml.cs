/*
 * A title bar view that fades a heading in or out and resizes the logo whenever the app-wide
 * header visibility controller raises PropertyChanged. Both animations run together, and hiding
 * re-checks the setting once it finishes.
 */
using System;
using System.Threading.Tasks;
using ESelf.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ESelfTitleView
    {
        const double SmallLogo = 32;
        const double BigLogo = 42;

        public ESelfTitleView()
        {
            InitializeComponent();
            App.Current.HeaderTextVisibleController.PropertyChanged += ChangeVisibility;
        }

        async void ChangeVisibility(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var controller = sender as Services.HeaderTextVisibleController;

            // Returns when the heading already matches the setting; mid fade-out the heading still
            // counts as visible, so a switch back to visible returns here.
            if (controller == null || controller.Visible == headingText.IsVisible) return;

            // Shown before animating, so the fade-in is seen and the fade-out stays visible until
            // it ends.
            headingText.IsVisible = true;

            if (controller.Visible)
            {
                headingText.Opacity = 0;
                // The logo grows from its current rendered Height to 42 over the same 500 ms as
                // the fade-in.
                await Task.WhenAll(headingText.FadeTo(1, 500, Easing.CubicInOut), logo.AnimateDoublePropertyTo(v => logo.HeightRequest = v, logo.Height, BigLogo, 500, Easing.CubicInOut));
            }
            else
            {
                await Task.WhenAll(headingText.FadeTo(0, 250, Easing.CubicInOut), logo.AnimateDoublePropertyTo(v => logo.HeightRequest = v, logo.Height, SmallLogo, 250, Easing.CubicInOut));
                headingText.IsVisible = false;
                // Shown again if the setting turned back to visible while the heading hid.
                if (controller.Visible) ChangeVisibility(sender, e);
            }
        }
    }
}
