/*
 * Builds the selectable tree of external-link targets for one data exchange interface, one site at
 * a time. SetNodeTreeParentNodes filters a site's nodes by status, mold type and push permission,
 * optionally adds their ancestors, and maps them to tree entries whose top level hangs under a
 * site root numbered as the negative site id. GetSiteTreeParentNodes creates those site roots with
 * the same negative ids. GetEnableTreeParentNodes then keeps only enabled entries plus their
 * ancestor chains, putting site roots first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using System.Linq.Expressions;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Modules.ContentManage.Api
{
    public partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : BaseApiController
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        #region 构造外链节点

        private IEnumerable<ExternalTreeParentNode> SetNodeTreeParentNodes(IGrouping<int, Node> nodeGroup, string moldType, int targetDataExchangeInterfaceId, int dataExchangeInterfaceId)
        {
            var siteId = nodeGroup.Key;
            // Base filter: not archived, NodeStatus equal to 1 and a mold assigned; the mold type
            // branches below narrow it further.
            Expression<Func<Node, bool>> predicate = x => x.Archived == false && (int)x.NodeStatus == 1 && x.MoldId != null;
            // Article accepts Article and Content molds, PublicInformation additionally accepts
            // PublicInformation molds, and any other value must match a mold type's enum name
            // exactly.
            if (moldType == MoldType.Article.ToString())
            {
                var moldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Article || x.MoldType == MoldType.Content).Select(x => x.MoldId);
                predicate = predicate.And(x => x.MoldId != null && moldIds.Contains(x.MoldId.Value));
            }
            else if (moldType == MoldType.PublicInformation.ToString())
            {
                var moldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.PublicInformation || x.MoldType == MoldType.Article || x.MoldType == MoldType.Content).Select(x => x.MoldId);
                predicate = predicate.And(x => x.MoldId != null && moldIds.Contains(x.MoldId.Value));
            }
            else
            {
                var moldIds = contentMoldLogic.GetMany(x => x.MoldType.ToString() == moldType).Select(x => x.MoldId);
                predicate = predicate.And(x => x.MoldId != null && moldIds.Contains(x.MoldId.Value));
            }
            // The group is already in memory, so the expression is compiled and run as a delegate
            // rather than translated to a query.
            var nodes = nodeGroup.Where(predicate.Compile()).ToList();//当前过滤接口下的所有栏目
            // A separate array is iterated so that removing from nodes inside the loop does not
            // alter the collection being enumerated.
            var oldNodes = nodes.ToArray();


            if (oldNodes != null)
            {
                foreach (var n in oldNodes)
                {
                    // A node restricted to designated sites survives only if a SiteInterface
                    // relation names this dataExchangeInterfaceId; other permission types are kept
                    // unchanged.
                    if (n.SendPermissionType == SendPermissionType.AllowDesignatedSiteSend)
                    {
                        var isPush = nodeAllowDesignatedSiteRelationLogic.Exists(r =>
                            r.NodeId == n.NodeId &&
                            r.SiteOrInterface == PushedFilter.SiteInterface &&
                            r.DesignatedSiteId == dataExchangeInterfaceId);//如果这个值为false就移除
                        if (!isPush)
                        {
                            nodes.Remove(n);
                        }
                    }
                }
            }

            List<Node> allNodes = new List<Node>();
            // Ancestors are only added when a target interface id above zero is given; otherwise
            // the tree holds just the filtered nodes and may lack intermediate parents.
            if (targetDataExchangeInterfaceId > 0 && nodes != null && nodes.Any())
            {
                nodes.ForEach(x =>
                {
                    //寻找当前子节点的父节点
                    allNodes = allNodes.Concat(nodeLogic.GetParentNodes(x.NodeId)).Distinct(new Compare())?.ToList();
                });
                if (allNodes != null && allNodes.Any())
                {
                    // The filtered nodes themselves are appended after their parents, then
                    // deduplicated again.
                    allNodes = allNodes.Concat(nodes).ToList();
                    allNodes = allNodes.Distinct(new Compare()).ToList();
                }
                else
                {
                    allNodes = nodes;
                }
            }
            else
            {
                allNodes = nodes;
            }


            /*--------------------------浏览时父节点全部显示---------------------------------*/

            var nodeMenus = nodeLogic.BuildTreeNodeNodesList(allNodes);
            var treeParentNodes = new List<ExternalTreeParentNode>();
            var config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<MenuNodeViewModel, ExternalTreeParentNode>();
            });
            IMapper mapper = config.CreateMapper();
            foreach (var menu in nodeMenus)
            {
                var treeParentNode = mapper.Map<MenuNodeViewModel, ExternalTreeParentNode>(menu);
                treeParentNode.Enable = true;
                treeParentNode.SiteId = siteId;
                treeParentNode.DataExchangeInterfaceId = targetDataExchangeInterfaceId;
                // Top-level nodes are reattached under their site root, so with siteId 3 a
                // ParentId of 0 becomes -3, matching the id GetSiteTreeParentNodes gives that
                // site.
                if (treeParentNode.ParentId == 0)
                {
                    treeParentNode.ParentId = -siteId;
                }

                //设置是否可以点击选取
                if (nodes.All(n => n.NodeId != treeParentNode.TreeParentNodeId))//不在允许列表中的
                {
                    treeParentNode.Enable = false;
                    treeParentNode.nocheck = true;
                }

                // A filtered node whose type is not Content is disabled but still keeps its
                // checkbox.
                if (nodes.Exists(n => n.NodeId == treeParentNode.TreeParentNodeId && n.NodeType != NodeType.Content))//是外链栏目，则禁用掉
                {
                    treeParentNode.Enable = false;
                }

                // A Content node flagged IsParentAndContentChangeless is shown but neither enabled
                // nor checkable.
                if (nodes.Exists(n => n.NodeId == treeParentNode.TreeParentNodeId && n.NodeType == NodeType.Content && n.IsParentAndContentChangeless))//父栏目
                {
                    treeParentNode.Enable = false;
                    treeParentNode.nocheck = true;
                }

                // isParent stays true only if some mapped entry actually lists this node as its
                // parent.
                treeParentNode.isParent = treeParentNode.isParent && nodeMenus.Any(x => x.ParentId == treeParentNode.TreeParentNodeId);

                treeParentNodes.Add(treeParentNode);
            }

            return treeParentNodes;
        }

        /// <summary>
        /// Returns one root per site found, numbered as the negative site id, unchecked and
        /// enabled; ids with no matching site produce nothing.
        /// </summary>
        private IEnumerable<ExternalTreeParentNode> GetSiteTreeParentNodes(IEnumerable<int> siteIds, int dataExchangeInterfaceId)
        {
            var parentNodes = new List<ExternalTreeParentNode>();

            var sites = siteLogic.GetMany(s => siteIds.Contains(s.SiteId)).ToList();
            foreach (var site in sites)
            {
                var parentNode = new ExternalTreeParentNode()
                {
                    TreeParentNodeId = -site.SiteId,
                    ParentId = 0,
                    Name = site.SiteName,
                    IsLeaf = false,
                    Enable = true,
                    SiteId = site.SiteId,
                    nocheck = true,
                    DataExchangeInterfaceId = dataExchangeInterfaceId,
                    IconSkin = "pushsite"
                };
                parentNodes.Add(parentNode);
            }

            return parentNodes;
        }

        private IEnumerable<ExternalTreeParentNode> GetEnableTreeParentNodes(List<ExternalTreeParentNode> treeParentNodes)
        {
            // Starts from the enabled entries only; the loop then adds every ancestor of each one
            // so enabled entries are never orphaned.
            List<ExternalTreeParentNode> filterParentNode = treeParentNodes.FindAll((ExternalTreeParentNode t) => t.Enable);
            var enableNodes = treeParentNodes.FindAll(t => t.Enable);
            foreach (var enableNode in enableNodes)
            {
                filterParentNode = BuildParentNodes(treeParentNodes, filterParentNode, enableNode);
            }

            // Site roots have negative ids, so sorting descending orders -1, -2, -5 as sites 1, 2,
            // 5; normal nodes follow in ascending id order, and an entry with id 0 is dropped.
            var siteNode = filterParentNode.FindAll(e => e.TreeParentNodeId < 0).OrderByDescending(e => e.TreeParentNodeId).ToList();
            var normalNode = filterParentNode.FindAll(e => e.TreeParentNodeId > 0).OrderBy(e => e.TreeParentNodeId).ToList();

            return siteNode.Concat(normalNode);
        }

        /// <summary>
        /// Walks up from checkNode by ParentId, adding each ancestor found in sourceNodes to
        /// targetNodes if not already present; it stops when no entry has the parent id, and
        /// returns the same targetNodes list it modified.
        /// </summary>
        private List<ExternalTreeParentNode> BuildParentNodes(List<ExternalTreeParentNode> sourceNodes, List<ExternalTreeParentNode> targetNodes, ExternalTreeParentNode checkNode)
        {
            var parentNode = sourceNodes.Find(t => t.TreeParentNodeId == checkNode.ParentId);
            if (parentNode != null)
            {
                if (!targetNodes.Exists(t => t.TreeParentNodeId == parentNode.TreeParentNodeId))
                {
                    targetNodes.Add(parentNode);
                }
                // Recursion continues even when the parent was already present, so the whole chain
                // up to the site root is always visited.
                BuildParentNodes(sourceNodes, targetNodes, parentNode);
            }

            return targetNodes;
        }
        #endregion
    }
}
