/*
 * Slides a new Target view in from the right while the current view slides out to the left. Both
 * move through the parent Grid and cross-fade using helpers from the base class. The base supplies
 * the target factory, the before and after hooks, view insertion and stack clearing. These steps
 * run in a fixed order under the IsBusy guard.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using ESelf.ViewModels.Base;
using Xamarin.Forms;

namespace ESelf.Commands.Navigation
{
    public class SlideFromRightCommand<ViewType, Target> : BaseAnimatedCommand<ViewType, Target>
        where ViewType : ContentView
        where Target : ContentView, new()
    {
        public SlideFromRightCommand(ViewType view, BaseViewModel baseViewModel)
            : base(view, baseViewModel)
        {
        }

        public override async Task ExecuteAsync(object parameter = null)
        {
            // Any navigation started while busy is dropped.
            if (_baseViewModel.IsBusy)
            {
                return;
            }

            _baseViewModel.IsBusy = true;

            try
            {
                var masterGrid = _view.Parent as Grid;
                var newView = TargetFactory();

                // The old view moves from 0 to minus its width. With a width of 360, it ends at
                // -360 while the new view travels from 360 to 0.
                var hideOldViewAnimation = new Animation(
                    (v) => _view.TranslationX = v, 0, -_view.Width, Easing.CubicInOut);

                var displayNewViewAnimation = new Animation(
                    (v) => newView.TranslationX = v, _view.Width, 0, Easing.CubicInOut);

                // The before-animation hook finishes before anything moves.
                await RaiseBeforeAnimation(newView);
                // Commit starts the animation without waiting for it. The run is 500 ms long with
                // a 16 ms frame rate.
                hideOldViewAnimation.Commit(_view, "slideLeft", rate: 16, length: 500);
                var fadeOldViewTask = CreateFadeOutTask(_view);

                // The new view is inserted after the old view's animation has started but before
                // its own slide is committed.
                InsertView(newView, masterGrid);

                displayNewViewAnimation.Commit(newView, "slideRight", 16, 500);
                var fadeInViewTask = CreateFadeInTask(newView);

                // Only the fade tasks are awaited, not the slide animations themselves.
                await Task.WhenAll(fadeOldViewTask, fadeInViewTask);
                await RaiseAfterAnimation(newView);

                if (_isFadeEnabled)
                {
                    // When fading is enabled, the new view is forced to full opacity after its
                    // fade-in completes.
                    newView.Opacity = 1.0;
                }

                ClearStack(masterGrid);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }

            // This line runs after errors too, because the catch swallows the exception.
            _baseViewModel.IsBusy = false;
        }
    }
}
