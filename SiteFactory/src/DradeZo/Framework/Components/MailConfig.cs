using System;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 邮件设置
    /// </summary>
    [Serializable]
    public class MailConfig
    {
        /// <summary>
        /// SMTP 服务器
        /// </summary>
        public string MailServer { get; set; }

        /// <summary>
        /// SMTP 用户名
        /// </summary>
        public string MailServerUserName { get; set; }

        /// <summary>
        /// SMTP 密码
        /// </summary>
        public string MailServerPassWord { get; set; }
    }
}
