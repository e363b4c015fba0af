/*
 * Slides a DeleteAccountConfirmationView in from the left over any ContentView, with all behaviour
 * inherited from the base.
 */
using ESelf.ViewModels.Base;
using ESelf.Views.Other;
using Xamarin.Forms;

namespace ESelf.Commands.Navigation
{
    public class NavigateToConfirmDeleteAccountCommand : SlideFromLeftCommand<ContentView, DeleteAccountConfirmationView>
    {
        public NavigateToConfirmDeleteAccountCommand(ContentView view, BaseViewModel baseViewModel)
            : base(view, baseViewModel)
        { }
    }
}
