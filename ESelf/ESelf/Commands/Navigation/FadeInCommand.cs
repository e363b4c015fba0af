/*
 * Navigation command that swaps the current view for a new one by fading. The constructor switches
 * fading on, so the old view fades to transparent while the new one fades to opaque over
 * _duration.
 */
using System;
using System.Threading.Tasks;
using ESelf.ViewModels.Base;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;

namespace ESelf.Commands.Navigation
{

    public class FadeInCommand<ViewType, Target> : BaseAnimatedCommand<ViewType, Target>
    where ViewType : ContentView
    where Target : ContentView, new()
    {
        public FadeInCommand(ViewType view, BaseViewModel baseViewModel) : base(view, baseViewModel)
        {
            _isFadeEnabled = true;
        }

        public override async Task ExecuteAsync(object parameter = null)
        {
            // IsBusy blocks a second navigation while one is running; it is cleared after the
            // catch, so a failure still releases it.
            if (this._baseViewModel.IsBusy) return;
            this._baseViewModel.IsBusy = true;
            try
            {

                // Does not call GetMasterGrid, so the keyboard is not hidden here.
                var masterGrid = _view.Parent as Grid;

                var newView = TargetFactory();
                await this.RaiseBeforeAnimation(newView);
                // The fade-out starts before the new view is inserted and the fade-in right after,
                // so both run together and WhenAll waits for the longer one.
                var hideOldViewTask = CreateFadeOutTask(_view);
                InsertView(newView, masterGrid);
                var displayNewViewTask = CreateFadeInTask(newView);
                await Task.WhenAll(hideOldViewTask, displayNewViewTask);
                await this.RaiseAfterAnimation(newView);
                if (this._isFadeEnabled) newView.Opacity = 1;

                ClearStack(masterGrid);
            }
            catch (Exception exception)
            {
                Crashes.TrackError(exception);
            }

            this._baseViewModel.IsBusy = false;
        }
    }
}
