/*
 * Slides the LoginView in from the left after storing RestartPasswordMode as false in Preferences,
 * so the login screen opens in its normal mode.
 */
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.Views;
using Microsoft.AppCenter.Crashes;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ESelf.Commands.Navigation
{
    public class NavigateToLoginViewCommand : SlideFromLeftCommand<ContentView, LoginView>
    {
        public NavigateToLoginViewCommand(ContentView view, BaseViewModel baseViewModel)
            : base(view, baseViewModel)
        { }

        public override Task ExecuteAsync(object parameter = null)
        {
            // This is written before delegating, so the stored value is already in place when the
            // base creates the target view.
            Preferences.Set("RestartPasswordMode", false);
            return base.ExecuteAsync(parameter);
        }
    }
}
