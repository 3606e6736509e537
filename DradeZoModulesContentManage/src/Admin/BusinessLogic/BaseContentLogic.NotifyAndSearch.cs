/*
 * Builds and sends admin notifications about a content item, finds the newest front-visible
 * content whose title exactly matches a search keyword, turns a content entity into a full-text
 * index record, and pages user submissions. These are members of the generic content logic for T
 * and share its injected helpers (contentNodeLogic, siteLogic, nodePermissionSetLogic and the
 * notification and message providers). The notification and index methods both start from the
 * content's NodeId: they look up the node, then its site, to build absolute URLs. The search
 * method normalises the keyword the same way the index does before comparing titles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using MediatR;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Power;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>,
        IContentLogic
        where T : class, IContent, new()
    {
        /// <summary>
        /// Builds a title from a mold-type label and a status label, plus an HTML body linking to
        /// the admin details page and the content navigation page. It sends these to auditors when
        /// isPendingAuditNotify is true, and to the content's inputter otherwise. Nothing happens
        /// when NodeId is null.
        /// </summary>
        public void ContentManageNotify(T model, bool isPendingAuditNotify, IUrlHelper urlHelper, bool isApi = false)
        {
            var contentInfo = model;
            string moldName = string.Empty, statusName = string.Empty;

            if (contentInfo.NodeId != null)
            {
                var contentNode = contentNodeLogic.GetEntity(contentInfo.NodeId.Value);
                var contentMoldType =
                    contentMoldLogicHelper
                            .GetEntity(x => x.MoldId == contentNode.MoldId.Value)
                            .MoldType;
                // A mold type not listed here leaves moldName empty, so the title has no type
                // word.
                switch (contentMoldType)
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

                // Only ApproveWait and PendingAudit get a status label. For PendingAudit the flag
                // chooses between the pending-audit label and the audit-cancelled label.
                switch (model.Status)
                {
                    case Status.ApproveWait:
                        statusName = "审核通过待发布";
                        break;
                    case Status.PendingAudit:
                        statusName = isPendingAuditNotify ? "待审核" : "取消审核";
                        break;
                }

                // Example: with ManagePath "admin", T named Article and ContentId 5, this gives
                // "/admin/ContentManage/Article/Details?id=5&PageSourceType=ContentManage".
                var manageLinkUrl = "/" + SecurityConfig.Instance.ManagePath + "/ContentManage/" + typeof(T).Name +
                                    "/Details?id=" + contentInfo.ContentId + "&PageSourceType=ContentManage";
                var returnLinkUrl = "/" + SecurityConfig.Instance.ManagePath +
                                    "/ContentManage/contenthome/navigation";
                // Both links are rewritten by SetNoticeUrl only when all three external
                // identifiers are positive.
                if (contentInfo.SourceId > 0 && contentInfo.ExternalSiteId > 0 && contentInfo.ExternalSourceSiteId > 0)
                {
                    manageLinkUrl = SetNoticeUrl(contentInfo, manageLinkUrl);
                    returnLinkUrl = SetNoticeUrl(contentInfo, returnLinkUrl);
                }

                var port = string.Empty;
                var sitePort = SiteConfig.Instance.ForegroundPort;
                if (sitePort > 0 && sitePort != 80 && sitePort != 443)
                {
                    port = ":" + sitePort;
                }

                // API callers get root-relative links; other callers get links prefixed with the
                // default site's absolute URL. Replacing "//" collapses the doubled slash that
                // appears when ManagePath is empty ("/" + "" + "/ContentManage" becomes
                // "/ContentManage").
                if (!isApi)
                {
                    var rootUrl = PathHelper.GetDefaultSiteAbsoluteUrl();
                    manageLinkUrl = rootUrl + manageLinkUrl.Replace("//", "/");
                    returnLinkUrl = rootUrl + returnLinkUrl.Replace("//", "/");
                }

                var notificationTitle = "您有一篇" + moldName + statusName;

                var notificationContent =
          NotificationManager.NotifyContentLink(contentInfo.Title, manageLinkUrl, returnLinkUrl).ToHtmlString();

                // Rewrites the management path inside the finished HTML from the default site's
                // form to the node's site form. Example: the default site has no subdomain, the
                // node's site has subdomain "news", and ManagePath is "admin", so "admin" becomes
                // "news/admin". If the node's site is site 1 or has no subdomain, plain ManagePath
                // is used.
                if (SiteConfig.Instance.ManagePathEnableCatalogDomain)
                {
                    var site = siteLogic.GetEntity(1);
                    var pre = site.GetSubdomain();
                    var mSite = siteLogic.GetEntity(contentNode.SiteId);
                    var mPre = mSite.GetSubdomain();
                    var isDefaultSite = mSite.SiteId == 1;
                    var old = string.IsNullOrWhiteSpace(pre) ? SecurityConfig.Instance.ManagePath : $"{pre}/{SecurityConfig.Instance.ManagePath}";
                    var nw = (string.IsNullOrWhiteSpace(mPre)) || isDefaultSite ? SecurityConfig.Instance.ManagePath : $"{mPre}/{SecurityConfig.Instance.ManagePath}";
                    notificationContent = notificationContent.Replace(old, nw);
                }

                if (isPendingAuditNotify)
                {
                    // The starting recipients are administrators who hold the Audit permission on
                    // this node in the node's site.
                    var permissionAdministratorIds = nodePermissionSetLogic.GetPermissionAdministratorIds(
                        "Audit", contentNode.SiteId, new List<int?>() { contentInfo.NodeId.Value });
                    //审核
                    if ((model.Status == Status.PendingAudit || model.Status == Status.Audit) &&
                        contentNode.AuditProcess != null && !contentNode.AuditProcess.IsStepAudit)
                    {
                        // For a process that is not step audit, while the content is pending or in
                        // audit, recipients are narrowed to those who also appear for the current
                        // audit step status.
                        var ids = nodePermissionSetLogic.GetAuditAdministratorIds(
                            contentNode.AuditProcess.AuditProcessId, model.AuditProcessStepStatus, contentNode.NodeId,
                            contentNode.SiteId);
                        permissionAdministratorIds = permissionAdministratorIds.Intersect(ids).ToArray();
                    }

                    // When no administrator remains, nothing is sent. Otherwise the same title and
                    // body go out twice, as a notification and as a system message, addressed by
                    // administrator name.
                    if (permissionAdministratorIds.Any())
                    {
                        var tos = managerProvider.GetAdministratorByAdminIds(permissionAdministratorIds)
                            .Select(n => n.AdministratorName);
                        notificationManager.Notify(tos.ToArray(), notificationTitle, notificationContent.ToString());
                        messageManagerProvider.SystemSendMessage(tos.ToArray(),
                            notificationTitle, notificationContent.ToString());
                    }
                }
                else
                {
                    // Only the inputter is notified on this path, and only when the inputter name
                    // is non-empty.
                    if (!string.IsNullOrEmpty(contentInfo.Inputter))
                    {
                        notificationManager.Notify(contentInfo.Inputter, notificationTitle,
                                                   notificationContent.ToString());
                        messageManagerProvider.SystemSendMessage(contentInfo.Inputter, notificationTitle,
                            notificationContent.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Returns the newest content whose Title or TitleIntact equals the normalised keyword,
        /// optionally limited to siteId and to items shown on the front end. Its site must be
        /// enabled and front-enabled, and its node must not be in nodeIds. Returns null when
        /// nothing qualifies.
        /// </summary>
        public T GetFirstContentInfo(string keyword, List<int> nodeIds, int siteId)
        {
            if (!string.IsNullOrEmpty(keyword))
            {
                //生成索引时把特殊符号统一替换成了空格（一个空格）
                keyword = IndexManage.SpecialChar.Replace(keyword, " ").ToLower();
            }

            // Only a keyword that was empty or null from the start returns here. A keyword made
            // only of special characters becomes spaces and is still searched.
            if (string.IsNullOrEmpty(keyword)) { return null; }
            Expression<Func<T, bool>> where = x => true;
            where = where.And(x =>
             (!string.IsNullOrEmpty(x.Title) && x.Title == keyword) ||
             (!string.IsNullOrEmpty(x.TitleIntact) && x.TitleIntact == keyword)
             );
            if (siteId > 0)
            {
                where = where.And(x => x.BelongSiteId == siteId);
            }

            where = where.And(ContentStatusHelper<T>.GetShowOnFrontExpression());

            var siteLogic = this.siteLogic;
            var count = Count(where);
            // Candidates are fetched one row per page (page size 1, 1-based page number), newest
            // PublishTime first, then highest ContentId. The loop is bounded by the count taken
            // beforehand. It breaks if a page comes back empty, and each candidate costs a query
            // plus a site lookup.
            for (var page = 0; page < count; page++)
            {
                var model = Repository.GetPagedList(page + 1, 1, where, "PublishTime desc, ContentId desc")
                                        .FirstOrDefault();
                if (model == null)
                {
                    break;
                }
                var site = siteLogic.GetEntity(s => s.SiteId == model.BelongSiteId);
                if (site != null && site.Enable && site.FrontEnable)
                {
                    // nodeIds is an exclusion list: a match in a listed node is skipped and the
                    // next candidate is tried.
                    if (!nodeIds.Contains(model.NodeId.Value))
                    {
                        return model;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Projects one content item into the index model, resolving its public URL against its
        /// node's site. Returns null for a null entity or a missing node.
        /// </summary>
        public IndexContentModel GetAccurateSearchModel(T entity)
        {
            if (entity == null) return null;
            var contentNode = contentNodeLogic.GetEntity(entity.NodeId.Value);

            if (contentNode == null) return null;
            var mSite = siteLogic.GetEntity(x => x.SiteId == contentNode.SiteId);
            var linkUrl = ContentRouteUrlHelper.ContentUrlAsync(entity);
            var url = this.pathHelper.ReplaceSiteUrl(linkUrl,
            absolute: false, department: entity.GlobalDepartment?.Identifier);
            // A leading "$" is replaced with the upload directory and given a leading slash.
            // Example: "$/a.pdf" with UploadDirectory "UploadFiles" becomes "/UploadFiles/a.pdf".
            if (url.StartsWith("$"))
            {
                url = "/" + url.Replace("$",
                    GlobalUploadConfig.Instance.UploadDirectory);
            }

            // Only relative URLs (no "://", not mailto) are made absolute. The department is
            // passed only when the node dispatches departments and the content's department
            // belongs to the node's own site.
            if (!url.Contains("://") && !url.ToLower().Trim().StartsWith("mailto:"))
            {
                string department = null;
                if (contentNode.DispatchDepartmentEnabled && entity.DepartmentId.HasValue
                  && entity.GlobalDepartment.SiteId == contentNode.SiteId)
                {

                    department = entity.GlobalDepartment?.Identifier;
                }

                url = SiteHelper.GetAbsoluteUrl(mSite, siteLogic.GetSiteByDefaultSiteId, url,
                                      domainToDefaultSiteId: true,
                                      department: department);
            }

            // Key joins the provider name with the ContentId, so the same id under different
            // providers gives different keys. Title prefers TitleIntact when it is non-empty and
            // has HTML stripped.
            return new IndexContentModel()
            {
                Key = GetIndexContentProviderName() + (entity.ContentId.ToString()),
                NodeId = (entity.NodeId.Value),
                Title = (string.IsNullOrEmpty((entity.TitleIntact)) ? (entity.Title) : (entity.TitleIntact)).RemoveHtml(),
                LinkUrl = url,
                Datetime = (entity.PublishTime),
                SiteId = contentNode.SiteId,
                NodeName = contentNode.NodeName,
                IsCloseSensitiveInformationFiltering = entity.IsCloseSensitiveInformationFiltering
            };
        }

        /// <summary>
        /// Null or empty arguments fall back to a match-all predicate and to sorting by CreateTime
        /// descending. The paged result is registered with PagerHelper before it is returned.
        /// </summary>
        public IPagedList<T> GetUserSubmissionPagedList(int outputCount, int pageIndex, Expression<Func<T, bool>> where,
        string sortColumn, string sortOrder)
        {
            if (where == null)
            {
                where = PredicateBuilder.True<T>();
            }

            if (string.IsNullOrEmpty(sortColumn))
            {
                sortColumn = "CreateTime";
            }

            if (string.IsNullOrEmpty(sortOrder))
            {
                sortOrder = "desc";
            }

            //为了支持内容模型的扩展,这里不能用Include
            var searchParameters = new PageSearchParameters
            {
                PageIndex = pageIndex,
                PageSize = outputCount,
                SortColumn = sortColumn,
                SortOrder = sortOrder,
                NotPage = false,
                QueryLevel = 1,
                ExpandLevel = 1
            };

            var result = GetPagedList(searchParameters, where);

            PagerHelper.RegisterPager(result);

            return result;
        }
    }
}
