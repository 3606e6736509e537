/*
 * Serves two admin jobs for the content module: it answers an ajax request with a site's node tree
 * narrowed to nodes that have pending audits, and it counts submissions adopted into the default
 * site over a date window. The tree request builds one predicate step by step (site, node type,
 * permissions, pending audit, keyword), hands it to the node logic, and puts a site root entry in
 * front of the result. Each adopted-count helper works in two passes: it first loads the ids of
 * unplaced source items created in the half-open window [begin, end), then counts the distinct
 * SourceIds among copies placed in a Content-type node of the default site.
 * GetDefaultSiteAdoptedCount sums six per-type counts into one JSON value.
 */
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Principal;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容管理首页
    /// </summary>
    public partial class ContentHomeController : AdminBaseController
    {
        #region ajax操作

        /// <summary>
        ///  获取有待审批的栏目url
        /// </summary>
        /// <returns></returns>
        [DisableValidateAntiForgeryToken]
        public JsonResult NodeAnyPendingAuditUrl()
        {
            // Counts as admin when the user is a super admin or SiteManager reports the
            // site-administrator identity; admins skip the node-permission checks.
            var isAdmin = SiteContext.Current.Admin.IsSuperAdmin || SiteManager.SiteAuthorize() == SiteUserIdentity.网站管理员;

            if (!isAdmin)
            {
                var siteNodeIds = nodeLogic.GetSiteNodeIds(SiteContext.Current.SiteId);
                // A non-admin with no node ids for the context site gets only a message object
                // instead of a tree. This check uses the context site, not the siteId posted
                // below.
                if (!siteNodeIds.Any())
                    return Json(new { msg = "暂无相关节点权限!" });
            }

            // With no form or no "keyword" field the keyword is empty, and the name filter further
            // down is skipped.
            var keyword = Request.Form != null && Request.Form.ContainsKey("keyword") ? Request.Form["keyword"].ToString() : string.Empty;
            // int.Parse throws if the posted siteId is not numeric; the default "0" applies when
            // it is absent.
            var siteId = int.Parse(HttpRequestBaseExtension.Get(Request, "siteId", "0"));
            // A siteId of 0 means the site in the current context, so a request without siteId
            // while the context site is 5 queries site 5.
            var currentSiteId = siteId == 0 ? SiteContext.Current.SiteId : siteId;
            // The base filter keeps nodes of the chosen site, drops Link nodes and drops nodes
            // flagged IsParentAndContentChangeless.
            var predicate =
                PredicateBuilder.True<Node>()
                .And(n => n.SiteId == currentSiteId && n.NodeType != NodeType.Link && n.IsParentAndContentChangeless == false);

            // Non-admins are limited to the node ids that GetSiteNodeIds returns for the chosen
            // site. This check reads siteProvider, while the one above reads SiteManager.
            if (!SiteContext.Current.Admin.IsSuperAdmin && siteProvider.SiteAuthorize() != SiteUserIdentity.网站管理员)
            {
                int[] permissionNodeIds = nodeLogic.GetSiteNodeIds(currentSiteId);
                predicate = predicate.And(n => permissionNodeIds.Contains(n.NodeId));
            }

            // Keeps only nodes that have a record in this site with ExistsPendingAudit set to
            // true.
            var nodeExistsPendingAuditList = nodeExistsPendingAuditLogic.GetMany(x => x.ExistsPendingAudit == true && x.SiteId == currentSiteId).Select(x => x.NodeId);
            predicate = predicate.And(n => nodeExistsPendingAuditList.Contains(n.NodeId));

            if (!string.IsNullOrWhiteSpace(keyword))
            {
                // Narrows the result to nodes whose name contains the keyword.
                predicate = predicate.And(n => n.NodeName.Contains(keyword));
            }


            var list = new List<MenuNodeViewModel>();

            // The tree items come from GetFilterTreeListItems with the built predicate. The empty
            // list created just before is replaced here.
            list = nodeLogic.GetFilterTreeListItems(string.Empty, currentSiteId, null, predicate,
                                                                        false).ToList();
            // The site root goes in front only when some node matched, so an empty result is sent
            // back as an empty array with no root.
            if (list.Count > 0)
            {
                var siteMenu = new List<MenuNodeViewModel>
                                          {
                                              new MenuNodeViewModel
                                                  {
                                                      // The root has TreeParentNodeId 0 and ParentId 0 and
                                                      // cannot be clicked or enabled. It carries the
                                                      // site's name and the "site" icon and starts open.
                                                      TreeParentNodeId = 0,
                                                      ParentId = 0,
                                                      Name = siteProvider.GetSiteName(currentSiteId),
                                                      IconSkin = "site",
                                                      NodeStatus = NodeStatus.Open,
                                                      DisabledClick = true,
                                                      Enable = false,
                                                      MoldID = -1,
                                                      MoldTypeId = -1
                                                  }
                                          };

                siteMenu.AddRange(list);
                list = siteMenu;
            }

            // The client receives only these listed fields of each tree item, as anonymous
            // objects.
            var data = list.Select(c => new { c.TreeParentNodeId, c.ParentId, c.DisabledClick, c.Name, c.Enable, c.Visible, c.Checked, c.IndexUrl, c.IconSkin, c.MoldName, c.ContentChangeless, c.PurviewType, c.NodeStatus, c.Archived, c.MoldID, c.MoldTypeId, c.IsParent, c.IsParentAndContentChangeless, c.AnyPendingAuditComment, c.ExistsPendingAudit });


            return Json(data);
        }

        /// <summary>
        /// Adds up the six per-type adopted counts for siteId over [begin, end). For example, 3
        /// articles, 2 contents, 0 photo sets, 1 video, 0 information items and 0 archived items
        /// give DefaultSiteAdoptedContentCounts = 6, sent as the only property of the JSON object.
        /// Each helper looks up the default site again.
        /// </summary>
        private JsonNetResult GetDefaultSiteAdoptedCount(int siteId, DateTime statisticsBeginDate, DateTime statisticsEndDate)
        {

            //--文章
            int ArticleCounts = GetArticleAdoptedCount(statisticsBeginDate, statisticsEndDate, siteId);
            //--内容
            int ContentCounts = GetContentAdoptedCount(statisticsBeginDate, statisticsEndDate, siteId);
            //--图集
            int PhotoCounts = GetPhotoAdoptedCount(statisticsBeginDate, statisticsEndDate, siteId);
            //--视频
            int VideoCounts = GetVideoAdoptedCount(statisticsBeginDate, statisticsEndDate, siteId);
            //--信息
            int PublicInformationCounts = GetPublicInformationAdoptedCount(statisticsBeginDate, statisticsEndDate, siteId);
            //--归档
            int ArchiveCounts = GetArchiveAdoptedCount(statisticsBeginDate, statisticsEndDate, siteId);
            //--所有计数
            int DefaultSiteAdoptedContentCounts = ArticleCounts + ContentCounts + PhotoCounts + VideoCounts + PublicInformationCounts + ArchiveCounts;

            var data = new
            {
                DefaultSiteAdoptedContentCounts,
            };

            var settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
            return JsonNet(data, settings);
        }


        #endregion

        /// <summary>
        /// Marks the node visible, then looks for the item whose TreeParentNodeId equals this
        /// node's ParentId. If that parent is still hidden it recurses, so the chain becomes
        /// visible up to the first visible ancestor or to a node with no parent in the list. The
        /// recursion stops at an ancestor that is already visible. The list returned is a new list
        /// that holds the same item objects.
        /// </summary>
        List<MenuNodeViewModel> SetParentNode(List<MenuNodeViewModel> nodeList, MenuNodeViewModel node)
        {
            node.Visible = true;
            var parentNode = nodeList.Find(n => n.TreeParentNodeId == node.ParentId);
            if (node.Visible && parentNode != null && !parentNode.Visible)
            {
                SetParentNode(nodeList, parentNode);
            }
            return nodeList.ToList();
        }
        #region 投稿量统计

        /// <summary>
        /// First pass: originals with no node and no belonging site, from source site siteId,
        /// created at or after begin and before end, and not from an external site. The ids are
        /// materialized so the second query can test membership with Contains. Second pass: copies
        /// in a Content-type node of the default site with the same source site. Distinct on
        /// SourceId makes original 10 copied into two nodes count once.
        /// </summary>
        private int GetArticleAdoptedCount(DateTime statisticsBeginDate, DateTime statisticsEndDate, int siteId)
        {
            int defalutSiteId = siteLogic.GetDefaultSite().SiteId;//默认站点id
            var ArticleContentIds = articleLogic.GetAll().Where(a => a.NodeId == null && a.BelongSiteId == null && a.SourceSiteId == siteId && a.CreateTime >= statisticsBeginDate && a.CreateTime < statisticsEndDate && a.ExternalSiteId == null).Select(a => a.ContentId).ToList();
            return articleLogic.GetAll().Where(a => a.NodeId != null && a.Node.NodeType == NodeType.Content && a.BelongSiteId == defalutSiteId && a.SourceSiteId == siteId && ArticleContentIds.Contains(a.SourceId) && a.ExternalSiteId == null).Select(a => a.SourceId).Distinct().Count();
        }


        /// <summary>
        /// Same two passes for one external site, except that the first pass filters only on
        /// ExternalSiteId and the window. The second pass filters neither SourceSiteId nor
        /// ExternalSiteId, so any copy in the default site whose SourceId is among the originals
        /// counts.
        /// </summary>
        private int GetArticleAdoptedCountByExternalSite(DateTime statisticsBeginDate, DateTime statisticsEndDate, int externalSiteId)
        {
            int defalutSiteId = siteLogic.GetDefaultSite().SiteId;//默认站点id
            var ArticleContentIds = articleLogic.GetAll().Where(a => a.NodeId == null && a.CreateTime >= statisticsBeginDate && a.CreateTime < statisticsEndDate && a.ExternalSiteId == externalSiteId).Select(a => a.ContentId).ToList();
            return articleLogic.GetAll().Where(a => a.NodeId != null && a.Node.NodeType == NodeType.Content && a.BelongSiteId == defalutSiteId && ArticleContentIds.Contains(a.SourceId)).Select(a => a.SourceId).Distinct().Count();
        }


        /// <summary>
        /// Photo-set version of the site count, with the same filters, the same end-exclusive
        /// window and the same distinct SourceId rule.
        /// </summary>
        private int GetPhotoAdoptedCount(DateTime statisticsBeginDate, DateTime statisticsEndDate, int siteId)
        {
            int defalutSiteId = siteLogic.GetDefaultSite().SiteId;//默认站点id
            var PhotoContentIds = photoLogic.GetAll().Where(p => p.NodeId == null && p.BelongSiteId == null && p.SourceSiteId == siteId && p.CreateTime >= statisticsBeginDate && p.CreateTime < statisticsEndDate && p.ExternalSiteId == null).Select(a => a.ContentId).ToList();
            return photoLogic.GetAll().Where(p => p.NodeId != null && p.Node.NodeType == NodeType.Content && p.BelongSiteId == defalutSiteId && p.SourceSiteId == siteId && PhotoContentIds.Contains(p.SourceId) && p.ExternalSiteId == null).Select(a => a.SourceId).Distinct().Count();
        }

        /// <summary>
        /// Photo-set version of the external-site count; only the first pass is tied to
        /// externalSiteId.
        /// </summary>
        private int GetPhotoAdoptedCountByExternalSite(DateTime statisticsBeginDate, DateTime statisticsEndDate, int externalSiteId)
        {
            int defalutSiteId = siteLogic.GetDefaultSite().SiteId;//默认站点id
            var PhotoContentIds = photoLogic.GetAll().Where(p => p.NodeId == null && p.CreateTime >= statisticsBeginDate && p.CreateTime < statisticsEndDate && p.ExternalSiteId == externalSiteId).Select(a => a.ContentId).ToList();
            return photoLogic.GetAll().Where(p => p.NodeId != null && p.Node.NodeType == NodeType.Content && p.BelongSiteId == defalutSiteId && PhotoContentIds.Contains(p.SourceId)).Select(a => a.SourceId).Distinct().Count();
        }

        /// <summary>
        /// Video version of the site count. For example, a begin at midnight of one day and an end
        /// at midnight of the next cover exactly that day, because CreateTime must be strictly
        /// before the end.
        /// </summary>
        private int GetVideoAdoptedCount(DateTime statisticsBeginDate, DateTime statisticsEndDate, int siteId)
        {
            int defalutSiteId = siteLogic.GetDefaultSite().SiteId;//默认站点id
            var VideoContentIds = videoLogic.GetAll().Where(v => v.NodeId == null && v.BelongSiteId == null && v.SourceSiteId == siteId && v.CreateTime >= statisticsBeginDate && v.CreateTime < statisticsEndDate && v.ExternalSiteId == null).Select(a => a.ContentId).ToList();
            return videoLogic.GetAll().Where(v => v.NodeId != null && v.Node.NodeType == NodeType.Content && v.BelongSiteId == defalutSiteId && v.SourceSiteId == siteId && VideoContentIds.Contains(v.SourceId) && v.ExternalSiteId == null).Select(a => a.SourceId).Distinct().Count();
        }

        /// <summary>
        /// Video version of the external-site count. ToList comes before Select here, so the
        /// matching entities are loaded whole and their ContentIds are taken in memory.
        /// </summary>
        private int GetVideoAdoptedCountByExternalSite(DateTime statisticsBeginDate, DateTime statisticsEndDate, int externalSiteId)
        {
            int defalutSiteId = siteLogic.GetDefaultSite().SiteId;//默认站点id
            var VideoContentIds = videoLogic.GetAll().Where(v => v.NodeId == null && v.CreateTime >= statisticsBeginDate && v.CreateTime < statisticsEndDate && v.ExternalSiteId == externalSiteId).ToList().Select(a => a.ContentId);
            return videoLogic.GetAll().Where(v => v.NodeId != null && v.Node.NodeType == NodeType.Content && v.BelongSiteId == defalutSiteId && VideoContentIds.Contains(v.SourceId)).Select(a => a.SourceId).Distinct().Count();
        }

        /// <summary>
        /// Count for the generic content type, with the same two passes and filters as the article
        /// count.
        /// </summary>
        private int GetContentAdoptedCount(DateTime statisticsBeginDate, DateTime statisticsEndDate, int siteId)
        {
            int defalutSiteId = siteLogic.GetDefaultSite().SiteId;//默认站点id
            var ContentContentIds = contentLogic.GetAll().Where(c => c.NodeId == null && c.BelongSiteId == null && c.SourceSiteId == siteId && c.CreateTime >= statisticsBeginDate && c.CreateTime < statisticsEndDate && c.ExternalSiteId == null).Select(a => a.ContentId).ToList();
            return contentLogic.GetAll().Where(c => c.NodeId != null && c.Node.NodeType == NodeType.Content && c.BelongSiteId == defalutSiteId && c.SourceSiteId == siteId && ContentContentIds.Contains(c.SourceId) && c.ExternalSiteId == null).Select(a => a.SourceId).Distinct().Count();
        }
        /// <summary>
        /// External-site count for the generic content type; the second pass checks only node type,
        /// default site and membership in the first-pass ids.
        /// </summary>
        private int GetContentAdoptedCountByExternalSite(DateTime statisticsBeginDate, DateTime statisticsEndDate, int externalSiteId)
        {
            int defalutSiteId = siteLogic.GetDefaultSite().SiteId;//默认站点id
            var ContentContentIds = contentLogic.GetAll().Where(c => c.NodeId == null && c.CreateTime >= statisticsBeginDate && c.CreateTime < statisticsEndDate && c.ExternalSiteId == externalSiteId).Select(a => a.ContentId).ToList();
            return contentLogic.GetAll().Where(c => c.NodeId != null && c.Node.NodeType == NodeType.Content && c.BelongSiteId == defalutSiteId && ContentContentIds.Contains(c.SourceId)).Select(a => a.SourceId).Distinct().Count();
        }

        /// <summary>
        /// Public-information version of the site count, using the same filters on
        /// publicInformationLogic.
        /// </summary>
        private int GetPublicInformationAdoptedCount(DateTime statisticsBeginDate, DateTime statisticsEndDate, int siteId)
        {
            int defalutSiteId = siteLogic.GetDefaultSite().SiteId;//默认站点id
            var ContentContentIds = publicInformationLogic.GetAll().Where(c => c.NodeId == null && c.BelongSiteId == null && c.SourceSiteId == siteId && c.CreateTime >= statisticsBeginDate && c.CreateTime < statisticsEndDate && c.ExternalSiteId == null).Select(a => a.ContentId).ToList();
            return publicInformationLogic.GetAll().Where(c => c.NodeId != null && c.Node.NodeType == NodeType.Content && c.BelongSiteId == defalutSiteId && c.SourceSiteId == siteId && ContentContentIds.Contains(c.SourceId) && c.ExternalSiteId == null).Select(a => a.SourceId).Distinct().Count();
        }

        /// <summary>
        /// Archived-content version of the site count; both passes read baseContentLogicArchive, so
        /// only archived items are counted.
        /// </summary>
        private int GetArchiveAdoptedCount(DateTime statisticsBeginDate, DateTime statisticsEndDate, int siteId)
        {
            int defalutSiteId = siteLogic.GetDefaultSite().SiteId;//默认站点id
            var ContentContentIds = baseContentLogicArchive.GetAll().Where(c => c.NodeId == null && c.BelongSiteId == null && c.SourceSiteId == siteId && c.CreateTime >= statisticsBeginDate && c.CreateTime < statisticsEndDate && c.ExternalSiteId == null).Select(a => a.ContentId).ToList();
            return baseContentLogicArchive.GetAll().Where(c => c.NodeId != null && c.Node.NodeType == NodeType.Content && c.BelongSiteId == defalutSiteId && c.SourceSiteId == siteId && ContentContentIds.Contains(c.SourceId) && c.ExternalSiteId == null).Select(a => a.SourceId).Distinct().Count();
        }

        /// <summary>
        /// Public-information version of the external-site count. Like the video variant, it loads
        /// the entities before projecting their ContentIds in memory.
        /// </summary>
        private int GetPublicInformationAdoptedCountByExternalSite(DateTime statisticsBeginDate, DateTime statisticsEndDate, int externalSiteId)
        {
            int defalutSiteId = siteLogic.GetDefaultSite().SiteId;//默认站点id
            var ContentContentIds = publicInformationLogic.GetAll().Where(c => c.NodeId == null && c.CreateTime >= statisticsBeginDate && c.CreateTime < statisticsEndDate && c.ExternalSiteId == externalSiteId).ToList().Select(a => a.ContentId);
            return publicInformationLogic.GetAll().Where(c => c.NodeId != null && c.Node.NodeType == NodeType.Content && c.BelongSiteId == defalutSiteId && ContentContentIds.Contains(c.SourceId)).Select(a => a.SourceId).Distinct().Count();
        }

        #endregion
    }
}
