/*
 * Builds the API HttpClient with its base address from the configuration's ApiUrl. Requests pass
 * through a delegating handler, which sets a bearer Authorization header from the Firebase
 * client's token and then hands them to a plain HttpClientHandler.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using ESelf.Configuration;

namespace ESelf.Services.Factory
{
    public static class HttpClientFactory
    {
        /// <summary>
        /// A client for the API whose every request carries the bridge's id token.
        /// </summary>
        public static HttpClient Create(IConfigurationManager configuration, INativeBridge bridge) =>
            new HttpClient(new BearerTokenHandler(bridge)) { BaseAddress = new Uri(configuration.ApiUrl) };

        private sealed class BearerTokenHandler : DelegatingHandler
        {
            private readonly IFirebaseClient _firebaseClient;

            /// <summary>
            /// The handler creates its own inner HttpClientHandler, which goes with it when the
            /// client is disposed.
            /// </summary>
            public BearerTokenHandler(IFirebaseClient firebaseClient) : base(new HttpClientHandler())
            {
                _firebaseClient = firebaseClient;
            }

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // The token is awaited on every send rather than read once, so each request waits
                // for GetToken before it goes out.
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", await _firebaseClient.GetToken());
                return await base.SendAsync(request, cancellationToken);
            }
        }
    }
}
