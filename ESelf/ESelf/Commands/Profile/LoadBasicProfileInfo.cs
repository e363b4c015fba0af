/*
 * Loads the stored profiles and copies the first one's name and phone number into the bound
 * UserProfile. ExecuteAsync only subscribes this object as an observer of the profile task and
 * returns a completed task at once. The data arrives later through OnNext, and OnError or
 * OnCompleted clear the busy flag.
 */
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Base;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;

namespace ESelf.Commands.Profile
{
    public class LoadBasicProfileInfo : BaseAsyncCommand, IObserver<ICollection<UserProfile>>
    {
        private readonly IBaseViewModel _baseViewModel;

        private readonly UserProfile _userProfile;

        private readonly IProfileService _profileService;

        public LoadBasicProfileInfo(
            IBaseViewModel baseViewModel,
            UserProfile userProfile,
            IProfileService profileService)
        {
            _baseViewModel = baseViewModel;
            _userProfile = userProfile;
            _profileService = profileService;
        }

        public override Task ExecuteAsync(object parameter = null)
        {
            if (_baseViewModel.IsBusy)
            {
                return Task.CompletedTask;
            }
            _baseViewModel.IsBusy = true;

            try
            {
                // The task becomes an observable with a single value. SubscribeSafe sends any
                // exception thrown while subscribing to OnError instead of out of this call.
                _profileService
                    .GetProfiles()
                    .ToObservable()
                    .SubscribeSafe(this);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
            finally
            {
                // This runs as soon as the subscription is made, which can happen before OnNext is
                // called.
                _baseViewModel.IsBusy = false;
            }
            return Task.CompletedTask;
        }

        public void OnCompleted() => _baseViewModel.IsBusy = false;

        public void OnError(Exception error)
        {
            Crashes.TrackError(error);
            _baseViewModel.IsBusy = false;
        }

        public void OnNext(ICollection<UserProfile> profiles)
        {
            // An empty collection leaves the bound profile unchanged; when a profile exists, only
            // FirstName, LastName and PhoneNumber are copied.
            var profile = profiles.FirstOrDefault();
            if (profile != null)
            {
                _userProfile.FirstName = profile.FirstName;
                _userProfile.LastName = profile.LastName;
                _userProfile.PhoneNumber = profile.PhoneNumber;
            }
        }
    }
}
