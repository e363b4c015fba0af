/*
 * Slides an AboutAppView in from the left over any ContentView; all animation, busy handling and
 * view creation come from the base command.
 */
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.Views.Other;
using ESelf.Views.Profiles;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;

namespace ESelf.Commands.Navigation
{
    public class NavigateToAboutApplicationCommand : SlideFromLeftCommand<ContentView, AboutAppView>
    {
        public NavigateToAboutApplicationCommand(ContentView view, BaseViewModel baseViewModel)
            : base(view, baseViewModel)
        { }
    }
}
