namespace Refit.Implementation
{
    using System.Net.Http;
    using ESelf.Services.Refit;

    internal static partial class Generated
    {
        /// <summary>
        /// The checked-in clients above, each with the request builder of its interface.
        /// </summary>
        internal static IHistoryRefitService CreateHistoryRefitService(HttpClient client) =>
            new ESelfServicesRefitIHistoryRefitService(client, RequestBuilder.ForType<IHistoryRefitService>());

        internal static IPersonalDataRefitService CreatePersonalDataRefitService(HttpClient client) =>
            new ESelfServicesRefitIPersonalDataRefitService(client, RequestBuilder.ForType<IPersonalDataRefitService>());
    }
}
