using System.Configuration;

namespace RenteTo.SDK.Web
{
    public class AppSettingsManager
    {
        /// <summary>
        /// Reads the app's configuration (appSettings); a missing key gives an empty string.
        /// </summary>
        public static string Get(string key)
        {
            return ConfigurationManager.AppSettings[key] ?? string.Empty;
        }
    }
}
