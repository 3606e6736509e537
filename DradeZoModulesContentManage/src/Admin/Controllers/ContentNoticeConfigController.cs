/*
 * Edits the content module's notice reminder settings and sends test reminders to the signed-in
 * administrator. The GET action shows the ContentNoticeConfig.Instance settings object. The POST
 * action cleans the pending-audit phone message template and then leaves saving to the base config
 * controller. SendTest checks the optional e-mail and phone number, wraps the four channel
 * switches and texts in a NoticeRemindModel, and returns whatever NoticeRemindHelper reports.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容管理消息提醒配置控制器
    /// </summary>
    [LicensedModule("ContentManage")]
    [ControllerActionLog("修改内容管理消息提醒配置", "Config", HttpVerbs.Post)]
    [Area("ContentManage")]
    public class ContentNoticeConfigController : ConfigController<ContentNoticeConfig>
    {
        private readonly NoticeRemindHelper noticeRemindHelper;


        public ContentNoticeConfigController(NoticeRemindHelper noticeRemindHelper, ILogger<ContentNoticeConfigController> logger)
            : base(logger)
        {
            this.noticeRemindHelper = noticeRemindHelper;
        }

        [HttpGet]
        public override ActionResult Config()
        {
            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = ModelDisplayName;
            }
            // The page always edits the shared Instance rather than a freshly built config, and
            // the title falls back to the model's display name only when nothing set it earlier.
            return View(ContentNoticeConfig.Instance);
        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult Config(ContentNoticeConfig config)
        {
            // 微信手机消息提醒保存前处理
            if (!string.IsNullOrEmpty(config.PendingAuditNoticeRemindConfig.PhoneMessageNoticeTemplate))
            {
                // Spaces are removed before line cleanup on purpose, so a line made only of spaces
                // becomes empty and is then dropped. For example, "A \r\n  \r\nB\r\nA" becomes
                // "A\r\n\r\nB\r\nA" and finally "A\r\nB".
                var templateWithoutBlanks = RemoveBlank(config.PendingAuditNoticeRemindConfig.PhoneMessageNoticeTemplate);
                config.PendingAuditNoticeRemindConfig.PhoneMessageNoticeTemplate = RemoveLineFeeds(templateWithoutBlanks);
            }

            return base.Config(config);
        }


        [HttpPost]
        [ValidateAntiForgeryToken]
        [ValidateInput(false)]
        [ExcludeActionLog]
        public ContentResult SendTest(string email, string phoneNumber, bool emailEnabled,
            bool messageEnabled, bool phoneMessageEnabled, bool pushMessageEnabled, string emailMessage, string systemMessage, string phoneMessage,
            string pushMessage)
        {
            // The address may have surrounding whitespace and must end in a 2 to 5 character
            // suffix. A null or blank address skips the check entirely.
            var rg = new Regex(@"^\s*([A-Za-z0-9_-]+(\.\w+)*@(\w+\.)+\w{2,5})\s*$");
            if (email != null && !string.IsNullOrEmpty(email.Trim()) && !rg.IsMatch(email))
            {
                // The reply is a bare key and value pair, not a full JSON object, and no test is
                // sent.
                return Content("\"emailValidate\" : \"邮件格式不正确！请重新填写！\"");
            }

            // The number is an optional leading 0 followed by a prefix of 134-139, 150-152,
            // 157-159 or 180-189 and then eight more digits. For example, 13812345678 passes and
            // 13312345678 fails.
            Regex phoneRegex = new Regex(@"^0{0,1}(13[4-9]|15[7-9]|15[0-2]|18[0-9])[0-9]{8}$");
            if (phoneNumber != null && !string.IsNullOrEmpty(phoneNumber.Trim()) && !phoneRegex.IsMatch(phoneNumber))
            {
                return Content("\"phoneValidate\" : \"手机号码格式不正确！请重新填写！\"");
            }
            //给当前管理员发送
            var container = new NoticeRemindModel
            {
                AdministratorIds = new List<int> { SiteContext.Current.Admin.AdministratorInfo.AdministratorId },
                EnabledMailNotice = emailEnabled,
                MailNoticeContent = emailMessage,
                EnabledMessageNotice = messageEnabled,
                MessageNoticeContent = systemMessage,
                EnabledPhoneMessageNotice = phoneMessageEnabled,
                PhoneMessageNoticeContent = phoneMessage,
                EnabledPushMessageNotice = pushMessageEnabled,
                PushMessageNoticeContent = pushMessage,
                Sender = SiteContext.Current.Admin.AdministratorInfo.NickName//发送人
            };
            // The only recipient id is the current administrator, while the typed e-mail and phone
            // number go to the helper separately. Its result string is returned unchanged.
            var result = this.noticeRemindHelper.SendNoticeRemind(container, SiteContext.Current.SiteId, email, phoneNumber);
            return Content(result);
        }



        //移除空的行
        private string RemoveLineFeeds(string content)
        {
            // The text is split only on "\r\n", so a lone "\n" stays inside a line. Distinct also
            // drops repeated lines and keeps the first occurrence of each in order.
            content = string.Join("\r\n", content.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Distinct());
            content = content.Trim('\r', '\n');
            return content;
        }


        /// <summary>
        /// 移除微信手机消息提醒模版空格
        /// </summary>
        private string RemoveBlank(string content)
        {
            content = content.Replace(" ", string.Empty);

            return content;
        }
    }
}
