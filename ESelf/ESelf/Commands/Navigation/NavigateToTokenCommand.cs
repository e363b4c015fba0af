/*
 * Fades a TokenView in over any ContentView, relying entirely on the generic fade-in command.
 */
using ESelf.ViewModels.Base;
using ESelf.Views.Main;
using Xamarin.Forms;

namespace ESelf.Commands.Navigation
{
    public class NavigateToTokenCommand : FadeInCommand<ContentView, TokenView>
    {
        public NavigateToTokenCommand(ContentView view, BaseViewModel baseViewModel)
            : base(view, baseViewModel)
        { }
    }
}
