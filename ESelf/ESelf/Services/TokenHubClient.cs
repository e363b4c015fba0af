/*
 * Builds one SignalR HubConnection for each instance. The connection asks the Firebase client for
 * its access token when it connects, and server calls named after the two events are raised again
 * on the main thread. Hub methods are invoked under the same names as the C# methods, so renaming
 * a method or an event changes the name used on the wire.
 */
using System;
using System.Threading.Tasks;
using ESelf.Models;
using Microsoft.AspNetCore.SignalR.Client;
using Xamarin.Forms;

namespace ESelf.Services
{
    /// <summary>
    /// The token hub over SignalR, signed in with the bridge's id token; requests pushed by the
    /// server are raised on the main thread.
    /// </summary>
    public class TokenHubClient : ITokenHubClient
    {
        private readonly HubConnection _connection;
        private readonly IFirebaseClient _firebaseClient;

        public event Action<ShoppingTransactionRequestForMobileDTO> ShoppingConfirmationRequest;
        public event Action<NewsletterTransactionRequestForMobileDTO> NewsletterConfirmationRequest;

        public TokenHubClient(string url, IFirebaseClient firebaseClient)
        {
            _firebaseClient = firebaseClient;
            _connection = new HubConnectionBuilder()
                .WithUrl(url, options => options.AccessTokenProvider = firebaseClient.GetToken)
                .Build();
            _connection.On<ShoppingTransactionRequestForMobileDTO>(nameof(ShoppingConfirmationRequest),
                dto => Device.BeginInvokeOnMainThread(() => ShoppingConfirmationRequest?.Invoke(dto)));
            _connection.On<NewsletterTransactionRequestForMobileDTO>(nameof(NewsletterConfirmationRequest),
                dto => Device.BeginInvokeOnMainThread(() => NewsletterConfirmationRequest?.Invoke(dto)));
        }

        public async Task<string> StartAsync()
        {
            var token = await _firebaseClient.GetToken();
            // Only a Disconnected connection is started, and Connecting or Reconnecting ones are
            // left alone; the token is fetched on every call, even when nothing is started.
            if (_connection.State == HubConnectionState.Disconnected)
                await _connection.StartAsync();
            return token;
        }

        public Task Stop() => _connection.StopAsync();

        public Task<TokenModel> GenerateToken() => _connection.InvokeAsync<TokenModel>(nameof(GenerateToken));

        public Task AcceptShoppingRequest(int profileId) => _connection.InvokeAsync(nameof(AcceptShoppingRequest), profileId);

        public Task AcceptNewsletterRequest(int profileId) => _connection.InvokeAsync(nameof(AcceptNewsletterRequest), profileId);
    }
}
