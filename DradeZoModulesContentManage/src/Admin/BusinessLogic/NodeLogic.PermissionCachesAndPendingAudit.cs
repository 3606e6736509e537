/*
 * Extends the node logic with helpers for the nested-set node tree, using Left/Right bounds and
 * Depth. It clones a node with shifted bounds and builds flat menu-tree view models filtered by
 * the current admin's permitted node ids. It rebuilds a shared node-permission cache keyed by
 * route URL: the site, id and single-node overloads all funnel into the list overload, which reads
 * the cache, replaces entries and writes it back. It also reads and writes per-node pending-audit
 * and pending-audit-comment flag rows, clearing that logic's cache after each write so later reads
 * see the change.
 */
using AutoMapper;
using HtmlAgilityPack;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.RequestFiltering;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Primitives;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using DradeZo.Foundation.Data;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 节点操作
    /// </summary>
    public partial class NodeLogic : CachedTreeSubordinateLogic<Node, NodeRepository>
    {
        /// <summary>
        /// 构造一个新的节点实体(引用用，克隆用，已复制，仅节点映射)
        /// </summary>
        /// <param name="node"></param>
        /// <param name="maxRight">最大右边界</param>
        /// <param name="isCloneChildNode">是否克隆子节点</param>
        /// <returns></returns>
        public Node MapperNode(Node node, int maxRight, bool isCloneChildNode)
        {
            // 映射应用程序节点实体。
            Node nnode = new MapperConfiguration(cfg => cfg.CreateMap<Node, Node>().IgnoreAllVirtual()).CreateMapper().Map(node, new Node());
            // Shifting by maxRight places the clone beyond the existing bounds, e.g. Left 3 with
            // maxRight 20 gives 23.
            nnode.Left = node.Left + maxRight;
            // When children are cloned too, the original span is kept (Right 8 becomes 28);
            // otherwise the clone is a leaf with Right = Left + 1 (24).
            if (isCloneChildNode)
            {
                nnode.Right = node.Right + maxRight;
            }
            else
            {
                nnode.Right = node.Left + maxRight + 1;
            }
            // The clone starts with no audit process.
            nnode.AuditProcessId = null;
            nnode.NodeReferenceRelation = string.Empty;

            // NodeReferenceRelation is rebuilt as a comma-separated list of ReferenceNodeId
            // values, e.g. rows 5 and 9 give "5,9"; it stays empty unless NodeReferenceCount > 0
            // and rows exist.
            var data = nodeReferenceRelationLogic.GetMany(x => x.NodeId == node.NodeId);
            if (node.NodeReferenceCount > 0 && data.Count() > 0)
            {
                foreach (var item in data)
                {
                    nnode.NodeReferenceRelation = nnode.NodeReferenceRelation + item.ReferenceNodeId + ",";
                }
                // Removes the trailing comma left by the loop.
                if (nnode.NodeReferenceRelation.EndsWith(","))
                {
                    nnode.NodeReferenceRelation = nnode.NodeReferenceRelation.Substring(0, nnode.NodeReferenceRelation.Length - 1);
                }
            }

            return nnode;
        }

        /// <summary>
        /// 获取表示菜单树数据的列表
        /// </summary>
        /// <param name="keyValue">树视图键值串</param>
        /// <param name="siteId">站点编号</param>
        /// <param name="moldIds">内容模型</param>
        /// <param name="expression">Lambda表达式</param>
        /// <param name="isNodeNameIndexUrl">栏目名称索引</param>
        /// <param name="currentParentNode">是否带上符合条件的栏目的上级栏目</param>
        /// <returns></returns>
        public IEnumerable<MenuNodeViewModel> GetNotParentNodeFilterTreeListItems(string keyValue, int siteId, IEnumerable<int> moldIds, Expression<Func<Node, bool>> expression = null, bool isNodeNameIndexUrl = false, bool currentParentNode = false)
        {
            // Serializes this query with any other code that locks on Locker.
            lock (Locker)
            {
                Expression<Func<Node, bool>> whereLambda = GetNodeCombinationExpression(keyValue, siteId, moldIds, expression);
                // With currentParentNode the filtered tree list is used, which per the parameter
                // description also carries the parents of matching nodes; otherwise only the
                // matching nodes are returned.
                var nodes = currentParentNode ? GetFilterTreeList(whereLambda, siteId) : GetMany(whereLambda, "Left").ToList();
                return BuildFirstDepthTreeNodeNodesList(nodes, isNodeNameIndexUrl);
            }
        }

        /// <summary>
        /// 获取表示菜单树数据的列表
        /// <param name="items">栏目集合</param>
        /// <param name="isNodeNameIndexUrl">栏目名称索引</param>
        /// <param name="isOwnExpand">是否按栏目自身的左右值判断可否展开（不按权限内的下级栏目）</param>
        /// </summary>
        /// <returns></returns>
        public IEnumerable<MenuNodeViewModel> BuildFirstDepthTreeNodeNodesList(IEnumerable<Node> items, bool isNodeNameIndexUrl = false, bool isOwnExpand = false)
        {
            IList<MenuNodeViewModel> list = new List<MenuNodeViewModel>();
            // Materialized once because the array is scanned again for every item's parent lookup.
            Node[] nodes = items as Node[] ?? items.ToArray();

            List<ContentMold> contentMolds = contentMoldLogic.GetAll().ToList();
            var allMoldTypes = GetAllMoldTypeDisplayName();
            var permissionNodeIds = new List<int>();
            // Super admins and site administrators see every node; everyone else is limited to the
            // ids returned for the current site.
            var isSuperAdmin = SiteContext.Current.Admin.IsSuperAdmin || SiteManager.SiteAuthorize() == SiteUserIdentity.网站管理员;
            if (!isSuperAdmin)
            {
                permissionNodeIds.AddRange(GetSiteNodeIds(SiteContext.Current.SiteId));
            }
            foreach (Node item in nodes)
            {
                // The parent is searched only within the given list: one level shallower with
                // enclosing bounds, e.g. Left 3/Right 8/Depth 1 encloses Left 4/Right 5/Depth 2.
                // If the parent is not in the list, ParentId becomes 0, so the item shows as a
                // root.
                var parent = nodes.FirstOrDefault(m => m.Depth == item.Depth - 1 && m.Left < item.Left && m.Right > item.Right);
                int pid = parent?.NodeId ?? 0;
                var url = isNodeNameIndexUrl ? contentRouteUrlHelperExtend.NodeNameUrlByDictionary(item) : contentRouteUrlHelperExtend.GetNodeUrl(item);
                var contentMold = (item.MoldId == null) ? null : contentMolds.FirstOrDefault(n => n.MoldId == item.MoldId.Value);
                var addItem = new MenuNodeViewModel();
                addItem.TreeParentNodeId = item.NodeId;
                addItem.ParentId = pid;
                addItem.Name = item.NodeName;
                addItem.Checked = false;
                addItem.IsLeaf = item.IsLeaf;
                addItem.IndexUrl = url;
                addItem.IconSkin = GetIconSkin(item, contentMolds);
                addItem.MoldName = contentMold == null ? string.Empty : contentMold.MoldName;
                addItem.ContentChangeless = item.ContentChangeless;
                addItem.MoldID = contentMold == null ? 0 : contentMold.MoldId;
                addItem.PurviewType = item.PurviewType;
                addItem.NodeStatus = item.NodeStatus;
                addItem.Archived = item.Archived;
                addItem.MoldTypeId = contentMold == null ? -1 : (int)contentMold.MoldType;
                addItem.MoldTypeName = contentMold == null ? string.Empty : allMoldTypes[contentMold.MoldType.ToString()];
                addItem.IsParentAndContentChangeless = item.IsParentAndContentChangeless;
                // True only when a flag row exists for the node and its flag is set; this costs
                // two queries per node, as does the next line.
                addItem.AnyPendingAuditComment = nodeExistsPendingAuditCommentLogic.Exists(x => x.NodeId == item.NodeId) && nodeExistsPendingAuditCommentLogic.GetEntity(x => x.NodeId == item.NodeId).ExistsPendingAuditComment;
                addItem.ExistsPendingAudit = nodeExistsPendingAuditLogic.Exists(x => x.NodeId == item.NodeId) && nodeExistsPendingAuditLogic.GetEntity(x => x.NodeId == item.NodeId).ExistsPendingAudit;

                // Matches strict descendants of the item on the same site that are not links; it
                // is narrowed to permitted ids when a permission list is in use and excludes
                // IsParentAndContentChangeless nodes.
                Expression<Func<Node, bool>> whereLambda = n =>
                        n.Left > item.Left && n.Right < item.Right && n.NodeType != NodeType.Link &&
                        n.SiteId == item.SiteId;

                if (permissionNodeIds.Any())
                {
                    whereLambda = whereLambda.And(n => permissionNodeIds.Contains(n.NodeId));
                }
                whereLambda = whereLambda.And(n => n.IsParentAndContentChangeless == false);
                // With isOwnExpand only the node's own bounds count: Left + 1 == Right means it
                // has no children in the nested set.
                addItem.IsParent = isOwnExpand ? item.Left + 1 != item.Right : Exists(whereLambda);

                // For a non-admin with no permitted ids this returns on the first item, before
                // anything is added, so the result is empty.
                if (!isSuperAdmin && !permissionNodeIds.Any())
                {
                    return list;
                }
                // Links and non-permitted nodes are kept only when they have visible descendants,
                // so the path down to permitted nodes stays intact.
                if ((item.NodeType == NodeType.Link || permissionNodeIds.Any() && !permissionNodeIds.Contains(item.NodeId)) && !addItem.IsParent)
                {
                    continue;
                }

                list.Add(addItem);
            }


            return list;
        }

        /// <summary>
        /// 清除缓存
        /// </summary>
        /// <param name="siteId">站点ID</param>
        public void ClearCache(int siteId)
        {
            // Only raises OnNodeDeleteed with the site id; what gets cleared depends on the
            // subscribers, and nothing happens if there are none.
            OnNodeDeleteed?.Invoke(siteId);
        }

        /// <summary>
        /// Returns false only for a "NodeStatus" change present in containsKey when the parent is
        /// closed, or when there is no parent and Depth is 0; every other case returns true.
        /// </summary>
        public bool BatchNodeChecking(Node model, string form, IDictionary<string, object> containsKey)
        {
            if (containsKey.ContainsKey(form) && form.Equals("NodeStatus"))
            {
                var node = GetParentNodeByNode(model);
                if (node != null)
                {
                    if (node.NodeStatus == NodeStatus.Close)
                    {
                        return false;
                    }
                }
                else if (model.Depth == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 设置栏目权限缓存
        /// </summary>
        /// <param name="node">栏目</param>
        public void SetNodePermissionCache(Node node)
        {
            // Wraps the node so the list overload does the work.
            IList<Node> nodes = new List<Node>();
            nodes.Add(node);
            SetNodePermissionCaches(nodes);
        }

        /// <summary>
        /// 设置栏目权限缓存
        /// </summary>
        /// <param name="nodeIds">栏目IDS</param>
        public void SetNodePermissionCaches(IList<int> nodeIds)
        {
            // An empty id list returns without querying.
            if (nodeIds.Count == 0)
            {
                return;
            }
            var nodes = GetMany(x => nodeIds.Contains(x.NodeId)).ToList();

            SetNodePermissionCaches(nodes);
        }

        /// <summary>
        /// 设置栏目权限缓存
        /// </summary>
        /// <param name="siteId">站点ID</param>
        public void SetNodePermissionCaches(int siteId)
        {

            // A siteId of 0 or below does nothing.
            if (siteId > 0)
            {
                // Only non-open nodes are loaded, since open nodes never get cache entries.
                var nodes = GetMany(x => x.SiteId == siteId && x.PurviewType != PurviewType.Open).ToList();
                var caches = nodePermissionCacheHelper.GetCaches();
                if (caches != null && caches.Count > 0)
                {
                    // All of the site's entries are dropped and saved first, so nodes that were
                    // deleted or made open leave the cache.
                    caches = caches.Where(x => x.SiteId != siteId).ToList();
                    nodePermissionCacheHelper.SetCaches(caches);
                }
                SetNodePermissionCaches(nodes);
            }
        }
        /// <summary>
        /// 设置栏目权限缓存
        /// </summary>
        /// <param name="nodes">栏目列表</param>
        public void SetNodePermissionCaches(IList<Node> nodes)
        {
            if (nodes == null || nodes.Count == 0)
            {
                return;
            }
            var suppNodeCache = nodePermissionCacheHelper;

            List<NodePermissionCache> caches = suppNodeCache.GetCaches();

            #region 刷新缓存

            // The site, and with it the path prefix, comes from the first node and is applied to
            // every node in the list.
            var siteId = nodes.FirstOrDefault().SiteId;
            var site = siteLogic.GetEntity(x => x.SiteId == siteId);
            foreach (Node node in nodes)
            {
                // Nodes without a route URL are skipped, and any existing cache entry for them is
                // left as it is.
                if (string.IsNullOrEmpty(node.NodeRouteUrl))
                {
                    continue;
                }
                // Normalizes the route to one leading and one trailing slash, e.g. "news/local/"
                // becomes "/news/local/", or "/sub/news/local/" in Path access mode with subdomain
                // "sub".
                var nodeIndex = "/" + node.NodeRouteUrl.TrimStart('/').TrimEnd('/') + "/";
                if (site != null && site.ForegroundAccessMode == ForegroundAccessMode.Path)
                {
                    nodeIndex = "/" + site.Subdomain + nodeIndex;
                }

                if (caches != null && caches.Any())
                {
                    // The node's old entry is removed and re-added only when the node is not Open,
                    // so switching a node to Open drops it from the cache.
                    caches = caches.Where(x => x.NodeId != node.NodeId).ToList();
                    if (node.PurviewType != PurviewType.Open)
                    {
                        caches.Add(new NodePermissionCache
                        {
                            SiteId = node.SiteId,
                            RouteUrl = nodeIndex,
                            NodeId = node.NodeId,
                            Depth = node.Depth,
                        });
                    }
                }
                else
                {
                    if (node.PurviewType != PurviewType.Open)
                    {
                        // This branch handles a null or empty cache and creates the list on first
                        // use.
                        caches = caches == null ? new List<NodePermissionCache>() : caches;
                        caches.Add(new NodePermissionCache
                        {
                            SiteId = node.SiteId,
                            RouteUrl = nodeIndex,
                            NodeId = node.NodeId,
                            Depth = node.Depth,
                        });
                    }
                }
            }

            if (caches != null)
            {
                // The second OrderByDescending re-sorts the list, so the final order is by
                // RouteUrl length, longest first. Because LINQ sorting is stable, routes of equal
                // length stay in descending Depth order.
                caches = caches.OrderByDescending(x => x.Depth).OrderByDescending(x => x.RouteUrl.Length).ToList();

                //刷新缓存
                suppNodeCache.SetCaches(caches);
            }
            #endregion
        }

        /// <summary>
        /// 获取发布信息来自的栏目路径
        /// </summary>
        /// <param name="nodeId">栏目Id</param>
        /// <returns></returns>
        public string GetSourceNodeDirectory(int nodeId)
        {
            var siteLogic = this.siteLogic;
            var node = GetEntity(x => x.NodeId == nodeId);
            if (node != null)
            {
                var site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);
                // Joins the node names from GetNodeLevelDirectory and prefixes the site name, e.g.
                // "Site >> News >> Local"; if no site is found the result starts with " >> ".
                var nlist = GetNodeLevelDirectory(node).Select(x => x.NodeName);

                var nodeDirectory = string.Join(" >> ", nlist);

                return (site?.SiteName) + " >> " + nodeDirectory;
            }

            // Unknown node ids give an empty string.
            return string.Empty;
        }

        public void BatchUpdateAnyPendingAuditCommentByFalse(int node)
        {
            // Clears the comment flag on every row for the node, whatever its site, and then
            // clears the cache so reads see the change.
            nodeExistsPendingAuditCommentLogic.BatchUpdate(x => node == x.NodeId, y => new NodeExistsPendingAuditComment { ExistsPendingAuditComment = false });
            nodeExistsPendingAuditCommentLogic.ClearCache();

        }

        public void BatchUpdateNodeExistsPendingAuditByFalse(int node)
        {
            nodeExistsPendingAuditLogic.BatchUpdate(x => node == x.NodeId, y => new NodeExistsPendingAudit { ExistsPendingAudit = false });
            nodeExistsPendingAuditLogic.ClearCache();
        }

        public void BatchUpdateNodeExistsPendingAuditByTrue(int node, int siteId)
        {
            // Existence is checked by node and site, but the update matches on node only, so every
            // row for that node is set to true. Without a row, a new one is inserted for this
            // site.
            if (nodeExistsPendingAuditLogic.Exists(x => x.NodeId == node && x.SiteId == siteId))
            {
                nodeExistsPendingAuditLogic.BatchUpdate(x => node == x.NodeId, y => new NodeExistsPendingAudit { ExistsPendingAudit = true });
            }
            else
            {
                NodeExistsPendingAudit nodeExistsPendingAudit = new NodeExistsPendingAudit();
                nodeExistsPendingAudit.NodeId = node;
                nodeExistsPendingAudit.ExistsPendingAudit = true;
                nodeExistsPendingAudit.SiteId = siteId;
                nodeExistsPendingAuditLogic.Add(nodeExistsPendingAudit);
            }
            nodeExistsPendingAuditLogic.ClearCache();
        }

        public bool GetExistsPendingAudit(int nodeId, int siteId)
        {
            // False both when no row exists and when the row's flag is unset.
            return nodeExistsPendingAuditLogic.Exists(x => x.NodeId == nodeId && x.SiteId == siteId && x.ExistsPendingAudit);
        }


        public void BatchUpdateNodeExistsPendingAuditCommentByTrue(int node, int siteId)
        {
            // Works the same way as the pending-audit version: the check is by node and site, the
            // update by node only, and a row is inserted when none exists.
            if (nodeExistsPendingAuditCommentLogic.Exists(x => x.NodeId == node && x.SiteId == siteId))
            {
                nodeExistsPendingAuditCommentLogic.BatchUpdate(x => node == x.NodeId, y => new NodeExistsPendingAuditComment { ExistsPendingAuditComment = true });
            }
            else
            {
                NodeExistsPendingAuditComment nodeExistsPendingAuditComment = new NodeExistsPendingAuditComment();
                nodeExistsPendingAuditComment.NodeId = node;
                nodeExistsPendingAuditComment.ExistsPendingAuditComment = true;
                nodeExistsPendingAuditComment.SiteId = siteId;
                nodeExistsPendingAuditCommentLogic.Add(nodeExistsPendingAuditComment);
            }
            nodeExistsPendingAuditCommentLogic.ClearCache();
        }


        public bool IsSuperAdmin()
        {
            // Applies the same admin test as the menu builder, but asks siteProvider instead of
            // SiteManager for the identity.
            return SiteContext.Current.Admin.IsSuperAdmin || siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员;
        }
    }
}
