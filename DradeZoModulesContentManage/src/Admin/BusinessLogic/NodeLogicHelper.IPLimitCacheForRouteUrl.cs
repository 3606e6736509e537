/*
 * Rebuilds IP-limit cache entries after the route URLs of a set of nodes have changed. It collects
 * the given nodes and all their child nodes, keeps only the nodes that have their own IPLimit
 * value, and then asks each of six content services for IPLimit-bearing items attached to any of
 * those node ids. Every match becomes a cache model carrying its new route URL, and the node and
 * content lists are handed together to UpdateIPLimitCacheForUpdateRouteUrl.
 */
using DradeZo.Foundation;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.IPLimit;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic;

public partial class NodeLogicHelper : IInjectedService
{

    #region 节点区

    /// <summary>
    /// 因为修改节点下级所有节点、内容的路由，可能会触发它们的访问限制表，所以需要修改访问限制表
    /// </summary>
    /// <param name="nodes"></param>
    public void SetNodeIPLimitCacheForUpdateNodeRouteUrl(List<Node> nodes)
    {
        // A null or empty list returns at once, so no cache update is made.
        if (nodes != null && nodes.Any())
        {
            // The site id is read from the first node only, and every entry built below is passed
            // under that one site id.
            var siteId = nodes.FirstOrDefault().SiteId;
            // Holds the ids whose contents are looked up later; it starts with the input nodes and
            // grows with their children.
            List<int> nodeIds = nodes.Select(x => x.NodeId).ToList();

            // Node entries are added only for nodes whose IPLimit is not null or empty.
            List<NodeIPLimitCacheModel> nodeIPLimitCacheModels = new();
            List<ContentIPLimitCacheModel> contentIPLimitCacheModels = new();

            //当前节点是否启用了访问限制
            List<Node> current = nodes.Where(x => !string.IsNullOrEmpty(x.IPLimit)).ToList();
            if (current != null && current.Any())
            {
                // Each entry records the node's current NodeRouteUrl, which is the value the route
                // change produced.
                nodeIPLimitCacheModels.AddRange(current.Select(x => new NodeIPLimitCacheModel
                {
                    SiteId = x.SiteId,
                    NodeId = x.NodeId,
                    Depth = x.Depth,
                    RouteUrl = x.NodeRouteUrl,
                }));
            }

            foreach (var item in nodes)
            {
                // A node whose Right exceeds its Left by exactly 1 is skipped here, so
                // GetChildNodeList is only called for the others. For example, Left 4 and Right 5
                // is skipped, while Left 4 and Right 9 is queried.
                if (item.Right - item.Left != 1)
                {
                    //子节点
                    if (item.Right - item.Left != 1)
                    {
                        // A null result from GetChildNodeList is treated the same as an empty
                        // list.
                        List<Node> childrens = nodeLogic.GetChildNodeList(item.NodeId)?.ToList();
                        if (childrens != null && childrens.Any())
                        {
                            // All child ids are added, including those without an IPLimit, because
                            // content under an unlimited child can still carry its own IPLimit.
                            nodeIds = nodeIds.Concat(childrens?.Select(x => x.NodeId)?.ToList()).ToList();
                            nodeIPLimitCacheModels.AddRange(childrens?.Where(x => !string.IsNullOrEmpty(x.IPLimit)).Select(x => new NodeIPLimitCacheModel
                            {
                                SiteId = x.SiteId,
                                NodeId = x.NodeId,
                                Depth = x.Depth,
                                RouteUrl = x.NodeRouteUrl,
                            }));
                        }
                    }

                }
            }

            //文章页
            List<ContentIPLimitCacheModel> articles = articleLogic.GetMany(x => !string.IsNullOrEmpty(x.IPLimit) && nodeIds.Contains(x.NodeId ?? 0))?.Select(x => new ContentIPLimitCacheModel
            {
                ContentId = x.ContentId,
                RouteUrl = x.ContentRouteUrl,
                MoldType = MoldType.Article.ToString(),
                NodeId = x.NodeId.Value,
                SiteId = x.BelongSiteId.Value,
            })?.ToList();

            //内容页
            List<ContentIPLimitCacheModel> contents = contentLogic.GetMany(x => !string.IsNullOrEmpty(x.IPLimit) && nodeIds.Contains(x.NodeId ?? 0))?.Select(x => new ContentIPLimitCacheModel
            {
                ContentId = x.ContentId,
                RouteUrl = x.ContentRouteUrl,
                MoldType = MoldType.Content.ToString(),
                NodeId = x.NodeId.Value,
                SiteId = x.BelongSiteId.Value,
            })?.ToList();

            //图片页
            List<ContentIPLimitCacheModel> photos = photoLogic.GetMany(x => !string.IsNullOrEmpty(x.IPLimit) && nodeIds.Contains(x.NodeId ?? 0))?.Select(x => new ContentIPLimitCacheModel
            {
                ContentId = x.ContentId,
                RouteUrl = x.ContentRouteUrl,
                MoldType = MoldType.Photo.ToString(),
                NodeId = x.NodeId.Value,
                SiteId = x.BelongSiteId.Value,
            })?.ToList();

            //视频页
            List<ContentIPLimitCacheModel> videos = videoLogic.GetMany(x => !string.IsNullOrEmpty(x.IPLimit) && nodeIds.Contains(x.NodeId ?? 0))?.Select(x => new ContentIPLimitCacheModel
            {
                ContentId = x.ContentId,
                RouteUrl = x.ContentRouteUrl,
                MoldType = MoldType.Video.ToString(),
                NodeId = x.NodeId.Value,
                SiteId = x.BelongSiteId.Value,
            })?.ToList();

            //普通页
            List<ContentIPLimitCacheModel> publicInformations = publicInformationLogic.GetMany(x => !string.IsNullOrEmpty(x.IPLimit) && nodeIds.Contains(x.NodeId ?? 0))?.Select(x => new ContentIPLimitCacheModel
            {
                ContentId = x.ContentId,
                RouteUrl = x.ContentRouteUrl,
                MoldType = MoldType.PublicInformation.ToString(),
                NodeId = x.NodeId.Value,
                SiteId = x.BelongSiteId.Value,
            })?.ToList();

            //档案页
            List<ContentIPLimitCacheModel> archives = archiveLogic.GetMany(x => !string.IsNullOrEmpty(x.IPLimit) && nodeIds.Contains(x.NodeId ?? 0))?.Select(x => new ContentIPLimitCacheModel
            {
                ContentId = x.ContentId,
                RouteUrl = x.ContentRouteUrl,
                MoldType = MoldType.Archive.ToString(),
                NodeId = x.NodeId.Value,
                SiteId = x.BelongSiteId.Value,
            })?.ToList();

            // MoldType keeps entries with equal ContentId apart across the six content kinds. The
            // lists are joined in a fixed order: article, content, photo, video, public
            // information, archive.
            contentIPLimitCacheModels = articles.Concat(contents).Concat(photos).Concat(videos).Concat(publicInformations).Concat(archives).ToList();
            // The node list and content list are passed together, so both caches are refreshed in
            // one call.
            UpdateIPLimitCacheForUpdateRouteUrl(siteId, nodeIPLimitCacheModels, contentIPLimitCacheModels);

        }
    }
    #endregion
}
