/*
 * Backs accepting a newsletter request with a chosen profile. Setting Profile marks which of the
 * request's fields the profile fills, makes the screen visible and refreshes the combined
 * profile-and-request model. ContinueCommand chains a PIN check, confirmation of the profile and
 * navigation to the confirmation view. SetData writes an int profile id into the request and then
 * reloads the profile.
 */
using System.Windows.Input;
using Acr.UserDialogs;
using ESelf.Commands;
using ESelf.Commands.Logic;
using ESelf.Commands.Navigation;
using ESelf.Commands.Profile;
using ESelf.Models;
using ESelf.Services;
using ESelf.Services.Factory;
using ESelf.ViewModels.Base;
using ESelf.ViewModels.Onboarding;
using Xamarin.Forms;

namespace ESelf.ViewModels.Request
{
    public class NewsletterAcceptanceViewModel : BaseViewModel, IUserProfileHolder, INavigationDataPass
    {
        /// <summary>
        /// Starts at 0 and is raised to 1 only once a profile is set; nothing in this class lowers
        /// it again.
        /// </summary>
        private double _opacity;
        private UserProfile? _profile;

        public double Opacity
        {
            get => _opacity;
            set => SetProperty(ref _opacity, value);
        }

        /// <summary>
        /// Builds a new object on each read, so observers learn of changes only through the
        /// explicit notification in the Profile setter.
        /// </summary>
        public NewsletterProfileAndDtoModel NewsletterProfileAndDtoModel =>
            new NewsletterProfileAndDtoModel
            {
                Dto = Dto,
                Profile = Profile
            };

        public NewsletterTransactionRequestForMobileDTO Dto { get; }

        public UserProfile? Profile
        {
            get => _profile;
            set
            {
                // Filled status is marked against the request's fields before the profile is
                // stored, so listeners notified next see the updated profile.
                value?.SetFilledStatus(Dto.Fields);
                SetProperty(ref _profile, value);

                if (value != null)
                {
                    Opacity = 1.0;
                }

                OnPropertyChanged(nameof(NewsletterProfileAndDtoModel));
            }
        }

        public ICommand LoadFirstUserProfileCommand { get; }
        public ICommand FadeToMainScreenCommand { get; }
        public ICommand OpenWebCommand { get; }
        public ICommand ContinueCommand { get; }
        public ICommand NavigateToProfileSelectionFromAcceptanceCommand { get; }
        public ICommand CheckUserPinThrowableCommand { get; }
        public ICommand ConfirmNewsletterProfileCommand { get; }
        public ICommand NavigateToSelectedNewsletterProfileConfirmationCommand { get; }

        public PinViewModel PinViewModel { get; } = new ();

        public NewsletterAcceptanceViewModel(
            ContentView view,
            NewsletterTransactionRequestForMobileDTO dto)
        {
            Dto = dto;
            var personalData = PersonalDataFactory.Create();
            var dialog = UserDialogs.Instance;

            OpenWebCommand = new OpenWebCommand(this, dialog);
            // The string is the preference key passed to the load command, along with the request
            // and the profile service.
            LoadFirstUserProfileCommand =
                new LoadFirstUserProfileCommand(
                    this, dto, ServicesProvider.ResolveType<IProfileService>(), "Storage.LastUserProfileInNewsletter ");
            FadeToMainScreenCommand = new FadeToMainScreenCommand(view, this);
            NavigateToSelectedNewsletterProfileConfirmationCommand =
                    new NavigateToSelectedNewsletterProfileConfirmationCommand(view,this);
            CheckUserPinThrowableCommand = new CheckUserPinThrowableCommand(this, PinViewModel, personalData, dialog);
            NavigateToProfileSelectionFromAcceptanceCommand = new NavigateToProfileSelectionFromAcceptanceCommand(view, this);
            ConfirmNewsletterProfileCommand = new ConfirmNewsletterProfileCommand(
                this,
                ServicesProvider.ResolveType<IHistoryService>(),
                ServicesProvider.ResolveType<ITokenHubClient>());
            // Combines, in order, the PIN check, confirming the profile and navigating to the
            // confirmation view.
            ContinueCommand = new ExecuteMultipleCommandsAtOnceCommand(CheckUserPinThrowableCommand, ConfirmNewsletterProfileCommand, NavigateToSelectedNewsletterProfileConfirmationCommand);
        }

        public void SetData(object obj)
        {
            // Acts only on an int payload; any other object, including null, is ignored. The id is
            // written into Dto before the profile is reloaded.
            if (obj is int selectedProfile)
            {
                Dto.SelectedProfileId = selectedProfile;

                LoadFirstUserProfileCommand.Execute(null);
            }
        }
    }
}
