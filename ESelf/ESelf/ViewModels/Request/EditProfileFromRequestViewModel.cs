/*
 * Backs editing of one profile within the parent's selection flow. Changes go to a new UserProfile
 * built from the given one. The combined command saves it, returns the parent to list mode and
 * reloads the parent's profiles.
 */
using System.Windows.Input;
using ESelf.Commands;
using ESelf.Commands.Profile;
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.ViewModels.Profiles;
using Xamarin.Forms;

namespace ESelf.ViewModels.Request
{
    public class EditProfileFromRequestViewModel : BaseViewModel, IEditViewModel
    {
        private readonly ProfileSelectionViewModel _parent;
        public UserProfile Profile { get; }
        public ICommand NavigateToProfileDeletionCommand { get; }
        public ICommand NavigateToProfilesCommand { get; }
        public ICommand UpdateProfileAndNavigateCommand { get; }
        public ICommand UpdateProfileCommand { get; }

        public EditProfileFromRequestViewModel(UserProfile profile, ProfileSelectionViewModel parent) 
        {
            // Bindings edit this new instance, not the object that was passed in.
            Profile = new UserProfile(profile);
            _parent = parent;
            // Moves from editing to the delete confirmation, and the parent then builds a deletion
            // view model for its CurrentProfile.
            NavigateToProfileDeletionCommand = new Command(_ => _parent.States.DeletionMode());
            NavigateToProfilesCommand = new Command(_ => _parent.States.ListMode());
            UpdateProfileCommand = new UpdateProfileCommand(parent, Profile, ServicesProvider.ResolveType<IProfileService>());
            UpdateProfileAndNavigateCommand =
                new ExecuteMultipleCommandsAtOnceCommand(UpdateProfileCommand, NavigateToProfilesCommand, _parent.LoadUserProfilesCommand);
        }
    }
}
