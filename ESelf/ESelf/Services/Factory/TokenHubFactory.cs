using ESelf.Configuration;

namespace ESelf.Services.Factory
{
    public static class TokenHubFactory
    {
        /// <summary>
        /// A new connection each call.
        /// </summary>
        public static ITokenHubClient Create() =>
            new TokenHubClient(ServicesProvider.ResolveType<IConfigurationManager>().TokenHubUrl, App.Current.Bridge);
    }
}
