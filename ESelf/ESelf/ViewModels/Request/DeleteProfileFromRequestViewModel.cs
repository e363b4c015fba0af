/*
 * Backs deletion of one profile within the parent's selection flow. The combined command deletes
 * Profile, reloads the parent's list, then switches the parent back to list mode, which clears
 * this view model from the parent.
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
    public class DeleteProfileFromRequestViewModel : BaseViewModel, IDeletionViewModel
    {
        private readonly ProfileSelectionViewModel _parent;
        public UserProfile Profile { get; }
        public ICommand DeleteProfileAndNavigateCommand { get; }
        public ICommand NavigateToProfileCommand { get; }
        public ICommand DeleteProfileCommand { get; }

        public DeleteProfileFromRequestViewModel(UserProfile profile, ProfileSelectionViewModel parent)
        {
            // Keeps the exact instance it was given, whereas the edit view model builds a new
            // UserProfile from its argument.
            Profile = profile;
            _parent = parent;
            NavigateToProfileCommand = new Command(_ => _parent.States.ListMode()); 
            DeleteProfileCommand = new DeleteUserProfileCommand(parent, Profile, ServicesProvider.ResolveType<IProfileService>());
            DeleteProfileAndNavigateCommand = new ExecuteMultipleCommandsAtOnceCommand(DeleteProfileCommand, _parent.LoadUserProfilesCommand, NavigateToProfileCommand);
        }
    }
}
