/*
 * Clears every cache tied to one content node after it changes: the page output cache held in the
 * database, the file cache keyed by route URL, the content caches of nodes linked by reference
 * relations, and the template partials that show the node. DeleteNodeCacheHandle first finds the
 * node's site. It then takes the related nodes from the nested-set Left, Right and Depth columns
 * and clears their page and URL caches. Next it follows reference relations in both directions and
 * uses the node's mold type to pick the generic DeleteReferenceNodeCache and
 * DeleteNodeContentCache calls. Site-wide index and shared-tag caches are cleared last, either for
 * a null node id or when a site-wide partial uses the node.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Provider;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;

using DradeZo.Modules.ContentManage.Data;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
  /// <summary>
  /// 节点业务逻辑操作辅助类
  /// </summary>
  public partial class NodeLogicHelper : IInjectedService
  {
    /// <summary>
    /// 删除节点缓存
    /// </summary>
    /// <param name="nodeId">节点标识</param>
    /// <param name="includeDataBaseOutputCache">是否包含静态缓存</param>
    public void DeleteNodeCacheHandle(int? nodeId, bool includeDataBaseOutputCache = true)
    {
      // This flag is set only after the node lookup. When it is true, the final block clears the
      // site's index and shared-tag caches even though a node id was given.
      var deletePartialRelationCache = false;//是否删除节点关联的模板部件缓存

      // A null id means a site-wide flush for the current site. With an id, 0 is only a
      // placeholder that the found node's own site replaces.
      var siteId = nodeId == null ? SiteContext.Current.SiteId : 0;

      if (nodeId != null)
      {
        var node = nodeLogic.AsNoTracking().FirstOrDefault(x => x.NodeId == nodeId.Value);
        if (node != null)
        {
          siteId = node.SiteId;

          var parentNode = nodeLogic.GetParentNode(node.NodeId);

          // With a parent, the set is the parent's ancestors and the parent itself, every node at
          // this node's depth inside the parent (this node included), and this node's descendants.
          // For example, with parent 1..10 and node 2..5, nodes 3..4 count as descendants. Without
          // a parent, the set is the node and its subtree. Both cases stay in the node's site.
          var queryNodeList = parentNode != null
              ? nodeLogic.AsNoTracking().Where(n => ((n.Left <= parentNode.Left && n.Right >= parentNode.Right) ||
                                                   (n.Left > parentNode.Left && n.Right < parentNode.Right &&
                                                    n.Depth == node.Depth) ||
                                                   (n.Left > node.Left && n.Right < node.Right)) &&
                                                   n.SiteId == node.SiteId)
              : nodeLogic.AsNoTracking().Where(n => n.Left >= node.Left && n.Right <= node.Right && n.SiteId == node.SiteId);

          // Only four columns are projected, and the query runs once, so the same list feeds the
          // output cache, the URL cache and the typed content clearing below.
          var nodeList = queryNodeList.Select(n => new { n.NodeId, n.NodeType, n.MoldId, n.NodeRouteUrl }).ToList();

          if (includeDataBaseOutputCache)
          {
            foreach (var n in nodeList)
            {
              dataBaseOutputCacheProvider.CacheExpirationByNodeId(n.NodeId);
            }
          }
          // Nodes without a route URL are dropped, and the remaining URLs are cleared in one call
          // under the node's site.
          urlCacheKeyProvider.ClearFileCache(nodeList.Select(n => n.NodeRouteUrl).Where(x => !string.IsNullOrEmpty(x)).ToList(), siteId);

          // The mold type of the changed node, not of each referencing node, picks the content
          // type in both reference switches below.
          var curNodeMold = contentMoldLogic.GetEntity(x => x.MoldId == node.MoldId); //当前节点模型
          // These are relations in which other nodes point at this node. Each referencing node
          // loses its node-level page cache, its URL cache and its cached references to this node.
          var query = nodeReferenceRelationLogic.GetMany(x => x.ReferenceNodeId == nodeId); //引用该节点的节点关系记录
          if (query.Any())
          {
            var referenceNodeIdList = query.Select(x => x.NodeId);
            var entities = nodeLogic.AsNoTracking().Where(x => referenceNodeIdList.Contains(x.NodeId)).ToList();
            foreach (var n in entities)
            {
              if (includeDataBaseOutputCache)
              {
                //引用了该节点的节点 静态页面缓存
                dataBaseOutputCacheProvider.CacheExpirationByPageLevelAndNodeId(PageLevel.Node, n.NodeId);
              }

              //引用了该节点的节点 URL缓存
              if (!string.IsNullOrEmpty(n.NodeRouteUrl))
              {
                urlCacheKeyProvider.ClearFileCache(n.NodeRouteUrl, siteId);
              }

              // Mold types other than these six fall through, so no typed reference clearing
              // happens for them.
              switch (curNodeMold.MoldType)
              {
                case MoldType.Article:
                  DeleteReferenceNodeCache<Article>(n, new List<int> { node.NodeId });
                  break;
                case MoldType.Content:
                  DeleteReferenceNodeCache<Models.Content>(n, new List<int> { node.NodeId });
                  break;

                case MoldType.Photo:
                  DeleteReferenceNodeCache<Photo>(n, new List<int> { node.NodeId });
                  break;

                case MoldType.Video:
                  DeleteReferenceNodeCache<Video>(n, new List<int> { node.NodeId });
                  break;

                case MoldType.PublicInformation:
                  DeleteReferenceNodeCache<PublicInformation>(n, new List<int> { node.NodeId });
                  break;

                case MoldType.Archive:
                  DeleteReferenceNodeCache<Archive>(n, new List<int> { node.NodeId });
                  break;
              }
            }
          }

          //当前节点引用其他节点的关系记录
          var curNodeReferenceEntities = nodeReferenceRelationLogic.GetMany(x => x.NodeId == nodeId);
          // This is the reverse direction: the node's own cached references to the nodes it points
          // at are cleared, with all referenced ids passed in one call.
          if (curNodeReferenceEntities.Any())
          {
            var nodeIdList = curNodeReferenceEntities.Select(x => x.ReferenceNodeId);
            switch (curNodeMold.MoldType)
            {
              case MoldType.Article:
                DeleteReferenceNodeCache<Article>(node, nodeIdList);
                break;
              case MoldType.Content:
                DeleteReferenceNodeCache<Models.Content>(node, nodeIdList);
                break;

              case MoldType.Photo:
                DeleteReferenceNodeCache<Photo>(node, nodeIdList);
                break;

              case MoldType.Video:
                DeleteReferenceNodeCache<Video>(node, nodeIdList);
                break;

              case MoldType.PublicInformation:
                DeleteReferenceNodeCache<PublicInformation>(node, nodeIdList);
                break;

              case MoldType.Archive:
                DeleteReferenceNodeCache<Archive>(node, nodeIdList);
                break;
            }
          }

          //清除引用当前节点的模板部件结果
          var templatePartialRelationQuery = templatePartialRelationLogic.GetMany(x => x.TemplateNodeId != 0 && x.PartialIdentifier == node.Identifier && x.PartialModule == PartialModule.ContentManage); //关联当前节点的模板部件
          // These are partials placed on a specific template node (TemplateNodeId not 0) with this
          // node's identifier. Each one has its template node's page cache expired and its route
          // URL cleared in the template's own site.
          foreach (var item in templatePartialRelationQuery)
          {
            if (includeDataBaseOutputCache)
            {
              dataBaseOutputCacheProvider.CacheExpirationByPageLevelAndNodeId(PageLevel.Node, item.TemplateNodeId);
            }

            urlCacheKeyProvider.ClearFileCache(item.TemplateRouteUrl, item.TemplateSiteId);
          }

          // All molds are loaded so the mold ids of each content type can be split out below.
          var moldEntities = contentMoldLogic.GetAll(); //模型列表接口

          // Only the four projected fields are set, and every other Node property keeps its
          // default.
          var nodeModelList = nodeList.Select(n => new Node
          {
            NodeId = n.NodeId,
            NodeType = n.NodeType,
            MoldId = n.MoldId,
            NodeRouteUrl = n.NodeRouteUrl
          }).ToList();//保证类型统一

          #region 清除模型节点中文章内容的缓存

          // Each region below repeats one pattern: the ids of the molds of one type go in with the
          // whole node list and the site id. For example, article molds 3 and 7 pass [3, 7].
          var articleMoldIdList = moldEntities.Where(x => x.MoldType == MoldType.Article).Select(x => x.MoldId).ToList();
          DeleteNodeContentCache<Article>(nodeModelList, articleMoldIdList, siteId);

          #endregion 清除模型节点中文章内容的缓存

          #region 清除模型节点中图片内容的缓存

          var photoMoldIdList = moldEntities.Where(x => x.MoldType == MoldType.Photo).Select(x => x.MoldId).ToList();
          DeleteNodeContentCache<Photo>(nodeModelList, photoMoldIdList, siteId);

          #endregion 清除模型节点中图片内容的缓存

          #region 清除模型节点中视频内容的缓存

          var videoMoldIdList = moldEntities.Where(x => x.MoldType == MoldType.Video).Select(x => x.MoldId).ToList();
          DeleteNodeContentCache<Video>(nodeModelList, videoMoldIdList, siteId);

          #endregion 清除模型节点中视频内容的缓存

          #region 清除模型节点中文本内容的缓存

          var contentMoldIdList = moldEntities.Where(x => x.MoldType == MoldType.Content).Select(x => x.MoldId).ToList();
          DeleteNodeContentCache<Models.Content>(nodeModelList, contentMoldIdList, siteId);

          #endregion 清除模型节点中文本内容的缓存

          #region 清除模型节点中信息公开内容的缓存

          var publicInformationMoldIdList = moldEntities.Where(x => x.MoldType == MoldType.PublicInformation).Select(x => x.MoldId).ToList();
          DeleteNodeContentCache<PublicInformation>(nodeModelList, publicInformationMoldIdList, siteId);

          #endregion 清除模型节点中信息公开内容的缓存

          #region 清除模型节点中归档的缓存

          var archiveMoldIdList = moldEntities.Where(x => x.MoldType == MoldType.Archive).Select(x => x.MoldId).ToList();
          // Archive is the last of the six mold types, the same six the two switches above handle.
          DeleteNodeContentCache<Archive>(nodeModelList, archiveMoldIdList, siteId);

          #endregion 清除模型节点中归档的缓存

        }

        // Site-wide partials have TemplateNodeId 0. A match in the node's site, within the content
        // module, turns on the final index and shared-tag clearing. A missing node leaves the flag
        // false.
        deletePartialRelationCache = node != null && templatePartialRelationLogic.Exists(x => x.TemplateNodeId == 0 && x.PartialIdentifier == node.Identifier && x.TemplateSiteId == siteId && x.PartialModule == PartialModule.ContentManage); //通用区域引用的模板部件
      }

      // siteId comes from the current site when no node id is given, or from the node when it
      // was found. While it stays 0, the site-wide index and shared-tag caches below are not
      // cleared.
      if (siteId != 0 && (nodeId == null || deletePartialRelationCache))
      {
        //清除列表缓存
        if (includeDataBaseOutputCache)
        {
          // This expires index-level pages for the whole site instead of single nodes. The empty
          // URL passed next clears the site's shared-tag file cache.
          dataBaseOutputCacheProvider.CacheExpirationByPageLevelAndSiteId(PageLevel.Index, siteId);
        }

        //通用标签
        urlCacheKeyProvider.ClearFileCache(string.Empty, siteId);
      }
    }
  }
}
