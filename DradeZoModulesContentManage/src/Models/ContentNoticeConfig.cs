using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Config;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 内容管理的消息提醒配置
    /// </summary>
    [DisplayName("内容管理消息提醒配置")]
    public class ContentNoticeConfig : BaseConfig<ContentNoticeConfig>
    {
        /// <summary>
        /// 通知会员的方式
        /// </summary>
        [EnumFlags("会员投稿通知方式")]
        public NotificationType NotificationType { get; set; }

        [Complex("投稿被采用的提醒")]
        public ApproveNoticeRemindConfig ApproveNoticeRemindConfig { get; set; } = new ApproveNoticeRemindConfig();

        [Complex("投稿被退稿的提醒")]
        public NotApproveNoticeRemindConfig NotApproveNoticeRemindConfig { get; set; } = new NotApproveNoticeRemindConfig();

        [Complex("内容待审核的提醒")]
        public PendingAuditNoticeRemindConfig PendingAuditNoticeRemindConfig { get; set; } = new PendingAuditNoticeRemindConfig();

        [Complex("报送内容被退稿的提醒")]
        public PushNoticeRemindConfig PushNoticeRemindConfig { get; set; } = new PushNoticeRemindConfig();

        [Complex("签收提醒")]
        public SigninMessageConfig SigninMessageConfig { get; set; } = new SigninMessageConfig();
    }
}
