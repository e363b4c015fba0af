/*
 * Navigation command that slides the current view out to the right while the new view enters from
 * the left. It uses the master grid returned by GetMasterGrid, which also hides the keyboard.
 * Fading is off by default, so the fade helpers only supply a wait of _duration before the old
 * views are cleared.
 */
using System;
using System.Threading.Tasks;
using ESelf.ViewModels.Base;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;

namespace ESelf.Commands.Navigation
{
    public class SlideFromLeftCommand<ViewType, Target> : BaseAnimatedCommand<ViewType, Target>
    where ViewType : ContentView
    where Target : ContentView, new()
    {
        public SlideFromLeftCommand(ViewType view, BaseViewModel baseViewModel) : base(view, baseViewModel)
        {
        }

        public override async Task ExecuteAsync(object parameter = null)
        {
            // Re-entry is refused while IsBusy is set; the flag is cleared after the catch, so a
            // thrown exception still releases it.
            if (this._baseViewModel.IsBusy) return;
            this._baseViewModel.IsBusy = true;
            try
            {
                var masterGrid = this.GetMasterGrid(this._view);
                var newView = this.TargetFactory();
                // Moves the old view from its current position to one view width to the right.
                var hideOldViewAnimation = new Animation(
                    v => _view.TranslationX = v,
                    0,
                    _view.Width,
                    Easing.CubicInOut);
                // The new view starts one old-view width to the left and moves to 0, entering from
                // the left edge.
                var displayNewViewAnimation = new Animation(
                    v => newView.TranslationX = v,
                    -_view.Width,
                    0,
                    Easing.CubicInOut);

                await this.RaiseBeforeAnimation(newView);
                // Both slides are committed with a 16 ms frame rate and a fixed 500 ms length; the
                // method awaits the fade or delay tasks, not these animations.
                hideOldViewAnimation.Commit(_view, "slideLeft", 16, 500);
                var hideOldViewTask = CreateFadeOutTask(_view);
                this.InsertView(newView, masterGrid);
                displayNewViewAnimation.Commit(newView, "slideRight", 16, 500);
                var displayNewViewTask = CreateFadeInTask(newView);

                await Task.WhenAll(hideOldViewTask, displayNewViewTask);
                await this.RaiseAfterAnimation(newView);
                // This runs only when fading was enabled through SetFadeEnabled.
                if (this._isFadeEnabled) newView.Opacity = 1;
                this.ClearStack(masterGrid);
            }
            catch (Exception exception)
            {
                Crashes.TrackError(exception);
            }

            this._baseViewModel.IsBusy = false;
        }
    }
}
