/*
 * Partial of the generic content push logic that answers questions about one content item: its
 * latest rejection opinions, who must be notified that it awaits audit, its push-status label,
 * related sync content ids, its stored route URL, its front visibility flag and drop-down options
 * built from a text data source. The methods share injected logic fields such as contentNodeLogic
 * and the Repository. GetPendingAuditNoticeRemind needs the item's node before it can pick
 * auditors and tags. It then fills every notice template from ContentNoticeConfig, or returns null
 * when no auditor is found.
 */
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.EntityFrameworkCore;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure;
using DradeZo.Modules.Administration;
using DradeZo.Modules.Administration.Business;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 内容推送业务逻辑类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public partial class BaseContentPushLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
    {
        /// <summary>
        /// 内容审核不通过意见列表集合
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public List<ContentNotApproveOpinionViewModel> GetContentNotApproveOpinionList(T model)
        {
            var list = new List<ContentNotApproveOpinionViewModel>();
            // Dispatches on the lowercased name of the runtime type's direct base class, so a
            // model whose base class is Article matches "article"; any other name falls through
            // and the empty list is returned.
            switch (model.GetType().BaseType.Name.ToLower())
            {
                case "article":
                    // Every branch keeps the same shape: the three newest rejection opinions for
                    // this ContentId, ordered by NotApproveTime descending, mapped into view
                    // models by baseContentLogicT.
                    var articleNotApproveOpinionList = articleNotApproveOpinionLogic
                    .GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    list = baseContentLogicT.GetContentNotApproveOpinionList(articleNotApproveOpinionList);
                    break;

                case "photo":
                    var photoApproveOpinionList = photoNotApproveOpinionLogic
                    .GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    list = baseContentLogicT.GetContentNotApproveOpinionList(photoApproveOpinionList);
                    break;

                case "video":
                    var videoApproveOpinionList = videoNotApproveOpinionLogic
                    .GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    list = baseContentLogicT.GetContentNotApproveOpinionList(videoApproveOpinionList);
                    break;

                case "content":
                    var contentNotApproveReasonList = contentNotApproveOpinionLogic
                    .GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    list = baseContentLogicT.GetContentNotApproveOpinionList(contentNotApproveReasonList);
                    break;

                case "publicinformation":
                    var publicInformationNotApproveOpinionList = publicInformationNotApproveOpinionLogic
                    .GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    list = baseContentLogicT.GetContentNotApproveOpinionList(publicInformationNotApproveOpinionList);
                    break;

                case "archive":
                    var archiveNotApproveOpinionList = archiveNotApproveOpinionLogic
                    .GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    list = baseContentLogicT.GetContentNotApproveOpinionList(archiveNotApproveOpinionList);
                    break;
            }
            return list;
        }

        /// <summary>
        /// Requires model.NodeId to have a value, since NodeId.Value is read without a check;
        /// otherwise an InvalidOperationException is thrown before anything else happens.
        /// </summary>
        public NoticeRemindModel GetPendingAuditNoticeRemind(T model, int currentAdministratorId, int currentSiteId,string notifyContent)
        {
            #region 获取内容审核人员ID集合

            var node = contentNodeLogic.GetEntity(model.NodeId.Value);
            var virtualNodeIds = model.VirtualNodeIds;
            // A null VirtualNodeIds is treated as an empty list so the tag query below can branch
            // on Any().
            if (virtualNodeIds == null)
            {
                virtualNodeIds = new List<int>();
            }

            var allTags = new List<string>();
            // Tags are the names of the main node plus any virtual nodes; for node 5 with virtual
            // nodes [7, 9], up to three names come back, one per existing node.
            if (virtualNodeIds.Any())
            {
                allTags = contentNodeLogic.GetMany(c => c.NodeId == node.NodeId || virtualNodeIds.Contains(c.NodeId))
                .Select(c => c.NodeName).ToList();
            }
            else
            {
                allTags = contentNodeLogic.GetMany(c => c.NodeId == node.NodeId).Select(c => c.NodeName).ToList();
            }

            var nodePermissionSetLogic = this.nodePermissionSetLogic;
            var administratorIds = new List<int>();
            // Without an audit process, auditors are whoever holds the "Audit" permission on the
            // node; with one, they come from the process step matching
            // model.AuditProcessStepStatus.
            if (!node.AuditProcessId.HasValue)
            {
                administratorIds = nodePermissionSetLogic.GetPermissionAdministratorIds("Audit", node.SiteId, model.NodeId.Value, currentAdministratorId,currentSiteId).ToList();
            }
            else
            {
                administratorIds = nodePermissionSetLogic.GetAuditAdministratorIds(node.AuditProcessId.Value, model.AuditProcessStepStatus, node.NodeId, node.SiteId, false).ToList();
            }

            #endregion 获取内容审核人员ID集合

            // With no auditor there is nobody to notify, so the method returns null instead of an
            // empty model.
            if (administratorIds.Any())
            {
                // The push switch is read from PushNoticeRemindConfig while the other three
                // switches come from PendingAuditNoticeRemindConfig.
                var noticeRemindModel = new NoticeRemindModel
                {
                    AdministratorIds = administratorIds,
                    EnabledMailNotice = ContentNoticeConfig.Instance.PendingAuditNoticeRemindConfig.EnabledMailNotice,
                    EnabledMessageNotice = ContentNoticeConfig.Instance.PendingAuditNoticeRemindConfig.EnabledMessageNotice,
                    EnabledPhoneMessageNotice = ContentNoticeConfig.Instance.PendingAuditNoticeRemindConfig.EnabledPhoneMessageNotice,
                    EnabledPushMessageNotice = ContentNoticeConfig.Instance.PushNoticeRemindConfig.EnabledPushMessageNotice,
                };
                // Mail, phone-message and push templates are filled with model.Title, while the
                // in-site message template gets the caller's notifyContent instead.
                noticeRemindModel.MailNoticeContent = ReplacePendingAuditNoticeRemindContent(
                   ContentNoticeConfig.Instance.PendingAuditNoticeRemindConfig.MailNoticeTemplate, allTags, model.Title);

                noticeRemindModel.MessageNoticeContent = ReplacePendingAuditNoticeRemindContent(
                    ContentNoticeConfig.Instance.PendingAuditNoticeRemindConfig.MessageNoticeTemplate, allTags, notifyContent);

                noticeRemindModel.PhoneMessageNoticeContent = ReplacePendingAuditNoticeRemindContent(
                    ContentNoticeConfig.Instance.PendingAuditNoticeRemindConfig.PhoneMessageNoticeTemplate, allTags, model.Title);

                noticeRemindModel.PushMessageNoticeContent = ReplacePendingAuditNoticeRemindContent(
                   ContentNoticeConfig.Instance.PushNoticeRemindConfig.PushMessageNoticeTemplate, allTags, model.Title);
                noticeRemindModel.Sender = ModuleName;
          
             
                return noticeRemindModel;
            }
            return null;
        }

        public string GetStatusDisplayText(T content)
        {
            // Resolves the label through the runtime enum type of PushStatus and the member's
            // name, so the text follows that enum's display metadata.
            var type = content.PushStatus.GetType();
            return type.GetDisplayName(content.PushStatus.ToString());
        }



        /// <summary>
        /// 获取同步内容编号列表
        /// </summary>
        /// <param name="contentId"></param>
        /// <returns></returns>
        public List<int> GetSyncContentIds(int contentId)
        {
            // Returns the data-center ids plus local contents that copy one of them with AutoSync
            // on; Union drops duplicates, e.g. data-center [3, 4] and local content 10 with
            // SourceId 3 give [3, 4, 10].
            var dataCenterContentIds = GetDataCenterSyncContentIds(contentId);
            var syncContentIds = GetMany(x => dataCenterContentIds.Contains(x.SourceId) && x.AutoSync == true).Select(x => x.ContentId).ToList();
            return dataCenterContentIds.Union(syncContentIds).ToList();
        }

        public void UpdateContentRouteUrl(T content)
        {
            // Content without a node has no route rule, so nothing is written.
            if (content.NodeId != null)
            {
                var node = contentNodeLogic.GetEntity(content.NodeId.Value);
                // The node's content-page route pattern is resolved, its remaining route variables
                // are emptied, then the {id} placeholder still present is replaced with the
                // ContentId and the whole URL lowercased.
                var contentRouteUrl = ContentRouteUrlHelper.ReplaceRouteRuleVariableToEmpty(
                     contentRouteUrlHelperExtend.AnalyzeContentPageRoute(node, false)
                     );
                contentRouteUrl = contentRouteUrl.Replace("{id}", content.ContentId.ToString()).ToLower();
             
                // Writes only the ContentRouteUrl column through a set-based update on the DbSet;
                // this method does not set ContentRouteUrl on the passed object, so callers
                // holding it see the old value.
                Repository.DbSet.Where(x => x.ContentId == content.ContentId).Update(n => new T
                {
                    ContentRouteUrl = contentRouteUrl
                });
            }
        }


        /// <summary>
        /// 前台是否可见
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool DisplayOnFront(T model)
        {
            // Archived content returns true whatever its status; otherwise only Draft, NotApprove
            // and Deleted return true and every other status returns false.
            if (model.Archived == true)
            {
                return true;
            }
            switch (model.Status)
            {
                case Status.Draft:
                    return true;

                case Status.NotApprove:
                    return true;

                case Status.Deleted:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Empty by default; derived logic classes can override it to rewrite the model's paths.
        /// </summary>
        public virtual void ReplaceFullPath(T model)
        {

        }

        /// <summary>
        /// 根据数据源生成下拉选项
        /// </summary>
        /// <returns></returns>
        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> GetSelectListItemByDataSource(string dataSource, string value)
        {
            var result = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            // A null data source yields an empty list rather than an exception.
            if (dataSource != null)
            {
                // Splits only on "\r\n", so lines joined by a bare "\n" stay one option; e.g.
                // "A\r\n\r\nB" with value "B" gives options A and B, with B selected.
                var dataSourceList = dataSource.Split(new string[] { "\r\n" }, StringSplitOptions.None).ToList();
                foreach (var item in dataSourceList)
                {
                    // Blank and whitespace-only lines are skipped, but kept lines are not trimmed,
                    // so text and value keep any surrounding spaces.
                    if (item.Trim() == string.Empty)
                    {
                        continue;
                    }
                    var tempItem = new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem();
                    tempItem.Text = item;
                    tempItem.Value = item;
                    if (!string.IsNullOrEmpty(value))
                    {
                        // Selection uses exact, case-sensitive equality against the untrimmed
                        // line; every matching line is marked selected, so duplicates can all be
                        // selected.
                        if (value == item)
                        {
                            tempItem.Selected = true;
                        }
                    }
                    result.Add(tempItem);
                }
            }
            return result;
        }
    }
}
