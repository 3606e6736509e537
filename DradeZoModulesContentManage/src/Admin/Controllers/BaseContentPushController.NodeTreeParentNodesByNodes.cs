/*
 * Builds the node tree used to pick target columns when content is pushed to another site or to a
 * data exchange interface. It keeps only open, unarchived nodes, optionally narrowed to one mold
 * type. For the current site it also pulls in their ancestors, so the tree stays connected. The
 * nodes are ordered by nested-set Left value and passed to contentNodeLogic to build tree entries.
 * Each entry is then mapped to an external form and flagged as enabled, checkable, checked or
 * parent, using node Left/Right ranges and the designated-site relations of the interface.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    ///     添加内容页控制器父基类
    /// </summary>
    /// <typeparam name="TModel"></typeparam>
    /// <typeparam name="TLogic"></typeparam>
    /// <typeparam name="TBaseContentLogic"></typeparam>
    public abstract partial class
        BaseContentPushController<TModel, TLogic, TBaseContentLogic> : AdminSubordinateController<TModel, TLogic> ,
            ICustomSiteConstraint<TModel>,
            ICustomSourceSiteIdConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel>
        where TBaseContentLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        ///     构造内容页节点列表集合。网站平台专用
        /// </summary>
        /// <param name="moldType"></param>
        /// <param name="nodes"></param>
        /// <returns></returns>
        private IEnumerable<ExternalTreeParentNode> SetNodeTreeParentNodesByNodes(List<Node> nodes, string moldType, int dataExchangeInterfaceId)
        {
            var site = siteLogic;
            var nodeAllowDesignatedSiteRelationaLogic = nodeAllowDesignatedSiteRelationLogic;
   
            // The site id is taken from the first node; an empty list gives 0.
            var siteId = nodes
                .Select(x => x.SiteId)
                .FirstOrDefault();

            var  treeParentNodes = new List<ExternalTreeParentNode>();
            var allNodes = new List<Node>();
            if (!string.IsNullOrEmpty(moldType))
            {
                //根据模型类型查询节点
                nodes = nodes
                     .Where(x => !x.Archived && x.NodeStatus == NodeStatus.Open && x.MoldId.HasValue && x.Mold != null && x.Mold.MoldType.ToString() == moldType)
                    .ToList();

                if (dataExchangeInterfaceId <= 0 && nodes != null && nodes.Any())//这个情况下确定是当前站，不是数据交换接口
                {
                    //查询出nodes在所有节点中的所有前辈,包括自身
                    nodes.ForEach(x => allNodes = allNodes.Concat(contentNodeLogic.GetParentNodes(x.NodeId))
                        .Distinct(new Compare())
                        .ToList());

                   
                    if (allNodes != null && allNodes.Any())//还需要加上系统保留的父节点，他们的Mold节点为空，前一个上条件是不判断的
                    {
                        // Adding the filtered nodes back and de-duplicating with Compare keeps
                        // each node exactly once, whether or not GetParentNodes already returned
                        // it.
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
                // Without a mold type, nodes and allNodes hold the same entries, so no entry is
                // later disabled as an ancestor-only node.
                allNodes = nodes = nodes.Where(x => !x.Archived && x.NodeStatus == NodeStatus.Open).ToList();
            }
            
            //升序排序
            allNodes = allNodes.OrderBy(x => x.Left).ToList();

          

            // Ordering by Left lists every parent before its descendants, because a nested-set
            // parent's Left is smaller than that of any node inside it.
            var menuNodeViewModels = contentNodeLogic.BuildTreeNodeNodesList(allNodes);

            // The mapper configuration is rebuilt on every call and only maps TreeParentNode to
            // ExternalTreeParentNode.
            var mapper = new MapperConfiguration(cfg => cfg.CreateMap<TreeParentNode, ExternalTreeParentNode>())
                .CreateMapper();
            // relation holds the node designations recorded for this interface id. It is only read
            // when moldType is empty, to set Checked.
            var relation = nodeAllowDesignatedSiteRelationaLogic.GetMany(n=>n.DesignatedSiteId == dataExchangeInterfaceId && n.SiteOrInterface == PushedFilter.SiteInterface)?.ToList();
            foreach (var item  in menuNodeViewModels)
            {
                var treeParentNode = mapper.Map<TreeParentNode, ExternalTreeParentNode>(item);
                treeParentNode.Enable = true;
                treeParentNode.SiteId = siteId;
                treeParentNode.DataExchangeInterfaceId = dataExchangeInterfaceId;
                
                // For example, with siteId 5 a top-level entry gets ParentId -5. It is then
                // attached to the site rather than to node 0.
                if (treeParentNode.ParentId==0)//使用负数ParentId置顶顶级栏目
                {
                    treeParentNode.ParentId = -siteId; 
                }

                //不在筛选出的节点中的（仅作为前辈节点加入的）节点禁用
                if (nodes.All(n=>n.NodeId!=treeParentNode.TreeParentNodeId))
                {
                    treeParentNode.Enable = false;
                    treeParentNode.nocheck = true;
                }

                //判断节点是否可以选择,外部栏目、单页、外部单页不可选
                if (nodes.Exists(n => n.NodeId == treeParentNode.TreeParentNodeId &&n.NodeType!=NodeType.Content ))
                {
                    var currentNode = nodes.Where(n=>n.NodeId== treeParentNode.TreeParentNodeId).FirstOrDefault();
                    if (currentNode != null)
                    {
                        var enable = false;
                        //判断当前节点是否还有子节点（单页和外部单页没有创建子节点的功能，所以是没有子节点的），如果有子节点则生成可以选择的按钮
                        if (currentNode.Right- currentNode.Left>1)
                        {
                            // Nested-set example: a node with Left 10 and Right 11 has no children
                            // and stays disabled. With Left 10 and Right 20 it is enabled only if
                            // an open, unarchived content node with a mold lies strictly between
                            // 10 and 20 in the same site.
                            enable = contentNodeLogic.Exists(n=>n.SiteId==currentNode.SiteId
                               && !n.Archived && n.NodeStatus == NodeStatus.Open
                               && n.MoldId != null
                               && n.Left > currentNode.Left && n.Right < currentNode.Right
                               && n.NodeType == NodeType.Content);
                        }

                        treeParentNode.Enable = enable;
                    }
                    
                    
                    // Non-content nodes can never be checked themselves, even when enabled to
                    // expand toward selectable content below them.
                    treeParentNode.nocheck = true;
                }
                
                if (string.IsNullOrEmpty(moldType))
                {
                    var treeNodeSite = site.GetEntity(x=>x.SiteId==treeParentNode.SiteId);
                        // Checked needs the node in relation and a permissive site. Allow-all
                        // alone suffices. Allow-apply also needs a site relation that is not an
                        // interface relation and whose DesignatedSiteId equals
                        // dataExchangeInterfaceId, since && binds tighter than || here.
                        treeParentNode.Checked = (relation != null && relation.Exists(n => n.NodeId == treeParentNode.TreeParentNodeId) &&
                                              (treeNodeSite.OtherSiteSendPermissionType == OtherSiteSendPermissionType.AllowAllSiteSend ||
                                               treeNodeSite.OtherSiteSendPermissionType == OtherSiteSendPermissionType.AllowApplySend &&
                                               treeNodeSite.SiteAllowDesignatedSiteRelations.ToList().Exists(s => !s.IsSiteOrInterface && s.DesignatedSiteId == dataExchangeInterfaceId)));
                }
                         
                treeParentNode.IconSkin = treeParentNode.IconSkin;
                
                var currentnode = allNodes.Where(x => x.NodeId == treeParentNode.TreeParentNodeId)
                    .FirstOrDefault();
                // isParent uses the same Right minus Left test. The node is looked up in allNodes,
                // the list the tree entries were built from.
                treeParentNode.isParent = currentnode.Right - currentnode.Left > 1;

                treeParentNodes.Add(treeParentNode);
            }

            // The result has one entry per built tree node, in the order contentNodeLogic returned
            // them.
            return treeParentNodes;
        
           
        
        }
    }
}
