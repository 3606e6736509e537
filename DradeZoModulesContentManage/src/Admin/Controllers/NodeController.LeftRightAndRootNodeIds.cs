/*
 * Private helpers for the node admin controller, working on nested-set trees where each node's
 * Left and Right bound its descendants. UpdateNodeLeftRight shifts the bounds of a node's returned
 * child list when the node becomes top-level and then saves only the shifted nodes that now share
 * a bound with another node of the site. SetIsSuperAdminAndAdministratorId caches the current
 * admin's rights in controller fields. SetContentChangelessDynamicMetadata adjusts how the
 * ContentChangeless flag is shown by node type. GetRootNodeIDAndMasterNodeID maps each node to its
 * depth-0 and depth-1 ancestors by bound containment.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 栏目管理
    /// </summary>
    public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
    {
        /// <summary>更新节点树中左树节点的左右。
        /// 此方法主要是为了解决。旧栏目无上级栏目，设置出现问题以后，使用此方法，处理左右值没有更改的情况。
        /// </summary>
        /// <param name="node">修改后节点属性。</param>
        private void UpdateNodeLeftRight(Node node)
        {
            // Null or empty results skip the whole update.
            var nodeList = Logic.GetChildNodeListNoCache(node)?.ToList();
            //修改为主栏目。
            if ((node.ParentId is null or <= 0) && nodeList != null && nodeList.Any())
            {
                var siteId = nodeList[0].SiteId;
                // Finds the largest Left among same-site nodes that sit before the edited node;
                // the int? cast makes Max return null instead of throwing when none exist.
                var maxNodesLeft = Logic.AsNoTracking().Where(c => c.SiteId == siteId && c.Left < node.Left)
                                                    .Max(c => (int?)c.Left);
                // Despite its name, this is the smallest Left in the list, compared against the
                // preceding Left to detect a gap other than 2.
                var maxNewNodeListLeft = nodeList.Min(c => c.Left);
                //未更新左树左右值。
                if (maxNodesLeft.HasValue && maxNewNodeListLeft - maxNodesLeft.Value != 2)
                {
                    //更新自己和他的后代
                    nodeList.ForEach(c =>
                    {
                        // Example: preceding Left 5, list Left 6 gives 6 - 5 = 1, so every Left
                        // and Right in the list rises by 2 (6 becomes 8).
                        c.Left = c.Left + 2;
                        c.Right = c.Right + 2;
                    });
                    //获取栏目下所有的栏目，不使用分类。
                    var allNodes = Logic.GetMany(SearchParameters.CreateByRule(ModelTypeData.GetSuperordinateIdName(), siteId));
                    // Keeps shifted nodes whose new Left or Right matches any bound of a different
                    // node with a different pair, so only colliding nodes are written.
                    var updateNodeList = nodeList.Where(c => allNodes.Any(x =>
                          c.NodeId != x.NodeId &&
                          !(x.Left == c.Left && x.Right == c.Right) && (
                              x.Left == c.Left || x.Right == c.Left || x.Left == c.Right || x.Right == c.Right
                          ))).ToList();
                    Logic.BatchUpdatePosition(updateNodeList);
                }
            }
        }


        private void SetIsSuperAdminAndAdministratorId()
        {
            // Site administrators get the same flag as super admins.
            isSuperAdmin = SiteContext.Current.Admin.IsSuperAdmin || SiteManager.SiteAuthorize() == SiteUserIdentity.网站管理员;
            administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
        }

        /// <summary>
        /// 显示/编辑页面设置特殊属性。
        /// </summary>
        private void SetContentChangelessDynamicMetadata(Node model)
        {
            // Other node types leave the metadata unchanged.
            if (model.NodeType == NodeType.Single)
            {
                // An empty ToolTip replaces any default hint for single-page nodes.
                var additionalValues = new Dictionary<string, object> { ["ToolTip"] = string.Empty };
                InjectPropertyDynamicMetadata<bool>(n => n.ContentChangeless, new DynamicPropertySetting { DisplayName = "禁止在内容采编发中栏节点树中点击修改", AdditionalValues = additionalValues });
            }
            else if (model.NodeType == NodeType.Link)
            {
                // Link nodes hide the flag from the edit form.
                InjectPropertyDynamicMetadata<bool>(n => n.ContentChangeless, new DynamicPropertySetting { ShowForEdit = false });
            }
        }

        /// <summary>
        /// 获取一级栏目和二级栏目的id
        /// </summary>
        /// <param name="nodeList">节点列表</param>
        /// <returns>根节点和主栏目节点ID</returns>
        private List<(int id, int? rootNodeId, int? masterNodeId)> GetRootNodeIDAndMasterNodeID(List<Node> nodeList)
        {
            //遍历节点列表
            var resList = new List<(int id, int? rootNodeId, int? masterNodeId)>();
            // Each node scans the whole list twice, so cost grows with the square of the list
            // size.
            foreach (var node in nodeList)
            {
                //获取根节点栏目
                var rootNode = nodeList.Find(x => x.Left <= node.Left && x.Right >= node.Right && x.Depth == 0 && x.SiteId == node.SiteId);
                //获取主栏目
                var masterNode = nodeList.Find(x => x.Left <= node.Left && x.Right >= node.Right && x.Depth == 1 && x.SiteId == node.SiteId);
                int? rootNodeId = null;
                int? masterNodeId = null;
                if (node.Depth == 0)
                {
                    rootNodeId = node.NodeId;
                }
                else if (node.Depth == 1)
                {
                    rootNodeId = rootNode?.NodeId;
                    masterNodeId = node.NodeId;
                }
                else if (node.Depth >= 2)
                {
                    rootNodeId = rootNode?.NodeId;
                    masterNodeId = masterNode?.NodeId;
                }

                // Nodes with no resolved root or master, such as deep nodes whose ancestors are
                // absent from the list, are left out of the result.
                if (rootNodeId.HasValue || masterNodeId.HasValue)
                {
                    resList.Add((node.NodeId, rootNodeId, masterNodeId));
                }
            }

            return resList;
        }
    }
}
