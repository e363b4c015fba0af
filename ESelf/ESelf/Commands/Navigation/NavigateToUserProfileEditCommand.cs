/*
 * Slides an EditView in from the left for the UserProfile passed as the parameter. Execute keeps
 * the profile through a weak reference. The base builds the view through CreateTarget, which also
 * saves the profile id in Preferences.
 */
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.Views.Profiles;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ESelf.Commands.Navigation
{
    public class NavigateToUserProfileEditCommand : SlideFromLeftCommand<ContentView, EditView>
    {
        private WeakReference<UserProfile> _userProfile;

        public NavigateToUserProfileEditCommand(ContentView view, BaseViewModel baseViewModel)
            : base(view, baseViewModel)
        {
            this._targetPageCreator = this.CreateTarget;
        }

        private EditView CreateTarget()
        {
            // Returns null if the profile has been collected. The id is stored only when the view
            // is actually built.
            if (this._userProfile.TryGetTarget(out var profile))
            {
                Preferences.Set("Storage.LastSelectedProfile ", profile.Id);

                return new EditView(profile);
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
