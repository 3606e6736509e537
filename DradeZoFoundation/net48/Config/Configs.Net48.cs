/*
 * Declares three settings classes and a read-only interface for the member module's
 * validation-code limits. Each class derives from BaseConfig over itself, so it shares Instance
 * and Save with the other configs. The Text, Integer and Boolean attributes give each property a
 * caption, and the property initializers give its starting value.
 */
using System.ComponentModel;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Foundation.Config
{
    /// <summary>
    /// 邮件发送的设置（SMTP）
    /// </summary>
    [DisplayName("邮件配置")]
    public class MailConfig : BaseConfig<MailConfig>
    {
        [Text("发件人地址")]
        public string MailFrom { get; set; }

        /// <summary>
        /// The defaults are a local SMTP server on port 25, the standard SMTP port.
        /// </summary>
        [Text("SMTP 服务器")]
        public string MailServer { get; set; } = "127.0.0.1";

        [Integer("SMTP 端口")]
        public int Port { get; set; } = 25;

        [Text("SMTP 用户名")]
        public string MailServerUserName { get; set; }

        [Text("SMTP 密码")]
        public string MailServerPassword { get; set; }

        [Boolean("是否使用 SSL")]
        public bool EnableSsl { get; set; }
    }

    /// <summary>
    /// 管理员登录的安全设置
    /// </summary>
    [DisplayName("管理员安全配置")]
    public class AdministrationConfig : BaseConfig<AdministrationConfig>
    {
        /// <summary>
        /// ConfigUpHelper.AddConfigItem would treat a saved 0 in any of these integer items as
        /// unset.
        /// </summary>
        [Integer("终端冻结登录阈值")]
        public int SessionAdminLoginFailedUpperLimit { get; set; } = 10;

        [Integer("IP冻结登录阈值")]
        public int IpAdminLoginFailedUpperLimit { get; set; } = 50;

        [Integer("重置登录失败计数器")]
        public int ResetAdministratorLockoutDuration { get; set; } = 30;

        [Integer("IP和终端被冻结时长")]
        public int LockingLastTime { get; set; } = 60;
    }

    /// <summary>
    /// 微信扫码登录与微信小程序的设置
    /// </summary>
    [DisplayName("微信登录配置")]
    public class WeixinQrCodeLoginConfig : BaseConfig<WeixinQrCodeLoginConfig>
    {
        [Text("网站应用 AppId")]
        public string AppId { get; set; }

        [Text("网站应用 AppSecret")]
        public string AppSecret { get; set; }

        [Text("小程序 AppId")]
        public string WXMiniProgramAppId { get; set; }

        [Text("小程序 AppSecret")]
        public string WXMiniProgramAppSecret { get; set; }
    }

    /// <summary>
    /// 会员模块的配置（验证码的发送限制）
    /// </summary>
    public interface IUserManageConfig
    {
        /// <summary>
        /// Only getters are declared, so code holding the interface can read these limits but not
        /// change them.
        /// </summary>
        int ValidateCodeIntervalTime { get; }

        int ValidateCodeUpperLimit { get; }

        int ValidateCodeIpUpperLimit { get; }

        int ValidateCodeSessionIdUpperLimit { get; }

        int AccountUpperLimit { get; }
    }
}
