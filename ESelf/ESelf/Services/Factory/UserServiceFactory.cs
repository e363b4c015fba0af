/*
 * Makes a UserService over the same kind of generated personal-data Refit client as
 * ProfileService, plus the registered personal data service.
 */
using System.Net.Http;
using Refit.Implementation;

namespace ESelf.Services.Factory
{
    public static class UserServiceFactory
    {
        public static IUserService Create() => new UserService(
            Generated.CreatePersonalDataRefitService(ServicesProvider.ResolveType<HttpClient>()),
            ServicesProvider.ResolveType<IPersonalDataService>());
    }
}
