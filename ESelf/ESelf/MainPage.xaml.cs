/*
 * Holds a single grid that views are inserted into. The hardware back button goes first to the
 * IBackButton attached last, then to a BackToExitInfo guard that consumes the press until CanExit
 * reports true.
 */
using ESelf.Models;
using ESelf.ViewModels.Base;
using ESelf.Views;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Held weakly so an attached view can still be collected; once its target is gone, the
        /// press falls through to the exit guard.
        /// </summary>
        private WeakReference<IBackButton> _actualBackHolder;
        private readonly BackToExitInfo _backToExitInfo = new BackToExitInfo();

        public MainPage()
        {
            InitializeComponent();
        }

        public void InsertContent(ContentView content)
        {
            // Index 0 puts the view first among the grid's children, which places it behind any
            // child added earlier.
            ContentGrid.Children.Insert(0, content);
        }

        public void AttachBackButtonBehaviour(IBackButton action)
        {
            if (action != null)
            {
                _actualBackHolder = new WeakReference<IBackButton>(action);
            }
            else
            {
                _actualBackHolder = null;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            if (_actualBackHolder != null)
            {
                if (_actualBackHolder.TryGetTarget(out var result))
                {
                    return result.BackButtonPressed();
                }
            }

            if (!_backToExitInfo.CanExit())
            {
                _backToExitInfo.DisplayFeedMessage();
                _backToExitInfo.Feed();
                return true;
            }

            return base.OnBackButtonPressed();
        }
    }
}
