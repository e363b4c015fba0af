/*
 * Makes a HistoryService over a generated Refit client on the registered HttpClient; each call
 * gives a new service, so an empty report cache.
 */
using System.Net.Http;
using Refit.Implementation;

namespace ESelf.Services.Factory
{
    public static class HistoryServiceFactory
    {
        public static IHistoryService Create() => new HistoryService(
            Generated.CreateHistoryRefitService(ServicesProvider.ResolveType<HttpClient>()),
            ServicesProvider.ResolveType<IPersonalDataService>());
    }
}
