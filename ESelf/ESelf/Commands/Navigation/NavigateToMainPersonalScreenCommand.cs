/*
 * Slides a MainPersonalScreenView in from the left over any ContentView, relying entirely on the
 * base command with no added logic.
 */
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.Views.Main;
using Xamarin.Forms;

namespace ESelf.Commands.Navigation
{
    public class NavigateToMainPersonalScreenCommand : SlideFromLeftCommand<ContentView, MainPersonalScreenView>
    {
        public NavigateToMainPersonalScreenCommand(ContentView view, BaseViewModel baseViewModel)
            : base(view, baseViewModel)
        { }
    }
}
