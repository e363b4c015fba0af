/*
 * Reads the API address, the token hub address and the App Center value from configuration once,
 * at construction; a key that is absent leaves its property null.
 */
using Microsoft.Extensions.Configuration;

namespace ESelf.Configuration
{
    public class ConfigurationManager : IConfigurationManager
    {
        public string TokenHubUrl { get; }
        public string Appcenter { get; }
        public string ApiUrl { get;  }
        public ConfigurationManager(IConfiguration configuration)
        {
            this.TokenHubUrl = configuration["Api:WebScoket"];
            this.ApiUrl = configuration["Api:Uri"];
            this.Appcenter = configuration["Appcenter"];

        }
    }
}
