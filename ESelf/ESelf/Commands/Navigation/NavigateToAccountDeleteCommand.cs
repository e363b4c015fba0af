/*
 * Slides a DeleteAccountView in from the left over any ContentView, reusing the generic left slide
 * command without changes.
 */
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.Views.Other;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ESelf.Commands.Navigation
{
    public class NavigateToAccountDeleteCommand : SlideFromLeftCommand<ContentView, DeleteAccountView>
    {
        public NavigateToAccountDeleteCommand(ContentView view, BaseViewModel baseViewModel)
            : base(view, baseViewModel)
        { }
    }
}
