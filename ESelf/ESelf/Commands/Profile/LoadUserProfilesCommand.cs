/*
 * Reloads the view model's profile list and restores a selection. After the service returns, the
 * selection is reset and the list is refilled in service order, optionally followed by a blank
 * UserProfile. The current profile is then chosen from a value in Preferences. That value is reset
 * to 0 afterwards, so each stored choice applies only once.
 */
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Request;
using Microsoft.AppCenter.Crashes;
using System;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.CommunityToolkit.UI.Views;
using System.Linq;
using Xamarin.Essentials;

namespace ESelf.Commands.Profile
{
    public class LoadUserProfilesCommand : BaseAsyncCommand
    {
        public event EventHandler<System.Collections.Generic.ICollection<UserProfile>> ProfilesLoaded
        {
            add => _profilesLoadedManager.AddEventHandler(value);
            remove => _profilesLoadedManager.RemoveEventHandler(value);
        }

        readonly WeakEventManager<System.Collections.Generic.ICollection<UserProfile>> _profilesLoadedManager = new WeakEventManager<System.Collections.Generic.ICollection<UserProfile>>();

        private readonly IProfilesSelectable _baseViewModel;

        private readonly IProfileService _profileService;

        private readonly bool _insertEmpty;

        public LoadUserProfilesCommand(
            IProfilesSelectable baseViewModel,
            IProfileService profileService,
            bool insertEmpty = false)
        {
            _baseViewModel = baseViewModel;
            _profileService = profileService;
            _insertEmpty = insertEmpty;
        }

        public async override Task ExecuteAsync(object parameter = null)
        {
            if (_baseViewModel.IsBusy)
            {
                return;
            }

            _baseViewModel.IsBusy = true;
            _baseViewModel.SetOperationStatus(LayoutState.Loading);
            try
            {
                var profiles = await _profileService.GetProfiles();
                // The index and selection are reset only after the service call returns, so a
                // failed request leaves the previous list and selection in place.
                _baseViewModel.CurrentProfileIndex = 0;
                _baseViewModel.CurrentProfile = null;
                _baseViewModel.Profiles.Clear();
                foreach (var profile in profiles)
                {
                    _baseViewModel.Profiles.Add(profile);
                }
                if (_insertEmpty)
                {
                    var lastEmpty = _baseViewModel.Profiles.LastOrDefault();
                    // A blank entry is appended unless the last profile already has Id 0; an empty
                    // list always gets one.
                    if (lastEmpty == null || lastEmpty?.Id != 0)
                        _baseViewModel.Profiles.Add(new UserProfile());
                }

                // Reads the marker that CreateProfileCommand writes, so the key string must match
                // character for character. The value is 0 when nothing is stored.
                int selectProfile = Preferences.Get("Storage.LastSelectedProfile ", 0);
                SetActualProfileFromLastViewed(selectProfile);
                // The selection is applied once, then applied again after a 500 ms pause with the
                // same value.
                await Task.Delay(500);
                SetActualProfileFromLastViewed(selectProfile);

                // The value is reset only on success; if loading throws, the stored value is kept
                // for the next run.
                Preferences.Set("Storage.LastSelectedProfile ", 0);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
            finally
            {
                _baseViewModel.IsBusy = false;
                // The status ends as Empty after every run, whether or not it succeeded.
                _baseViewModel.SetOperationStatus(LayoutState.Empty);

            }
        }

        private void SetActualProfileFromLastViewed(int selectProfile)
        {
            // int.MaxValue picks the second-to-last entry. For profiles A and B plus the appended
            // blank, Count is 3 and index 1 selects B. With fewer than two entries, nothing is
            // chosen.
            if (selectProfile == int.MaxValue && _baseViewModel.Profiles.Count - 2 >= 0)
            {
                _baseViewModel.CurrentProfile = _baseViewModel.Profiles[_baseViewModel.Profiles.Count - 2];
                _baseViewModel.CurrentProfileIndex =
                    _baseViewModel.Profiles.IndexOf(_baseViewModel.CurrentProfile);
            }
            else if (selectProfile > 0 &&
                _baseViewModel.Profiles.FirstOrDefault(a => a.Id == selectProfile) != null)
            {
                // A positive id selects the matching profile. An id of 0, a negative id or an
                // unmatched id leaves the null selection and index 0 set earlier.
                _baseViewModel.CurrentProfile = _baseViewModel
                    .Profiles
                    .FirstOrDefault(a => a.Id == selectProfile);

                _baseViewModel.CurrentProfileIndex =
                   _baseViewModel.Profiles.IndexOf(_baseViewModel.CurrentProfile);
            }
        }
    }
}
