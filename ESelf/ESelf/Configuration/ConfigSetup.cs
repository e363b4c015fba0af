/*
 * Builds configuration from a JSON file embedded in the app assembly and named after
 * CurrentConfiguration.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Configuration.Json;
using System.Reflection;

namespace ESelf.Configuration
{
    public static class ConfigSetup
    {
        public static string CurrentConfiguration => "Production";
        /// <summary>
        /// Each access returns a new, empty builder.
        /// </summary>
        public static ConfigurationBuilder Configuration => new ConfigurationBuilder();

        public static ConfigurationBuilder ConfigureNetStandardProject(this ConfigurationBuilder builder)
        {
            // Resolves to Configs/appsettings.Production.json. Because optional is false, a
            // missing resource makes building the configuration throw, and reloadOnChange is
            // false.
            builder.AddJsonFile(new EmbeddedFileProvider(typeof(App).Assembly),
                $"Configs/appsettings.{CurrentConfiguration}.json", false, false);
            return builder;
        }
    }
}
