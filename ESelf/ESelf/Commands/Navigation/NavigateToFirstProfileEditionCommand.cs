/*
 * Opens the edit view for the first profile that the profile service returns. ExecuteAsync loads
 * the profiles and keeps the first one through a weak reference, then delegates to the base slide.
 * The base calls CreateTarget, which records the profile id and a focus flag in Preferences and
 * builds the EditView. IsBusy guards against overlapping runs. Failures are reported to App Center
 * Crashes.
 */
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.Views.Profiles;
using Microsoft.AppCenter.Crashes;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ESelf.Commands.Navigation
{
    public class NavigateToFirstProfileEditionCommand : SlideFromLeftCommand<ContentView, EditView>
    {
        private WeakReference<UserProfile> _userProfile;
        private readonly IProfileService _profileService;

        public NavigateToFirstProfileEditionCommand(ContentView view, BaseViewModel baseViewModel, IProfileService profileService)
            : base(view, baseViewModel)
        {
            _targetPageCreator = CreateTarget;
            _profileService = profileService;
        }

        private EditView CreateTarget()
        {
            // CreateTarget returns null if the profile has been collected. The preferences are
            // written only when the view is actually built.
            if (_userProfile.TryGetTarget(out var profile))
            {
                Preferences.Set("Storage.LastSelectedProfile ", profile.Id);
                Preferences.Set("Storage.FocusFirstEmptyField ", true);

                return new EditView(profile);
            }

            return null;
        }

        public override async Task ExecuteAsync(object parameter = null)
        {
            if (_baseViewModel.IsBusy)
            {
                return;
            }

            _baseViewModel.IsBusy = true;

            try
            {
                // First throws if the service returns no profiles. That exception lands in the
                // catch below, so no navigation happens.
                var profile = (await _profileService.GetProfiles()).First();
                this._userProfile = new WeakReference<UserProfile>(profile);

                // Busy is released before delegating so that the base navigation sees the view
                // model as idle. The finally block clears it again if anything throws.
                _baseViewModel.IsBusy = false;
                await base.ExecuteAsync();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
            finally
            {
                _baseViewModel.IsBusy = false;
            }
        }
    }
}
