/*
 * Backs profile creation inside the parent's selection flow. One new UserProfile is filled by
 * LoadBasicProfileInfo and saved by CreateProfileCommand. The combined command then saves it,
 * returns the parent to list mode and reloads the parent's profiles.
 */
using System.Threading.Tasks;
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
    public class CreateProfileFromRequestViewModel : BaseViewModel, ICreationViewModel
    {
        private readonly ProfileSelectionViewModel _parent;
        public ICommand NavigateToProfilesCommand { get; }
        public ICommand CreateProfileAndNavigateCommand { get; }
        public IBaseAsyncCommand LoadBasicProfileInfo { get; }
        public ICommand CreateProfileCommand { get; }
        public UserProfile Profile { get; } = new();

        public CreateProfileFromRequestViewModel(ProfileSelectionViewModel parent)
        {
            _parent = parent;
            // Switching the parent to list mode also makes the parent drop this view model,
            // because its state handler rebuilds the child view models.
            NavigateToProfilesCommand = new Command(_ => _parent.States.ListMode());
            CreateProfileCommand = new CreateProfileCommand(parent, Profile, ServicesProvider.ResolveType<IProfileService>());
            LoadBasicProfileInfo = new LoadBasicProfileInfo(this, Profile, ServicesProvider.ResolveType<IProfileService>());
            CreateProfileAndNavigateCommand = new ExecuteMultipleCommandsAtOnceCommand(CreateProfileCommand, NavigateToProfilesCommand, _parent.LoadUserProfilesCommand);
        }
        public async Task OnAppearing()
        {
            // Starts loading basic profile data into Profile.
            LoadBasicProfileInfo.ExecuteAsync();
        }
    }
}
