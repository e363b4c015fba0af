/*
 * Coordinates the profile picker shown during a request. It holds the loaded profiles and the
 * current one, and it swaps in a create, edit or delete child view model whenever States changes.
 * Child view models return here by switching States back to list mode and reloading through
 * LoadUserProfilesCommand. Selecting a profile, or pressing back in list mode, pops to root and
 * passes the chosen profile id or null.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using ESelf.Commands.Navigation;
using ESelf.Commands.Profile;
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.ViewModels.Main;
using ESelf.ViewModels.Profiles;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ESelf.ViewModels.Request
{
    public class ProfileSelectionViewModel : BaseViewModel, IBackButton, IProfilesSelectable
    {
        private int _currentProfileIndex;
        private UserProfile? _currentProfile;

        public DeleteProfileFromRequestViewModel DeleteProfileFromRequestViewModel { get; private set; }
        public EditProfileFromRequestViewModel EditProfileFromRequestViewModel { get; private set; }
        public CreateProfileFromRequestViewModel CreateProfileFromRequestViewModel { get; private set; }

        public int CurrentProfileIndex
        {
            get => _currentProfileIndex;
            set => SetProperty(ref _currentProfileIndex, value);
        }

        public UserProfile? CurrentProfile
        {
            get => _currentProfile;
            set
            {
                // A profile that is not in Profiles is replaced by the first profile, or by null
                // when the list is empty, and CurrentProfileIndex is left unchanged. A null value
                // clears the selection without touching the index.
                if (value != null)
                {
                    var index = Profiles.IndexOf(value);
                
                    if (index < 0)
                    {
                        SetProperty(ref _currentProfile, Profiles.FirstOrDefault());
                        return;
                    }

                    // For a profile at position 2, the index becomes 2 before the selection itself
                    // is stored.
                    CurrentProfileIndex = index;
                }
                SetProperty(ref _currentProfile, value);
            }
        }

        public ProfileSelectionStateViewModel States { get; } = new();
        public DataStateInformtion Main { get; } = new();
        public ObservableCollection<UserProfile> Profiles { get; } = new();
        public LoadUserProfilesCommand LoadUserProfilesCommand { get; }
        public ICommand NavigateToCreateCommand { get; }
        public ICommand NavigateToEditCommand { get; }
        public ICommand SelectProfileCommand { get; }
        public ICommand NavigationPopToRootCommand { get; }


        public ProfileSelectionViewModel(ContentView view, ITransactionRequestDTO dto)
        {
            // Attached before any mode change, so every state switch rebuilds the child view
            // models.
            States.PropertyChanged += CreateViewModels;
            LoadUserProfilesCommand = new LoadUserProfilesCommand(this, ServicesProvider.ResolveType<IProfileService>(), true);
            NavigateToCreateCommand = new Command(() => States.CreationMode());
            // Requires a current profile, because its Id is read before switching modes.
            NavigateToEditCommand = new Command(() =>
            {
                // The edit mode reloads the list, which restores the selection from this key.
                Preferences.Set("Storage.LastSelectedProfile ", CurrentProfile.Id);
                States.EditMode();
            });
            NavigationPopToRootCommand = new NavigationPopToRootCommand(view, this);
            // Requires a current profile, because reading Id throws when CurrentProfile is null.
            SelectProfileCommand = new Command(() => NavigationPopToRootCommand.Execute(CurrentProfile.Id));    
            States.ListMode();
        }

        private void CreateViewModels(object sender, PropertyChangedEventArgs e)
        {
            // All three children are dropped first, so none is left in list mode and an earlier
            // child is never reused.
            EditProfileFromRequestViewModel = null;
            CreateProfileFromRequestViewModel = null;
            DeleteProfileFromRequestViewModel = null;

            // Creation mode takes priority. Deletion and edit children are built from
            // CurrentProfile as it is at the moment of the switch.
            switch (States.IsCreationMode)
            {
                case true:
                    CreateProfileFromRequestViewModel = new CreateProfileFromRequestViewModel(this);
                    break;
                case false when States.IsDeletionView:
                    DeleteProfileFromRequestViewModel = new DeleteProfileFromRequestViewModel(CurrentProfile, this);
                    break;
                case false when States.IsEditMode:
                    EditProfileFromRequestViewModel = new EditProfileFromRequestViewModel(CurrentProfile, this);
                    break;
            }
        }

        public bool BackButtonPressed()
        {
            // Back from any non-list screen returns to the list, and only from the list does back
            // leave the page. True is returned in both cases.
            if (!States.IsListView)
            {
                States.ListMode();
            }
            else
            {
                NavigationPopToRootCommand.Execute(null);
            }
            return true;
        }
    }
}
