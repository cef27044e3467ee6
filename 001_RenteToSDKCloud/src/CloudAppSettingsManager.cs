using Microsoft.WindowsAzure;
using Microsoft.WindowsAzure.ServiceRuntime;
using RenteTo.SDK.Web;
using System.Linq;
using System.Net;
using System.Web;
namespace RenteTo.SDK.Cloud
{
    public class CloudAppSettingsManager
    {
        /// <summary>
        /// Get a value from the config or from Azure if it is not null
        /// Works for Web and Cloud Projects
        /// </summary>
        public static string GetHtml(string key)
        {
            return WebUtility.HtmlDecode(Get(key));
        }
        /// <summary>
        /// Get a value from the config or from Azure if it is not null
        /// Works for Web and Cloud Projects
        /// </summary>
        public static string Get(string key)
        {
            // Any failure, including one from the app config lookup, yields an empty string.
            // Callers never see an exception and cannot tell a missing key from an empty value.
            try
            {
                try
                {
                    // Outside a role host this is false and the app config is used. Errors while
                    // reading the role setting also fall through to the app config.
                    if (RoleEnvironment.IsAvailable)
                    {
                        return WebUtility.HtmlDecode(RoleEnvironment.GetConfigurationSettingValue(key));
                    }
                }
                catch
                {
                }
                return AppSettingsManager.Get(key);
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
