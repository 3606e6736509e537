using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;

namespace DradeZo.Framework.Components.SmtpMail
{
    /// <summary>
    /// 通过邮件设置中的 SMTP 服务器发信，发信地址是站长信箱。
    /// </summary>
    public class SmtpMailSender
    {
        public SmtpMailSender()
        {
            MailToAddressList = new List<MailAddress>();
        }

        /// <summary>
        /// 发信人名称
        /// </summary>
        public string FromName { get; set; }

        /// <summary>
        /// 收信人
        /// </summary>
        public IList<MailAddress> MailToAddressList { get; set; }

        /// <summary>
        /// 回复地址
        /// </summary>
        public MailAddress ReplyTo { get; set; }

        /// <summary>
        /// 邮件标题
        /// </summary>
        public string Subject { get; set; }

        /// <summary>
        /// 邮件内容
        /// </summary>
        public string MailBody { get; set; }

        /// <summary>
        /// 邮件内容是否为 HTML
        /// </summary>
        public bool IsBodyHtml { get; set; }

        /// <summary>
        /// 邮件的优先级
        /// </summary>
        public MailPriority Priority { get; set; }

        /// <summary>
        /// 发送邮件；服务器拒收、连接不上或地址有误时返回 Failed。
        /// </summary>
        public MailState Send()
        {
            MailConfig config = SiteConfig.MailConfig;
            try
            {
                using (MailMessage message = new MailMessage())
                {
                    message.From = new MailAddress(SiteConfig.SiteInfo.WebmasterEmail, FromName);
                    foreach (MailAddress address in MailToAddressList)
                    {
                        message.To.Add(address);
                    }
                    if (ReplyTo != null)
                    {
                        message.ReplyToList.Add(ReplyTo);
                    }
                    message.Subject = Subject;
                    message.Body = MailBody;
                    message.IsBodyHtml = IsBodyHtml;
                    message.Priority = Priority;
                    SmtpClient client = new SmtpClient(config.MailServer);
                    if (!string.IsNullOrEmpty(config.MailServerUserName))
                    {
                        client.Credentials = new NetworkCredential(config.MailServerUserName, config.MailServerPassWord);
                    }
                    client.Send(message);
                }
                return MailState.Success;
            }
            catch (Exception)
            {
                return MailState.Failed;
            }
        }
    }
}
