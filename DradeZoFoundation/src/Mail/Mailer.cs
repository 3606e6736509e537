/*
 * Sends one HTML mail using MailConfig. Recipients are split out of a single string, and an empty
 * list ends the call. An SmtpClient is then set up either for the configured server or for a local
 * pickup folder, and the send is awaited.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;
using DradeZo.Foundation.Abstractions;

namespace DradeZo.Foundation.Mail
{
    /// <summary>
    /// 按 <see cref="MailConfig"/> 发送邮件（HTML 正文）
    /// </summary>
    public class Mailer : IInjectedService
    {
        public async Task AsyncSend(string to, string subject, string body)
        {
            var config = MailConfig.Instance;
            using var message = new MailMessage
            {
                From = new MailAddress(config.MailFrom, config.MailFromName),
                Subject = subject,
                Body = body,
                IsBodyHtml = true
            };
            // Commas and semicolons both separate addresses, and empty parts are skipped. For
            // example, two addresses joined by "; " with a trailing comma give two recipients
            // after trimming.
            foreach (var address in (to ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                message.To.Add(address.Trim());
            }
            // With no recipients, nothing is sent and no client is created.
            if (message.To.Count == 0)
            {
                return;
            }
            using var client = new SmtpClient();
            if (string.IsNullOrEmpty(config.SmtpServer))
            {
                // The pickup folder is created first, so the client has an existing folder to
                // write into.
                var directory = string.IsNullOrEmpty(config.PickupDirectory) ? Path.Combine(AppContext.BaseDirectory, "App_Data", "Mail") : config.PickupDirectory;
                Directory.CreateDirectory(directory);
                client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                client.PickupDirectoryLocation = directory;
            }
            else
            {
                client.Host = config.SmtpServer;
                client.Port = config.SmtpPort;
                client.EnableSsl = config.EnableSsl;
                if (!string.IsNullOrEmpty(config.UserName))
                {
                    // Only a non-empty user name turns on authentication.
                    client.Credentials = new NetworkCredential(config.UserName, config.Password);
                }
            }
            // Errors from the server or the pickup folder surface through the returned task.
            await client.SendMailAsync(message);
        }
    }
}
