/*
 * Sends one UTF-8 HTML message using the SMTP server, port, SSL setting and sender address from
 * the mail configuration.
 */
using System.Net;
using System.Net.Mail;
using System.Text;
using DradeZo.Foundation.Config;

namespace DradeZo.Foundation.Mail
{
    /// <summary>
    /// 发送邮件（HTML），经 <see cref="MailConfig"/> 的 SMTP 服务器
    /// </summary>
    public static class Mailer
    {
        public static void Send(string to, string subject, string body)
        {
            MailConfig config = MailConfig.Instance;
            using (var message = new MailMessage(config.MailFrom, to, subject, body) { IsBodyHtml = true, BodyEncoding = Encoding.UTF8, SubjectEncoding = Encoding.UTF8 })
            using (var client = new SmtpClient(config.MailServer, config.Port) { EnableSsl = config.EnableSsl })
            {
                // Credentials are set only when a user name is configured; otherwise the client
                // keeps its default credentials.
                if (!string.IsNullOrEmpty(config.MailServerUserName))
                {
                    client.Credentials = new NetworkCredential(config.MailServerUserName, config.MailServerPassword);
                }
                client.Send(message);
            }
        }
    }
}
