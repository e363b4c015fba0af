/*
 * Creates services lazily by mapping the requested type's simple name to a factory. Each instance
 * is cached behind a WeakReference, so it can be collected once no caller holds it, and the next
 * Resolve then builds a fresh one. The static ResolveType goes through App.Current's provider, and
 * ClearStates drops all cached entries.
 */
using System;
using System.Collections.Generic;
using ESelf.Services.Factory;

namespace ESelf
{
    public class ServicesProvider
    {
        private readonly IDictionary<Type, WeakReference> _services =
            new Dictionary<Type, WeakReference>();

        public static T ResolveType<T>() where T : class
        {
            return App.Current.ServicesProvider.Resolve<T>();
        }

        public T Resolve<T>() where T : class
        {
            if (!_services.ContainsKey(typeof(T)))
            {
                // Only the Name is compared, so a type with the same simple name from another
                // namespace maps to the same factory. An unknown name throws
                // NullReferenceException.
                var instance = typeof(T).Name switch
                {
                    "IUserService" => (object)UserServiceFactory.Create(),
                    "HttpClient" => HttpClientFactory.Create(ConfigurationFactory.Create(), App.Current.Bridge),
                    "IHistoryService" => HistoryServiceFactory.Create(),
                    "IPersonalDataService" => PersonalDataFactory.Create(),
                    "IConfigurationManager" => ConfigurationFactory.Create(),
                    "IPhoneLoginService" => PhoneLoginFactory.Create(),
                    "IProfileService" => ProfileServiceFactory.Create(),
                    "ITokenHubClient" => TokenHubFactory.Create(),
                    _ => throw new NullReferenceException("Unregistered service! " + typeof(T).Name)
                };
                _services.Add(typeof(T), new WeakReference(instance));
            }

            var target = _services[typeof(T)].Target;
            // Target is null after collection. The entry is then removed, and the recursive call
            // rebuilds it through the ContainsKey branch above.
            if (target == null)
            {
                _services.Remove(typeof(T));
                return Resolve<T>();
            }
            
            return (T)target;
        }
        
        public void ClearStates()
        {
            _services.Clear();
        }
    }
}
