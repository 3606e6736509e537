/*
 * Builds the tree of sites and nodes that content can be pushed to, or that a data exchange
 * interface is granted. SetNodeTreeParentNodes takes one site's nodes, filters them by send
 * permission, status and content mold, and may add their ancestors so the tree stays connected. It
 * then maps each tree entry to an ExternalTreeParentNode and sets whether it is enabled, checkable
 * and checked. GetSiteTreeParentNodes makes one root per site whose id is the negative site id,
 * which is the ParentId given to top-level nodes, so the two lists join into one tree.
 */
using AutoMapper;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using HtmlString = Microsoft.AspNetCore.Html.HtmlString;
using DradeZo.Foundation.Data;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic>
        : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>,
            ICustomSourceSiteIdConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel>
        where TBaseContentLogic : BaseContentLogic<TModel>
    {

        /// <summary>
        /// The group key is the site id. A non-empty moldType selects push mode with permission and
        /// mold filtering; an empty moldType shows every open node and fills Checked from stored
        /// relations for dataExchangeInterfaceId.
        /// </summary>
        private IEnumerable<ExternalTreeParentNode> SetNodeTreeParentNodes(IGrouping<int, Node> nodeGroup, string moldType, int dataExchangeInterfaceId, ContentMold currentContentMold)
        {
            var siteId = nodeGroup.Key;
            var allNodes = new List<Node>();
            List<Node> nodes;
            if (!string.IsNullOrEmpty(moldType))
            {
                // Computed once for the whole site: it is true when any node of this site has a
                // relation designating the current site, and that single answer applies to every
                // node.
                var nodeAllowDesignatedSiteRelationExists = nodeAllowDesignatedSiteRelationLogic.Exists(a => a.Node != null && a.Node.SiteId == siteId && a.SiteOrInterface == PushedFilter.Site && a.DesignatedSiteId == SiteContext.Current.SiteId);
                Expression<Func<Node, bool>> pre = a => ((int)a.SendPermissionType == (int)SendPermissionType.AllowAllSiteSend || ((int)a.SendPermissionType == (int)SendPermissionType.AllowDesignatedSiteSend && nodeAllowDesignatedSiteRelationExists)) && a.SiteId == siteId && a.MoldId != null && a.Archived == false &&
                                                                                                          a.NodeStatus == NodeStatus.Open;
                // Without a current mold, the moldType name decides the accepted molds. Article
                // accepts Article and Content molds, and PublicInformation also accepts those two.
                // Any other name must match the mold type's text exactly.
                if (currentContentMold == null)
                {
                    if (moldType == MoldType.Article.ToString())
                    {
                        var moldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Article || x.MoldType == MoldType.Content).Select(x => x.MoldId);
                        pre = PredicateBuilder.And(pre, x => (x.MoldId != null && moldIds.Contains((int)x.MoldId)));
                    }
                    else if (moldType == MoldType.PublicInformation.ToString())
                    {
                        var moldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.PublicInformation || x.MoldType == MoldType.Article || x.MoldType == MoldType.Content).Select(x => x.MoldId);
                        pre = PredicateBuilder.And(pre, x => (x.MoldId != null && moldIds.Contains((int)x.MoldId)));
                    }
                    else
                    {
                        var moldIds = contentMoldLogic.GetMany(x => x.MoldType.ToString() == moldType).Select(x => x.MoldId);
                        pre = PredicateBuilder.And(pre, x => (x.MoldId != null && moldIds.Contains((int)x.MoldId)));
                    }
                }
                else
                {
                    // Cross-mold push widens the match to the configured target molds plus the
                    // current one. For example, current mold 5 with targets 7 and 9 accepts nodes
                    // with MoldId 5, 7 or 9. Without targets, or without cross-mold push, only
                    // mold 5 matches.
                    if (currentContentMold.AllowCrossMoldPush)
                    {
                        var targetMoldIds =
                         allowCrossMoldPushTargetContentMoldLogic.GetMany(x => x.CurrentMoldId == currentContentMold.MoldId)
                                     ?.ToList();
                        if (targetMoldIds != null && targetMoldIds.Any())
                        {
                            var intArrayt = targetMoldIds.Select(x => x.MoldId)?.ToList();
                            intArrayt.Add(currentContentMold.MoldId);
                            pre = PredicateBuilder.And(pre, x => intArrayt.Contains(x.MoldId ?? 0));
                        }
                        else
                        {
                            pre = PredicateBuilder.And(pre, x => x.MoldId == currentContentMold.MoldId);
                        }
                    }
                    else
                    {
                        pre = PredicateBuilder.And(pre, x => x.MoldId == currentContentMold.MoldId);
                    }
                }
                // The built predicate is compiled and run in memory over the already loaded group.
                nodes = nodeGroup.Where(pre.Compile())?.ToList();
                // Only when no interface id is given, each matched node's ancestors are gathered
                // and de-duplicated with Compare so every match has a path to the root. These
                // extra ancestors are not in nodes, so the loop below shows them disabled and
                // uncheckable.
                if (dataExchangeInterfaceId <= 0 && nodes != null && nodes.Any())
                {
                    //查询出nodes在所有节点中的所有前辈,包括自身
                    Action<Node> childrenNode = x => allNodes = allNodes.Concat(contentNodeLogic.GetParentNodes(x.NodeId)).Distinct(new Compare()).ToList();
                    nodes.ForEach(childrenNode);

                    if (allNodes != null && allNodes.Any())
                    {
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

            }
            else
            {
                // No permission or mold filter here, and nodes and allNodes are the same list, so
                // every node shown counts as a matched node below.
                allNodes = nodes = nodeGroup.Where(x => x.Archived == false && x.NodeStatus == NodeStatus.Open).ToList();
            }
            var nodeViewModels = contentNodeLogic.BuildTreeNodeNodesList(allNodes, false, false)
                .ToList();
            var externalTreeParentNodes = new List<ExternalTreeParentNode>();
            // The mapping copies MenuNodeViewModel properties onto ExternalTreeParentNode by
            // matching names; the configuration is rebuilt on each call.
            var config = new MapperConfiguration(cfg => cfg.CreateMap<MenuNodeViewModel, ExternalTreeParentNode>());
            IMapper mapper = config.CreateMapper();
            // These are node relations recorded for the interface id. They are read only when
            // moldType is empty, to set Checked.
            var nodeAllowDesignatedSiteRelations = nodeAllowDesignatedSiteRelationLogic.GetMany(n => n.DesignatedSiteId == dataExchangeInterfaceId && n.SiteOrInterface == PushedFilter.SiteInterface)?.ToList();
            foreach (var nodeViewModel in nodeViewModels)
            {
                var exTreeNode = mapper.Map<ExternalTreeParentNode>(nodeViewModel);
                exTreeNode.Enable = true;
                exTreeNode.SiteId = siteId;
                exTreeNode.DataExchangeInterfaceId = dataExchangeInterfaceId;
                if (exTreeNode.ParentId == 0)
                {
                    // A top-level node is hung under its site root, whose TreeParentNodeId is
                    // -siteId.
                    exTreeNode.ParentId = -siteId;
                }
                // An entry outside the filtered set, such as an added ancestor, stays visible for
                // structure but cannot be enabled or checked.
                if (nodes.All(n => n.NodeId != exTreeNode.TreeParentNodeId))
                {
                    exTreeNode.Enable = false;
                    exTreeNode.nocheck = true;
                }
                // A non-content node is disabled, but its checkbox stays unless another rule hides
                // it.
                if (nodes.Exists(n => n.NodeId == exTreeNode.TreeParentNodeId && n.NodeType != NodeType.Content))
                {
                    exTreeNode.Enable = false;
                }
                // A node flagged IsParentAndContentChangeless keeps its enabled state but loses
                // its checkbox.
                if (nodes.Exists(n => n.NodeId == exTreeNode.TreeParentNodeId && n.IsParentAndContentChangeless))
                {
                    exTreeNode.nocheck = true;
                }
                if (string.IsNullOrEmpty(moldType))
                {
                    var site = siteLogic.GetEntity(x => x.SiteId == exTreeNode.SiteId);
                    // A node is checked only if a relation exists for it and its site allows
                    // sending. The site must allow all sites, or allow applied sites and list this
                    // interface id.
                    exTreeNode.Checked = nodeAllowDesignatedSiteRelations != null && nodeAllowDesignatedSiteRelations.Exists(n => n.NodeId == exTreeNode.TreeParentNodeId) && (site.OtherSiteSendPermissionType == OtherSiteSendPermissionType.AllowAllSiteSend || (site.OtherSiteSendPermissionType == OtherSiteSendPermissionType.AllowApplySend && site.SiteAllowDesignatedSiteRelations.ToList().Exists(n => n.DesignatedSiteId == dataExchangeInterfaceId)));
                }
                // The parent flag is kept only when another entry in this tree names this node as
                // parent, so folders with no visible children render as leaves.
                exTreeNode.isParent = exTreeNode.isParent && nodeViewModels.Any(x => x.ParentId == exTreeNode.TreeParentNodeId);
                externalTreeParentNodes.Add(exTreeNode);
            }

            return externalTreeParentNodes;
        }
        private IEnumerable<ExternalTreeParentNode> GetSiteTreeParentNodes(IEnumerable<int> siteIds, int dataExchangeInterfaceId, string moldType)
        {
            var siteTreeParentNodes = new List<ExternalTreeParentNode>();
            // These are site-level relations for the interface id, with IsSiteOrInterface false. A
            // site root is checked when one matches its SiteId.
            var siteAllowDesignatedSiteRelations = siteAllowDesignatedSiteRelationLogic.GetMany(n => n.DesignatedSiteId == dataExchangeInterfaceId && n.IsSiteOrInterface == false)?.ToList();
            var sites = siteLogic.GetMany(s => siteIds.Contains(s.SiteId)).ToList();
            foreach (var site in sites)
            {
                // A site root is never a selectable target in push mode (nocheck when moldType is
                // set). It is checked only in relation mode, when a site relation exists.
                var siteTreeParentNode = new ExternalTreeParentNode
                {
                    TreeParentNodeId = -site.SiteId,
                    ParentId = 0,
                    Name = site.SiteName,
                    IsLeaf = false,
                    Enable = true,
                    SiteId = site.SiteId,
                    DataExchangeInterfaceId = dataExchangeInterfaceId,
                    Checked = string.IsNullOrEmpty(moldType) && siteAllowDesignatedSiteRelations != null && siteAllowDesignatedSiteRelations.Exists(n => n.SiteId == site.SiteId),
                    nocheck = !string.IsNullOrEmpty(moldType),
                    IconSkin = "pushsite",
                    isParent = true
                };
                siteTreeParentNodes.Add(siteTreeParentNode);
            }
            return siteTreeParentNodes;
        }
    }
}
