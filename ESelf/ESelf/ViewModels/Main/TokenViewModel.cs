/*
 * View model for the token screen. It owns the shared Main state and the TokenData countdown, and
 * it wires commands for loading the token, navigation and clearing tokens. It returns to the main
 * screen with a fade when TokenData reports expiry. Between Subscribe and Unsubscribe, newsletter
 * and shopping confirmation requests arriving from the token hub client are both passed as the
 * command parameter to the confirm-transaction navigation.
 */
using System.Windows.Input;
using ESelf.Commands;
using ESelf.Commands.Logic;
using ESelf.Commands.Navigation;
using ESelf.ViewModels.Base;
using Xamarin.Forms;
using Acr.UserDialogs;
using ESelf.ViewModels.Main;
using ESelf.Services;
using ESelf.Models;

namespace ESelf.ViewModels.Main
{
    public class TokenViewModel : BaseViewModel
    {
        private readonly ITokenHubClient _tokenHubClient;

        public DataStateInformtion Main { get; } = new DataStateInformtion();
        public TokenData TokenData { get; } = new TokenData();

        public ICommand ClearTokensCommand { get; }
        public ICommand NavigateToAboutApplicationCommand { get; }
        public ICommand NavigateToProfilesCommand { get; }
        public ICommand NavigateToHistoryCommand { get; }
        public ICommand LoadTokenCommand { get; }
        public ICommand NavigateToFirstProfileEditionCommand { get; }
        public ICommand BackToMainScreenCommand { get; }
        public ICommand CheckIfUserHasProfilesCommand { get; }
        public ICommand FadeToMainScreenCommand { get; }
        public ICommand NavigateToConfirmTransactionCommand { get; }

        public TokenViewModel(ContentView view, ITokenHubClient tokenHubClient)
        {
            _tokenHubClient = tokenHubClient;
            ClearTokensCommand = new ClearTokensCommand(ServicesProvider.ResolveType<IUserService>());
            NavigateToFirstProfileEditionCommand = new NavigateToFirstProfileEditionCommand(view, this, ServicesProvider.ResolveType<IProfileService>());
            CheckIfUserHasProfilesCommand = new CheckIfUserHasProfilesCommand(Main, ServicesProvider.ResolveType<IPersonalDataService>());
            NavigateToAboutApplicationCommand = new NavigateToAboutApplicationCommand(view, this);
            NavigateToProfilesCommand = new NavigateToUserProfilesCommand(view, this);
            NavigateToHistoryCommand = new NavigateToHistoryCommand(view,this, Main, ServicesProvider.ResolveType<IPersonalDataService>());
            LoadTokenCommand = new LoadTokenCommand(this, TokenData, UserDialogs.Instance, tokenHubClient);
            FadeToMainScreenCommand = new FadeToMainScreenCommand(view, this);
            // Combines clearing tokens with the fade back, so leaving the screen by this command
            // also discards the token. This ClearTokensCommand is a separate instance from the one
            // TokenData builds.
            BackToMainScreenCommand = new ExecuteMultipleCommandsAtOnceCommand(ClearTokensCommand, FadeToMainScreenCommand);
            NavigateToConfirmTransactionCommand = new NavigateToConfirmTranscationCommand(view,this);
            // TokenData raises expiry after it has stopped its timer, and this handler then fades
            // back to the main screen.
            TokenData.TokenExpired += TokenExpired;
        }

        private void TokenExpired()
        {
            FadeToMainScreenCommand.Execute(null);
        }

        /// <summary>
        /// Subscribe and Unsubscribe must be called in pairs. Calling Subscribe twice adds each
        /// handler twice, and each request would then navigate twice.
        /// </summary>
        public void Subscribe()
        {
            _tokenHubClient.NewsletterConfirmationRequest += NewsletterRequest;
            _tokenHubClient.ShoppingConfirmationRequest += ShoppingRequest;
        }

        public void Unsubscribe()
        {
            _tokenHubClient.NewsletterConfirmationRequest -= NewsletterRequest;
            _tokenHubClient.ShoppingConfirmationRequest -= ShoppingRequest;
        }

        /// <summary>
        /// Both request types go to the same command, with the DTO as its parameter.
        /// </summary>
        private void ShoppingRequest(ShoppingTransactionRequestForMobileDTO obj)
        {
            NavigateToConfirmTransactionCommand.Execute(obj);
        }

        private void NewsletterRequest(NewsletterTransactionRequestForMobileDTO obj)
        {
            NavigateToConfirmTransactionCommand.Execute(obj);
        }
    }
}
