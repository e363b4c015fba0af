using System;
using System.Threading.Tasks;
using ESelf.Models;

namespace ESelf.Services
{
    /// <summary>
    /// The SignalR connection that hands out shopping tokens and brings the shops' requests.
    /// </summary>
    public interface ITokenHubClient
    {
        event Action<ShoppingTransactionRequestForMobileDTO> ShoppingConfirmationRequest;

        event Action<NewsletterTransactionRequestForMobileDTO> NewsletterConfirmationRequest;

        /// <summary>
        /// Connects unless connected already and returns the id token the connection uses.
        /// </summary>
        Task<string> StartAsync();

        Task Stop();

        Task<TokenModel> GenerateToken();

        Task AcceptShoppingRequest(int profileId);

        Task AcceptNewsletterRequest(int profileId);
    }
}
