/*
 * Settings for one kind of notification, with a paired on/off flag and template for each of four
 * channels: mail, message, phone text and push.
 */
namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 一种提醒的设置：邮件、短消息、手机短信与推送通知各自的开关与内容模板
    /// </summary>
    public interface INoticeRemindConfig
    {
        bool EnabledMailNotice { get; set; }

        string MailNoticeTemplate { get; set; }

        bool EnabledMessageNotice { get; set; }

        string MessageNoticeTemplate { get; set; }

        bool EnabledPhoneMessageNotice { get; set; }

        string PhoneMessageNoticeTemplate { get; set; }

        bool EnabledPushMessageNotice { get; set; }

        string PushMessageNoticeTemplate { get; set; }
    }
}
