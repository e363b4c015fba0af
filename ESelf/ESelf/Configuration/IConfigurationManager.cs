/*
 * Read-only settings: the token hub URL, the API URL and the App Center value.
 */
namespace ESelf.Configuration
{
    public interface IConfigurationManager
    {
        public string TokenHubUrl { get; }

        public string ApiUrl { get; }

        public string Appcenter { get; }
    }
}
