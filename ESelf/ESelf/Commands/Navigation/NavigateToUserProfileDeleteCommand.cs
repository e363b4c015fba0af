/*
 * Slides a DeletionView in from the left for the UserProfile passed as the parameter. CanExecute
 * refuses the main profile. Execute keeps the profile through a weak reference, and the base
 * builds the view from it through CreateTarget.
 */
using ESelf.Models;
using ESelf.ViewModels.Base;
using ESelf.Views.Profiles;
using System;
using Xamarin.Forms;

namespace ESelf.Commands.Navigation
{
    public class NavigateToUserProfileDeleteCommand : SlideFromLeftCommand<ContentView, DeletionView>
    {
        private WeakReference<UserProfile> _userProfile;

        public NavigateToUserProfileDeleteCommand(ContentView view, BaseViewModel baseViewModel)
            : base(view, baseViewModel)
        {
            this._targetPageCreator = this.CreateTarget;
        }

        public override bool CanExecute(object parameter)
        {
            // Returns false for non-profile parameters and for the profile flagged as MainProfile.
            return parameter is UserProfile profile && !profile.MainProfile;
        }

        private DeletionView CreateTarget()
        {
            // Returns null when Execute has not stored a profile yet or when the profile has been
            // collected.
            if (this._userProfile != null && this._userProfile.TryGetTarget(out var profile))
            {
                return new DeletionView(profile);
            }

            return null;
        }

        public override void Execute(object parameter)
        {
            // Parameters that are not a UserProfile are ignored, so no navigation happens.
            if (parameter is UserProfile profile)
            {
                this._userProfile = new WeakReference<UserProfile>(profile);
                base.Execute(parameter);
            }
        }
    }
}
