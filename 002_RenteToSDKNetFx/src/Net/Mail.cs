using System;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace RenteTo.SDK.NetFx.Net
{
    public static class Mail
    {
        /// <summary>
        /// Sends one message with the same body as both the plain-text and the HTML alternative. It
        /// uses the relay that the app settings SendgridHost and SendgridPort name (by default port
        /// 587 of the hosted relay) with the given credentials.
        /// </summary>
        public static void SendViaSendgrid(string[] to, string from, string subject, string body, string userName, string password)
        {
            try
            {
                using var message = new MailMessage();
                foreach (var d in to) message.To.Add(new MailAddress(d));
                message.From = new MailAddress(from);
                message.Subject = subject;
                message.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(body, null, "text/plain"));
                message.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(body, null, "text/html"));
                using var client = new SmtpClient(ConfigurationManager.AppSettings["SendgridHost"] ?? "smtp.sendgrid.net", Convert.ToInt32(ConfigurationManager.AppSettings["SendgridPort"] ?? "587"));
                client.Credentials = new NetworkCredential(userName, password);
                client.Send(message);
            }
            catch (Exception ex)
            {
                // Any failure, including a bad address, is written to the console and rethrown.
                Console.WriteLine(ex.Message);
                throw;
            }
        }
    }
}
