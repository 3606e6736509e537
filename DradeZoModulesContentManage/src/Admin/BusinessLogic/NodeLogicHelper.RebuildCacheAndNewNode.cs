/*
 * Clears cached output for content-management nodes: static file caches keyed by route URL or
 * site, database output caches by node, page level or site, and paged content-page file caches per
 * content type. DeleteNodeCacheHandle does the work for one node against a caller-supplied list of
 * the site's nodes, using nested-set Left/Right/Depth values to pick related nodes. The
 * DeleteNodeCache overloads wrap it, either on a background task in a new DI scope or inline, and
 * then post the node id to the "NodeViewCache" queue. UpdateDataByNewNode hands a node change to
 * the content logic that matches the old node's mold type.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using MediatR;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Utilities;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 节点帮助类
    /// </summary>
    public partial class NodeLogicHelper:IInjectedService
    {

        #region ReBuild缓存
        /// <summary>
        /// 删除节点缓存和所有下级节点
        /// </summary>
        /// <param name="nodeId"></param>
        /// <param name="allSiteNodes"></param>
        public void DeleteNodeCacheHandle(int? nodeId, IEnumerable<Node> allSiteNodes)
        {
            // Becomes true only when the node is found and a site-level partial (TemplateNodeId 0)
            // uses its identifier; it then triggers the site index clearing at the end.
            var deleteProtocol = false;
            // A null nodeId targets the current site; otherwise siteId stays 0 unless the node is
            // found, so an unknown id clears nothing at site level.
            var siteId = nodeId == null ? SiteContext.Current.SiteId : 0;
            if (nodeId != null)
            {
                var node = allSiteNodes.Where(n => n.NodeId == nodeId.Value).FirstOrDefault();
                if (node != null)
                {
                    siteId = node.SiteId;
                    // In the nested set, the direct parent is the ancestor that encloses the
                    // node's Left/Right at exactly one depth less; the search is limited to the
                    // current site.
                    var parentNode = allSiteNodes.Where(n => n.Left < node.Left && n.Right > node.Right && n.Depth == node.Depth - 1 && n.SiteId == SiteContext.Current.SiteId).FirstOrDefault();
                    IEnumerable<Node> childNodes;
                    if (parentNode != null)
                    {
                        // With a parent, the set is the parent and all its ancestors, the node and
                        // its siblings under the parent, and every descendant of the node.
                        // Example: parent 1–10, node 2–5 at depth 2, child 3–4, sibling 6–9 at
                        // depth 2 and its child 7–8: all are included except 7–8.
                        childNodes = allSiteNodes.Where(n => ((n.Left <= parentNode.Left && n.Right >= parentNode.Right)
                         || (n.Left > parentNode.Left && n.Right < parentNode.Right && n.Depth == node.Depth)
                         || (n.Left > node.Left && n.Right < node.Right)) && n.SiteId == node.SiteId);
                    }
                    else
                    {
                        // Without a parent, only the node itself (the bounds are inclusive) and
                        // its descendants are taken.
                        childNodes = allSiteNodes.Where(n => n.Left >= node.Left && n.Right <= node.Right && n.SiteId == node.SiteId);
                    }
                    // Materialised once so the same snapshot feeds the file cache, the output
                    // cache and the per-type content clearing below.
                    var childNodeList = childNodes.Select(n => new { n.NodeId, n.NodeType, n.MoldId, n.NodeRouteUrl }).ToList();
                    //以分页方式清除内容页静态文件缓存
                    urlCacheKeyProvider.ClearFileCache(childNodeList.Select(n => n.NodeRouteUrl).Where(x => !x.IsNullOrEmpty()).ToList(), siteId);
                    //删除数据库输出缓存
                    foreach (var item in childNodeList)
                    {
                        dataBaseOutputCacheProvider.CacheExpirationByNodeId(item.NodeId);
                    }
                    #region 引用节点的内容缓存

                    // Nodes that reference this node. The query stays deferred and is run by Any
                    // and again by the Contains below.
                    var referenceNodeIdList = nodeReferenceRelationLogic.GetMany(x => x.ReferenceNodeId == nodeId).Select(x => x.NodeId);
                    if (referenceNodeIdList.Any())
                    {
                        var referenceNodeList = nodeLogic.Repository.DbSet.AsNoTracking().Where(x => referenceNodeIdList.Contains(x.NodeId)).ToList();
                        foreach (var referenceNode in referenceNodeList)
                        {
                            if (!referenceNode.NodeRouteUrl.IsNullOrEmpty())
                            {
                                urlCacheKeyProvider.ClearFileCache(referenceNode.NodeRouteUrl, referenceNode.SiteId);
                            }

                            dataBaseOutputCacheProvider.CacheExpirationByNodeId(referenceNode.NodeId);
                            //清除引用的频道内容面片缓存
                            if (templatePartialRelationLogic.Exists(x => x.TemplateNodeId == 0 && x.TemplateSiteId == referenceNode.SiteId && x.PartialIdentifier == referenceNode.Identifier && x.PartialModule == PartialModule.ContentManage))
                            {
                                // A site-level partial built from the referencing node's
                                // identifier appears on the site index, so the site's root file
                                // cache and index output cache are cleared.
                                urlCacheKeyProvider.ClearFileCache(string.Empty, referenceNode.SiteId);
                                dataBaseOutputCacheProvider.CacheExpirationByPageLevelAndSiteId(PageLevel.Index, referenceNode.SiteId);
                            }
                        }
                    }
                    #endregion

                    #region 节点面片缓存
                    // Only node-level templates (TemplateNodeId not 0) that embed this node's own
                    // partial are cleared here; the related nodes' partials are not looked up.
                    var templatePartialRelationList = templatePartialRelationLogic.GetMany(x => x.TemplateNodeId != 0 && x.PartialIdentifier == node.Identifier && x.PartialModule == PartialModule.ContentManage);
                    foreach (var templatePartialRelation in templatePartialRelationList)
                    {
                        urlCacheKeyProvider.ClearFileCache(templatePartialRelation.TemplateRouteUrl,
                            templatePartialRelation.TemplateSiteId);

                        dataBaseOutputCacheProvider.CacheExpirationByPageLevelAndNodeId(PageLevel.Node,
                            templatePartialRelation.TemplateNodeId);
                    }
                    #endregion

                    // Each content type receives only the mold ids of its own MoldType, so a
                    // node's contents are cleared only by the call whose type matches its MoldId.
                    var contentMoldList = contentMoldLogic.GetAll().ToList();
                    var groupedNodeList =
                        childNodeList.Select(n => new Node() { NodeId = n.NodeId, NodeType = n.NodeType, MoldId = n.MoldId, NodeRouteUrl = n.NodeRouteUrl }).ToList();
                    var articleMoldIdList = contentMoldList.Where(x => x.MoldType == MoldType.Article).Select(x => x.MoldId).ToList();
                    DeleteNodeContentCache<Article>(groupedNodeList, articleMoldIdList, siteId);
                    var photoMoldIdList = contentMoldList.Where(x => x.MoldType == MoldType.Photo).Select(x => x.MoldId).ToList();
                    DeleteNodeContentCache<Photo>(groupedNodeList, photoMoldIdList, siteId);
                    var videoMoldIdList = contentMoldList.Where(x => x.MoldType == MoldType.Video).Select(x => x.MoldId).ToList();
                    DeleteNodeContentCache<Video>(groupedNodeList, videoMoldIdList, siteId);
                    var contentMoldIdList = contentMoldList.Where(x => x.MoldType == MoldType.Content).Select(x => x.MoldId).ToList();
                    DeleteNodeContentCache<Content>(groupedNodeList, contentMoldIdList, siteId);
                    var publicInfoMoldIdList = contentMoldList.Where(x => x.MoldType == MoldType.PublicInformation).Select(x => x.MoldId).ToList();
                    DeleteNodeContentCache<PublicInformation>(groupedNodeList, publicInfoMoldIdList, siteId);
                    var archiveMoldIdList = contentMoldList.Where(x => x.MoldType == MoldType.Archive).Select(x => x.MoldId).ToList();
                    DeleteNodeContentCache<Archive>(groupedNodeList, archiveMoldIdList, siteId);
                }
                // Evaluated for every non-null nodeId; a missing node gives false.
                deleteProtocol = node != null && templatePartialRelationLogic.Exists(x => x.TemplateNodeId == 0 && x.PartialIdentifier == node.Identifier && x.TemplateSiteId == siteId && x.PartialModule == PartialModule.ContentManage);
            }
            // siteId comes from the current site when no node id is given, or from the node when
            // it was found.
            if (siteId != 0 && (nodeId == null || deleteProtocol == true))
            {
                //删除协议头缓存
                urlCacheKeyProvider.ClearFileCache(string.Empty, siteId);
                // Reached for a null nodeId with the current site, or for a found node whose
                // partial is used at site level.
                dataBaseOutputCacheProvider.CacheExpirationByPageLevelAndSiteId(PageLevel.Index, siteId);
            }
        }

        /// <summary>
        /// 删除节点缓存
        /// </summary>
        /// <param name="nodeId">为NULL则更新该站点的协议头文件缓存</param>
        public void DeleteNodeCache(int? nodeId)
        {
            // The caller returns at once. The work resolves its own NodeLogicHelper and
            // RabbitMQHelper from a new scope that is disposed when the task ends, instead of
            // using this instance's services.
            Task.Run(() =>
            {
                using (var scope = serviceScopeFactory.CreateScope())
                {
                    var helper = scope.ServiceProvider.GetService<NodeLogicHelper>();
                    var rabbitMqHelper = scope.ServiceProvider.GetService<RabbitMQHelper>();
                    helper.DeleteNodeCacheHandle(nodeId);
                    //发送到队列
                    if (nodeId.HasValue)
                    {
                        // The queue message is sent only for a real node id, with the id as its
                        // decimal string body; a null id clears site-level caches only.
                        rabbitMqHelper.Send("NodeViewCache", nodeId.Value.ToString());
                    }
                }
            });
        }
        /// <summary>
        /// 删除节点缓存
        /// </summary>
        /// <param name="nodeId">为NULL则更新该站点的协议头文件缓存</param>
        /// <param name="allSiteNodes">该站点所有节点列表</param>
        public void DeleteNodeCache(int? nodeId, IEnumerable<Node> allSiteNodes)
        {
            // Synchronous counterpart: runs on the caller's thread with this instance's services
            // and the node list given by the caller.
            DeleteNodeCacheHandle(nodeId, allSiteNodes);
            //发送到队列
            if (nodeId.HasValue)
            {
                rabbitMqHelper.Send("NodeViewCache", nodeId.Value.ToString());
            }
        }
        /// <summary>
        /// 删除节点内容缓存
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="nodeList"></param>
        /// <param name="moldIdList"></param>
        /// <param name="siteId"></param>
        public void DeleteNodeContentCache<T>(List<Node> nodeList, List<int> moldIdList, int siteId) where T : class, IContent, new()
        {
            // Nodes without a MoldId are skipped. An empty list gives a predicate that matches
            // nothing, so total is 0 and no page is read.
            var nodeIdList = nodeList.Where(x => x.MoldId != null && moldIdList.Contains(x.MoldId.Value)).Select(x => x.NodeId).ToList();
            var predicate = CreatePredicate<T>(nodeIdList);
            BaseContentLogic<T> baseContentLogic = GetBaseContentLogic<T>(null);
            var total = baseContentLogic.Count(predicate);
            // The page size is the smaller of total and DeleteCachePageSize, and the loop runs
            // total / DeleteCachePageSize + 1 times. Example with page size 100: total 250 gives
            // pages 1–3 of 100; total 200 also gives three pages, the last one empty; total 50
            // gives one page of 50.
            var roundLength = total > DeleteCachePageSize ? DeleteCachePageSize : total;
            if (total > 0)
                for (var i = 0; i <= (total / DeleteCachePageSize); i++)
                {

                    // Ordering by ContentId keeps the page boundaries stable between iterations.
                    // Empty route URLs are filtered after counting, so the last pages can be short
                    // or empty.
                    var pageModelList = baseContentLogic.Repository.DbSet.Where(predicate).OrderBy(x => x.ContentId)
                        .Select(x => x.ContentRouteUrl)
                        .Where(x => !string.IsNullOrEmpty(x))
                        .ToPagedList((i + 1), roundLength)
                        .ToList();
                    //以文件方式清除所有内容页的缓存
                    urlCacheKeyProvider.ClearFileCache(pageModelList, siteId);
                    // Each page is followed by a 100 ms pause on the calling thread, so n pages
                    // take at least n × 100 ms.
                    Thread.Sleep(100);
                }
        }
        /// <summary>
        /// 在这些节点中的内容
        /// </summary>
        private static Expression<Func<T, bool>> CreatePredicate<T>(IEnumerable<int> nodeIds) where T : class, IContent, new()
        {
            // Copying to a list fixes the ids once. The expression then captures a plain list,
            // whose Contains EF Core translates to an IN clause.
            var ids = nodeIds.ToList();
            return x => x.NodeId.HasValue && ids.Contains(x.NodeId.Value);
        }

        /// <summary>
        /// 清除引用节点的内容页缓存不再清除导航缓存，暂时保留方法
        /// </summary>
        /// <param name="currentNode">当前节点</param>
        /// <param name="referenceNodeIds">所有引用该节点的节点</param>
        public void DeleteReferenceNodeCache<T>(Node currentNode, IEnumerable<int> referenceNodeIds) where T : class, IContent, new()
        {
            // With no referencing nodes, no task is started.
            if (!referenceNodeIds.Any())
                return;
            // Unlike DeleteNodeCache(int?), this task uses this instance's services rather than a
            // new scope.
            Task.Run(() =>
            {
                var predicate = CreatePredicate<T>(referenceNodeIds);
                BaseContentLogic<T> baseContentLogic = GetBaseContentLogic<T>(null);
                // Afterwards DeleteNodeCache is called with a null id, which clears the current
                // site's index caches and sends no queue message.
                var contentList = baseContentLogic.Repository.DbSet.Where(predicate)
                       .ToList();
                //清除该节点的内容页缓存
                DeleteNodeCache(default(int?));
                //清除引用节点的内容页缓存
                contentList.ForEach(content =>
                {
                    // Every content page is cleared under the current node's SiteId, not the
                    // content's own site.
                    urlCacheKeyProvider.ClearFileCache(content.ContentRouteUrl, currentNode.SiteId);
                });
            });
        }
        #endregion

        #region 节点更换数据处理

        /// <summary>
        /// 删除节点数据缓存
        /// </summary>
        /// <param name="oldNode">原来节点</param>
        /// <param name="newNode">新节点</param>
        public void UpdateDataByNewNode(Node oldNode, Node newNode)
        {
            //内容模型改变但片断模型未改变时需要改变旧模型内容的ModelId                
            if (oldNode.NodeType == NodeType.Content && oldNode.MoldId != null)
            {
                // Only content nodes that have a mold are handled. The old node's mold decides
                // which content logic receives both nodes.
                var contentMold = contentMoldLogic.GetEntity(oldNode.MoldId.Value);
                switch (contentMold.MoldType)
                {
                    case MoldType.Content:
                        contentLogic.UpdateDataByNewNode(oldNode, newNode);
                        break;
                    case MoldType.Photo:
                        photoLogic.UpdateDataByNewNode(oldNode, newNode);
                        break;
                    case MoldType.Video:
                        videoLogic.UpdateDataByNewNode(oldNode, newNode);
                        break;
                    case MoldType.PublicInformation:
                        publicInformationLogic.UpdateDataByNewNode(oldNode, newNode);
                        break;
                    case MoldType.Archive:
                        archiveLogic.UpdateDataByNewNode(oldNode, newNode);
                        break;
                    // Article and any mold type not listed above fall through to the article
                    // logic.
                    default:
                        articleLogic.UpdateDataByNewNode(oldNode, newNode);
                        break;
                }
            }
        }
        #endregion


        /// <summary>
        /// 清除节点内容缓存
        /// </summary>
        /// <param name="nodes">节点列表</param>
        public void DeleteNodeCache(IEnumerable<Node> nodes)
        {
            // Each node takes the background path, so every node gets its own task, scope and
            // queue message.
            foreach (var node in nodes)
            {
                DeleteNodeCache(node.NodeId);
            }
        }

        /// <summary>
        /// 清除节点内容缓存
        /// </summary>
        /// <param name="nodes">节点列表</param>
        /// <param name="allSiteNodes">该站点所有节点列表</param>
        public void DeleteNodeCache(IEnumerable<Node> nodes, IEnumerable<Node> allSiteNodes)
        {
            // Runs inline for each node. Related-node sets are rebuilt on each call, so
            // overlapping subtrees are cleared again for every node that includes them.
            foreach (var node in nodes)
            {
                DeleteNodeCache(node.NodeId, allSiteNodes);
            }
        }

    }
}
