/*
 * Helpers for the admin content home controller. They count archived content from an external site
 * that was adopted into the default site within a date window, decide whether the current
 * administrator may open the index, and clear cached files for a list of URLs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public partial class ContentHomeController : AdminBaseController
    {
        /// <summary>
        /// Runs two queries. The first collects ContentIds of node-less archive records from
        /// externalSiteId created in the window [begin, end), where the end date is exclusive. The
        /// second counts distinct SourceIds of default-site archive records in content-type nodes
        /// whose SourceId is one of those ids, so several copies of one source count once.
        /// </summary>
        private int GetArchiveAdoptedCountByExternalSite(DateTime statisticsBeginDate, DateTime statisticsEndDate, int externalSiteId)
        {
            var siteId = siteLogic.GetDefaultSite().SiteId;

            var list = baseContentLogicArchive.GetAll().Where(c => c.NodeId == null
                                                                   && c.CreateTime >= statisticsBeginDate && c.CreateTime < statisticsEndDate
                                                                   && c.ExternalSiteId == externalSiteId).ToList().Select(a => a.ContentId);
            return baseContentLogicArchive.GetAll().Where(c => c.NodeId != null && c.Node.NodeType == NodeType.Content && c.BelongSiteId == siteId
                                                               && list.Contains(c.SourceId)).Select(a => a.SourceId).Distinct().Count();
        }

        /// <summary>
        /// Checks run in order and the first match grants access: super admin, then site
        /// administrator, then a site-wide permission, then any per-node permission. If none match,
        /// access is denied.
        /// </summary>
        private bool GetIndexPermission()
        {
            if (SiteContext.Current.Admin.IsSuperAdmin)
            {
                //超级管理员
                return true;
            }
            if (siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员)
            {
                return true;
            }
            // A site-wide permission row for this administrator on the current site is enough on
            // its own.
            var hasPermission = nodePermissionSetAllRelationLogic.Exists(n => n.SiteId == SiteContext.Current.SiteId && n.AdministratorId == SiteContext.Current.Admin.AdministratorInfo.AdministratorId);
            if (hasPermission)
            {
                return true;
            }
            // The node ids are loaded into memory first so the per-node permission query can match
            // against the nodes of the current site only.
            var nodes = nodeLogic.GetMany(x => x.SiteId == SiteContext.Current.SiteId).Select(x => x.NodeId).ToList();
            hasPermission = nodePermissionSetRelationLogic.Exists(n => n.AdministratorId == SiteContext.Current.Admin.AdministratorInfo.AdministratorId && nodes.Contains(n.NodeId));
            if (hasPermission)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Null or empty URLs are skipped, and each remaining URL is cleared one at a time.
        /// </summary>
        private void ClearFileCache(List<string> urlList)
        {
            foreach (var url in urlList)
            {
                if (string.IsNullOrEmpty(url))
                {
                    continue;
                }
                urlCacheKeyProvider.ClearFileCache(url);
            }
        }
    }
}
