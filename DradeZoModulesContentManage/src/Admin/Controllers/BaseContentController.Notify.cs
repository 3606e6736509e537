/*
 * Sends notices when a content item's review status changes on the current site.
 * ContentManageNotify finds the item's node and mold and builds a title such as "您有一篇" plus a mold
 * label and a status label. For a rejected item, or one that has reached the approved range, it
 * tells the submitting member by site message, SMS and email, as the NotificationType flags in
 * ContentNoticeConfig.Instance allow. Each channel fills its template's {Title}, {UserName} and
 * {Opinion} placeholders, with ReplaceUserContent handling {UserName}. It then notifies
 * administrators. For a pending-audit notice these are the node's Audit-permission holders,
 * otherwise the inputter when qualified. It reads SiteContext.Current and the injected logic and
 * provider fields.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;

using System.Linq.Expressions;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.History;
using DradeZo.Modules.Common.Models;
using DradeZo.Foundation;
using HtmlAgilityPack;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Principal;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Mail;
using DradeZo.Foundation.PhoneMessage;
using System.Threading.Tasks;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Power;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 基础内容管理控制器类
    /// </summary>
    public abstract partial class
        BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<
            TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TLogic : BaseContentLogic<TModel>
        where TModel : class, IContent, new()
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, Data.ContentManageDbContext>

    {
        #region 辅助方法

        /// <summary>
        /// 模板中的 {UserName} 换为会员名（没有会员时为空）
        /// </summary>
        private static string ReplaceUserContent(string content, IUser user)
        {
            // Returns null when content is null. A missing user becomes an empty name, so "Hi
            // {UserName}" with no user turns into "Hi ".
            return content?.Replace("{UserName}", user?.UserName ?? string.Empty);
        }

        /// <summary>
        /// 发送通知
        /// </summary>
        /// <param name="model">内容实体</param>
        /// <param name="oldStatus">更新前的状态</param>
        /// <param name="isPendingAuditNotify">标识是否为待审核的通知</param>
        private void ContentManageNotify(TModel model, DradeZo.Modules.ContentManage.Models.Status oldStatus,
            bool isPendingAuditNotify = false)
        {
            var node = contentNodeLogic.GetEntity(model.NodeId!.Value);
            // Nothing is sent unless the content's node belongs to the site in the current
            // context.
            if (model.NodeId.HasValue && node != null && node.SiteId == SiteContext.Current.SiteId)
            {
                // Stays empty when the node has no mold or its mold type is not one of the six
                // listed, so the title then leaves out the type word.
                string moldName = string.Empty;

                ContentMold contentMold =
                    node.MoldId.HasValue ? ContentMoldLogic.GetEntity(node.MoldId.Value) : null;
                if (contentMold != null)
                {
                    switch (contentMold.MoldType)
                    {
                        case MoldType.Content:
                            moldName = "内容";
                            break;
                        case MoldType.Article:
                            moldName = "文章";
                            break;
                        case MoldType.Photo:
                            moldName = "图片";
                            break;
                        case MoldType.Video:
                            moldName = "视频";
                            break;
                        case MoldType.PublicInformation:
                            moldName = "公开信息";
                            break;
                        case MoldType.Archive:
                            moldName = "档案";
                            break;
                    }
                }

                string statusName;
                // The label follows the new status and not oldStatus. PendingAudit gives "待审核"
                // only for a pending-audit notice and "取消审核" otherwise. Any status not listed
                // gives an empty label.
                switch (model.Status) //更新后的状态
                {
                    case DradeZo.Modules.ContentManage.Models.Status.PendingAudit:
                        statusName = isPendingAuditNotify ? "待审核" : "取消审核";
                        break;
                    case DradeZo.Modules.ContentManage.Models.Status.NotApprove:
                        statusName = "被退稿";
                        break;
                    case DradeZo.Modules.ContentManage.Models.Status.Approve:
                        statusName = "终审通过并发布";

                        break;
                    case DradeZo.Modules.ContentManage.Models.Status.ApproveWait:
                        statusName = "终审通过待发布";
                        break;
                    default:
                        statusName = "";
                        break;
                }

                // For example, an Article mold with status NotApprove yields "您有一篇文章被退稿". The same
                // title is used for both member and administrator notices.
                string notifyTitle = string.Concat("您有一篇", moldName, statusName);


                // Member notices are only considered for NotApprove or for any status ordered at
                // or above Approve, which depends on the enum's declared ordering.
                if (model.Status == DradeZo.Modules.ContentManage.Models.Status.NotApprove || model.Status >= DradeZo.Modules.ContentManage.Models.Status.Approve)
                {
                    var site = siteLogic.GetEntity(node.SiteId);
                    var forgroudUrl = siteHelperBusiness.GetForegroundAccessUrl(site, true, true);

                    // Starts as an HTML link to the member's submission page on the foreground
                    // site, with a path built from the mold type and content id. The approval site
                    // message embeds this link as its {Title}, while the other templates below use
                    // the plain title.
                    string notifyContents = NotificationManager
                        .NotifyUserContentLink(model.Title,
                            forgroudUrl.AppendUrl(string.Format("/user/{0}/mysubmission/{1}", contentMold.MoldType,
                                model.ContentId))).ToHtmlString();

                    // If no user is found, no member notice goes out, but the administrator
                    // notices below are still sent.
                    var user = userProvider.GetUserById(model.UserId);
                    string opinion = string.Empty;
                    if (user != null)
                    {
                        // NotificationType is tested bit by bit, so several channels can fire for
                        // one status change.
                        if ((ContentNoticeConfig.Instance.NotificationType & NotificationType.ShortMessage) >
                            NotificationType.None)
                        {
                            // An approval notice is sent only on the move into the approved range,
                            // with oldStatus below Approve and the new status at or above it.
                            // Saving already-approved content again sends nothing.
                            if (model.Status >= DradeZo.Modules.ContentManage.Models.Status.Approve && oldStatus < DradeZo.Modules.ContentManage.Models.Status.Approve)
                            {
                                notifyContents =
                                    ContentNoticeConfig.Instance.ApproveNoticeRemindConfig.MessageNoticeTemplate.Replace(
                                        "{Title}", notifyContents);
                                notifyContents = ReplaceUserContent(notifyContents, user);
                                messageManagerProvider.SystemSendMessage(user?.UserName, notifyTitle, notifyContents, (int)MessageType.User, node.SiteId);
                            }
                            else if (model.Status == DradeZo.Modules.ContentManage.Models.Status.NotApprove)
                            {
                                // The mold type comes from the model type's own class name.
                                // Enum.Parse throws when that name is not a MoldType member.
                                var ctype = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);

                                // An opinion is looked up for these four types only, and stays
                                // empty for others. It is filled only inside this site-message
                                // branch, yet the SMS and mail branches below reuse it for their
                                // {Opinion}.
                                switch (ctype)
                                {
                                    case MoldType.Article:
                                        opinion = articleNotApproveOpinionLogic.GetEntity(o => o.ContentId == model.ContentId).NotApproveOpinion;
                                        break;
                                    case MoldType.Content:
                                        opinion = contentNotApproveOpinionLogic.GetEntity(o => o.ContentId == model.ContentId).NotApproveOpinion;
                                        break;
                                    case MoldType.Photo:
                                        opinion = photoNotApproveOpinionLogic.GetEntity(o => o.ContentId == model.ContentId).NotApproveOpinion;
                                        break;
                                    case MoldType.Video:
                                        opinion = videoNotApproveOpinionLogic.GetEntity(o => o.ContentId == model.ContentId).NotApproveOpinion;
                                        break;
                                }

                                // The rejection template takes the plain title and then the member
                                // name, and the stored rejection opinion is inserted last.
                                notifyContents =
                                    ContentNoticeConfig.Instance.NotApproveNoticeRemindConfig.MessageNoticeTemplate
                                        .Replace("{Title}", model.Title);
                                notifyContents = ReplaceUserContent(notifyContents, user);
                                notifyContents = notifyContents.Replace("{Opinion}", opinion);
                                messageManagerProvider.SystemSendMessage(user?.UserName, notifyTitle, notifyContents, (int)MessageType.User,
                                    model.Node.SiteId);
                            }
                        }

                        // SMS goes out only when the member has a phone number. The message is
                        // queued with this module's name and the current site id.
                        if ((ContentNoticeConfig.Instance.NotificationType & NotificationType.PhoneMessage) >
                            NotificationType.None && !string.IsNullOrEmpty(user.PhoneNumber))
                        {
                            // Uses the same approved-range transition test as the site-message
                            // branch.
                            if (model.Status >= DradeZo.Modules.ContentManage.Models.Status.Approve && oldStatus < DradeZo.Modules.ContentManage.Models.Status.Approve)
                            {
                                notifyContents =
                                    ContentNoticeConfig.Instance.ApproveNoticeRemindConfig.PhoneMessageNoticeTemplate
                                        .Replace(
                                            "{Title}",model.Title);
                                notifyContents = ReplaceUserContent(notifyContents, user);
                                phoneMessageHandleProvider.Add(user.PhoneNumber, notifyContents, ModuleName, SiteContext.Current.SiteId, PhoneMessageModule.User);
                            }
                            else if (model.Status == DradeZo.Modules.ContentManage.Models.Status.NotApprove)
                            {
                                notifyContents =
                                    ContentNoticeConfig.Instance.NotApproveNoticeRemindConfig.PhoneMessageNoticeTemplate
                                        .Replace(
                                            "{Title}", model.Title);
                                // Here {Opinion} is filled before {UserName}, the reverse of the
                                // site-message branch.
                                notifyContents = notifyContents.Replace("{Opinion}", opinion);
                                notifyContents = ReplaceUserContent(notifyContents, user);
                                phoneMessageHandleProvider.Add(user.PhoneNumber, notifyContents, ModuleName, SiteContext.Current.SiteId, PhoneMessageModule.User);
                            }
                        }

                        if ((ContentNoticeConfig.Instance.NotificationType & NotificationType.EmailNotification) >
                            NotificationType.None && !string.IsNullOrEmpty(user.Email))
                        {
                            // The Mailer is resolved from a newly created service scope instead of
                            // being injected into the controller.
                            var scope = serviceScopeFactory.CreateScope();
                            var services = scope.ServiceProvider;
                            var mailer = services.GetService<Mailer>();
                            if (model.Status >= DradeZo.Modules.ContentManage.Models.Status.Approve && oldStatus < DradeZo.Modules.ContentManage.Models.Status.Approve)
                            {
                                notifyContents =
                                    ContentNoticeConfig.Instance.ApproveNoticeRemindConfig.MailNoticeTemplate.Replace(
                                        "{Title}",  model.Title);
                                notifyContents = ReplaceUserContent(notifyContents, user);
                                // The send starts on the thread pool and is not awaited, so the
                                // request goes on without waiting for the mail.
                                Task.Run(async () => await mailer.AsyncSend(user.Email, notifyTitle
                                        , notifyContents));

                            }
                            else if (model.Status == DradeZo.Modules.ContentManage.Models.Status.NotApprove)
                            {
                                // Rejection mail uses its own template and the same plain title
                                // and opinion as the SMS branch.
                                notifyContents =
                                    ContentNoticeConfig.Instance.NotApproveNoticeRemindConfig.MailNoticeTemplate.Replace(
                                        "{Title}", model.Title);
                                notifyContents = notifyContents.Replace("{Opinion}", opinion);
                                notifyContents = ReplaceUserContent(notifyContents, user);
                                Task.Run(async () => await mailer.AsyncSend(user.Email,
                                    notifyTitle
                                    , notifyContents));
                            }
                        }
                    }
                }

                // The administrator notice is an HTML link to this module's admin Details page for
                // the content, built as an absolute URL, plus a navigation link. Both
                // administrator branches below share it.
                var notifyContent = NotificationManager.NotifyContentLink(model.Title,
                        Url.AdminAction("Details", new { id = model.ContentId, area = ModuleName }, true),
                        Url.AdminAction("navigation", "contenthome", "contentmanage", false)).ToHtmlString();

                if (isPendingAuditNotify)
                {
                    // Starts from administrators who hold Audit permission on this node in its
                    // site. The current administrator's id is passed along.
                    var permissionAdministratorIds = nodePermissionSetLogic.GetPermissionAdministratorIds(
                        "Audit", node.SiteId, new List<int?> { model.NodeId.Value },
                        SiteContext.Current.Admin.AdministratorInfo.AdministratorId);
                    // For content in PendingAudit or Audit on a node whose audit process is not
                    // step-based, the recipients are narrowed to the auditors of the current
                    // AuditProcessStepStatus. For example, permission holders {3,5,8} and step
                    // auditors {5,9} leave only {5}.
                    if ((model.Status == DradeZo.Modules.ContentManage.Models.Status.PendingAudit ||
                         model.Status == DradeZo.Modules.ContentManage.Models.Status.Audit)
                        && node.AuditProcess != null &&
                        !node.AuditProcess.IsStepAudit)
                    {
                        var auditAdministratorIds = nodePermissionSetLogic.GetAuditAdministratorIds(
                            node.AuditProcess.AuditProcessId, model.AuditProcessStepStatus, node.NodeId,
                            node.SiteId);

                        permissionAdministratorIds =
                            permissionAdministratorIds.Intersect(auditAdministratorIds).ToArray();
                    }


                    // If no administrator is left, no administrator notice is sent.
                    if (permissionAdministratorIds.Any())
                    {
                        // This query runs lazily, so each ToArray below calls
                        // GetAdministratorByAdminIds again. Both channels get the same list of
                        // names.
                        var permissionAdministratorNames = from n in
                            managerProvider.GetAdministratorByAdminIds(permissionAdministratorIds)
                            select n.AdministratorName;
                        notificationManager.Notify(permissionAdministratorNames.ToArray(),
                            notifyTitle,
                            notifyContent);
                        messageManagerProvider.SystemSendMessage(permissionAdministratorNames.ToArray(),
                            notifyTitle,
                            notifyContent);
                    }
                }
                else
                {
                    // Outside pending audit, only the administrator recorded as inputter can be
                    // notified, and only when that field is set.
                    if (!string.IsNullOrEmpty(model.Inputter))
                    {
                        bool isPermissionAdministrator = false;
                        var inputterObj = managerProvider.GetAdministratorByAdminName(model.Inputter);
                        if (inputterObj != null)
                        {
                            // The inputter counts as a permission holder only if the
                            // Details-permission result for this node contains the inputter's own
                            // id.
                            var permissionAdministratorIds = nodePermissionSetLogic.GetPermissionAdministratorIds(
                                "Details", node.SiteId, new List<int?> { model.NodeId.Value },
                                inputterObj.AdministratorId);
                            isPermissionAdministrator =
                                permissionAdministratorIds != null && permissionAdministratorIds.Any() &&
                                permissionAdministratorIds.Contains(inputterObj.AdministratorId);
                        }

                        var roleIds = managerProvider.GetRoleIds(model.Inputter);
                        // Membership in role id 1 sets isSuperAdministrator.
                        bool isSuperAdministrator = (roleIds != null && roleIds.Contains(1));
                        // Either check is enough. The role check runs even when no administrator
                        // record matched the inputter's name.
                        if (isSuperAdministrator || isPermissionAdministrator)
                        {
                            notificationManager.Notify(model.Inputter,
                                notifyTitle, notifyContent);
                            messageManagerProvider.SystemSendMessage(model.Inputter, notifyTitle,
                                notifyContent);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
