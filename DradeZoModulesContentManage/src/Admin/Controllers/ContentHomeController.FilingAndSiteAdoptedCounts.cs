/*
 * Admin controller actions that archive content of the six content types (Article, Content, Photo,
 * Video, PublicInformation, Archive), report adoption counts, build the node tree for archiving,
 * and route to the archived-list page. The batch-archive actions call the shared
 * baseContentLogicHelper once per content type and then redirect or return a message built from
 * the result. GetContentMenuNodes first works out which nodes the current administrator may use
 * under the "Recycle" purview, then filters and flags the tree items. ArchivedList probes each
 * content type in a fixed order and redirects to the first one that holds archived items.
 * Successful condition-based archiving clears the node cache so node-derived data is rebuilt.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public partial class ContentHomeController : AdminBaseController
    {
        /// <summary>
        /// Renders the condition form whose post is handled by the BatchFiling overload that takes
        /// the form collection, ids and date range.
        /// </summary>
        [HttpGet]
        public ActionResult BatchFiling()
        {
            // Page title reads "archive content by condition".
            ViewBag.PageTitle = "按条件归档内容";
            ViewBag.TitleIcon = "fa-power-batch";
            return View();
        }

        /// <summary>
        /// Site-level entry point; it shares its logic with the platform action below and differs
        /// only in the required admin permission.
        /// </summary>
        [AdminAuthorize("Performance", "SiteNormalizedQuotaStatistics", "NormalizedQuotaStatisticsIndex")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        public JsonNetResult GetSiteDefaultSiteAdoptedCount(int siteId, DateTime statisticsBeginDate, DateTime statisticsEndDate)
        {
            return GetDefaultSiteAdoptedCount(siteId, statisticsBeginDate, statisticsEndDate);
        }

        /// <summary>
        /// Platform-level twin of GetSiteDefaultSiteAdoptedCount, guarded by the platform
        /// permission set instead of the site one.
        /// </summary>
        [AdminAuthorize("PlatPerformance", "PlatformNormalizedQuotaStatistics", "NormalizedQuotaStatisticsIndex")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        public JsonNetResult GetPlatformDefaultSiteAdoptedCount(int siteId, DateTime statisticsBeginDate, DateTime statisticsEndDate)
        {
            return GetDefaultSiteAdoptedCount(siteId, statisticsBeginDate, statisticsEndDate);
        }

        /// <summary>
        /// 获取外网站点的网站采用量
        /// </summary>
        [AdminAuthorize("PlatPerformance", "PlatformNormalizedQuotaStatistics",
            "NormalizedQuotaStatisticsIndex")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        public JsonNetResult GetDefaultSiteAdoptedCountByExternalSite(int externalSiteId, DateTime statisticsBeginDate,
            DateTime statisticsEndDate)
        {
            // Each of the six content types is counted separately for the same external site and
            // date range, and the counts are added.
            var articleCount = GetArticleAdoptedCountByExternalSite(statisticsBeginDate, statisticsEndDate, externalSiteId);
            var contentCount = GetContentAdoptedCountByExternalSite(statisticsBeginDate, statisticsEndDate, externalSiteId);
            var photoCount = GetPhotoAdoptedCountByExternalSite(statisticsBeginDate, statisticsEndDate, externalSiteId);
            var videoCount = GetVideoAdoptedCountByExternalSite(statisticsBeginDate, statisticsEndDate, externalSiteId);
            var publicInformationCount =
                GetPublicInformationAdoptedCountByExternalSite(statisticsBeginDate, statisticsEndDate, externalSiteId);
            var archiveCount = GetArchiveAdoptedCountByExternalSite(statisticsBeginDate, statisticsEndDate, externalSiteId);

            // The total is a plain int sum, e.g. 3 articles + 0 contents + 2 photos + 1 video + 0
            // public items + 4 archives gives 10.
            var totalAdoptedCount = articleCount + contentCount + photoCount + videoCount + publicInformationCount + archiveCount;

            // Returned as {"value": total}; null members are left out of the JSON by the
            // serializer settings.
            return
                JsonNet(new
                {
                    value = totalAdoptedCount
                }, new Newtonsoft.Json.JsonSerializerSettings()
                {
                    NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore
                });
        }

        /// <summary>
        /// 统一归档
        /// </summary>
        /// <param name="collection"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [DataChanged]
        public ActionResult BatchFiling(IFormCollection collection, int dateType, ICollection<int> ids, DateTime? startDate, DateTime? endDate)
        {
            // A missing start date falls back to the SQL minimum date, so the filter has no lower
            // bound.
            ViewBag.EditState = EditState.Modify;
            startDate = startDate ?? SqlDateTime.MinValue.Value;
            // A given end date is moved to near the end of that day: midnight plus one day minus
            // 100 seconds is 23:58:20 of the same day. A missing end date means no upper bound.
            endDate = endDate.HasValue ? endDate.Value.AddDays(1).AddSeconds(-100) : SqlDateTime.MaxValue.Value;
            // The types are tried one after another, and each later call runs only while every
            // earlier one has returned false. Once a type reports success, the remaining types are
            // not archived in this request.
            var result = baseContentLogicHelper.BatchFiling<Article>(ids, dateType, startDate.Value, endDate.Value, false, false);
            if (!result)
            {
                result = baseContentLogicHelper.BatchFiling<Content>(ids, dateType, startDate.Value, endDate.Value, false, false);
            }
            if (!result)
            {
                result = baseContentLogicHelper.BatchFiling<Photo>(ids, dateType, startDate.Value, endDate.Value, false, false);
            }
            if (!result)
            {
                result = baseContentLogicHelper.BatchFiling<Video>(ids, dateType, startDate.Value, endDate.Value, false, false);
            }
            if (!result)
            {
                result = baseContentLogicHelper.BatchFiling<PublicInformation>(ids, dateType, startDate.Value, endDate.Value, false, false);
            }
            if (!result)
            {
                result = baseContentLogicHelper.BatchFiling<Archive>(ids, dateType, startDate.Value, endDate.Value, false, false);
            }
            // On success the redirect target comes from hidden form fields that carry the current
            // node, model and model type.
            if (result)
            {
                var nodeId = Convert.ToInt32(collection.Get("HdnNodeId"));
                var moldId = Convert.ToInt32(collection.Get("HdnMoldId"));
                var moldType = Convert.ToInt32(collection.Get("HdnMoldType"));
                var url = Url.AdminAction("ManageContent", new { nodeId, moldId, moldType });
                // Node id 0 means the page was not opened from a node, so the redirect goes to the
                // model-type content list instead of a node's content page.
                if (nodeId == 0)
                {
                    url = Url.AdminAction("ManageContentList", new { moldType = moldType });
                }
                // The node cache is cleared before returning, so node-based data reflects the
                // archived items.
                nodeLogic.ClearCache();
                return SuccessMessage("执行批量归档成功！", url, false);
            }
            return WarningMessage("执行批量归档失败！");
        }

        /// <summary>
        /// Archives the selected ids of one content type. With isRelease set, the messages describe
        /// unpublishing and archiving. Access needs the "Recycle" node permission checked against
        /// the posted ids.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [DataChanged]
        [NodePermissionSetPermission("ids", Purview = "Recycle")]
        public ActionResult ManageBatchFiling(ICollection<int> ids, MoldType moldType, bool isRelease = false)
        {
            ViewBag.EditState = EditState.Modify;
            // A moldType that matches no case leaves result false, so the warning message is
            // returned.
            var result = false;
            var successTotal = 0;
            switch (moldType)
            {
                case MoldType.Content:
                    result = baseContentLogicHelper.ManageBatchFiling<Content>(ids, out successTotal, isRelease, false);
                    break;
                case MoldType.Article:
                    result = baseContentLogicHelper.ManageBatchFiling<Article>(ids, out successTotal, isRelease, false);
                    break;
                case MoldType.Photo:
                    result = baseContentLogicHelper.ManageBatchFiling<Photo>(ids, out successTotal, isRelease, false);
                    break;
                case MoldType.Video:
                    result = baseContentLogicHelper.ManageBatchFiling<Video>(ids, out successTotal, isRelease, false);
                    break;
                case MoldType.PublicInformation:
                    result = baseContentLogicHelper.ManageBatchFiling<PublicInformation>(ids, out successTotal, isRelease, false);
                    break;
                case MoldType.Archive:
                    result = baseContentLogicHelper.ManageBatchFiling<Archive>(ids, out successTotal, isRelease, false);
                    break;
            }
            // Node and model ids come from the request and default to "0" when absent.
            var nodeId = Convert.ToInt32(Request.Get("NodeId", "0"));
            var moldId = Convert.ToInt32(Request.Get("MoldId", "0"));
            var url = Url.AdminAction("ManageContent", new { nodeId, moldId });
            if (nodeId == 0)
            {
                url = Url.AdminAction("ManageContentList", new { moldId });
            }
            // The failure text depends on isRelease. The release variant says no published content
            // was found.
            var message = isRelease ? "执行批量取消发布并归档失败，没有已发布的内容" : "执行批量归档失败！";
            if (result)
            {
                // Full success means the helper's success count equals the number of selected ids.
                if (ids.Count == successTotal)
                {
                    message = isRelease ? "执行批量取消发布并归档成功！" : "执行批量归档成功！";
                    return SuccessMessage(message);
                }
                // Partial success in release mode gets a message saying some items were already
                // unpublished or archived, so fewer items changed than were selected. Without
                // release mode the normal success text is used.
                message = isRelease
                    ? "取消发布并归档成功，但因为选择的对象中有部分对象因为已经是未发布状态或已归档状态，不需要改变状态，所以实际执行成功的数量少于选择的数量。"
                    : "执行批量归档成功！";
                return SuccessMessage(message);
            }
            return WarningMessage(message);
        }

        /// <summary>
        /// 获取内容菜单（json）
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="keyValue">关键字</param>
        /// <param name="moldId">模型Id，过滤栏目</param>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        [DisableValidateAntiForgeryToken]
        public JsonResult GetContentMenuNodes(int siteId, string keyValue, int moldId, int? nodeId)
        {
            // A site id below 1 is replaced by the current site.
            if (siteId < 1)
            {
                siteId = SiteContext.Current.SiteId;
            }

            var administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            List<int> permissionNodeIds;
            // Super admins and site administrators get every node of the current site. Other
            // admins get all nodes only with the site-wide "Recycle" relation, and otherwise only
            // the nodes explicitly granted "Recycle".
            if (SiteContext.Current.Admin.IsSuperAdmin || siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员)
            {
                permissionNodeIds =
                    nodeLogic.GetMany(n => n.SiteId == SiteContext.Current.SiteId).Select(n => n.NodeId).ToList();
            }
            else
            {
                if (nodePermissionSetAllRelationLogic.CheckNodePermissionSetAllRelation(siteId, administratorId,
                        "Recycle"))
                {
                    permissionNodeIds =
                        nodeLogic.GetMany(n => n.SiteId == SiteContext.Current.SiteId).Select(n => n.NodeId).ToList();
                }
                else
                {
                    permissionNodeIds = nodePermissionSetRelationLogic.GetNodeIds(administratorId, "Recycle").ToList();
                }
            }

            // Tree items are restricted to open content nodes inside the permitted set.
            Expression<Func<Node, bool>> predicate =
                n => n.NodeType == NodeType.Content && permissionNodeIds.Contains(n.NodeId) && n.NodeStatus == NodeStatus.Open;

            //1.过滤栏目
            var menuNodes = nodeLogic.GetFilterTreeListItems(keyValue, siteId, moldId != 0 ? new List<int> { moldId } : null, predicate, false).ToList();

            //2.已经在旧归档文件夹中的文档
            var innerNodes = new List<Node>();
            // The children of nodeId are loaded only when that node is itself permitted; otherwise
            // no item is pre-checked.
            if (nodeId.HasValue && permissionNodeIds.Contains(nodeId.Value))
            {
                innerNodes = nodeLogic.GetChildNodeList(nodeId.Value).ToList();
            }

            // Two flags are adjusted per item. It is checked when its TreeParentNodeId is one of
            // nodeId's children, and it is forced to a leaf when no other item in the filtered
            // list has it as ParentId. This way a node whose children were all filtered out shows
            // no expand arrow.
            foreach (var node in menuNodes)
            {
                if (innerNodes.Count > 0 && innerNodes.Any(n => n.NodeId == node.TreeParentNodeId))
                {
                    node.Checked = true;
                }
                if (!node.IsLeaf && menuNodes.All(n => n.ParentId != node.TreeParentNodeId))
                {
                    node.IsLeaf = true;
                }
            }
            // Only the fields the tree widget needs are serialized, not the whole item.
            return Json(
                menuNodes.Select(
                    c =>
                        new
                        {
                            c.TreeParentNodeId,
                            c.ParentId,
                            c.Name,
                            c.Checked,
                            c.IsLeaf,
                            c.IndexUrl,
                            c.IconSkin,
                            c.MoldName
                        }));
        }

        /// <summary>
        /// 获取已归档文章（整合）
        /// </summary>
        /// <returns></returns>
        [AdminAuthorize("ContentManage", "BaseContent", "Manage", "status")]
        [HttpGet]
        public ActionResult ArchivedList(int? nodeId, PageSourceType? pageSourceType)
        {
            // Article is the fallback type when no content type has archived items.
            var moldType = MoldType.Article.ToString();

            //模型与对应查询条件
            Expression<Func<Article, bool>> articleExpression = m => m.Archived;
            // Every type starts from the same "archived" condition, so each Exists call below asks
            // whether that type has any archived item.
            Expression<Func<Photo, bool>> photoExpression = m => m.Archived;
            Expression<Func<Video, bool>> videoExpression = m => m.Archived;
            Expression<Func<Content, bool>> contentExpression = m => m.Archived;
            Expression<Func<PublicInformation, bool>> publicInformationExpression = m => m.Archived;
            Expression<Func<Archive, bool>> archiveExpression = m => m.Archived;

            #region 查询条件

            // With a positive nodeId, each condition is narrowed to items whose NodeId is among
            // that node's child nodes.
            if (nodeId.HasValue && nodeId.Value > 0)
            {
                var nodeList = nodeLogic.GetChildNodeList(nodeId.Value).Select(m => m.NodeId);
                articleExpression = articleExpression.And(m => nodeList.Contains(m.NodeId.Value));
                photoExpression = photoExpression.And(m => nodeList.Contains(m.NodeId.Value));
                videoExpression = videoExpression.And(m => nodeList.Contains(m.NodeId.Value));
                contentExpression = contentExpression.And(m => nodeList.Contains(m.NodeId.Value));
                publicInformationExpression = publicInformationExpression.And(m => nodeList.Contains(m.NodeId.Value));
                archiveExpression = archiveExpression.And(m => nodeList.Contains(m.NodeId.Value));
            }
            #endregion

            #region 根据查询结果选择模型

            // The first type that has matching archived items wins, checked in the order Article,
            // Photo, Video, Content, PublicInformation, Archive. Later types are not queried after
            // a hit.
            if (baseContentLogicArticle.Exists(articleExpression))
            {
                moldType = MoldType.Article.ToString();
            }
            else if (baseContentLogicPhoto.Exists(photoExpression))
            {
                moldType = MoldType.Photo.ToString();
            }
            else if (baseContentLogicVideo.Exists(videoExpression))
            {
                moldType = MoldType.Video.ToString();
            }
            else if (baseContentLogicContent.Exists(contentExpression))
            {
                moldType = MoldType.Content.ToString();
            }
            else if (baseContentLogicPublicInformation.Exists(publicInformationExpression))
            {
                moldType = MoldType.PublicInformation.ToString();
            }
            else if (baseContentLogicArchive.Exists(archiveExpression))
            {
                moldType = MoldType.Archive.ToString();
            }

            #endregion

            // The content model is looked up by comparing its MoldType name with the chosen type
            // name. Its MoldId is then passed to the redirect.
            var content = contentMoldLogic.GetEntity(m => m.MoldType.ToString() == moldType);
            // Redirects to ArchivedList with the chosen type name, and passes nodeId both as
            // nodeId and as parentNodeId together with the page source type.
            return RedirectToAdminAction("ArchivedList", moldType,
                new { moldId = content.MoldId, nodeId, parentNodeId = nodeId, pageSourceType }
            );
        }
    }
}
