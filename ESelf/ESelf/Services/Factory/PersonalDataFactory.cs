/*
 * Makes a PersonalDataService over a new PersonalDataConfiguration, a new pair each call.
 */
using ESelf.Configuration;

namespace ESelf.Services.Factory
{
    public static class PersonalDataFactory
    {
        public static IPersonalDataService Create() => new PersonalDataService(new PersonalDataConfiguration());
    }
}
