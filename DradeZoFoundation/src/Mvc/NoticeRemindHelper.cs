/*
 * Sends reminders to administrators over four channels: site message, push notification, e-mail
 * and SMS. Each channel is switched on by a flag in the model. Both public overloads resolve
 * recipients and then call a private Send, which records each step in a text summary. The first
 * overload targets administrators listed by id. The second is a test send to the signed-in
 * administrator plus a given address and number, and it returns the summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Mail;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 按提醒设置给管理员发送站内信、邮件、短信与即时通知
    /// </summary>
    public class NoticeRemindHelper : IInjectedService
    {
        /// <summary>
        /// 提醒的标题
        /// </summary>
        public const string NoticeTitle = "提醒";

        private readonly IManagerProvider managerProvider;
        private readonly IMessageManagerProvider messageManagerProvider;
        private readonly IPhoneMessageHandleProvider phoneMessageHandleProvider;
        private readonly NotificationManager notificationManager;
        private readonly Mailer mailer;

        public NoticeRemindHelper(IManagerProvider managerProvider, IMessageManagerProvider messageManagerProvider, IPhoneMessageHandleProvider phoneMessageHandleProvider, NotificationManager notificationManager, Mailer mailer)
        {
            this.managerProvider = managerProvider;
            this.messageManagerProvider = messageManagerProvider;
            this.phoneMessageHandleProvider = phoneMessageHandleProvider;
            this.notificationManager = notificationManager;
            this.mailer = mailer;
        }

        /// <summary>
        /// 发给 model 中的管理员
        /// </summary>
        public void SendNoticeRemind(NoticeRemindModel model, int siteId)
        {
            // A null model or an empty id list sends nothing.
            if (model?.AdministratorIds == null || model.AdministratorIds.Count == 0)
            {
                return;
            }
            // Ids are de-duplicated before the lookup. Names, e-mails and mobile numbers are then
            // taken in step from the same administrator list.
            var administrators = managerProvider.GetAdministratorByAdminIds(model.AdministratorIds.Distinct().ToArray()).ToList();
            Send(model, siteId, administrators.Select(a => a.AdministratorName).ToArray(), administrators.Select(a => a.Email), administrators.Select(a => a.Mobile));
        }

        /// <summary>
        /// 测试提醒：发给当前管理员以及给出的邮箱与手机，返回发送情况
        /// </summary>
        public string SendNoticeRemind(NoticeRemindModel model, int siteId, string email, string phoneNumber)
        {
            var admin = SiteContext.Current.Admin;
            // With no signed-in administrator there are no names, so site-message and push are
            // skipped, while e-mail and SMS still use the given address and number.
            var receivers = admin == null ? new string[0] : new[] { admin.AdministratorName };
            var result = Send(model, siteId, receivers, new[] { email }, new[] { phoneNumber });
            // An empty summary returns the no-channels text; otherwise the summary is returned as
            // built.
            return result.Length == 0 ? "没有启用任何提醒方式。" : result.ToString();
        }

        private StringBuilder Send(NoticeRemindModel model, int siteId, string[] administratorNames, IEnumerable<string> emails, IEnumerable<string> phoneNumbers)
        {
            var result = new StringBuilder();
            // Site messages and push notifications are addressed by administrator name, so they
            // need at least one name.
            if (model.EnabledMessageNotice && administratorNames.Length > 0)
            {
                messageManagerProvider.SystemSendMessage(administratorNames, NoticeTitle, model.MessageNoticeContent);
                result.Append("已发送站内信；");
            }
            if (model.EnabledPushMessageNotice && administratorNames.Length > 0)
            {
                notificationManager.Notify(administratorNames, NoticeTitle, model.PushMessageNoticeContent);
                result.Append("已发送即时通知；");
            }
            if (model.EnabledMailNotice)
            {
                foreach (var email in emails.Where(e => !string.IsNullOrWhiteSpace(e)))
                {
                    // Each e-mail blocks on the async send. A failure is caught for that address
                    // and written to the summary, so the remaining addresses are still tried.
                    try
                    {
                        mailer.AsyncSend(email, NoticeTitle, model.MailNoticeContent).GetAwaiter().GetResult();
                        result.Append("已发送邮件到 " + email + "；");
                    }
                    catch (Exception ex)
                    {
                        result.Append("发送邮件到 " + email + " 失败：" + ex.Message + "；");
                    }
                }
            }
            if (model.EnabledPhoneMessageNotice)
            {
                foreach (var phoneNumber in phoneNumbers.Where(p => !string.IsNullOrWhiteSpace(p)))
                {
                    // Numbers are handed to the phone message provider with a fixed
                    // "ContentManage" key and the site id; blank entries are skipped, as for
                    // e-mail.
                    phoneMessageHandleProvider.Add(phoneNumber, model.PhoneMessageNoticeContent, "ContentManage", siteId);
                    result.Append("已加入短信 " + phoneNumber + "；");
                }
            }
            return result;
        }
    }
}
