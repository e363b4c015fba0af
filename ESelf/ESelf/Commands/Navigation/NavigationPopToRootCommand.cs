/*
 * Returns the navigation stack to its root without animation. The command expects its view to sit
 * in a Grid whose first child is the root view and whose later children are stacked layers. It
 * removes every layer above the root and restores the root's opacity and translation. It then
 * rebinds the back button and hands the parameter to the root. Finally it shows or hides the
 * shared menu container depending on whether the root carries a menu. The whole run happens
 * synchronously under the IsBusy guard.
 */
using ESelf.ViewModels.Base;
using ESelf.Views.Base;
using Microsoft.AppCenter.Crashes;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ESelf.Commands.Navigation
{
    public class NavigationPopToRootCommand : BaseAsyncCommand
    {
        /// <summary>
        /// The menu height is used both for the container and as the root's bottom margin, so the
        /// content ends where the menu starts.
        /// </summary>
        private const int MenuHeight = 60;
        private const string MenuBackground = "#00356A";
        private const string MenuContainerViewElementName = "MenuContainer";

        private readonly ContentView _view;

        private readonly IBaseViewModel _baseViewModel;

        public NavigationPopToRootCommand(ContentView view, IBaseViewModel baseViewModel)
        {
            this._view = view;
            this._baseViewModel = baseViewModel;
        }

        public override Task ExecuteAsync(object parameter = null)
        {
            // A call made while another navigation holds IsBusy is dropped instead of queued.
            if (_baseViewModel.IsBusy)
            {
                return Task.CompletedTask;
            }

            _baseViewModel.IsBusy = true;

            try
            {
                // If the parent is not a Grid or has no children, the null dereference that
                // follows is caught and tracked, and the stack stays unchanged.
                var masterGrid = _view.Parent as Grid;
                var oldView = masterGrid.Children.FirstOrDefault();

                // make our master view VISIBLE
                oldView.Opacity = 1.0;
                // reset old transaltion to default
                oldView.TranslationX = 0.0;

                // remove any other layers above master 
                while (masterGrid.Children.Count > 1)
                {
                    // Index 1 is removed repeatedly because each removal shifts the next layer
                    // down. For example, with children root, A and B, two passes leave only the
                    // root.
                    masterGrid.Children.RemoveAt(1);
                }

                // Set master's back navigation 
                var backButton = oldView.BindingContext as IBackButton;
                // If the root's binding context does not implement IBackButton, null is passed
                // here.
                App.Current.CurrentPage.AttachBackButtonBehaviour(backButton);

                // set data
                var pageData = oldView.BindingContext as INavigationDataPass;
                // The parameter reaches the root only when its binding context implements
                // INavigationDataPass. Otherwise it is dropped.
                pageData?.SetData(parameter);

                // display menu if view has one
                // or hide menu if view does not have it 
                if (masterGrid.Parent.FindByName<ContentView>(MenuContainerViewElementName) is ContentView menuContainerView)
                {
                    // get menu from view if it implements ViewWithMenu interface
                    if (oldView is ViewWithMenu viewWithMenu)
                    {
                        menuContainerView.BackgroundColor = Color.FromHex(MenuBackground);
                        menuContainerView.Content = viewWithMenu.MenuView;

                        menuContainerView.HeightRequest = MenuHeight;
                        oldView.Margin = new Thickness(0, 0, 0, MenuHeight);
                    }
                    else
                    {
                        menuContainerView.BackgroundColor = Color.Transparent;
                        menuContainerView.Content = new ContentView();

                        menuContainerView.HeightRequest = 0;
                        // This assigns a zero Thickness, so the root again fills the space the
                        // menu occupied.
                        oldView.Margin = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
            finally
            {
                _baseViewModel.IsBusy = false;
            }

            // All work above is synchronous, so a completed task is returned even after an error.
            return Task.CompletedTask;
        }
    }
}
