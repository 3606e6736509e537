using System.Collections.Generic;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 发给管理员的一次提醒：站内信、邮件、短信与即时通知各自的开关与内容
    /// </summary>
    public class NoticeRemindModel
    {
        /// <summary>
        /// 接收的管理员Id
        /// </summary>
        public List<int> AdministratorIds { get; set; } = new List<int>();

        /// <summary>
        /// 发送人
        /// </summary>
        public string Sender { get; set; }

        public bool EnabledMessageNotice { get; set; }

        public string MessageNoticeContent { get; set; }

        public bool EnabledMailNotice { get; set; }

        public string MailNoticeContent { get; set; }

        public bool EnabledPhoneMessageNotice { get; set; }

        public string PhoneMessageNoticeContent { get; set; }

        public bool EnabledPushMessageNotice { get; set; }

        public string PushMessageNoticeContent { get; set; }
    }
}
