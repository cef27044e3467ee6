// Plain stand-in for the Azure role host (Microsoft.WindowsAzure.ServiceRuntime): outside a role
// host IsAvailable is false; a host (or a test) enters a role by giving it the role's settings.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.WindowsAzure.ServiceRuntime
{
    public static class RoleEnvironment
    {
        private static string deploymentId;

        /// <summary>
        /// The running role's settings; null outside a role host.
        /// </summary>
        public static IDictionary<string, string> Settings { get; set; }

        public static bool IsAvailable { get { return Settings != null; } }

        public static string DeploymentId
        {
            get { EnsureAvailable(); return deploymentId; }
            set { deploymentId = value; }
        }

        /// <summary>
        /// Throws outside a role host and for a setting that the role does not define.
        /// </summary>
        public static string GetConfigurationSettingValue(string configurationSettingName)
        {
            EnsureAvailable();
            string value;
            if (!Settings.TryGetValue(configurationSettingName, out value))
                throw new RoleEnvironmentException("No setting named " + configurationSettingName);
            return value;
        }

        private static void EnsureAvailable()
        {
            if (!IsAvailable)
                throw new InvalidOperationException("The role environment is not available.");
        }
    }

    public class RoleEnvironmentException : Exception
    {
        public RoleEnvironmentException(string message) : base(message) { }
    }

    public abstract class RoleEnvironmentChange { }

    public class RoleEnvironmentConfigurationSettingChange : RoleEnvironmentChange
    {
        public RoleEnvironmentConfigurationSettingChange(string configurationSettingName)
        {
            ConfigurationSettingName = configurationSettingName;
        }

        public string ConfigurationSettingName { get; private set; }
    }

    public class RoleEnvironmentChangedEventArgs : EventArgs
    {
        public RoleEnvironmentChangedEventArgs(IList<RoleEnvironmentChange> changes)
        {
            Changes = new ReadOnlyCollection<RoleEnvironmentChange>(changes);
        }

        public ReadOnlyCollection<RoleEnvironmentChange> Changes { get; private set; }
    }
}
