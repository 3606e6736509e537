/*
 * Invalidates every cache layer that depends on a content node, and maps nested-set node lists
 * into admin tree view models. Nodes are stored as a nested set: an ancestor's Left/Right range
 * encloses its descendants' ranges within the same SiteId, and Depth is the level. The cache
 * method works outward from a node, expiring its ancestors, the nodes that reference it,
 * department-prefixed URLs, node pages whose templates embed it, and site home pages. Each step
 * can expire the database output cache, clear file caches by route URL, and publish a RabbitMQ
 * message so other instances clear their view caches. The two filter methods return node lists
 * ordered by Left, which the tree builder then links parent to child.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.MediatR;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class NodeLogic : CachedTreeSubordinateLogic<Node, NodeRepository>
    {
        /// <summary>
        /// Each cache layer is toggled independently: includeDataBaseOutputCache gates the database
        /// output cache expiry and sendUrlMessage gates the RabbitMQ messages, but file caches are
        /// always cleared. With a null nodeId only the home-page block at the end runs.
        /// </summary>
        public void DeleteContentNodeCacheSync(int? nodeId, string departmentUrl = "", bool includeDataBaseOutputCache = true, bool sendUrlMessage = false)
        {
            // The scope is disposed when the method returns, so templatePartialRelationLogic is
            // used only within this call.
            using var scope = serviceScopeFactory.CreateScope();
            var provider = scope.ServiceProvider;
            var templatePartialRelationLogic = provider.GetService<TemplatePartialRelationLogic>();

            var exitsPartialRelation = false;
            // If nodeId is null, siteId stays 0 and the final block targets site 0's home page.
            var siteId = 0;

            if (nodeId != null)
            {
                var node = GetEntityAsNoTracking(nodeId.Value);
                siteId = node.SiteId;

                //影响到的栏目节点列表
                var parentNodes = Repository.DbSet.AsNoTracking().Where(n => n.Left <= node.Left && n.Right >= node.Right && n.SiteId == node.SiteId).ToList();
                #region 更新节点以及父节点缓存

                // The ancestor query uses inclusive comparisons, so the node itself is in the
                // list. For example, a node with Left 6 and Right 7 matches itself and an ancestor
                // with Left 2 and Right 11 in the same site.
                foreach (var parentNode in parentNodes)
                {
                    if (includeDataBaseOutputCache)
                    {
                        dataBaseOutputCacheProvider.CacheExpirationByPageLevelAndNodeId(PageLevel.Node, parentNode.NodeId);
                    }

                    if (!string.IsNullOrEmpty(parentNode.NodeRouteUrl))
                    {
                        urlCacheKeyProvider.ClearFileCache(parentNode.NodeRouteUrl, parentNode.SiteId);
                    }

                    if (sendUrlMessage)
                    {
                        // The interpolation gives, for route "news" in site 3, the message
                        // "Url$news$3".
                        rabbitMqHelper.Send("NodeViewCache", $"Url${parentNode.NodeRouteUrl}${parentNode.SiteId}");
                    }
                }

                #endregion

                #region 清除参照了该节点的节点缓存
                // These relations name this node as ReferenceNodeId, and their NodeId values are
                // the nodes that reference it. Those nodes are expired the same way, but without
                // their ancestors.
                var nodeReferenceRelations = nodeReferenceRelationLogic.GetMany(x => x.ReferenceNodeId == nodeId);
                if (nodeReferenceRelations.Any())
                {
                    var referenceNodeIdList = nodeReferenceRelations.Select(x => x.NodeId);
                    var referenceNodeList = Repository.DbSet.AsNoTracking().Where(x => referenceNodeIdList.Contains(x.NodeId)).ToList();

                    foreach (var referenceNode in referenceNodeList)
                    {
                        if (includeDataBaseOutputCache)
                        {
                            dataBaseOutputCacheProvider.CacheExpirationByPageLevelAndNodeId(PageLevel.Node, referenceNode.NodeId);
                        }

                        if (!string.IsNullOrEmpty(referenceNode.NodeRouteUrl))
                        {
                            urlCacheKeyProvider.ClearFileCache(referenceNode.NodeRouteUrl, referenceNode.SiteId);
                        }

                        if (sendUrlMessage)
                        {
                            rabbitMqHelper.Send("NodeViewCache", $"Url${referenceNode.NodeRouteUrl}${referenceNode.SiteId}");
                        }

                        //局部页模板与节点参照关联关系：影响到参照了编辑节点的节点，编辑节点与参照节点归属站点的首页
                        //                  模板编辑节点与参照了编辑节点的节点归属站点首页发生局部页关联关系，
                        if (templatePartialRelationLogic.Exists(x => x.TemplateNodeId == 0 && x.TemplateSiteId == referenceNode.SiteId && x.PartialIdentifier == referenceNode.Identifier && x.PartialModule == PartialModule.ContentManage)/*制空引用节点的所属站点首页的生成缓存*/)
                        {
                            // This branch runs when the referencing node's site home page
                            // (TemplateNodeId 0) embeds that node as a ContentManage partial. It
                            // expires that home page, with an empty route paired with the
                            // Index-level expiry.
                            if (includeDataBaseOutputCache)
                            {
                                dataBaseOutputCacheProvider.CacheExpirationByPageLevelAndSiteId(PageLevel.Index, referenceNode.SiteId);
                            }

                            urlCacheKeyProvider.ClearFileCache(string.Empty, referenceNode.SiteId);
                            if (sendUrlMessage)
                            {
                                // The site message has the form "3_Index" for site 3.
                                rabbitMqHelper.Send("SiteViewCache", $"{referenceNode.SiteId}_Index");
                            }
                        }
                    }
                }
                #endregion

                #region 清除部门关联节点缓存
                // The department variant repeats only the file cache and message steps for the
                // ancestor chain, with the department URL prefixed. The database expiry for these
                // nodes already ran in the first loop.
                if (departmentUrl != string.Empty)
                {
                    foreach (var parentNode in parentNodes)
                    {
                        urlCacheKeyProvider.ClearFileCache($"{departmentUrl}/{parentNode.NodeRouteUrl}", parentNode.SiteId);
                        if (sendUrlMessage)
                        {
                            rabbitMqHelper.Send("NodeViewCache", $"Url${departmentUrl}/{parentNode.NodeRouteUrl}${parentNode.SiteId}");
                        }
                    }
                }
                #endregion

                #region 更新关联部件
                // A non-zero TemplateNodeId marks a node page whose template embeds this node as a
                // partial. Those pages are expired by TemplateNodeId and TemplateRouteUrl.
                var templatePartialRelations = templatePartialRelationLogic.GetMany(x => x.TemplateNodeId != 0 && x.PartialIdentifier == node.Identifier && x.PartialModule == PartialModule.ContentManage);
                foreach (var templatePartialRelation in templatePartialRelations)
                {
                    if (includeDataBaseOutputCache)
                    {
                        dataBaseOutputCacheProvider.CacheExpirationByPageLevelAndNodeId(PageLevel.Node, templatePartialRelation.TemplateNodeId);
                    }

                    urlCacheKeyProvider.ClearFileCache(templatePartialRelation.TemplateRouteUrl, templatePartialRelation.TemplateSiteId);
                    if (sendUrlMessage)
                    {
                        // The template message has the form "route_site", for example
                        // "news/list_3".
                        rabbitMqHelper.Send("TemplatePartialRelationViewCache", $"{templatePartialRelation.TemplateRouteUrl}_{templatePartialRelation.TemplateSiteId}");
                    }
                }

                // Both the node's and its ancestors' identifiers are checked, so a home page
                // embedding any ancestor also gets invalidated.
                var partialIdentifiers = new List<string> { node.Identifier };
                partialIdentifiers.AddRange(GetParentNodes(nodeId.Value).Select(n => n.Identifier).Distinct());
                //局部页模板与节点关联关系：影响到关联栏目的路由Url和更新关联部件
                exitsPartialRelation = templatePartialRelationLogic.Exists(x => x.TemplateNodeId == 0 && partialIdentifiers.Contains(x.PartialIdentifier) && x.TemplateSiteId == siteId && x.PartialModule == PartialModule.ContentManage);
                #endregion
            }

            // Either no node was given, or the node's own site home page embeds the node or one of
            // its ancestors.
            if (!nodeId.HasValue || exitsPartialRelation/*制空引用节点的所属站点首页的生成缓存*/)
            {
                if (includeDataBaseOutputCache)
                {
                    dataBaseOutputCacheProvider.CacheExpirationByPageLevelAndSiteId(PageLevel.Index, siteId);
                }

                urlCacheKeyProvider.ClearFileCache(string.Empty, siteId);
                if (sendUrlMessage)
                {
                    rabbitMqHelper.Send("SiteViewCache", $"{siteId}_Index");
                }
            }
        }

        /// <summary>
        /// 完成Node到MenuNodeViewModel的映射
        /// </summary>
        public IEnumerable<MenuNodeViewModel> BuildTreeNodeNodesList(IEnumerable<Node> items, bool isNodeNameIndexUrl = false,
            bool onlyShowKnowledgeRepositoryNodes = false)
        {
            // The knowledge-repository filter keeps only nodes whose MoldId equals the knowledge
            // repository mold.
            if (onlyShowKnowledgeRepositoryNodes)
            {
                var moldId = knowledgeRepositoryHelper.GetKnowledgeRepositoryMoldId();
                items = items.Where(x => x.MoldId == moldId);
            }
            // The site IDs are taken after filtering, so only sites that still hold nodes get a
            // root entry below.
            var hasKnowledgeSiteIds = items.Select(n => n.SiteId).ToArray();

            var siteIdDic = new Dictionary<Site, int>();
            IList<MenuNodeViewModel> itemViewModels = new List<MenuNodeViewModel>();

            if (onlyShowKnowledgeRepositoryNodes)
            {
                var siteList = siteLogic.GetMany(n => hasKnowledgeSiteIds.Contains(n.SiteId)).OrderBy(n => n.Order).ToList();

                var treeParentNodeId = 0;
                // Each site gets a synthetic negative ID in Order sequence, so the first site gets
                // -1 and the second gets -2. Negative IDs can't clash with real NodeId values used
                // for node entries.
                siteList.ForEach(i => siteIdDic.Add(i, --treeParentNodeId));

                foreach (var site in siteList)
                {
                    if (site != null)
                    {
                        // A site row sits at ParentId 0 with its negative ID as TreeParentNodeId.
                        // MoldTypeId -1 and MoldID 0 mean no mold.
                        var entity = new MenuNodeViewModel();

                        entity.TreeParentNodeId = siteIdDic[site];
                        entity.ParentId = 0;
                        entity.Name = site.SiteName;
                        entity.Checked = false;
                        entity.IsLeaf = false;
                        entity.IndexUrl = null;
                        entity.IconSkin = null;
                        entity.MoldName = string.Empty;
                        entity.ContentChangeless = false;
                        entity.MoldID = 0;
                        entity.Enable = false;
                        entity.PurviewType = PurviewType.Open;
                        entity.NodeStatus = NodeStatus.Open;
                        entity.Archived = false;
                        entity.MoldTypeId = -1;
                        entity.MoldTypeName = string.Empty;

                        itemViewModels.Add(entity);
                    }
                }
            }

            // The array lets the parent lookup below scan the same materialized nodes for each
            // item.
            var nodes = items as Node[] ?? items.ToArray();
            var contentMoldLogicTmp = contentMoldLogic;
            // All content molds are loaded once and matched in memory for each node, instead of
            // running one query per node.
            var contentMoldAll = contentMoldLogicTmp.GetAll().ToList();
            var moldTypes = GetAllMoldTypeDisplayName();
            foreach (var item in nodes)
            {
                var curSite = siteLogic.GetEntity(x => x.SiteId == item.SiteId);
                // The parent must be in the passed list, one level shallower, and enclose the
                // item's range. If the real parent was filtered out, the lookup finds nothing.
                var parentNode = nodes.FirstOrDefault(m => m.Depth == item.Depth - 1 && m.Left < item.Left && m.Right > item.Right && m.SiteId == item.SiteId);
                var parentId = 0;
                if (parentNode != null && parentNode.NodeId > 0)
                {
                    parentId = parentNode.NodeId;
                }
                else
                {
                    // Without an in-list parent, the node hangs under its site's synthetic root
                    // when one exists, otherwise under 0.
                    if (siteIdDic.Any(n => n.Key.SiteId == item.SiteId))
                    {
                        parentId = siteIdDic.First(n => n.Key.SiteId == item.SiteId).Value;
                    }
                }

                var indexUrl = isNodeNameIndexUrl ? contentRouteUrlHelperExtend.NodeNameUrlByDictionary(item) : contentRouteUrlHelperExtend.GetNodeUrl(item, null);

                var mold = item.MoldId == null ? null : contentMoldAll.FirstOrDefault(n => n.MoldId == item.MoldId.Value);

                var entity = new MenuNodeViewModel();

                entity.TreeParentNodeId = item.NodeId;
                entity.ParentId = parentId;
                entity.Name = item.NodeName;
                entity.Checked = false;
                entity.IsLeaf = item.IsLeaf;
                entity.IndexUrl = indexUrl;
                entity.IconSkin = GetIconSkin(item, contentMoldAll);
                entity.MoldName = mold == null ? string.Empty : mold.MoldName;
                entity.ContentChangeless = item.ContentChangeless;
                entity.MoldID = mold == null ? 0 : mold.MoldId;
                entity.PurviewType = item.PurviewType;
                entity.NodeStatus = item.NodeStatus;
                entity.Archived = item.Archived;
                // The value -1 marks a node without a mold, the same value used for site rows.
                entity.MoldTypeId = mold == null ? -1 : (int)mold.MoldType;
                entity.MoldTypeName = mold == null ? string.Empty : moldTypes[mold.MoldType.ToString()];
                entity.IsParentAndContentChangeless = item.IsParentAndContentChangeless;
                // In a nested set a node without descendants has Right equal to Left + 1. For
                // example, Left 4 with Right 5 is a leaf, while Left 4 with Right 9 has children.
                entity.IsParent = item.Left + 1 != item.Right;
                entity.Identifier = item.Identifier;
                // Each flag is true only when a status row exists for the node and its flag is
                // set. Each flag costs two queries per node.
                entity.AnyPendingAuditComment = nodeExistsPendingAuditCommentLogic.Exists(x => x.NodeId == item.NodeId) && nodeExistsPendingAuditCommentLogic.GetEntity(x => x.NodeId == item.NodeId).ExistsPendingAuditComment;
                entity.ExistsPendingAudit = nodeExistsPendingAuditLogic.Exists(x => x.NodeId == item.NodeId) && nodeExistsPendingAuditLogic.GetEntity(x => x.NodeId == item.NodeId).ExistsPendingAudit;

                itemViewModels.Add(entity);
            }
            return itemViewModels;
        }

        /// <summary>
        /// 符合条件的节点（不含其祖先节点），按左值排序
        /// </summary>
        public IList<Node> GetFilterSubNodeList(System.Linq.Expressions.Expression<System.Func<Node, bool>> where, int superordinateId)
        {
            // The clause restricts rows to the given superordinate through the @0 parameter, which
            // is bound to superordinateId. The where expression is applied as well, and "Left" is
            // the sort key.
            var orEqualString = $"{ModelTypeData.GetSuperordinateIdName()} = @0 ";
            return Repository.GetMany(orEqualString, new object[] { superordinateId }, where, "Left").ToList();
        }

        /// <summary>
        /// 如果存在子孙节点符合条件，则返回祖先节点
        /// </summary>
        public override IList<Node> GetFilterTreeList(System.Linq.Expressions.Expression<System.Func<Node, bool>> where, int superordinateId)
        {
            // Matched nodes are kept, and the next query adds every node whose range encloses a
            // matched node, that is, its ancestors.
            var nodeList = GetMany(where).ToList();
            var ids = nodeList.Select(x => x.NodeId).ToList();

            var orEqualString = $"{ModelTypeData.GetSuperordinateIdName()} = @0 ";

            // Excluding the matched IDs stops a matched node from being added a second time just
            // because it encloses itself.
            var descendantNodeList = Repository.GetMany(orEqualString, new object[] { superordinateId }, n => !ids.Contains(n.NodeId) && nodeList.Any(m => m.Left >= n.Left && m.Right <= n.Right), "Left").ToList();
            nodeList.AddRange(descendantNodeList);

            // Sorting the combined list by Left gives nested-set pre-order, so each ancestor comes
            // before its descendants.
            return nodeList.OrderBy(x => x.Left).ToList();
        }
    }
}
