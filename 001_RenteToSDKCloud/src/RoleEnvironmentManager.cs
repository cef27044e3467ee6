/*
 * Builds an HTML mail body that lists each configuration setting touched by a role environment
 * change, with its current value, and sends it through the Mail helper with the role name and
 * deployment id in the subject. If building or sending fails, a second mail carries the exception
 * text instead.
 */
using Microsoft.WindowsAzure.ServiceRuntime;
using RenteTo.SDK.NetFx.Net;
using System;
using System.Linq;
namespace RenteTo.SDK.Cloud
{
    public static class RoleEnvironmentManager
    {
        public static void NotifyChange(string roleName, RoleEnvironmentChangedEventArgs e, string bodySufix = "")
        {
            try
            {
                var body = "Those settings where changed<br><br>";
                var changes = e.Changes.OfType<RoleEnvironmentConfigurationSettingChange>();
                string storageAccount = "";
                foreach (var setting in changes)
                {
                    body += "Setting: " + setting.ConfigurationSettingName + " = " + RoleEnvironment.GetConfigurationSettingValue(setting.ConfigurationSettingName) + "<br>";
                    // The storageAccount value is kept aside so the mail shows it both as read
                    // straight from the role environment and as resolved through
                    // CloudAppSettingsManager, which HTML-decodes the value and falls back to app
                    // settings.
                    if (setting.ConfigurationSettingName == "storageAccount")
                        storageAccount = RoleEnvironment.GetConfigurationSettingValue(setting.ConfigurationSettingName);
                }

                body += "<br><br>account by get = "+ CloudAppSettingsManager.Get("storageAccount");
                body += "<br><br> account by env = "+ storageAccount;

                body += bodySufix;

                Mail.SendViaSendgrid(new string[] { "ops@mail.example" }, "no-reply@mail.example", roleName + " " +
                                     RoleEnvironment.DeploymentId + " settings changed", body, "SENDGRID_USER", "SENDGRID_PASSWORD");
            }
            catch (Exception ex)
            {
                Mail.SendViaSendgrid(new string[] { "ops@mail.example" }, "no-reply@mail.example",
                    roleName + " exception", ex.ToString(), "SENDGRID_USER", "SENDGRID_PASSWORD");
            }
        }
    }
}
