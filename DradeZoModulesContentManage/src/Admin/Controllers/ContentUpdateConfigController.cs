/*
 * Lets administrators view and save the content-update warning settings, keep a Hangfire recurring
 * job in step with them, and send themselves a test notice. Saving first drops the job named
 * "ContentUpdateRemind" and re-registers it only when automatic reminders are enabled, then hands
 * the settings to the base config action. The test action checks the optional email and phone
 * inputs and passes a notice for the current administrator to the injected helper.
 */
using Hangfire;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    [LicensedModule("ContentManage")]
    [ControllerActionLog("内容更新预警配置", "Config", HttpVerbs.Post)]
    [Area("ContentManage")]
    [AdminAuthorize("PlatPerformanceConfig")]
    public class ContentUpdateConfigController : ConfigController<ContentUpdateConfig>
    {
        private readonly NodeUpdateCycleStatisticsLogic nodeUpdateCycleStatisticsLogic;
        private readonly NoticeRemindHelper noticeRemindHelper;

        public ContentUpdateConfigController(NodeUpdateCycleStatisticsLogic nodeUpdateCycleStatisticsLogic,
            NoticeRemindHelper noticeRemindHelper, ILogger<ContentUpdateConfigController> logger) : base(logger)
        {
            this.nodeUpdateCycleStatisticsLogic = nodeUpdateCycleStatisticsLogic;
            this.noticeRemindHelper = noticeRemindHelper;
        }

        [HttpGet]
        public override ActionResult Config()
        {
            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = ModelDisplayName;
            }
            return View(ContentUpdateConfig.Instance);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult Config(ContentUpdateConfig config)
        {
            // Removing first means switching reminders off deletes the schedule, and switching
            // them on replaces it with the new cron expression and arguments.
            RecurringJob.RemoveIfExists("ContentUpdateRemind");
            if (config.EnableAutoRemind)
            {
                try
                {
                    // The config object and its ExpiredRemindDays become the job's arguments at
                    // registration, run in local time on the "default" queue; an invalid cron
                    // expression throws here.
                    RecurringJob.AddOrUpdate("ContentUpdateRemind", () => nodeUpdateCycleStatisticsLogic.SendNoticeRemind(config, config.ExpiredRemindDays), config.CronExpressions,
                        TimeZoneInfo.Local, "default");
                }
                catch
                {
                    // The old job is already removed and base.Config is not reached, so nothing
                    // stays scheduled and the posted settings are not passed on.
                    return WarningMessage("定时更新表达式错误！请检查定时更新表达式是否配置正确。", "");
                }
            }

            return base.Config(config);
        }

        [HttpPost]
        [ValidateInput(false)]
        [ValidateAntiForgeryToken]
        [ExcludeActionLog]
        public ContentResult SendTest(string email, string phoneNumber, bool emailEnabled, bool messageEnabled,
            bool phoneMessageEnabled, string emailMessage, string systemMessage, string phoneMessage)
        {
            var regex = new Regex("^\\s*([A-Za-z0-9_-]+(\\.\\w+)*@(\\w+\\.)+\\w{2,5})\\s*$");
            // A null or blank email skips the check.
            if (email != null && !string.IsNullOrEmpty(email.Trim()))
            {
                if (!regex.IsMatch(email))
                {
                    return Content("\"emailValidate\" : \"邮件格式不正确！请重新填写！\"");
                }
            }

            // Optional leading 0, a listed three-digit prefix, then exactly eight digits:
            // "013812345678" matches (0, 138, 12345678), "12800000000" does not.
            var regexPhone = new Regex("^0{0,1}(13[4-9]|15[7-9]|15[0-2]|18[0-9])[0-9]{8}$");
            if (phoneNumber != null && !string.IsNullOrEmpty(phoneNumber.Trim()))
            {
                if (!regexPhone.IsMatch(phoneNumber))
                {
                    return Content("\"phoneValidate\" : \"手机号码格式不正确！请重新填写！\"");
                }
            }

            // The test is addressed only to the signed-in administrator, who is also the sender.
            var remind = new NoticeRemindModel()
            {
                AdministratorIds = new List<int>()
                {
                    SiteContext.Current.Admin.AdministratorInfo.AdministratorId
                },
                EnabledMailNotice = emailEnabled,
                MailNoticeContent = emailMessage,
                EnabledMessageNotice = messageEnabled,
                MessageNoticeContent = systemMessage,
                EnabledPhoneMessageNotice = phoneMessageEnabled,
                PhoneMessageNoticeContent = phoneMessage,
                Sender = SiteContext.Current.Admin.AdministratorInfo.NickName
            };

            // Whatever string the helper returns becomes the response body.
            var result = noticeRemindHelper.SendNoticeRemind(remind, SiteContext.Current.SiteId, email, phoneNumber);
            return Content(result);
        }
    }
}
