/*
 * Backs the profile creation screen around one UserProfile instance that the load and create
 * commands share. OnAppearing starts filling that instance with basic info.
 * CreateProfileAndNavigateCommand combines the create command with navigation to the profile list.
 * The back button also returns to the list.
 */
using System.Threading.Tasks;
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
    public class CreationViewModel : BaseViewModel, IBackButton, ICreationViewModel
    {
        public ICommand NavigateToProfilesCommand { get; }

        public ICommand CreateProfileAndNavigateCommand { get; }

        public IBaseAsyncCommand LoadBasicProfileInfo { get; }

        public UserProfile Profile { get; } = new UserProfile();

        public CreationViewModel(ContentView view)
        {
            var createProfileCommand = new CreateProfileCommand(this, Profile, ServicesProvider.ResolveType<IProfileService>());

            LoadBasicProfileInfo = new LoadBasicProfileInfo(this, Profile, ServicesProvider.ResolveType<IProfileService>());

            NavigateToProfilesCommand = new NavigateToUserProfilesCommand(view, this);

            CreateProfileAndNavigateCommand = new ExecuteMultipleCommandsAtOnceCommand(createProfileCommand, NavigateToProfilesCommand);
            
        }

        public async Task OnAppearing()
        {
            // The load is started but not awaited, so OnAppearing completes at once and the
            // profile fields fill in later.
            LoadBasicProfileInfo.ExecuteAsync();
        }

        public bool BackButtonPressed()
        {
            NavigateToProfilesCommand.Execute(null);
            return true;
        }
    }
}
