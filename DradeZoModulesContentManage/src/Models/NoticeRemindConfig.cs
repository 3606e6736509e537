using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 提醒设置的公共部分
    /// </summary>
    public abstract class NoticeRemindConfig : INoticeRemindConfig
    {
        [Boolean("启用邮件通知")]
        public bool EnabledMailNotice { get; set; }

        [UEditor("邮件通知内容模板", ToolBar = ToolBar.Empty)]
        public string MailNoticeTemplate { get; set; }

        [Boolean("启用短消息通知")]
        public bool EnabledMessageNotice { get; set; }

        [UEditor("短消息通知内容模板", ToolBar = ToolBar.Empty)]
        public string MessageNoticeTemplate { get; set; }

        [Boolean("启用手机短信通知")]
        public bool EnabledPhoneMessageNotice { get; set; }

        [MultilineText("手机短信通知内容模板")]
        public string PhoneMessageNoticeTemplate { get; set; }

        [Boolean("启用推送通知")]
        public bool EnabledPushMessageNotice { get; set; }

        [MultilineText("推送通知内容模板")]
        public string PushMessageNoticeTemplate { get; set; }
    }

    /// <summary>
    /// 会员投稿被采用时的提醒
    /// </summary>
    public class ApproveNoticeRemindConfig : NoticeRemindConfig
    {
    }

    /// <summary>
    /// 会员投稿被退稿时的提醒
    /// </summary>
    public class NotApproveNoticeRemindConfig : NoticeRemindConfig
    {
    }

    /// <summary>
    /// 有内容待审核时给审核人的提醒
    /// </summary>
    public class PendingAuditNoticeRemindConfig : NoticeRemindConfig
    {
        public PendingAuditNoticeRemindConfig()
        {
            MailNoticeTemplate = "您有一篇内容待审核，内容标题：{Title}。";
            MessageNoticeTemplate = "您有一篇内容待审核，内容标题：{Title}。";
            PhoneMessageNoticeTemplate = "您有一篇内容待审核，内容标题：{Title}。";
            PushMessageNoticeTemplate = "您有一篇内容待审核，内容标题：{Title}。";
        }
    }
}
