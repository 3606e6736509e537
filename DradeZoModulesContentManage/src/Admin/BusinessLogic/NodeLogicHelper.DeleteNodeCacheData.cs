/*
 * Clears the file caches and database output caches that depend on a content node. From a node id
 * it gathers related nodes in the site's nested-set tree and expires their caches. It then follows
 * the nodes that reference this node and the templates that embed it as a partial. Next it clears
 * per-content-type caches for each mold type, and it finishes with the site-level caches.
 */
using System.Linq;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Utilities;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Models;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic;

public partial class NodeLogicHelper : IInjectedService
{
    #region 删除节点缓存数据
    /// <summary>
    /// Clears the cached pages and output caches for a node and for the nodes tied to it. A null id
    /// clears the current site's caches; an unknown id clears nothing, because siteId then stays 0.
    /// </summary>
    public void DeleteNodeCacheHandle(int? nodeId)
    {
        // With an id given, siteId starts at 0 and is set only once the node is found, so the
        // final site-wide clear is skipped for an unknown id.
        var siteId = nodeId == null ? SiteContext.Current.SiteId : 0;
        if (nodeId.ObjIsNotNull())
        {
            var node = nodeLogic.GetEntityAsNoTracking(nodeId!.Value);
            if (node!.ObjIsNotNull())
            {
                siteId = node.SiteId;
                var nodeIdList = nodeLogic.GetParentNode(node.NodeId);
                // Nested-set query. When the node has a parent, it matches the parent and its
                // ancestors (their Left/Right enclose the parent's) and every node strictly inside
                // the parent at the node's own depth, which includes the node itself. It also
                // matches the node's strict descendants. Example: parent 2..9 and node 3..6 at
                // depth 2 match the parent, the siblings at depth 2 and anything inside 3..6.
                // Without a parent, it matches the node and its subtree inclusively.
                var query = nodeIdList.ObjIsNotNull() ? nodeLogic.Repository.DbSet.AsNoTracking()
                    .Where(n => ((n.Left <= nodeIdList!.Left && n.Right >= (nodeIdList!).Right)
                        || (n.Left > nodeIdList!.Left && n.Right < (nodeIdList!).Right && n.Depth == node.Depth)
                        || (n.Left > node.Left && n.Right < node.Right)) && n.SiteId == node.SiteId) :
                    nodeLogic.Repository.DbSet.AsNoTracking().Where(n => n.Left >= node.Left && n.Right <= node.Right && n.SiteId == node.SiteId);
                // The projection is materialized once, so the file, output and content-cache steps
                // below all use the same node set.
                var list = query.Select(n => new { n.NodeId, n.NodeType, n.MoldId, n.NodeRouteUrl }).ToList();
                // All route URLs of the matched nodes are cleared in a single call.
                urlCacheKeyProvider.ClearFileCache(list.Select(n => n.NodeRouteUrl).ToList(), siteId!);
                foreach (var info in list)
                {
                    dataBaseOutputCacheProvider.CacheExpirationByNodeId(info.NodeId);
                }

                //将节点关联关系制为过期。
                var nodeReferenceRelationQuery = nodeReferenceRelationLogic.GetMany(x => x.ReferenceNodeId == nodeId);
                // Each node that references this one gets its own page caches cleared, and also
                // the Node-level caches of its site, which may differ from this node's site.
                if (nodeReferenceRelationQuery.Any())
                {
                    var referenceNodeIdList = nodeReferenceRelationQuery.Select(x => x.NodeId);
                    var nodeList = nodeLogic.Repository.DbSet.AsNoTracking().Where(x => referenceNodeIdList.Contains(x.NodeId)).ToList();
                    foreach (var value in nodeList)
                    {
                        urlCacheKeyProvider.ClearFileCache(value.NodeRouteUrl!, value.SiteId!);
                        dataBaseOutputCacheProvider.CacheExpirationByNodeId(value.NodeId);
                        urlCacheKeyProvider.ClearFileCache(string.Empty, value.SiteId!);
                        dataBaseOutputCacheProvider.CacheExpirationByPageLevelAndSiteId(PageLevel.Node, value.SiteId!);
                    }
                }

                // Templates that embed this node as a ContentManage partial, matched by its
                // Identifier, have their template page and ContentPage output cache expired.
                var templatePartialRelationList = templatePartialRelationLogic.GetMany(x => x.PartialIdentifier == node.Identifier && x.PartialModule == PartialModule.ContentManage);
                foreach (var value in templatePartialRelationList)
                {
                    urlCacheKeyProvider.ClearFileCache(value.TemplateRouteUrl, value.TemplateSiteId);
                    dataBaseOutputCacheProvider.CacheExpirationByPageLevelAndNodeId(PageLevel.ContentPage, value.TemplateNodeId);
                }

                var moldAllList = contentMoldLogic.GetAll().ToList();
                // Only NodeId, NodeType, MoldId and NodeRouteUrl are filled in, because these are
                // the only fields the projection loaded.
                var nodeList1 = list.Select(n => new Node { NodeId = n.NodeId, NodeType = n.NodeType, MoldId = n.MoldId, NodeRouteUrl = n.NodeRouteUrl }).ToList();

                //删除节点文章缓存
                var moldIdList = moldAllList.Where(x => x.MoldType == MoldType.Article).Select(x => x.MoldId).ToList();
                // The same node list is passed for each mold type, together with only the mold ids
                // of that type.
                DeleteNodeContentCache<Article>(nodeList1, moldIdList, siteId!);

                //删除节点图片缓存
                var moldIdList1 = moldAllList.Where(x => x.MoldType == MoldType.Photo).Select(x => x.MoldId).ToList();
                DeleteNodeContentCache<Photo>(nodeList1, moldIdList1, siteId!);

                //删除节点视频缓存
                var moldIdList2 = moldAllList.Where(x => x.MoldType == MoldType.Video).Select(x => x.MoldId).ToList();
                DeleteNodeContentCache<Video>(nodeList1, moldIdList2, siteId!);

                //删除节点内容缓存
                var moldIdList3 = moldAllList.Where(x => x.MoldType == MoldType.Content).Select(x => x.MoldId).ToList();
                DeleteNodeContentCache<Models.Content>(nodeList1, moldIdList3, siteId!);

                //删除公开信息缓存
                var moldIdList4 = moldAllList.Where(x => x.MoldType == MoldType.PublicInformation).Select(x => x.MoldId).ToList();
                DeleteNodeContentCache<Models.PublicInformation>(nodeList1, moldIdList4, siteId!);
            }
        }

        // The site-level caches are cleared last, after all node-level entries, and only when a
        // node was found or no node id was given.
        if (siteId != 0)
        {
            urlCacheKeyProvider.ClearFileCache(string.Empty, siteId!);
            dataBaseOutputCacheProvider.CacheExpirationByPageLevelAndSiteId(PageLevel.Node, siteId!);
        }
    }
    #endregion
}
