/*
 * Adapts the content module's node logic and node service to the INodeProvider contract, mostly by
 * resolving view paths or route segments to node ids and route URLs. Every view-path lookup first
 * passes the incoming path through ViewPathHelper.RestoreIdentifier and then matches the result
 * against each node's ListViewPath. Writes go through the injected logic classes. Subscribing a
 * user creates subscription rows for a site's default nodes and raises each of those nodes'
 * Subscriptions count. Cache clearing is handed to NodeLogic with the site id.
 */
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Provider;
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Abstractions;

namespace DradeZo.Modules.ContentManage.Business
{
    public class NodeProvider : INodeProvider, IInjectedService
    {
        #region 构造函数
        private readonly UserNodeSubscribeLogic userNodeSubscribeLogic;
        private readonly NodeUserGroupPurviewLogic nodeUserGroupPurviewLogic;
        private readonly NodeLogic nodeLogic;
        private readonly NodeService nodeService;
        public NodeProvider(UserNodeSubscribeLogic userNodeSubscribeLogic, NodeUserGroupPurviewLogic nodeUserGroupPurviewLogic,
            NodeLogic nodeLogic,NodeService nodeService)
        {
            this.userNodeSubscribeLogic = userNodeSubscribeLogic;
            this.nodeUserGroupPurviewLogic = nodeUserGroupPurviewLogic;
            this.nodeLogic = nodeLogic;
            this.nodeService = nodeService;
        }
        #endregion

        public void DeleteNodeUserGroupPurview(List<int> userGroupIds)
        {
            nodeUserGroupPurviewLogic.BatchDeletePurviewByUserGroupId(userGroupIds);
        }

        public List<int> GetNotPurviewNodesIds()
        {
            return nodeService.GetNotPurviewNodeIds();
        }

        /// <summary>
        /// 获取节点Id和路由Url的字典
        /// </summary>
        /// <param name="viewPath">视图路径</param>
        /// <returns>节点Id和路由Url的字典</returns>
        public Dictionary<int, string> GetNodeIdAndRouteUrl(string viewPath)
        {
            string path = ViewPathHelper.RestoreIdentifier(viewPath);
            // Maps the id of each node whose ListViewPath matches to that node's route URL.
            return nodeService.GetMany(x => x.ListViewPath == path).Select(s => new
            {
                s.NodeId,
                s.NodeRouteUrl
            }).ToDictionary(d => d.NodeId, d => d.NodeRouteUrl);
        }

        public int GetNodeId(string viewPath)
        {
            string path = ViewPathHelper.RestoreIdentifier(viewPath);
            // Returns 0 when no node has this list view path. GetNodeRoutUrl uses the same match
            // but falls back to an empty string instead.
            return nodeService.GetEntity(x => x.ListViewPath == path)?.NodeId ?? 0;
        }

        public int GetNodeIdByRouteUrl(string routeUrl, int siteId)
        {
            int nodeId = 0;
            NodeService nodeService = this.nodeService;
            // Each non-empty segment is treated as a node identifier. For example, "/news/sports/"
            // gives ["news", "sports"]. Among the site's nodes with any of those identifiers, the
            // deepest one wins, so a nested route resolves to its innermost node. If nothing
            // matches, FirstOrDefault leaves 0.
            var paths = routeUrl.Split('/', StringSplitOptions.RemoveEmptyEntries).ToList();
            if (paths != null && paths.Any())
            {
                var nodes = nodeService.GetMany(x =>
                    paths.Contains(x.Identifier) && x.SiteId == siteId);
                nodeId = nodes.OrderByDescending(x => x.Depth).Select(x => x.NodeId).FirstOrDefault();
            }
            return nodeId;
        }

        public string GetNodeRoutUrl(string viewPath)
        {
            string path = ViewPathHelper.RestoreIdentifier(viewPath);
            return nodeService.GetEntity(x => x.ListViewPath == path)?.NodeRouteUrl ?? string.Empty;
        }

        /// <summary>
        /// Matches a suffix such as "_3" or "_-1". Because the whole group is optional, it also
        /// matches the empty string.
        /// </summary>
        public static readonly string ReplacePageIdRegex = "(_-?\\d+)?";

        public void AddUserNodeSubscribe(int userId)
        {
            // Takes the site id from the current site context.
            AddUserNodeSubscribe(userId, SiteContext.Current.SiteId);
        }
        public void AddUserNodeSubscribe(int userId, int siteId)
        {
            // Selects only open nodes of the given site that both allow subscription and are
            // flagged for default subscription.
            var nodes = nodeLogic.GetMany(r => r.IsDefaultSubscribe && r.EnableSubscribe && r.NodeStatus == NodeStatus.Open
                && r.SiteId == siteId);
            // Order numbers start at 1 and follow the sequence in which the nodes come back from
            // the query. With three default nodes, the rows get orders 1, 2 and 3.
            int order = 1;
            foreach (var node in nodes)
            {
                userNodeSubscribeLogic.Add(new UserNodeSubscribe
                {
                    UserId = userId,
                    NodeId = node.NodeId,
                    SiteId = siteId,
                    CreateTime = DateTime.Now,
                    Order = order
                });
                // The node is reloaded untracked, its subscription count is raised by one and it
                // is saved through NodeLogic.Update. Each new subscriber therefore adds one to
                // every default node of the site.
                var nodeEntity = nodeLogic.GetEntityAsNoTracking(r => r.NodeId == node.NodeId);
                ++nodeEntity.Subscriptions;
                nodeLogic.Update(nodeEntity);
                order++;
            }
        }

        /// <summary>
        /// 清除缓存
        /// </summary>
        /// <param name="siteId"></param>
        public void ClearCache(int siteId)
        {
            nodeLogic.AddFromSiteAlsoNoticeMQ(siteId);
        }

        /// <summary>
        /// 获取引用的父或子节点，如果不是联动类型节点，则返回当前节点Id
        /// </summary>
        /// <param name="identifier">节点标识</param>
        /// <param name="isIncludeChildNode">是否包含子节点</param>
        /// <param name="siteId">站点Id</param>
        /// <returns>节点Id集合</returns>
        public List<int> GetReferenceNodeIds(string identifier, bool isIncludeChildNode, int siteId)
        {
            return nodeService.GetReferenceNodeIds(identifier, isIncludeChildNode, siteId);
        }
    }
}
