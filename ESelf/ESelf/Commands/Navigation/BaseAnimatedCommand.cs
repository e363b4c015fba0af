/*
 * Shared machinery for navigation commands that replace one view with another inside the Grid that
 * contains it. A subclass's ExecuteAsync creates the new view through the target factory. It
 * inserts that view at the Layer index with InsertView, which also wires the back button and menu.
 * It then awaits fade or delay tasks lasting _duration and finally calls ClearStack to drop every
 * child after the new view. The configuration methods return the command itself.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using ESelf.ViewModels.Base;
using ESelf.Views.Base;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;

namespace ESelf.Commands.Navigation
{
    public abstract class BaseAnimatedCommand<ViewType,Target> : IAnimatedCommand<ViewType, Target>
    where ViewType : ContentView
    where Target: ContentView, new()
    {
        /// <summary>
        /// Set by subclasses or by SetFadeEnabled; when it is false, the fade helpers only wait for
        /// the same duration instead of changing opacity.
        /// </summary>
        protected bool _isFadeEnabled = false;
        private const int MenuHeight = 60;
        private const string MenuBackground = "#00356A";
        private const string MenuContainerViewElementName = "MenuContainer";
        protected readonly ViewType _view;
        protected readonly BaseViewModel _baseViewModel;
        /// <summary>
        /// Produces the incoming view; it calls Target's parameterless constructor until
        /// SetTargetFactory replaces it.
        /// </summary>
        protected Func<Target> _targetPageCreator;
        public event EventHandler CanExecuteChanged;
        /// <summary>
        /// Index in the master grid's Children where new views are inserted; it is 0 unless
        /// UseLayer sets it.
        /// </summary>
        public int Layer { get; private set; }
        public abstract Task ExecuteAsync(object parameter = null);

        /// <summary>
        /// Milliseconds used both for FadeTo and for the plain delay, so the awaited time is the
        /// same with or without fading.
        /// </summary>
        protected uint _duration = 500;
        protected BaseAnimatedCommand(ViewType view, BaseViewModel baseViewModel)
        {
            this._view = view;
            this._baseViewModel = baseViewModel;
            this._targetPageCreator = () => new Target();
        }


        public Target TargetFactory()
        {
            return this._targetPageCreator();
        }

        public IAnimatedCommand<ViewType, Target> SetTargetFactory(Func<Target> func)
        {
            this._targetPageCreator = func;
            return this;
        }

        public void UseLayer(int layer)
        {
            this.Layer = layer;
        }

        public void RaiseCanExecuteChanged(EventArgs parameter = null)
        {
            CanExecuteChanged?.Invoke(this, parameter);
        }
        public virtual bool CanExecute(object parameter) => true;

        public virtual async void Execute(object parameter)
        {
            await this.ExecuteAsync(parameter);
        }

        /// <summary>
        /// Hides the keyboard as a side effect, then returns the view's parent, or null when that
        /// parent is not a Grid.
        /// </summary>
        protected Grid GetMasterGrid(ContentView view)
        {
            App.Current.Bridge.HideKeyboard();
            return view.Parent as Grid;
        }

        protected Task CreateFadeOutTask(View view)
        {
            return _isFadeEnabled ? view.FadeTo(0, _duration) : Task.Delay(Convert.ToInt32(_duration));
        }

        protected Task CreateFadeInTask(View view)
        {
            return _isFadeEnabled ? view.FadeTo(1, _duration) : Task.Delay(Convert.ToInt32(_duration));
        }

        protected async Task RaiseBeforeAnimation(View newView)
        {
            if (newView is IAnimationBinding animationComputing)
                await animationComputing.BeforeAnimation();
        }

        protected async Task RaiseAfterAnimation(View newView)
        {
            if (newView is IAnimationBinding animationComputing)
                await animationComputing.AfterAnimation();
        }

        /// <summary>
        /// Inserting at Layer pushes the current view and anything after it up one index, and
        /// ClearStack later removes them; the back button and menu are then set up for the new
        /// view.
        /// </summary>
        protected void InsertView(View view, Grid masterGrid)
        {
            masterGrid.Children.Insert(Layer, view);
            this.AttachBackButton(view);
            this.DrawMenu(view, masterGrid);
        }

        public void AttachBackButton(View view)
        {
            // The binding context is passed as null when it does not implement IBackButton.
            App.Current.CurrentPage.AttachBackButtonBehaviour(view.BindingContext as IBackButton);
        }

        public void DrawMenu(View view, Grid masterGrid)
        {
            UserDialogs.Instance.HideLoading();
            // Looks for the container on the grid's parent; when none is found, the loading dialog
            // is hidden and nothing else changes.
            if (masterGrid.Parent.FindByName<ContentView>(MenuContainerViewElementName) is ContentView menuContainer)
            {
                // A view with a menu shows it in a container of MenuHeight and gets a bottom
                // margin of the same size; any other view gets an empty, transparent, zero-height
                // container and no margin.
                if (view is ViewWithMenu viewWithMenu)
                {
                    menuContainer.BackgroundColor = Color.FromHex(MenuBackground);
                    menuContainer.Content = viewWithMenu.MenuView;
                    menuContainer.HeightRequest = MenuHeight;
                    view.Margin = new Thickness(0, 0, 0, MenuHeight);
                }
                else
                {
                    menuContainer.BackgroundColor = Color.Transparent;
                    menuContainer.Content = new ContentView();
                    menuContainer.HeightRequest = 0;
                    view.Margin = 0;
                }
            }
        }

        public void ClearStack(Grid masterGrid)
        {
            // Keeps children up to index Layer and removes the rest. Example: with Layer 0 and the
            // old view at 0, InsertView puts the new view at 0 and shifts the old one to 1; the
            // loop then removes index 1 while Count exceeds 1, leaving only the new view.
            while (masterGrid.Children.Count > Layer + 1)
            {
                masterGrid.Children.RemoveAt(Layer + 1);
            }
        }
        /// <summary>
        /// Like SetTargetFactory and SetAnimationDuration, this returns the command itself.
        /// </summary>
        public IAnimatedCommand<ViewType, Target> SetFadeEnabled(bool state)
        {
            _isFadeEnabled = state;
            return this;
        }

        public IAnimatedCommand<ViewType, Target> SetAnimationDuration(uint time)
        {
            this._duration = time;
            return this;
        }
    }
}
