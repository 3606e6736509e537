/*
 * Sends audit-status notifications for content items and prepares paged content lists for display.
 * ContentManageNotifySource handles one item that was pushed or submitted from another site. It
 * builds a title from the item's mold-type label and status label, and builds an HTML link to the
 * source record. It then alerts either the node's auditors or the source item's inputter.
 * ContentManageNotify does the same for a batch, gathering links into one message and sending it
 * once. The two list helpers change each element of the list they receive in place and return that
 * same list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Provider;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Html;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Foundation.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Security.Cryptography;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.History;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : DradeZo.Foundation.Mvc.AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel> where TModel : class, IContent, new() where TLogic : BaseContentLogic<TModel> where THistory : DradeZo.Foundation.History.BaseHistory, new() where THistoryLogic : BaseHistoryLogic<THistory, TModel, Data.ContentManageDbContext>
    {
        /// <summary>
        /// Sends nothing unless every condition in the guard holds, so local content and content
        /// whose source site is the current site produce no notice. isPendingAuditNotify selects
        /// the recipients: true sends to auditors, false sends to the original inputter.
        /// </summary>
        private void ContentManageNotifySource(TModel model, bool isPendingAuditNotify = false)
        {
            if (model.SourceId > 0
                     && (model.SourceType == SourceType.Push || model.SourceType == SourceType.Submit)
                     && model.SourceType != SourceType.Adoptanother
                     && model.SourceSiteId.HasValue
                     && model.SourceSiteId > 0 && model.SourceSiteId != SiteContext.Current.SiteId)//避免原位置推送时向当前站点发送消息通知，原位置与当前站点相同
            {
                // Both labels start empty, so an unmatched mold type or status leaves that part
                // out of the title instead of failing.
                string contentEntityName = string.Empty;
                string contentStatusName = string.Empty;
                //文章、图片、视频等模式名称
                if (model.NodeId != null)
                {
                    // The node is loaded only to find its mold type here. Further down it also
                    // supplies the site id, the audit process and the node id for the permission
                    // lookups.
                    var currentNode = contentNodeLogic.GetEntity(model.NodeId.Value);
                    if (currentNode.MoldId != null)
                    {
                        var contentMold = ContentMoldLogic.GetEntity(currentNode.MoldId.Value);
                        if (contentMold != null)
                        {
                            switch (contentMold.MoldType)
                            {
                                case MoldType.Content:
                                    contentEntityName = "内容";
                                    break;
                                case MoldType.Article:
                                    contentEntityName = "文章";
                                    break;
                                case MoldType.Photo:
                                    contentEntityName = "图片";
                                    break;
                                case MoldType.Video:
                                    contentEntityName = "视频";
                                    break;
                                case MoldType.PublicInformation:
                                    contentEntityName = "公开信息";
                                    break;
                                case MoldType.Archive:
                                    contentEntityName = "档案";
                                    break;
                            }
                        }
                    }
                    // Only the four statuses below get a label; any other status adds nothing to
                    // the title. PendingAudit is worded as "pending audit" or "audit cancelled"
                    // depending on isPendingAuditNotify.
                    switch (model.Status)//文章状态名称
                    {
                        case Status.PendingAudit:
                            contentStatusName = isPendingAuditNotify ? "待审核" : "取消审核";
                            break;
                        case Status.Approve:
                            contentStatusName = "终审通过并发布";
                            break;
                        case Status.ApproveWait:
                            contentStatusName = "终审通过待发布";
                            break;
                        case Status.NotApprove:
                            contentStatusName = "被退稿";
                            break;
                        default:
                            break;
                    }
                    // Example: an Article mold with Status.Approve gives "您有一篇文章终审通过并发布".
                    string notifyTitle = "您有一篇" + contentEntityName + contentStatusName;
                    // The lookup uses model.SourceId, so the record loaded is the one on the
                    // source site. Links and permission checks are built from that record, not
                    // from model. When it is not found, no notice is sent.
                    var sendMessageModel = Logic.GetEntity(x => x.ContentId == model.SourceId).AutoMapTo<IContent, TModel>();

                    if (sendMessageModel != null)
                    {
                        // The detail link points at the "<TModel name>Push" controller with
                        // model.ContentId as id. SetNoticeUrl receives both the source record and
                        // model.
                        var fromContentIdstr = baseContentLogicTModel.SetNoticeUrl(sendMessageModel, Url.AdminAction("Details", typeof(TModel).Name + "Push", ModuleName, new { id = model.ContentId }, false), model);
                        //跳转链接
                        var storageBox_notificationJumpList = baseContentLogicTModel.SetNoticeUrl(sendMessageModel, Url.AdminAction("pushnavigation", typeof(TModel).Name + "Push", "contentmanage", false, true), model);
                        // Both links are wrapped into one HTML fragment under model.Title. The
                        // same fragment is used for the bubble notice and the system message.
                        var notificationMessage = NotificationManager.NotifyContentLink(model.Title, fromContentIdstr, storageBox_notificationJumpList).ToHtmlString();
                        //待审核通知
                        if (isPendingAuditNotify)
                        {
                            // Starts from administrators who hold the "Audit" permission on the
                            // item's node, within the node's site. The current administrator's id
                            // is also passed to the lookup.
                            int[] administratorIds = nodePermissionSetLogic.GetPermissionAdministratorIds(
                              "Audit", currentNode.SiteId, new List<int?> { model.NodeId.Value }, SiteContext.Current.Admin.AdministratorInfo.AdministratorId);
                            // When the node has an audit process that is not step-based, the list
                            // narrows to administrators who are in both lists. Example: permission
                            // holders [3,5,8] and process auditors [5,8,9] give [5,8].
                            if ((model.Status == Status.PendingAudit || model.Status == Status.Audit) && currentNode.AuditProcess != null && !currentNode.AuditProcess.IsStepAudit)
                            {
                                var auditAdmins = nodePermissionSetLogic.GetAuditAdministratorIds(currentNode.AuditProcess.AuditProcessId, model.AuditProcessStepStatus, currentNode.NodeId, currentNode.SiteId, false);
                                administratorIds = administratorIds.Intersect(auditAdmins).ToArray();
                            }

                            //通知对象
                            if (administratorIds.Any())
                            {
                                // Ids are turned into administrator names, because both delivery
                                // calls take names.
                                var notifyObject = managerProvider.GetAdministratorByAdminIds(administratorIds).Select(n => n.AdministratorName);

                                // Every recipient gets two copies: a short-lived bubble at the
                                // bottom right and a stored system message.
                                notificationManager.Notify(notifyObject.ToArray(), notifyTitle, notificationMessage, NotifyType.Bubble, "", "stack_bottomright", 300);
                                messageManagerProvider.SystemSendMessage(notifyObject.ToArray(), notifyTitle, notificationMessage, 0, 0);
                            }
                        }
                        else//退稿通知、通过审核、审核不通过
                        {
                            // Without an inputter name there is no one to notify, so the rejection
                            // or approval notice is skipped.
                            if (!string.IsNullOrEmpty(model.Inputter))
                            {
                                // The name may not resolve. The null-conditional with a fallback
                                // of 0 keeps the next calls going, and they use id 0.
                                IAdministrator administrators = managerProvider.GetAdministratorByAdminName(model.Inputter);

                                // Permissions are checked against the source record's node and
                                // site, because the inputter works on the source site.
                                var nodeAdministrators = nodePermissionSetLogic.GetPermissionAdministratorIds(
                                "Details", sendMessageModel.Node.SiteId, new List<int?> { sendMessageModel.NodeId.Value }, administrators?.AdministratorId ?? 0);

                                // True only when the inputter's own id appears among the
                                // administrators with "Details" permission on that node.
                                var nodeAdmin = nodeAdministrators != null && nodeAdministrators.Any()
                                  && nodeAdministrators.Contains(administrators?.AdministratorId ?? 0);

                                // Having role id 1 is enough on its own to qualify the inputter,
                                // even without node permission.
                                var roles = managerProvider.GetRoleIds(model.Inputter);
                                //如果写入人是管理员则职权大于当前管理员
                                var isadmin = roles != null && roles.Contains(1);

                                if (isadmin || nodeAdmin)
                                {
                                    //如果内容审核状态为未通过则将要素编辑页的标题推送，推送操作可重定向页面到要素编辑页
                                    if (model.Status == Status.NotApprove)
                                    {
                                        // Rejection notices also depend on the push-notice switch
                                        // in ContentNoticeConfig. Approvals and cancellations are
                                        // sent whenever the inputter qualifies.
                                        if (ContentNoticeConfig.Instance.PushNoticeRemindConfig.EnabledPushMessageNotice)
                                        {
                                            notificationManager.Notify(model.Inputter, notifyTitle, notificationMessage, NotifyType.Bubble, "", "stack_bottomright", 300);
                                            messageManagerProvider.SystemSendMessage(model.Inputter, notifyTitle, notificationMessage, 0, 0);
                                        }
                                    }
                                    else//审核未通过、通过则将内容详情页的标题推送，推送操作可重定向页面到内容详情页
                                    {
                                        notificationManager.Notify(model.Inputter, notifyTitle, notificationMessage, NotifyType.Bubble, "", "stack_bottomright", 300);
                                        messageManagerProvider.SystemSendMessage(model.Inputter, notifyTitle, notificationMessage, 0, 0);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Batch version: one message collects a link line for each item, and the whole batch is
        /// sent once. The labels are declared outside the loop, so an item whose mold or status is
        /// not matched keeps the previous item's label. The title uses the labels from the item at
        /// which the message is sent.
        /// </summary>
        private void ContentManageNotify(List<TModel> list, bool isPendingAuditNotify)
        {
            string contentEntityName = string.Empty;
            string contentStatusName = string.Empty;
            if (list.Any())
            {
                string notificationMessage = string.Empty;
                // 1-based position of the current item. It decides when the gathered message is
                // sent.
                int i = 0;
                foreach (var item in list)
                {
                    i++;
                    //文章、图片、视频等模式名称
                    var currentNode = contentNodeLogic.GetEntity(item.NodeId.Value);
                    // NodeId.Value is read without a check, so every item in the list is expected
                    // to have a node.
                    if (currentNode.MoldId != null)
                    {
                        var contentMold = ContentMoldLogic.GetEntity(currentNode.MoldId.Value);
                        if (contentMold != null)
                        {
                            switch (contentMold.MoldType)
                            {
                                case MoldType.Content:
                                    contentEntityName = "内容";
                                    break;
                                case MoldType.Article:
                                    contentEntityName = "文章";
                                    break;
                                case MoldType.Photo:
                                    contentEntityName = "图片";
                                    break;
                                case MoldType.Video:
                                    contentEntityName = "视频";
                                    break;
                                case MoldType.PublicInformation:
                                    contentEntityName = "公开信息";
                                    break;
                                case MoldType.Archive:
                                    contentEntityName = "档案";
                                    break;
                            }
                        }
                    }
                    // Only Approve and PendingAudit are mapped here. Other statuses leave
                    // contentStatusName as it was.
                    switch (item.Status)//文章状态名称
                    {
                        case Status.Approve:
                            contentStatusName = "审核通过";
                            break;
                        case Status.PendingAudit:
                            contentStatusName = isPendingAuditNotify ? "待审核" : "取消审核";
                            break;
                        default:
                            break;
                    }
                    //拼接通知详情
                    notificationMessage = notificationMessage + NotificationManager.NotifyContentLink(item.Title, Url.AdminAction("Details", new { id = item.ContentId }, true), Url.AdminAction("navigation", "contenthome", "contentmanage", false)).ToHtmlString() + "<br>";

                    // Recipients are looked up for each item, but only the lookup made at the
                    // sending position is used. When that lookup is empty, the batch is not sent
                    // at all.
                    if (isPendingAuditNotify)
                    {
                        int[] administratorIds = nodePermissionSetLogic.GetPermissionAdministratorIds(
                                "Audit", currentNode.SiteId, new List<int?> { item.NodeId.Value }, SiteContext.Current.Admin.AdministratorInfo.AdministratorId);
                        if (administratorIds.Any())
                        {
                            // Lists longer than three are sent at the third item, with a note for
                            // the rest. Example: 5 items send at i == 3 with three links plus
                            // "其他（2）条新通知", and items 4 and 5 add links after sending that are
                            // never delivered.
                            if (i == 3 && list.Count > 3)
                            {
                                string notifyTitle = "您有" + list.Count.ToString() + "篇" + contentEntityName + contentStatusName;
                                var notifyObject = managerProvider.GetAdministratorByAdminIds(administratorIds).Select(n => n.AdministratorName);
                                notificationMessage = notificationMessage + "其他（" + (list.Count - 3).ToString() + "）条新通知";
                                //同时为管理员提供桌面提醒
                                notificationManager.Notify(notifyObject.ToArray(), notifyTitle, notificationMessage, NotifyType.Standard);
                                //发送站内信
                                messageManagerProvider.SystemSendMessage(notifyObject.ToArray(), notifyTitle, notificationMessage, 0, 0);
                            }
                            else if (i == list.Count && list.Count <= 3)
                            {
                                string notifyTitle = "您有" + list.Count.ToString() + "篇" + contentEntityName + contentStatusName;
                                var notifyObject = managerProvider.GetAdministratorByAdminIds(administratorIds).Select(n => n.AdministratorName);
                                //同时为管理员提供桌面提醒
                                notificationManager.Notify(notifyObject.ToArray(), notifyTitle, notificationMessage, NotifyType.Standard);
                                //发送站内信
                                messageManagerProvider.SystemSendMessage(notifyObject.ToArray(), notifyTitle, notificationMessage, 0, 0);
                            }
                        }
                    }
                    else//审核不通过、通过
                    {
                        // Only the inputter of the item at the sending position is notified, even
                        // when the batch holds items from several inputters.
                        if (!string.IsNullOrEmpty(item.Inputter))
                        {
                            // Here the "other" note is added before the title is built, unlike the
                            // auditor branch. The message content ends up the same in both
                            // branches.
                            if (i == 3 && list.Count > 3)
                            {
                                notificationMessage = notificationMessage + "其他（" + (list.Count - 3).ToString() + "）条新通知";
                                string notifyTitle = "您有" + list.Count.ToString() + "篇" + contentEntityName + contentStatusName;
                                //同时为管理员提供桌面提醒
                                notificationManager.Notify(item.Inputter, notifyTitle, notificationMessage, NotifyType.Standard);
                                //发送站内信
                                messageManagerProvider.SystemSendMessage(item.Inputter, notifyTitle, notificationMessage, 0, 0);
                            }
                            else if (i == list.Count && list.Count <= 3)
                            {
                                string notifyTitle = "您有" + list.Count.ToString() + "篇" + contentEntityName + contentStatusName;
                                //同时为管理员提供桌面提醒
                                notificationManager.Notify(item.Inputter, notifyTitle, notificationMessage, NotifyType.Standard);
                                //发送站内信
                                messageManagerProvider.SystemSendMessage(item.Inputter, notifyTitle, notificationMessage, 0, 0);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 前台信息的标题如果大于34个字，那么就用省略号代替
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private IPagedList<TModel> SubstringInputterOfTitle(IPagedList<TModel> list)
        {
            foreach (TModel model in list)
            {
                // Only titles longer than 34 characters are passed to CutText, with 70
                // and "..." as its arguments. Shorter titles are left as they are.
                if (model.Title.Length > 34)
                {
                    model.Title = model.Title.CutText(70, "...").ToString();
                }
            }

            // The list instance that was passed in is returned, with its titles already changed.
            return list;
        }
        /// <summary>
        /// 如果存在实际内容编号则获取实际内容的相关信息
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private IPagedList<TModel> GetActualContentOfList(IPagedList<TModel> list)
        {
            // A null list is returned as null, and no lookups are made.
            if (list != null)
            {
                foreach (TModel model in list)
                {
                    // Comparing a null ActualContentId with 0 gives false, so items with no actual
                    // content are skipped.
                    if (model.ActualContentId > 0)
                    {
                        // This loads one entity for each matching item, so the number of lookups
                        // grows with the page size.
                        TModel actualModel = Logic.GetEntity(model.ActualContentId.Value);
                        // When the actual content is missing, ActualContent is left as it was. The
                        // editability flag below is still computed from the id either way.
                        if (actualModel != null)
                        {
                            //实际内容模型
                            model.ActualContent = actualModel;
                        }
                        //实际内容编辑权限
                        model.IsEditableActualContent = baseContentLogicHelper.Editable<TModel>(model.ActualContentId.Value);
                    }
                }
            }
            // Items are changed in place, so callers that hold the same list see the new values.
            return list;
        }
    }
}
