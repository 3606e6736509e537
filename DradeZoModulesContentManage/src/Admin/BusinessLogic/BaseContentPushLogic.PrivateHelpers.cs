/*
 * Helpers that push content between sites, sync its copies and keep its caches fresh. When content
 * changes, its own node's caches are cleared first, then caches of nodes that reference that node,
 * then department-prefixed copies. Synced copies are found by following SourceId links on rows
 * with AutoSync set, one or two hops away. The same id rules drive the deletion of virtual rows
 * through ActualContentId. Other helpers fill pending-audit notice templates, rewrite management
 * paths in notices sent across sites, and pass cross-copied content to the audit logic for its
 * concrete type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentPushLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic
        where T : class, IContent, new()
    {

        #region 清除缓存/生成路由

        /// <summary>
        /// 清除内容缓存
        /// </summary>
        private void ClearContentCache(T model)
        {
            // A null NodeId compares false here, so content without a node clears nothing.
            if (model?.NodeId > 0)
            {
                var node = contentNodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value);
                if (node != null)
                {
                    var siteId = node.SiteId;
                    // The plain route's file cache, the output cache for this node and content,
                    // and the node cache with an empty department are cleared first; reference
                    // nodes and department-prefixed paths follow.
                    urlCacheKeyProvider.ClearFileCache(model.ContentRouteUrl, siteId);
                    dataBaseOutputCacheProvider.CacheExpirationByNodeIdAndContentId(model.NodeId.Value, model.ContentId);
                    contentNodeLogic.DeleteContentNodeCache(node.NodeId, "", true);

                    ClearReferenceContentCache(model);
                    if (model.DepartmentId != null)
                    {
                        var department = dispatchDepartmentLogic.GetEntity(model.DepartmentId.Value).Identifier;
                        // The same route is cached again under the department identifier, e.g.
                        // identifier "dept" and route "a1" give "dept/a1", and that department's
                        // node cache is cleared too.
                        urlCacheKeyProvider.ClearFileCache($"{department}/{model.ContentRouteUrl}", siteId);

                        contentNodeLogic.DeleteContentNodeCache(node.NodeId, department, true);
                    }
                }
            }
        }

        /// <summary>
        /// 清除节点引用内容的缓存
        /// </summary>
        private void ClearReferenceContentCache(T model)
        {
            // Finds nodes whose relation row names this content's node as ReferenceNodeId, i.e.
            // nodes that show this node's content.
            var nodeReferenceIds = nodeReferenceRelationLogic.GetMany(x => x.ReferenceNodeId == model.NodeId).Select(x => x.NodeId);
            if (nodeReferenceIds.Any())
            {
                var referenceNodes = contentNodeLogic.GetMany(x => nodeReferenceIds.Contains(x.NodeId));
                foreach (var node in referenceNodes)
                {
                    contentNodeLogic.DeleteContentNodeCache(node.NodeId, "", true);

                    // A referencing node caches the content under its own route joined by "__",
                    // e.g. node route "news" and content route "a1" give "news__a1" in that node's
                    // site.
                    var contentRouteUrl = node.NodeRouteUrl + "__" + model.ContentRouteUrl;
                    urlCacheKeyProvider.ClearFileCache(contentRouteUrl, node.SiteId);
                }
            }
        }

        #endregion

        #region 表操作

        private void DeleteVirtual(int id)
        {
            // Removes every row whose ActualContentId equals id, then Save commits the batch.
            Repository.BatchDelete(c => id == (int)c.ActualContentId);
            Save();
        }

        private void BatchDeleteVirtual(ICollection<int> ids)
        {
            // Same as DeleteVirtual, but for all rows whose ActualContentId is in ids, committed
            // in one Save.
            Repository.BatchDelete(c => ids.Contains((int)c.ActualContentId));
            Save();
        }

        /// <summary>
        /// 获取所有数据中心的ContentId
        /// </summary>
        private List<int> GetDataCenterSyncContentIds(int contentId)
        {
            // A read-only query without change tracking that returns the ids of auto-synced rows
            // copied directly from contentId.
            return Repository.DbSet.AsNoTracking()
                .Where(x => x.SourceId == contentId && x.AutoSync)
                .Select(x => x.ContentId).ToList();
        }

        /// <summary>
        /// 获取所有数据中心的content
        /// </summary>
        private List<T> GetDataCenterContent(int contentId)
        {
            var dataCenterContentIds = GetDataCenterSyncContentIds(contentId);
            // Goes two hops: with content 5 copied to 8 and 9, this returns the auto-synced rows
            // whose SourceId is 8 or 9.
            return Repository.DbSet.AsNoTracking().Where(x => dataCenterContentIds.Contains(x.SourceId) && x.AutoSync).ToList();
        }

        /// <summary>
        /// 获取所有数据中心的contentId
        /// </summary>
        private List<int> GetDataCenterSyncContentIds(ICollection<int> contentIds)
        {
            return GetMany(x => contentIds.Contains(x.SourceId) && x.AutoSync).Select(x => x.ContentId).ToList();
        }

        /// <summary>
        /// 获取同步数据中心的contentId和自身的contentId  注意本地contentId可能会同步重复
        /// </summary>
        /// <param name="contentIds"></param>
        /// <returns></returns>
        private List<int> GetSyncContentIds(ICollection<int> contentIds)
        {
            var dataCenterContentIds = GetDataCenterSyncContentIds(contentIds);
            var localContentIds = GetMany(x => dataCenterContentIds.Contains(x.SourceId) && x.AutoSync).Select(x => x.ContentId).ToList();
            // Union drops duplicates: first hop {8, 9} plus second hop {12, 8} gives {8, 9, 12};
            // the input ids are only included if they appear as copies.
            return dataCenterContentIds.Union(localContentIds).ToList();
        }

        #endregion

        #region 提交微社区

        /// <summary>
        /// As a static field of a generic class, one lock object exists for each closed type T.
        /// </summary>
        private static readonly object Locker = new object();

        #endregion


        #region 审核生成缓存相关

        /// <summary>
        /// 生成待审核提醒的通知信息内容

        /// 模板可设置参数，示例：“{Count}”条“{Title(0)}”未审核。
        /// {Count}——统计数量；{Title((\d*))}——对应标题前n个或全部标题
        /// </summary>
        /// <param name="template">通知模板</param>
        /// <param name="nodeNames">节点标题集合</param>
        /// <param name="title">原始提示文本</param>
        /// <returns></returns>
        private string ReplacePendingAuditNoticeRemindContent(string template, List<string> nodeNames, string title)
        {
            if (!string.IsNullOrEmpty(template) && nodeNames.Any())
            {
                // This start value never survives, since both branches below overwrite it.
                var titleCount = 10;
                // Matches "{Titles(n)}" only; the captured digits set how many node names are
                // listed. A missing match or an empty number leaves titleCount at 0.
                var reg = new Regex(@"{Titles\((\d*)\)}");
                var titlesMatch = reg.Match(template);
                var titleCountText = titlesMatch.Groups[1].Value;
                if (!string.IsNullOrEmpty(titleCountText))
                {
                    // A digit string too large for an int makes Convert.ToInt32 throw
                    // OverflowException.
                    titleCount = Convert.ToInt32(titleCountText);
                }
                else
                {
                    titleCount = 0;
                }

                template = template.Replace("{Count}", nodeNames.Count.ToString()); //统计数量
                // For names [A, B, C] and titleCount 2, titles becomes "A，B，"; with three names
                // above the limit, other becomes "...".
                var titles = string.Join("，", nodeNames.Take(titleCount).ToArray()) + "，";
                var other = string.Empty;
                if (nodeNames.Count > titleCount)
                {
                    other = "...";
                }

                // With titleCount 0 (including an explicit "{Titles(0)}"), only the single "{Title}"
                // placeholder is replaced, using the first node name alone.
                if (titleCount > 0)
                {
                    // Substring drops the trailing separator, so the example gives "节点 “A，B...
                    // ”下“title”" in place of "{Titles(2)}".
                    template = template.Replace("{Titles(" + titleCount + ")}", "节点 “" + titles.Substring(0, titles.Length - 1) + other + " ”下“" + title + "”");
                }
                else
                {
                    titles = nodeNames[0];
                    template = template.Replace("{Title}", "节点 “" + titles + " ”下“" + title + "”");
                }

                return template;
            }

            // An empty template or an empty name list returns the template unchanged.
            return template;
        }

        #endregion

        #region 采集

        /// <summary>
        /// 获取采集域名
        /// </summary>
        /// <param name="notifyContent"></param>
        /// <param name="pushSite">发布站点</param>
        /// <param name="receiveSite">接收站点</param>
        /// <returns></returns>
        private string GetPushDomain(string notifyContent, Site pushSite, Site receiveSite)
        {
            try
            {
                //跨站采集
                if (SiteConfig.Instance.ManagePathEnableCatalogDomain)
                {
                    // Subdomains of both sites form their management paths when catalog-style
                    // domains are on.
                    var pushSubDomain = pushSite.GetSubdomain(false, ".");
                    var receiveSubDomain = receiveSite.GetSubdomain(false, ".");

                    // Site id 1 counts as the default site and uses the bare ManagePath, as does a
                    // site with a blank subdomain.
                    var isPushDefaultDomain = pushSite.SiteId == 1;
                    var isReceiveDefaultDomain = receiveSite.SiteId == 1;

                    var pushManagePath = string.IsNullOrWhiteSpace(pushSubDomain) || isPushDefaultDomain ? SecurityConfig.Instance.ManagePath : pushSubDomain + "/" + SecurityConfig.Instance.ManagePath;
                    var receiveManagePath = string.IsNullOrWhiteSpace(receiveSubDomain) || isReceiveDefaultDomain ? SecurityConfig.Instance.ManagePath : receiveSubDomain + "/" + SecurityConfig.Instance.ManagePath;

                    // E.g. push subdomain "a", receive site 1 and ManagePath "admin": "/a/admin/"
                    // becomes "/admin/".
                    notifyContent = notifyContent.Replace("/" + pushManagePath + "/", "/" + receiveManagePath + "/");
                }
            }
            catch { }

            // Any exception is caught above and the text is returned as far as it was changed,
            // which is unchanged if the Replace never ran.
            return notifyContent;
        }

        #endregion

        #region 审核

        /// <summary>
        /// 采集更改状态
        /// </summary>
        /// <param name="model"></param>
        /// <param name="isRelease"></param>
        private void AuditProcessByCrossCopy(IContent model, bool isRelease = false)
        {
            // Picks the audit logic by the model's runtime type, casting through object; a type
            // not listed here is not audited.
            if (model is Article)
            {
                ArticleLogic.AuditProcess((Article)(object)model, isRelease);
            }
            else if (model is Photo)
            {
                photoLogic.AuditProcess((Photo)(object)model, isRelease);
            }
            else if (model is Video)
            {
                videoLogic.AuditProcess((Video)(object)model, isRelease);
            }
            else if (model is PublicInformation)
            {
                publicInformationLogic.AuditProcess((PublicInformation)(object)model, isRelease);
            }
            else if (model is Content)
            {
                contentLogic.AuditProcess((Content)(object)model, isRelease);
            }
            else if (model is Archive)
            {
                archiveLogic.AuditProcess((Archive)(object)model, isRelease);
            }
        }
        #endregion
    }
}
