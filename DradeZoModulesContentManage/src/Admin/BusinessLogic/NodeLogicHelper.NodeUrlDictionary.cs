/*
 * Queues static-page generation task details for a changed node and returns how many were added.
 * Each queued page is an ExpandoObject carrying RequestUrl, TaskDetailPriority, PageId, PageTitle
 * and DetailType, passed to staticHtmlProvider.AddTaskDetails under the site's subdomain, and
 * Sleep is called after each direct add. Pages are queued in a fixed order: the node's own page,
 * then either the nodes from GetParentNodes or, when content is included, the parent's ancestors,
 * the node's siblings and, on update, its descendants. Nodes linked through node reference
 * relations come next, and the site home page is always last. Per-mold content pages are handed to
 * a BaseContentLogicHelper resolved from a fresh service scope.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class NodeLogicHelper : IInjectedService
    {
        /// <summary>
        /// 获取节点页URL队列
        /// </summary>
        /// <param name="node"></param>
        /// <param name="priority"></param>
        /// <param name="taskId"></param>
        /// <param name="type"></param>
        /// <param name="isDelete"></param>
        /// <param name="includeContent">是否包含内容</param>
        /// <returns>返回当前添加进任务详情的数量</returns>
        public int GetNodeUrlDictionary(Node node, int priority, int taskId, ActionType type, bool isDelete = false, bool includeContent = false)
        {
            // The site supplies the subdomain passed to every AddTaskDetails call and the home
            // page's URL, id and name.
            var site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);

            var requestAndSubdomain = siteHelperBusiness.GetForegroundAccessUrl(site, false, true);

            // requestUrl is only used for the home page detail at the end.
            var requestUrl = requestAndSubdomain;

            var subdomain = site.Subdomain;

            // Running total of AddTaskDetails results and delegated helper results; it is the
            // return value.
            var count = 0;

            //节点页
            if (isDelete && node.NodeType != NodeType.Link || contentRouteUrlHelperExtend.IsPublicNodeRoute(node) && !node.ForbiddenStaticHtml)
            {
                // The condition above groups as (isDelete && not Link) || (public route && not
                // ForbiddenStaticHtml), so a deleted non-link node is queued even when its route
                // is not public or static HTML is forbidden.
                var url = contentRouteUrlHelperExtend.GetNodeUrlAsync(node, false); //用户访问URL 如new{}

                if (isDelete)
                {
                    // Trailing slashes are trimmed first, so both "/news" and "/news/" become
                    // "/news/?deleteall=true".
                    url = url.TrimEnd('/') + "/?deleteall=true"; //&还要特殊处理
                }
                dynamic value = new ExpandoObject();
                value.RequestUrl = url;
                // Priority is offset by depth: with priority 10 and a node at depth 2 this is 13,
                // while the home page later keeps 10.
                value.TaskDetailPriority = priority + node.Depth + 1;
                value.PageId = node.NodeId;
                value.PageTitle = node.NodeName;
                value.DetailType = DetailType.Node;
                // With isDelete set, the detail is queued only when type is Delete; with isDelete
                // set and any other type nothing is queued here, though Sleep still runs.
                if (isDelete && type == ActionType.Delete)
                {
                    count += staticHtmlProvider.AddTaskDetails(taskId, subdomain, new List<object>() { value }, (int)ActionType.Delete);
                }
                else if (!isDelete)
                {
                    count += staticHtmlProvider.AddTaskDetails(taskId, subdomain, new List<object>() { value }, (int)type);
                }
                staticHtmlProvider.Sleep();
            }

            #region 父节点
            // Stays null when includeContent is true but the node has no parent, so the loop below
            // is skipped.
            IEnumerable<Node> parentNodes = null;

            // The scope spans the parent and reference sections, so baseContentLogicHelper stays
            // usable for every delegated call.
            using (var scope = serviceScopeFactory.CreateScope())
            {
                var baseContentLogicHelper = scope.ServiceProvider.GetService<BaseContentLogicHelper>();
                if (includeContent)
                {
                    var parentNode = nodeLogic.GetParentNode(node.NodeId);
                    if (parentNode != null)
                    {
                        Expression<Func<Node, bool>> predicate = n => n.SiteId == node.SiteId;
                        // Left and Right are nested-set bounds: the first clause matches the
                        // parent and every node enclosing it, and the second matches nodes inside
                        // the parent at the node's depth, its siblings, excluding the node itself.
                        if (isDelete)
                        {
                            //删除节点页需要父节点 同级节点
                            predicate = predicate.And(n => (n.Left <= parentNode.Left && n.Right >= parentNode.Right) || (n.Left > parentNode.Left && n.Right < parentNode.Right && n.Depth == node.Depth && n.Left != node.Left && n.Right != node.Right));
                        }
                        else
                        {
                            //更新节点页需要父节点 同级节点 子节点有可能标题连接到父节点
                            predicate = predicate.And(n => (n.Left <= parentNode.Left && n.Right >= parentNode.Right) || (n.Left > parentNode.Left && n.Right < parentNode.Right && n.Depth == node.Depth && n.Left != node.Left && n.Right != node.Right) || (n.Left > node.Left && n.Right < node.Right));
                        }

                        // For updates a third clause also matches every node strictly inside the
                        // current node, its descendants; the site filter applies to all clauses.
                        parentNodes = nodeLogic.GetMany(predicate);
                    }
                }
                else
                {
                    // Without includeContent only GetParentNodes' result is used, and no sibling
                    // or descendant is queued.
                    parentNodes = nodeLogic.GetParentNodes(node.NodeId);//父节点 包括自身节点
                }
                if (parentNodes != null && parentNodes.Any())
                {
                    // ToList materialises the query once before the loop issues further lookups
                    // and adds.
                    foreach (var item in parentNodes.ToList())
                    {
                        // Non-public or static-forbidden nodes are skipped entirely, including
                        // their content pages.
                        if (!contentRouteUrlHelperExtend.IsPublicNodeRoute(item) || item.ForbiddenStaticHtml)
                        {
                            continue;
                        }
                        var parentUrl = contentRouteUrlHelperExtend.GetNodeUrlAsync(item, false); //用户访问URL 如new{}
                        dynamic parentValue = new ExpandoObject();
                        parentValue.RequestUrl = parentUrl;
                        // Uses the changed node's depth rather than item's, so every item shares
                        // one priority, e.g. priority 10 and node depth 2 give 13 for all of them.
                        parentValue.TaskDetailPriority = priority + node.Depth + 1;
                        parentValue.PageId = item.NodeId;
                        parentValue.PageTitle = item.NodeName;
                        parentValue.DetailType = DetailType.Node;

                        // Queued with the caller's type even when isDelete is true, unlike the
                        // node's own page above.
                        count += staticHtmlProvider.AddTaskDetails(taskId, subdomain, new List<object>() { parentValue }, (int)type);
                        staticHtmlProvider.Sleep();

                        // Without includeContent only the node pages themselves are queued.
                        if (!includeContent)
                        {
                            continue;
                        }

                        if (item.NodeType == NodeType.Content)
                        {
                            // Only content-type nodes with a mold get their content pages; the
                            // mold type picks the entity type passed to the generic helper, and
                            // mold types without a case add nothing.
                            if (item.MoldId.HasValue)
                            {
                                //根据模型类型 获取URL
                                var contentMold = contentMoldLogic.GetEntity(x => x.MoldId == item.MoldId.Value);
                                switch (contentMold.MoldType)
                                {
                                    case MoldType.Content:
                                        count += baseContentLogicHelper.GetNodeContentUrlDictionary<Content>(item, priority, false, taskId, type);
                                        break;
                                    case MoldType.Article:
                                        count += baseContentLogicHelper.GetNodeContentUrlDictionary<Article>(item, priority, false, taskId, type);
                                        break;
                                    case MoldType.Photo:
                                        count += baseContentLogicHelper.GetNodeContentUrlDictionary<Photo>(item, priority, false, taskId, type);
                                        break;
                                    case MoldType.Video:
                                        count += baseContentLogicHelper.GetNodeContentUrlDictionary<Video>(item, priority, false, taskId, type);
                                        break;
                                    case MoldType.PublicInformation:
                                        count += baseContentLogicHelper.GetNodeContentUrlDictionary<PublicInformation>(item, priority, false, taskId, type);
                                        break;
                                    case MoldType.Archive:
                                        count += baseContentLogicHelper.GetNodeContentUrlDictionary<Archive>(item, priority, false, taskId, type);
                                        break;
                                }
                            }
                        }
                    }
                }

                #endregion

                #region 如果包含内容 需要节点内容引用的节点URL
                if (includeContent)
                {
                    // The node's own mold drives both switches below; a null mold makes MoldType
                    // null via ?., so no case matches and no content pages are delegated.
                    var contentMold = contentMoldLogic.GetEntity(x => x.MoldId == node.MoldId);
                    // Relations whose ReferenceNodeId is this node, that is, nodes that reference
                    // it; their pages are queued below.
                    var referenceNodeList = nodeReferenceRelationLogic.GetMany(x => x.ReferenceNodeId == node.NodeId);
                    //为了确定删除节点时此节点有引用的其它节点,因此循环内容都应该包含节点页的删除
                    if (referenceNodeList.Any())
                    {
                        var referenceNodeIdList = referenceNodeList.Select(x => x.NodeId);
                        // The ids are used inside the query predicate, so one query loads all
                        // referencing nodes.
                        var nodes = nodeLogic.GetMany(x => referenceNodeIdList.Contains(x.NodeId)).ToList();
                        foreach (var item in nodes)
                        {
                            //当前节点需要的情况是1更新引用节点内容 2删除节点存在引用关系
                            if (isDelete || (contentRouteUrlHelperExtend.IsPublicNodeRoute(node) && !node.ForbiddenStaticHtml))
                            {
                                // The gate tests the current node, not item: on delete every
                                // referencing node is queued, otherwise only when the current node
                                // is public and static HTML is allowed.
                                var parentUrl = contentRouteUrlHelperExtend.GetNodeUrlAsync(item, false); //用户访问URL 如new{}
                                dynamic parentValue = new ExpandoObject();
                                parentValue.RequestUrl = parentUrl;
                                parentValue.TaskDetailPriority = priority + node.Depth + 1;
                                // PageId and PageTitle come from the current node while RequestUrl
                                // is item's, so the detail names the node that caused the refresh.
                                parentValue.PageId = node.NodeId;
                                parentValue.PageTitle = node.NodeName;
                                parentValue.DetailType = DetailType.Node;

                                // Same delete rule as the node's own page: isDelete with a type
                                // other than Delete queues nothing.
                                if (isDelete && type == ActionType.Delete)
                                {
                                    count += staticHtmlProvider.AddTaskDetails(taskId, subdomain, new List<object>() { parentValue }, (int)ActionType.Delete);
                                }
                                else if (!isDelete)
                                {
                                    count += staticHtmlProvider.AddTaskDetails(taskId, subdomain, new List<object>() { parentValue }, (int)type);
                                }
                                staticHtmlProvider.Sleep();
                            }

                            // Content on the referencing node is delegated only for public routes,
                            // with the current node's id as the single referenced id and the
                            // current node's mold type choosing the entity type.
                            if (contentRouteUrlHelperExtend.IsPublicNodeRoute(item))
                            {
                                switch (contentMold?.MoldType)
                                {
                                    case MoldType.Content:
                                        count += baseContentLogicHelper.GetReferenceNodeContentUrlDictionary<Content>(item, new List<int>() { node.NodeId }, priority, false, taskId, type);
                                        break;
                                    case MoldType.Article:
                                        count += baseContentLogicHelper.GetReferenceNodeContentUrlDictionary<Article>(item, new List<int>() { node.NodeId }, priority, false, taskId, type);
                                        break;
                                    case MoldType.Photo:
                                        count += baseContentLogicHelper.GetReferenceNodeContentUrlDictionary<Photo>(item, new List<int>() { node.NodeId }, priority, false, taskId, type);
                                        break;
                                    case MoldType.Video:
                                        count += baseContentLogicHelper.GetReferenceNodeContentUrlDictionary<Video>(item, new List<int>() { node.NodeId }, priority, false, taskId, type);
                                        break;
                                    case MoldType.PublicInformation:
                                        count += baseContentLogicHelper.GetReferenceNodeContentUrlDictionary<PublicInformation>(item, new List<int>() { node.NodeId }, priority, false, taskId, type);
                                        break;
                                    case MoldType.Archive:
                                        count += baseContentLogicHelper.GetReferenceNodeContentUrlDictionary<Archive>(item, new List<int>() { node.NodeId }, priority, false, taskId, type);
                                        break;
                                }
                            }
                        }
                    }

                    //如果更新节点 需要更新节点引用的内容里的信息 比如节点别名引用的文章 通过ReferenceNodeId = x.NodeId查到的不完整
                    var referenceList = nodeReferenceRelationLogic.GetMany(x => x.NodeId == node.NodeId);
                    // This opposite lookup finds relations where this node is the referencing
                    // side; all referenced ids go to one delegated call for this node, again
                    // chosen by its mold type.
                    if (referenceList.Any())
                    {
                        var referenceNodeIdList = referenceList.Select(x => x.ReferenceNodeId).ToList();
                        switch (contentMold?.MoldType)
                        {
                            case MoldType.Content:
                                count += baseContentLogicHelper.GetReferenceNodeContentUrlDictionary<Content>(node, referenceNodeIdList, priority, false, taskId, type);
                                break;
                            case MoldType.Article:
                                count += baseContentLogicHelper.GetReferenceNodeContentUrlDictionary<Article>(node, referenceNodeIdList, priority, false, taskId, type);
                                break;
                            case MoldType.Photo:
                                count += baseContentLogicHelper.GetReferenceNodeContentUrlDictionary<Photo>(node, referenceNodeIdList, priority, false, taskId, type);
                                break;
                            case MoldType.Video:
                                count += baseContentLogicHelper.GetReferenceNodeContentUrlDictionary<Video>(node, referenceNodeIdList, priority, false, taskId, type);
                                break;
                            case MoldType.PublicInformation:
                                count += baseContentLogicHelper.GetReferenceNodeContentUrlDictionary<PublicInformation>(node, referenceNodeIdList, priority, false, taskId, type);
                                break;
                            case MoldType.Archive:
                                count += baseContentLogicHelper.GetReferenceNodeContentUrlDictionary<Archive>(node, referenceNodeIdList, priority, false, taskId, type);
                                break;
                        }
                    }
                }
                #endregion
            }

            #region 首页
            // The home page is queued last on every call, with the caller's type even on delete
            // and the unadjusted priority, so it never gets the depth offset.
            dynamic homeValue = new ExpandoObject();
            homeValue.RequestUrl = requestUrl;
            homeValue.TaskDetailPriority = priority;
            homeValue.PageId = site.SiteId;
            homeValue.PageTitle = site.SiteName;
            homeValue.DetailType = DetailType.Home;
            count += staticHtmlProvider.AddTaskDetails(taskId, subdomain, new List<object>() { homeValue }, (int)type);
            staticHtmlProvider.Sleep();
            #endregion

            // Includes counts returned by the delegated content helpers, not only direct adds.
            return count;
        }
    }
}
