/*
 * Builds an IConfigurationManager from the .NET Standard project's configuration, building it
 * afresh on each call.
 */
using ESelf.Configuration;

namespace ESelf.Services.Factory
{
    public static class ConfigurationFactory
    {
        public static IConfigurationManager Create() =>
            new ConfigurationManager(ConfigSetup.Configuration.ConfigureNetStandardProject().Build());
    }
}
