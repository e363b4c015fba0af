/*
 * Pairs App's native bridge, used as the Firebase client, with the registered personal data
 * service.
 */
namespace ESelf.Services.Factory
{
    public static class PhoneLoginFactory
    {
        public static IPhoneLoginService Create() =>
            new PhoneLoginService(App.Current.Bridge, ServicesProvider.ResolveType<IPersonalDataService>());
    }
}
