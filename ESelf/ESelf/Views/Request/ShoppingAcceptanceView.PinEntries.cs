/*
 * Binds the four PIN entry fields of the shopping acceptance page to the matching character
 * properties under the binding context's PinViewModel, and repeats this each time the binding
 * context changes, so typed characters and model values stay in sync both ways.
 */
using ESelf.ViewModels.Request;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ESelf.Views.Base;

namespace ESelf.Views.Request
{
    public partial class ShoppingAcceptanceView : ViewWithMenu
    {
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            BindPinEntries();
        }

        private void BindPinEntries()
        {
            // Each path such as "PinViewModel.FirstChar" resolves against the current binding
            // context. The null-conditional call skips any entry field that is null.
            FirstChar?.SetBinding(Entry.TextProperty, nameof(ShoppingAcceptanceViewModel.PinViewModel) + ".FirstChar", BindingMode.TwoWay);
            SecondChar?.SetBinding(Entry.TextProperty, nameof(ShoppingAcceptanceViewModel.PinViewModel) + ".SecondChar", BindingMode.TwoWay);
            ThirdChar?.SetBinding(Entry.TextProperty, nameof(ShoppingAcceptanceViewModel.PinViewModel) + ".ThirdChar", BindingMode.TwoWay);
            FourthChar?.SetBinding(Entry.TextProperty, nameof(ShoppingAcceptanceViewModel.PinViewModel) + ".FourthChar", BindingMode.TwoWay);
        }
    }
}
