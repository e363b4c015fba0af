/*
 * Fades from any ContentView to a new MainPersonalScreenView, relying entirely on the generic
 * fade-in command with no added logic.
 */
using ESelf.ViewModels.Base;
using ESelf.Views.Main;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;

namespace ESelf.Commands.Navigation
{
    public class FadeToMainScreenCommand : FadeInCommand<ContentView, MainPersonalScreenView>
    {
        public FadeToMainScreenCommand(ContentView view, BaseViewModel baseViewModel) : base(view, baseViewModel)
        { }
    }
}
