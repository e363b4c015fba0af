/*
 * Loads the stored profiles and picks one as the holder's current Profile, with the same observer
 * flow as LoadBasicProfileInfo: ExecuteAsync subscribes, OnNext chooses, and OnError or
 * OnCompleted clear the busy flag. The choice prefers the request's SelectedProfileId. Next comes
 * a filled profile whose id is stored under the caller-supplied Preferences key, then the first
 * profile filled for the request's fields, then simply the first profile.
 */
using ESelf.Configuration;
using ESelf.Exceptions;
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Request;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace ESelf.Commands.Profile
{
    public class LoadFirstUserProfileCommand : BaseAsyncCommand, IObserver<ICollection<UserProfile>>
    {
        private readonly IUserProfileHolder _baseViewModel;

        private readonly ITransactionRequestDTO _transactionRequestDTO;

        private readonly IProfileService _profileService;

        private readonly string _inMemoryKey;

        public LoadFirstUserProfileCommand(
            IUserProfileHolder baseViewModel,
            ITransactionRequestDTO transactionRequestDTO,
            IProfileService profileService,
            string inMemoryKey)
        {
            _baseViewModel = baseViewModel;
            _transactionRequestDTO = transactionRequestDTO;
            _profileService = profileService;
            _inMemoryKey = inMemoryKey;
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
            // A positive SelectedProfileId replaces Profile even when no id matches. That leaves
            // Profile null, so the fallbacks below run. When the id is 0 or less, a Profile that
            // is already set is kept.
            if (_transactionRequestDTO.SelectedProfileId > 0)
            {
                _baseViewModel.Profile = profiles
                    .FirstOrDefault(a => a.Id == _transactionRequestDTO.SelectedProfileId);
            }
            if (_baseViewModel.Profile == null)
            {
                // This query is lazy: each enumeration below calls SetFilledStatus again on every
                // profile it visits, which updates Filled as a side effect.
                var validProfiles = profiles.Where(profile =>
                {
                    profile.SetFilledStatus(_transactionRequestDTO.Fields);
                    return profile.Filled;
                });

                // Preferences.Get returns 0 when nothing is stored. Example: for ids 3, 5 and 7
                // where only 5 and 7 are filled, a stored 7 picks 7 and no stored value picks 5.
                // If none are filled, 3 is picked.
                var lastOpenedProfile = validProfiles.FirstOrDefault(a => a.Id == Preferences.Get(_inMemoryKey, 0));

                if (lastOpenedProfile != null)
                {
                    _baseViewModel.Profile = lastOpenedProfile;
                }
                else if (validProfiles.Any())
                {
                    _baseViewModel.Profile = validProfiles.FirstOrDefault();
                }
                else
                {
                    _baseViewModel.Profile = profiles.FirstOrDefault();
                }
            }
        }
    }
}
