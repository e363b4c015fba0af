/*
 * Backs the screen where a user accepts a shopping transaction request with a chosen profile. The
 * request DTO is fixed at construction. Setting Profile marks which of the DTO's fields it fills,
 * makes the screen visible through Opacity, and refreshes ShoppingProfileAndDtoModel.
 * ContinueCommand bundles the PIN check, the profile confirmation and navigation to the
 * confirmation screen. SetData receives a profile id from the selection screen, stores it on the
 * DTO and reloads the profile.
 */
using System.Windows.Input;
using ESelf.Commands;
using ESelf.Commands.Logic;
using ESelf.Commands.Navigation;
using ESelf.Commands.Profile;
using ESelf.Models;
using ESelf.Services;
using ESelf.Services.Factory;
using ESelf.ViewModels.Base;
using ESelf.ViewModels.Onboarding;
using ESelf.Views.Main;
using Xamarin.Forms;

namespace ESelf.ViewModels.Request
{
    public class ShoppingAcceptanceViewModel : BaseViewModel, IUserProfileHolder, INavigationDataPass
    {
        public PinViewModel PinViewModel { get; } = new PinViewModel();

        public ICommand LoadFirstUserProfileCommand { get; }

        public ICommand FadeToMainScreenCommand { get; }

        public ICommand OpenWebCommand { get; }

        public ICommand ContinueCommand { get; }

        public ICommand NavigateToProfileSelectionFromAcceptanceCommand { get; }

        private ICommand CheckUserPinThrowableCommand { get; }

        private ICommand ConfirmShoppingProfileCommand { get; }

        private ICommand NavigateToSelectedShoppingProfileConfirmationCommand { get; }

        /// <summary>
        /// Stays 0 until a non-null Profile is set; setting Profile back to null does not reset it.
        /// </summary>
        private double _opacity;
        public double Opacity
        {
            get => _opacity;
            set => SetProperty(ref _opacity, value);
        }

        /// <summary>
        /// Builds a new pair on every read from the current Dto and Profile, which is why the
        /// Profile setter raises its notification.
        /// </summary>
        public ShoppingProfileAndDtoModel ShoppingProfileAndDtoModel
        {
            get
            {
                return new ShoppingProfileAndDtoModel()
                {
                    Dto = Dto,
                    Profile = Profile
                };
            }
        }
        
        public ShoppingTransactionRequestForMobileDTO Dto { get; }

        private UserProfile _profile;
        public UserProfile Profile 
        { 
            get 
            {
                return _profile;
            }
            set
            {
                SetProperty(ref _profile, value);
                // Runs after the value is stored and even when SetProperty saw no change, so the
                // filled status is refreshed against the current Dto.Fields.
                value?.SetFilledStatus(Dto.Fields);
                if (value != null)
                {
                    Opacity = 1;
                }
                OnPropertyChanged(nameof(ShoppingProfileAndDtoModel));
            }
        }

        public ShoppingAcceptanceViewModel(ContentView view, ShoppingTransactionRequestForMobileDTO dto)
        {
            Dto = dto;

            var dataService = PersonalDataFactory.Create();

            var userDialogService = Acr.UserDialogs.UserDialogs.Instance;

            OpenWebCommand = new OpenWebCommand(this, userDialogService);

            LoadFirstUserProfileCommand = new LoadFirstUserProfileCommand(this, dto, ServicesProvider.ResolveType<IProfileService>(),"Storage.LastUserProfileInShopping ");

            FadeToMainScreenCommand = new FadeToMainScreenCommand(view, this);

            NavigateToProfileSelectionFromAcceptanceCommand = new NavigateToProfileSelectionFromAcceptanceCommand(view, this);

            NavigateToSelectedShoppingProfileConfirmationCommand = new NavigateToSelectedShoppingProfileConfirmationCommand(view, this);

            // Shares PinViewModel with the view, so the PIN typed there is what the check reads.
            CheckUserPinThrowableCommand = new CheckUserPinThrowableCommand(this, PinViewModel, dataService, userDialogService);

            ConfirmShoppingProfileCommand = new ConfirmShoppingProfileCommand(this, ServicesProvider.ResolveType<IHistoryService>(),ServicesProvider.ResolveType<ITokenHubClient>());

            // The PIN check, the history and token-hub confirmation, and the navigation run as one
            // command in this order of arguments.
            ContinueCommand = new ExecuteMultipleCommandsAtOnceCommand(
                CheckUserPinThrowableCommand,
                ConfirmShoppingProfileCommand,
                NavigateToSelectedShoppingProfileConfirmationCommand);
        }

        public void SetData(object obj)
        {
            // Any value other than a boxed int is ignored. A valid id is written onto the shared
            // DTO before the load command runs, so that load sees the new selection.
            if (obj is int profileId)
            {
                Dto.SelectedProfileId = profileId;
                LoadFirstUserProfileCommand.Execute(null);
            }
        }
    }
}
