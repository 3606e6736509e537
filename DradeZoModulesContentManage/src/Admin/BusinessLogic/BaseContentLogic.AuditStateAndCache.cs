/*
 * Decides whether a content item is waiting for audit or ready for final approval, from its node's
 * audit process and the node's configured step statuses. It also clears the file, output and node
 * caches tied to a content item, and finds auto-synced copies of an item. It sends window
 * notifications and system messages about audit changes, either to the node's auditors or to the
 * item's inputter. Smaller helpers copy fields onto a virtual item, flag entities with overlong
 * string properties, and add a site subdomain to admin notice URLs. Each method works only through
 * the class's logic and provider fields plus its own locals, so calls can be made in any order.
 */
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Principal;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System.Reflection;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
    {
        /// <summary>
        /// 判断内容是否处于等待审核状态
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool IsPendingAudit(T model)
        {
            // The result stays false when an audit process exists but no step list was returned.
            var result = false;
            // Both lookups are skipped when the content has no node, which leaves node and
            // processStepList null.
            var node = model.NodeId == null ? null : contentNodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value);
            var processStepList = model.NodeId == null ? null : auditProcessStepLogic.GetAuditProcessStepStatus(model.NodeId.Value);
            // Every branch below reassigns this variable, so the new instance is never what gets
            // tested.
            AuditProcess auditProcess = new AuditProcess();
            if (node != null)
            {
                // Only a positive AuditProcessId counts; null or zero means the node has no audit
                // process.
                if (node.AuditProcessId.HasValue && node.AuditProcessId.Value > 0)
                {
                    auditProcess = auditProcessLogic.GetEntity(node.AuditProcessId.Value);
                }
                else
                {
                    auditProcess = null;
                }
                    
            }
            else
            {
                if (model.NodeId.HasValue)
                {
                    // This is a fallback for when the predicate lookup found no node: it looks the
                    // node up by id and takes its AuditProcess, and the null-conditional gives
                    // null if that lookup also fails.
                    auditProcess = contentNodeLogic.GetEntity(model.NodeId.Value)?.AuditProcess;
                }
                else
                {
                    auditProcess = null;
                }
            }

            // Without an audit process, the item is pending only if its status is PendingAudit and
            // the current user has approve permission on the node.
            if (auditProcess == null)
            {
                result = model.Status == Status.PendingAudit && contentNodeLogic.HasNodeApprovePermission(model.NodeId.Value);
            }
            else
            {
                if (processStepList != null)
                {
                    if (auditProcess.IsStepAudit)
                    {
                        // In step audit, any PendingAudit item counts, and so does an Audit item
                        // whose step does not exceed the highest configured step. With steps
                        // {1,2,3}, an Audit item at step 3 is pending and one at step 4 is not.
                        result = model.Status == Status.PendingAudit || (model.Status == Status.Audit && model.AuditProcessStepStatus <= processStepList.Max());
                    }
                    else
                    {
                        // Already approved items (Approve or ApproveWait) at step 0 are excluded
                        // outright.
                        var isNotApprove = model.AuditProcessStepStatus == 0 && (model.Status == Status.Approve || model.Status == Status.ApproveWait);
                        // Otherwise an item is pending if it is in Audit at a listed step, or in
                        // PendingAudit at step 0 with 0 listed. With steps {0,1}, a PendingAudit
                        // item at step 0 is pending, while an Audit item at step 2 is not.
                        result = !isNotApprove
                                 &&
                                 ((model.Status == Status.Audit && processStepList.Contains(model.AuditProcessStepStatus)) ||
                                  (model.Status == Status.PendingAudit && processStepList.Contains(model.AuditProcessStepStatus) &&
                                   model.AuditProcessStepStatus == 0));
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 判断当前内容审核是当前用户是否可以审核
        /// </summary>
        /// <param name="model"></param>
        /// <param name="isCurrentApprove"></param>
        /// <returns></returns>
        public bool IsApprove(T model, bool isCurrentApprove = false)
        {
            var result = false;
            // The step list is fetched only when the content is assigned to a node.
            var processStepList = model.NodeId.HasValue ? auditProcessStepLogic.GetAuditProcessStepStatus(model.NodeId.Value) : null;
            if (model.Status == Status.Approve || model.Status == Status.ApproveWait)
            {
                // Approved states always count unless isCurrentApprove is set, in which case the
                // user also needs approve permission on the node.
                result = isCurrentApprove ? contentNodeLogic.HasNodeApprovePermission(model.NodeId.Value) : true;
            }
            else if (model.Status == Status.Audit)
            {
                if (processStepList != null)
                {
                    // An Audit item counts once its step has passed the highest configured step.
                    // With steps {1,2}, step 3 gives true and step 2 gives false.
                    result = model.AuditProcessStepStatus >= processStepList.Max() + 1;
                }
                if (isCurrentApprove)
                {
                    // With isCurrentApprove the step must be exactly max+1 and non-zero, so step 4
                    // fails when the highest step is 2. Statuses not handled above return false.
                    result = result && model.AuditProcessStepStatus == processStepList.Max() + 1 && model.AuditProcessStepStatus != 0;
                }
            }

            return result;
        }
        /// <summary>
        /// 清空内容缓存
        /// </summary>
        /// <param name="model"></param>
        public void ClearContentCache(T model)
        {
            // NodeId is nullable, so null compares false here and unassigned content clears
            // nothing.
            if (model != null && model.NodeId > 0)
            {
                var node = contentNodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value);

                if (node != null)
                {
                    var siteId = node.SiteId;
                    // Clears the route URL's file cache within the node's site, then the output
                    // cache for this node and content, then the node cache, and finally the cache
                    // of referencing content.
                    urlCacheKeyProvider.ClearFileCache(model.ContentRouteUrl, siteId);
                    dataBaseOutputCacheProvider.CacheExpirationByNodeIdAndContentId(node.NodeId, model.ContentId);
                    contentNodeLogic.DeleteContentNodeCache(node.NodeId);
                    ClearReferenceContentCache(model, true);
                    if (model.DepartmentId != null)
                    {
                        // Department content is also cached under the department identifier. For
                        // identifier "dept" and route "news/1.html", the key "dept/news/1.html"
                        // and the identifier-scoped node cache are cleared as well.
                        var identifier = dispatchDepartmentLogic.GetEntity(model.DepartmentId.Value).Identifier;
                        urlCacheKeyProvider.ClearFileCache(identifier + "/" + model.ContentRouteUrl, siteId);
                        contentNodeLogic.DeleteContentNodeCache(node.NodeId, identifier);
                    }
                }
            }


        }

        /// <summary>
        /// 查询同步内容
        /// </summary>
        /// <param name="contentId"></param>
        /// <returns></returns>
        public List<T> GetDataCenterContent(int contentId)
        {
            // Collects the ids that this content's synced copies use as their source.
            var dataCenterContentIds = GetDataCenterSyncContentIds(contentId);
            // Returns untracked copies whose SourceId is in that set and whose AutoSync flag is
            // set; the list Contains becomes an IN filter in the query.
            var query = Repository.DbSet.AsNoTracking().Where(x => dataCenterContentIds.Contains(x.SourceId) && x.AutoSync);
            return query.ToList();
        }

        /// <summary>
        /// 根据ids删除内容缓存，不清除关联内容缓存，用于批量删除
        /// </summary>
        /// <param name="contentIds"></param>
        /// <param name="includeDataBaseOutputCache"></param>
        /// <param name="sendUrlMessage"></param>
        public void DeleteContentCacheWithoutRelatedContent(List<int> contentIds, bool includeDataBaseOutputCache = true, bool sendUrlMessage = false)
        {
            // Loads each id separately, so there is one query per id before its caches are
            // cleared.
            foreach (var id in contentIds)
            {
                var model = GetEntityAsNoTracking(id);
                DeleteContentCacheByModel(model, true, includeDataBaseOutputCache, sendUrlMessage);
            }
        }

        /// <summary>
        /// Builds a title from the node's mold type and the item's status, plus a details link. It
        /// notifies node auditors when isPendingAuditNotify is set and the inputter otherwise;
        /// nothing is sent for content without a node.
        /// </summary>
        public void ContentManageNotifyByCrossCopy(IContent model, bool isPendingAuditNotify)
        {
            string moldName = string.Empty; //栏目模型名称
            string noticeText = string.Empty; //通知文本

            if (model.NodeId != null)
            {
                var node = contentNodeLogic.GetEntity(model.NodeId.Value);
                // The mold name stays empty when the node has no mold or its type is not listed
                // below.
                var contentMold = node.MoldId != null ? contentMoldLogicHelper.GetEntity(node.MoldId.Value) : null;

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

                // Statuses not listed leave noticeText empty; PendingAudit wording depends on the
                // flag, and Approve and ApproveWait share the same text.
                switch (model.Status)
                {
                    case Status.PendingAudit:
                        noticeText = isPendingAuditNotify ? "待审核" : "取消审核";
                        break;
                    case Status.NotApprove:
                        noticeText = "被退稿";
                        break;

                    case Status.Approve:
                        noticeText = "终审通过";
                        break;

                    case Status.ApproveWait:
                        noticeText = "终审通过";
                        break;
                }

                // For example, an Article mold with NotApprove status gives "您有一篇文章被退稿".
                var title = "您有一篇" + moldName + noticeText;
                var text = NotificationManager.NotifyContentLink(model.Title, "Details".AdminAction(new { model.ContentId, ModuleName }), "navigation".AdminAction("contenthome", "contentmanage", false)).ToHtmlString();

                if (isPendingAuditNotify)
                {
                    // Takes administrators holding "Audit" permission for this node on the node's
                    // site, and passes the current administrator's id to the lookup.
                    var permissionAdmins = nodePermissionSetLogic.GetPermissionAdministratorIds("Audit", node.SiteId, new List<int?>() { model.NodeId.Value }, DradeZo.Foundation.Web.SiteContext.Current.Admin.AdministratorInfo.AdministratorId);
                    // For non-step audit processes, the list is narrowed by intersection to
                    // administrators assigned to the item's current step.
                    if ((model.Status == Status.PendingAudit || model.Status == Status.Audit) && node.AuditProcess != null && !node.AuditProcess.IsStepAudit)
                    {
                        var arr = nodePermissionSetLogic.GetAuditAdministratorIds(node.AuditProcess.AuditProcessId,
                            model.AuditProcessStepStatus, node.NodeId, node.SiteId);
                        permissionAdmins = permissionAdmins.Intersect(arr).ToArray();
                    }
                    // Recipients get both a window notification and a system message.
                    if (permissionAdmins.Any())
                    {
                        //通知审核审核员
                        var adminNames = managerProvider.GetAdministratorByAdminIds(permissionAdmins).Select(n => n.AdministratorName);

                        //1. 发送通知
                        notificationManager.Notify(adminNames.ToArray(), title, text.ToString(), NotifyType.Window, "", "stack_bottomright", 300);

                        //2. 发送消息
                        messageManagerProvider.SystemSendMessage(adminNames.ToArray(), title, text.ToString(), (int)MessageType.System);
                    }
                }
                else
                {
                    // The inputter is notified only when the field is set.
                    if (!string.IsNullOrEmpty(model.Inputter))
                    {
                        var receiver = model.Inputter;
                        notificationManager.Notify(receiver, title, text.ToString(), NotifyType.Window, "", "stack_bottomright", 300);
                        messageManagerProvider.SystemSendMessage(receiver, title, text.ToString(), (int)MessageType.System);
                    }
                }
            }
        }

        public void ModifyVirtualContent(T virtualModel, T actualModel)
        {
            // Copies just these four fields; all others on the virtual item stay as they were, and
            // nothing is saved here.
            virtualModel.Keyword = actualModel.Keyword;
            virtualModel.Intro = actualModel.Intro;
            virtualModel.DepartmentId = actualModel.DepartmentId;
            virtualModel.LinkUrl = actualModel.LinkUrl;
        }

        /// <summary>
        /// 取消归档
        /// </summary>
        /// <param name="model"></param>        
        /// <returns></returns>
        public T CancelFilingModel(T model)
        {
            // A null model passes through, and only the in-memory flag changes.
            if (model != null)
            {
                model.Archived = false;
            }
            return model;
        }

        /// <summary>
        /// 获取属性值超长的实体
        /// </summary>
        /// <returns></returns>
        public List<T> GetTooLongPropertyList(IEnumerable<T> list)
        {
            List<T> result = new List<T>();
            // Properties are reflected once per call and reused for every entity.
            var props = typeof(T).GetProperties();
            foreach (var model in list.ToArray())
            {
                foreach (var prop in props)
                {
                    // Only properties carrying StringAttribute, including inherited ones, are
                    // checked.
                    StringAttribute attr = (StringAttribute)Attribute.GetCustomAttribute(prop, typeof(StringAttribute), true);
                    if (attr != null)
                    {
                        var val = prop.GetValue(model);
                        // The break after a match adds each entity at most once, even if several
                        // properties are longer than 32767 characters.
                        if (val != null && val.ToString().Length > 32767)
                        {
                            result.Add(model);
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 设置消息url
        /// </summary>
        /// <param name="model"></param>
        /// <param name="url"></param>
        /// <param name="receiveModel"></param>
        /// <returns></returns>
        public string SetNoticeUrl(T model, string url, T receiveModel = null)
        {
            // A missing BelongSiteId becomes 0 here.
            var modelSite = siteLogic.GetEntity(model.BelongSiteId.GetValueOrDefault());
            // The URL is returned unchanged unless the site exists and catalog domains are
            // enabled.
            if (modelSite != null && SiteConfig.Instance.ManagePathEnableCatalogDomain)
            {
                // URLs already prefixed with the subdomain, with or without a leading slash, are
                // left alone.
                if (!url.StartsWith(modelSite.Subdomain + "/") && !url.StartsWith("/" + modelSite.Subdomain + "/"))
                {
                    // For site 1, the URL is rewritten only when a receiving item is given.
                    if (modelSite.SiteId == 1)
                    {
                        if (receiveModel != null)
                        {
                            if (SiteConfig.Instance.ManagePathEnableCatalogDomain)
                            {
                                var rootSite = siteLogic.GetEntity(1);

                                var rootSubdomain = rootSite.GetSubdomain();
                                var receiptSite = siteLogic.GetEntity(contentNodeLogic.GetEntity(x => x.NodeId == receiveModel.NodeId.Value).SiteId);
                                var infoSubdomain = receiptSite.GetSubdomain();
                                // For example, with manage path "admin", receiving-site subdomain
                                // "city" and root subdomain "main", "city/admin" becomes
                                // "main/admin"; if the root subdomain is "www", it becomes just
                                // "admin".
                                var receiptSubdomain = string.IsNullOrWhiteSpace(rootSubdomain) ? SecurityConfig.Instance.ManagePath : (rootSubdomain + "/" + SecurityConfig.Instance.ManagePath);
                                infoSubdomain = string.IsNullOrWhiteSpace(infoSubdomain) || receiptSite.SiteId == 1 ? SecurityConfig.Instance.ManagePath : (infoSubdomain + "/" + SecurityConfig.Instance.ManagePath);
                                if (rootSubdomain == "www")
                                {
                                     url = url.Replace(infoSubdomain, SecurityConfig.Instance.ManagePath);
                                }
                                else
                                {
                                    url = url.Replace(infoSubdomain, receiptSubdomain);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Other sites get their subdomain prefixed and any leading slash kept:
                        // "/x" becomes "/city/x" and "x" becomes "city/x". A blank subdomain
                        // leaves the URL as is.
                        url = string.IsNullOrEmpty(modelSite.Subdomain) ? url :
                            (url.StartsWith("/") ? "/" + modelSite.Subdomain + url : modelSite.Subdomain + "/" + url);
                    }
                }
            }
            return url;
        }
    }
}
