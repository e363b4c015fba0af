using System.Threading.Tasks;
using ESelf.Interfaces;
using ESelf.ViewModels;
using ESelf.ViewModels.Other;
using ESelf.Views.Base;
using ESelf.Views.Commons;

namespace ESelf.Views.Other
{
    /// <summary>
    /// Weryfikacja tożsamości
    /// </summary>
    public partial class DeleteAccountConfirmationView : ViewWithMenu
    {
        /// <summary>
        /// Binds each box to its view-model property by name, so the bindings resolve against
        /// whatever BindingContext the page holds when they are read.
        /// </summary>
        protected override Task OnAppearingAsync()
        {
            FirstChar.SetBinding(PinEntry.TextProperty, nameof(DeleteAccountConfirmationViewModel.FirstChar));
            SecondChar.SetBinding(PinEntry.TextProperty, nameof(DeleteAccountConfirmationViewModel.SecondChar));
            ThirdChar.SetBinding(PinEntry.TextProperty, nameof(DeleteAccountConfirmationViewModel.ThirdChar));
            FourthChar.SetBinding(PinEntry.TextProperty, nameof(DeleteAccountConfirmationViewModel.FourthChar));
            FifthChar.SetBinding(PinEntry.TextProperty, nameof(DeleteAccountConfirmationViewModel.FifthChar));
            SixthChar.SetBinding(PinEntry.TextProperty, nameof(DeleteAccountConfirmationViewModel.SixthChar));

            FirstChar.Completed += (s, e) => SecondChar.Focus();
            // Focus only moves forward. A box cleared back to empty keeps the cursor where it is,
            // so deleting a digit never jumps to the previous box.
            FirstChar.TextChanged += (s, e) => { if (!string.IsNullOrEmpty(FirstChar.Text)) { SecondChar.Focus(); } };
            SecondChar.TextChanged += (s, e) => { if (!string.IsNullOrEmpty(SecondChar.Text)) { ThirdChar.Focus(); } };
            ThirdChar.TextChanged += (s, e) => { if (!string.IsNullOrEmpty(ThirdChar.Text)) { FourthChar.Focus(); } };
            FourthChar.TextChanged += (s, e) => { if (!string.IsNullOrEmpty(FourthChar.Text)) { FifthChar.Focus(); } };
            // The sixth box has no handler, so the cursor stays there after the last digit.
            FifthChar.TextChanged += (s, e) => { if (!string.IsNullOrEmpty(FifthChar.Text)) { SixthChar.Focus(); } };
            return base.OnAppearingAsync();
        }
    }
}
