/*
 * Backs the confirmation screen for deleting one profile. The given profile is kept and shared
 * with the delete command. DeleteProfileAndNavigateCommand combines the deletion with navigation
 * to the profile list, while back returns to the edit screen with that same profile as the
 * parameter.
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
    public class DeletionViewModel : BaseViewModel, IBackButton, IDeletionViewModel
    {
        public UserProfile Profile { get; }
        public ICommand NavigateToProfileCommand { get; }
        public ICommand DeleteProfileAndNavigateCommand { get; }

        public DeletionViewModel(ContentView view, UserProfile profile)
        {
            // Stored as the passed reference, unlike EditViewModel, which builds a new instance
            // from its argument.
            Profile = profile;

            var profileService = ServicesProvider.ResolveType<IProfileService>();

            var deleteProfileCommand = new DeleteUserProfileCommand(this, Profile, profileService);

            NavigateToProfileCommand = new NavigateToUserProfileEditCommand(view, this);

            var navigateCommand = new NavigateToUserProfilesCommand(view, this);

            DeleteProfileAndNavigateCommand = new ExecuteMultipleCommandsAtOnceCommand(deleteProfileCommand, navigateCommand);
 
        }

        public bool BackButtonPressed()
        {
            NavigateToProfileCommand.Execute(Profile);
            return true;
        }
    }
}
