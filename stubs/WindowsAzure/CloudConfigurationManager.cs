// Small replacement for Microsoft.WindowsAzure.ConfigurationManager (not served): the role's
// setting when a role host is there, else the app's configuration.
using System.Configuration;
using Microsoft.WindowsAzure.ServiceRuntime;

namespace Microsoft.WindowsAzure
{
    public static class CloudConfigurationManager
    {
        public static string GetSetting(string key)
        {
            if (RoleEnvironment.IsAvailable)
                return RoleEnvironment.GetConfigurationSettingValue(key);
            return ConfigurationManager.AppSettings[key];
        }
    }
}
