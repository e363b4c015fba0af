/*
 * Slides the profiles ListView in from the left over any ContentView, with all behaviour inherited
 * from the base.
 */
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.Views.Profiles;
using Xamarin.Forms;
using ListView = ESelf.Views.Profiles.ListView;

namespace ESelf.Commands.Navigation
{
    public class NavigateToUserProfilesCommand : SlideFromLeftCommand<ContentView, ListView>
    {
        public NavigateToUserProfilesCommand(ContentView view, BaseViewModel baseViewModel)
            : base(view, baseViewModel)
        { }
    }
}
