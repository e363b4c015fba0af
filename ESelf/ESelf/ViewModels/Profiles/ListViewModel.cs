/*
 * Backs the swipeable profile list. It holds the Profiles collection, the current profile and its
 * index, and two carousel height values the view binds to. LoadUserProfilesCommand receives this
 * view model and the profile service. The navigation commands lead to the main screen, history,
 * profile creation and editing, and Main is shared with the history command.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using ESelf.Commands;
using ESelf.Commands.Navigation;
using ESelf.Commands.Profile;
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.ViewModels.Main;
using ESelf.ViewModels.Request;
using ESelf.Views.Main;
using ESelf.Views.Profiles;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ESelf.ViewModels.Profiles
{
    public class ListViewModel : BaseViewModel, IProfilesSelectable
    {
        private double _carouselViewElementHeight;

        public double CarouselViewElementHeight
        {
            get => _carouselViewElementHeight;
            set
            {
                // Setting the element height also sets the height request, so the carousel takes
                // one element's height once the view reports it.
                SetProperty(ref _carouselViewElementHeight, value);
                CarouselViewHeightRequest = value;
            }
        }

        /// <summary>
        /// Starts at the full display height, which Xamarin.Essentials reports in pixels, and keeps
        /// that value until an element height is set.
        /// </summary>
        private double _carouselViewHeightRequest = DeviceDisplay.MainDisplayInfo.Height; 

        public double CarouselViewHeightRequest
        {
            get => _carouselViewHeightRequest;
            set => SetProperty(ref _carouselViewHeightRequest, value);
        }

        private int _currentProfileIndex;

        public int CurrentProfileIndex
        {
            get => _currentProfileIndex;
            set => SetProperty(ref _currentProfileIndex, value);
        }

        private UserProfile _currentProfile;

        public UserProfile CurrentProfile
        {
            get => _currentProfile;
            set => SetProperty(ref _currentProfile, value);
        }

        public ObservableCollection<UserProfile> Profiles { get; } = new ObservableCollection<UserProfile>();

        public DataStateInformtion Main { get; } = new DataStateInformtion();

        public IBaseAsyncCommand LoadUserProfilesCommand { get; }
        public ICommand NavigateToHistoryCommand { get; }
        public ICommand NavigateToMainPersonalScreenCommand { get; }
        public ICommand NavigateToCreateCommand { get; }
        public ICommand NavigateToEditCommand { get; }

        public ListViewModel(ContentView view)
        {
            LoadUserProfilesCommand = new LoadUserProfilesCommand(this, ServicesProvider.ResolveType<IProfileService>(),
                true);

            // Leaving for the main screen has fade off and a longer duration (500) than the
            // history transition (250).
            NavigateToMainPersonalScreenCommand = new SlideFromRightCommand<ContentView, MainPersonalScreenView>(view, this)
                .SetFadeEnabled(false)
                .SetAnimationDuration(500);

            NavigateToHistoryCommand = new NavigateToHistoryCommand(view, this, Main, ServicesProvider.ResolveType<IPersonalDataService>())
                .SetFadeEnabled(false)
                .SetAnimationDuration(250);

            // Creation slides in from the left with default settings, while edit navigation goes
            // through its own command.
            NavigateToCreateCommand = new SlideFromLeftCommand<ContentView, CreationView>(view, this);
            NavigateToEditCommand = new NavigateToUserProfileEditCommand(view, this);
        }
    }
}
