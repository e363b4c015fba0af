/*
 * Backs the profile edit screen on a new UserProfile built from the passed one.
 * UpdateProfileAndNavigateCommand combines the update with navigation to the profile list. Back
 * navigates to the list with the edited instance as the parameter. The delete command leads on to
 * the deletion screen.
 */
using System.Windows.Input;
using ESelf.Commands;
using ESelf.Commands.Navigation;
using ESelf.Commands.Profile;
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Base;
using Xamarin.Forms;

namespace ESelf.ViewModels.Profiles
{
    public class EditViewModel : BaseViewModel, IBackButton, IEditViewModel
    {
        public UserProfile Profile { get; }

        public ICommand NavigateToProfilesCommand { get; }

        public ICommand UpdateProfileAndNavigateCommand { get; }

        public ICommand NavigateToProfileDeletionCommand { get; }

        public EditViewModel(ContentView view, UserProfile profile)
        {
            // The update command and the view's bindings share this new instance rather than the
            // caller's object.
            Profile = new UserProfile(profile);

            var updateCommand = new UpdateProfileCommand(this, Profile, ServicesProvider.ResolveType<IProfileService>());

            NavigateToProfilesCommand = new NavigateToUserProfilesCommand(view, this);
            NavigateToProfileDeletionCommand = new NavigateToUserProfileDeleteCommand(view, this);

            UpdateProfileAndNavigateCommand = new ExecuteMultipleCommandsAtOnceCommand(updateCommand, NavigateToProfilesCommand);

        }

        public bool BackButtonPressed()
        {
            NavigateToProfilesCommand.Execute(Profile);
            return true;
        }
    }
}
