/*
 * Mail settings stored through BaseConfig. When SmtpServer is empty, Mailer connects to nothing
 * and drops each message into PickupDirectory, or into a default App_Data/Mail folder.
 */
using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Config;

namespace DradeZo.Foundation.Mail
{
    /// <summary>
    /// 邮件发送配置；没有 SMTP 服务器时邮件写入 PickupDirectory（以 .eml 文件）
    /// </summary>
    [DisplayName("邮件配置")]
    public class MailConfig : BaseConfig<MailConfig>
    {
        [Boolean("启用邮件")]
        public bool EnabledMail { get; set; }

        [Text("SMTP服务器")]
        public string SmtpServer { get; set; }

        /// <summary>
        /// Defaults to 25, the standard SMTP port, and is used only when SmtpServer is set.
        /// </summary>
        [Integer("SMTP端口")]
        public int SmtpPort { get; set; } = 25;

        [Boolean("使用SSL")]
        public bool EnableSsl { get; set; }

        /// <summary>
        /// Credentials are attached only when UserName is not empty, so a Password without a user
        /// name is not used.
        /// </summary>
        [Text("用户名")]
        public string UserName { get; set; }

        [Text("密码")]
        public string Password { get; set; }

        [Text("发件人地址")]
        public string MailFrom { get; set; } = "noreply@localhost";

        [Text("发件人名称")]
        public string MailFromName { get; set; }

        /// <summary>
        /// 没有 SMTP 服务器时保存邮件的目录
        /// </summary>
        [Text("邮件保存目录")]
        public string PickupDirectory { get; set; }
    }
}
