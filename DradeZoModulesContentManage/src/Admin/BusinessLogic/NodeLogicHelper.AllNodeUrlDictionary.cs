/*
 * Queues static-HTML task details under one task id for a node and for the nodes whose pages list
 * or link it, and returns how many entries were added. The tree neighbours are chosen from the
 * site's nodes by nested-set bounds (Left, Right, Depth) relative to the node and its parent. Each
 * neighbour that is publicly routed and not barred from static output is passed to
 * staticHtmlProvider with its URL and a priority based on its depth. When includeContent is set,
 * the scoped BaseContentLogicHelper also queues content lists under content nodes and lists tied
 * to the node through reference relations, chosen by mold type. The isDelete flag treats the node
 * itself differently: it is kept even when not publicly routed, and its URL gets a trailing slash.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Provider;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic;

public partial class NodeLogicHelper : IInjectedService
{
    /// <summary>
    /// Returns the running sum of the counts reported by every AddTaskDetails and content-list call
    /// made here, or zero if nothing qualifies.
    /// </summary>
    private int GetAllNodeUrlDictionary(Node node, int priority, int taskId, ActionType type, bool includeContent, bool includeChild, bool isDelete)
    {
        // Without a parent and without includeChild, this one-item list is never replaced, so only
        // the node itself is processed.
        var nodes = new List<Node>() { node };
        Expression<Func<Node, bool>> predicate = n => n.SiteId == node.SiteId;
        var site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);
        var subdomain = site.Subdomain;
        var count = 0;
        var parentNode = nodeLogic.GetParentNode(node.NodeId);
        if (parentNode != null)
        {
            if (includeChild)
            {
                // With includeChild the set is the parent and all its ancestors (bounds enclosing
                // the parent, inclusive). It also takes every node under the parent at the node's
                // depth, which covers the node and its siblings, and all strict descendants of the
                // node.
                predicate = predicate.And(n => (n.Left <= parentNode.Left && n.Right >= parentNode.Right) || (n.Left > parentNode.Left && n.Right < parentNode.Right && n.Depth == node.Depth) || (n.Left > node.Left && n.Right < node.Right));
            }
            else
            {
                // Without includeChild the set is the node's strict ancestors plus the nodes under
                // the parent at the node's depth, so the node's own descendants are left out.
                predicate = predicate.And(n => (n.Left < node.Left && n.Right > node.Right) || (n.Left > parentNode.Left && n.Right < parentNode.Right && n.Depth == node.Depth));
            }
            nodes = nodeLogic.GetMany(predicate).ToList();
        }
        else
        {
            if (includeChild)
            {
                // For a node with no parent, inclusive bounds take in the node itself and its
                // whole subtree.
                predicate = predicate.And(n => n.Left >= node.Left && n.Right <= node.Right);
                nodes = nodeLogic.GetMany(predicate).ToList();
            }
        }
        foreach (var childNode in nodes)
        {
            // Nodes without a public route are skipped, and so are their content lists. The one
            // exception is the node itself during a delete, so that its page can still be queued.
            if (!contentRouteUrlHelperExtend.IsPublicNodeRoute(childNode) && (!isDelete || (isDelete && childNode.NodeId != node.NodeId)))
            {
                continue;
            }
            // ForbiddenStaticHtml suppresses only the node's own page task, not the content lists
            // handled further down. During a delete the node itself is queued regardless of that
            // flag.
            if ((isDelete && childNode.NodeId == node.NodeId) || !childNode.ForbiddenStaticHtml)
            {
                var requestUrl = contentRouteUrlHelperExtend.GetNodeUrlAsync(childNode, false);
                // Only the deleted node's URL is made to end with a slash; every other URL is sent
                // exactly as returned.
                if (isDelete && childNode.NodeId == node.NodeId && !requestUrl.EndsWith("/"))
                {
                    requestUrl += "/";
                }
                dynamic task = new ExpandoObject();
                task.RequestUrl = requestUrl;
                // Deeper nodes get a larger value; for example, priority 10 and depth 2 give 10 +
                // 2 + 1 = 13.
                task.TaskDetailPriority = priority + childNode.Depth + 1;
                task.PageId = childNode.NodeId;
                task.PageTitle = childNode.NodeName;
                task.DetailType = DetailType.Node;
                if (childNode.NodeId == node.NodeId)
                {
                    // For the node itself during a delete, only the Delete action queues it. With
                    // isDelete set and any other action type, the node's own page is not queued at
                    // all, although Sleep below still runs.
                    if (isDelete && type == ActionType.Delete)
                    {
                        count += staticHtmlProvider.AddTaskDetails(taskId, subdomain, new List<dynamic> { task }, (int)ActionType.Delete);
                    }
                    else if (!isDelete)
                    {
                        count += staticHtmlProvider.AddTaskDetails(taskId, subdomain, new List<dynamic> { task }, (int)type);
                    }
                }
                else
                {
                    // All other nodes in the set are queued with the caller's action type, even
                    // during a delete.
                    count += staticHtmlProvider.AddTaskDetails(taskId, subdomain, new List<dynamic> { task }, (int)type);
                }
                // Runs for every node that passes the filter above, whether or not a task was
                // actually added.
                staticHtmlProvider.Sleep();
            }
            #region 生成文档列表首页、文档列表分页
            if (includeContent)
            {
                if (childNode.NodeType == NodeType.Content)
                {
                    if (childNode.MoldId != null)
                    {
                        // A new scope per content node supplies the BaseContentLogicHelper, and
                        // the scope is disposed when this block ends.
                        using var scope = serviceScopeFactory.CreateScope();
                        var scopedServices = scope.ServiceProvider;
                        var baseContentLogic = scopedServices.GetService<BaseContentLogicHelper>();
                        var contentMold = contentMoldLogic.GetEntity(x => x.MoldId == childNode.MoldId.Value);
                        // Mold types not listed here add nothing to the count.
                        switch (contentMold.MoldType)
                        {
                            case MoldType.Content:
                                // The delete flag passed here is true only for the node itself;
                                // every other node in the set gets false.
                                count += baseContentLogic.GetNodeContentUrlDictionary<Content>(childNode, priority, isDelete && childNode.NodeId == node.NodeId, taskId, type);
                                break;
                            case MoldType.Article:
                                count += baseContentLogic.GetNodeContentUrlDictionary<Article>(childNode, priority, isDelete && childNode.NodeId == node.NodeId, taskId, type);
                                break;
                            case MoldType.Photo:
                                count += baseContentLogic.GetNodeContentUrlDictionary<Photo>(childNode, priority, isDelete && childNode.NodeId == node.NodeId, taskId, type);
                                break;
                            case MoldType.Video:
                                count += baseContentLogic.GetNodeContentUrlDictionary<Video>(childNode, priority, isDelete && childNode.NodeId == node.NodeId, taskId, type);
                                break;
                            case MoldType.PublicInformation:
                                count += baseContentLogic.GetNodeContentUrlDictionary<PublicInformation>(childNode, priority, isDelete && childNode.NodeId == node.NodeId, taskId, type);
                                break;
                            case MoldType.Archive:
                                count += baseContentLogic.GetNodeContentUrlDictionary<Archive>(childNode, priority, isDelete && childNode.NodeId == node.NodeId, taskId, type);
                                break;
                        }
                    }
                }
            }
            #endregion
        }
        #region 相关栏目
        // Reference lists are handled once for the node, outside the loop, and always with the
        // delete flag set to false.
        if (includeContent)
        {
            using var scope = serviceScopeFactory.CreateScope();
            var scopedServices = scope.ServiceProvider;
            var baseContentLogic = scopedServices.GetService<BaseContentLogicHelper>();

            // The node's own mold decides the content type in both reference cases. If this lookup
            // yields null, mold?.MoldType is null and no case runs.
            var mold = contentMoldLogic.GetEntity(x => x.MoldId == node.MoldId);
            var referenceNodeList = nodeReferenceRelationLogic.GetMany(x => x.ReferenceNodeId == node.NodeId);
            // 如果发现是被引用的节点, 也要生成引用节点所在列表下的文件
            if (referenceNodeList.Any())
            {
                // First case: other nodes reference this node. Each referencing node gets its
                // lists built with only this node's id as the reference list.
                var referenceNodeIdList = referenceNodeList.Select(x => x.NodeId);
                var referenceNodeListByNode = nodeLogic.GetMany(x => referenceNodeIdList.Contains(x.NodeId)).ToList();
                foreach (var childNode in referenceNodeListByNode)
                {
                    switch (mold?.MoldType)
                    {
                        case MoldType.Content:
                            count += baseContentLogic.GetReferenceNodeContentUrlDictionary<Content>(childNode, new List<int> { node.NodeId }, priority, false, taskId, type);
                            break;
                        case MoldType.Article:
                            count += baseContentLogic.GetReferenceNodeContentUrlDictionary<Article>(childNode, new List<int> { node.NodeId }, priority, false, taskId, type);
                            break;
                        case MoldType.Photo:
                            count += baseContentLogic.GetReferenceNodeContentUrlDictionary<Photo>(childNode, new List<int> { node.NodeId }, priority, false, taskId, type);
                            break;
                        case MoldType.Video:
                            count += baseContentLogic.GetReferenceNodeContentUrlDictionary<Video>(childNode, new List<int> { node.NodeId }, priority, false, taskId, type);
                            break;
                        case MoldType.PublicInformation:
                            count += baseContentLogic.GetReferenceNodeContentUrlDictionary<PublicInformation>(childNode, new List<int> { node.NodeId }, priority, false, taskId, type);
                            break;
                        case MoldType.Archive:
                            count += baseContentLogic.GetReferenceNodeContentUrlDictionary<Archive>(childNode, new List<int> { node.NodeId }, priority, false, taskId, type);
                            break;
                    }
                }
            }
            // 如果发现是引用节点, 也要生成被引用节点相关文章, 被引用节点所在列表下的文件
            var nodeList = nodeReferenceRelationLogic.GetMany(x => x.NodeId == node.NodeId);
            if (nodeList.Any())
            {
                // Second case: this node references others, and a single call covers all the
                // referenced ids together.
                var nodeIdList = nodeList.Select(x => x.ReferenceNodeId).ToList();
                switch (mold?.MoldType)
                {
                    case MoldType.Content:
                        count += baseContentLogic.GetReferenceNodeContentUrlDictionary<Content>(node, nodeIdList, priority, false, taskId, type);
                        break;
                    case MoldType.Article:
                        count += baseContentLogic.GetReferenceNodeContentUrlDictionary<Article>(node, nodeIdList, priority, false, taskId, type);
                        break;
                    case MoldType.Photo:
                        count += baseContentLogic.GetReferenceNodeContentUrlDictionary<Photo>(node, nodeIdList, priority, false, taskId, type);
                        break;
                    case MoldType.Video:
                        count += baseContentLogic.GetReferenceNodeContentUrlDictionary<Video>(node, nodeIdList, priority, false, taskId, type);
                        break;
                    case MoldType.PublicInformation:
                        count += baseContentLogic.GetReferenceNodeContentUrlDictionary<PublicInformation>(node, nodeIdList, priority, false, taskId, type);
                        break;
                    case MoldType.Archive:
                        count += baseContentLogic.GetReferenceNodeContentUrlDictionary<Archive>(node, nodeIdList, priority, false, taskId, type);
                        break;
                }
            }
        }
        #endregion
        // The total includes node page tasks and every content or reference list count gathered
        // above.
        return count;
    }
}
