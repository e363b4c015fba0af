/*
 * Makes a ProfileService over a generated personal-data Refit client that uses the registered
 * HttpClient.
 */
using System.Net.Http;
using Refit.Implementation;

namespace ESelf.Services.Factory
{
    public static class ProfileServiceFactory
    {
        public static IProfileService Create() =>
            new ProfileService(Generated.CreatePersonalDataRefitService(ServicesProvider.ResolveType<HttpClient>()));
    }
}
