/*
 * Extends the cached node logic with operations on content nodes kept in a nested-set tree, where
 * each node has Left and Right bounds within a site. One part adds designated-site relations in
 * bulk and widens each affected node's send permission before saving the rows. Another keeps a
 * node's template and partial relations up to date. The query methods find public-information
 * nodes, either by department directly or through an administrator's permission-set relations.
 * GetNodeIds works out which nodes a user-group permission covers, and BatchAddNodeUserGroup then
 * writes that permission.
 */
namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using Foundation.Web;
    using Models;
    using DradeZo.Foundation.Data;
    using DradeZo.Modules.Administration.Admin.BusinessLogic;
    using DradeZo.Modules.Common.Admin.BusinessLogic;
    using DradeZo.Modules.Common.Models;
    using DradeZo.Modules.ContentManage.Admin.ViewModels;
    using DradeZo.Modules.ContentManage.Data;

    public partial class NodeLogic : CachedTreeSubordinateLogic<Node, NodeRepository>
    {
        #region NodeAllowDesignatedSiteRelation

        /// <summary>
        /// 批量添加
        /// </summary>
        /// <param name="nodeRelations"></param>
        public void BatchCreate(IList<NodeAllowDesignatedSiteRelation> nodeRelations)
        {
            // Pairs already stored with the same DesignatedSiteIdValue and NodeId are dropped from
            // the input. For example, if node 3 already relates to site value 8, an incoming (3,
            // 8) entry is removed and (3, 9) stays.
            var oldNodeRelations = nodeAllowDesignatedSiteRelationLogic.GetAll();
            if (oldNodeRelations != null && oldNodeRelations.Any())
            {
                nodeRelations = nodeRelations
                    .Where(x => !oldNodeRelations.ToList().Exists(a => a.DesignatedSiteIdValue == x.DesignatedSiteIdValue && a.NodeId == x.NodeId)).ToList();
            }

            if (nodeRelations != null && nodeRelations.Any())
            {
                // Each relation's node comes from its navigation property, or is loaded untracked
                // by NodeId when that property is null. Distinct then removes repeated NodeId/Node
                // pairs.
                var nodes = nodeRelations.Select(x => new {x.NodeId, Node = x.Node ?? GetEntityAsNoTracking(x.NodeId.Value)}).Distinct();
                nodes?.ToList().ForEach(a =>
                    {
                        var entity = a.Node ?? GetEntityAsNoTracking(a.NodeId.Value);
                        if (entity != null)
                        {
                            // Only NotAllowSend is raised to AllowDesignatedSiteSend; any other
                            // send permission type is kept, so adding site relations never narrows
                            // a node's existing permission.
                            entity.SendPermissionType = entity.SendPermissionType == SendPermissionType.NotAllowSend
                                ? SendPermissionType.AllowDesignatedSiteSend
                                : entity.SendPermissionType;
                            Modify(entity);
                        }
                    }
                );

                // The node cache is cleared once, after all modifications, so that tree reads see
                // the new send permission types.
                ClearCache();
            }

            // The relation cache is cleared only after the new rows are saved.
            nodeAllowDesignatedSiteRelationLogic.Repository.AddRange(nodeRelations);
            nodeAllowDesignatedSiteRelationLogic.Repository.Save();
            nodeAllowDesignatedSiteRelationLogic.ClearCache();
        }

        #endregion

        #region Common

        /// <summary>
        /// 更新节点关联的样式、模板、局部
        /// </summary>
        /// <param name="nodeId"></param>
        public void UpdateNodeTemplatePartialRelations(int nodeId)
        {
            // TemplateViewModelFactory builds the node's template view model. The relation logic
            // uses it to refresh the stored style, template and partial links, and the delete
            // method below passes the same model to remove them.
            this.templatePartialRelationLogic.UpdateTemplatePartialRelations(TemplateViewModelFactory(nodeId));
        }

        /// <summary>
        /// 删除节点关联的样式、模板、局部
        /// </summary>
        /// <param name="nodeId"></param>
        public void DeleteNodeTemplatePartialRelations(int nodeId)
        {
            this.templatePartialRelationLogic.DeleteTemplatePartialRelations(TemplateViewModelFactory(nodeId));
        }

        /// <summary>
        /// 获取某节点的层级目录列表
        /// </summary>
        /// <param name="node">指定节点（获取该节点的层级目录列表）</param>
        /// <returns>顶级栏目到本级栏目的列表</returns>
        public List<Node> GetNodeLevelDirectory(Node node)
        {
            var predicate = PredicateBuilder.True<Node>();

            // A node's ancestors have Left no greater and Right no smaller than the node's own, so
            // the node itself matches too. Ordering by Left puts the top level first. For example,
            // root (1,10), child (2,7) and node (3,4) give [root, child, node].
            predicate = predicate.And(x => x.NodeStatus != NodeStatus.Close && x.Left <= node.Left && x.Right >= node.Right&&x.SiteId==node.SiteId);

            return GetMany(predicate).OrderBy(o => o.Left).ToList();
        }

        /// <summary>
        /// 获取某节点的层级目录列表
        /// </summary>
        /// <param name="node">指定节点（获取该节点的层级目录列表）</param>
        /// <returns>顶级栏目到本级栏目的列表</returns>
        public List<Node> GetNodeLevelDirectoryNoMySelf(Node node)
        {
            var predicate = PredicateBuilder.True<Node>();

            predicate = predicate.And(x => x.NodeStatus != NodeStatus.Close && x.Left <= node.Left && x.Right >= node.Right && x.SiteId == node.SiteId);

            return GetMany(predicate).OrderBy(o => o.Left).ToList();
        }
        #endregion

        #region 公共信息Tree
        /// <summary>
        /// 获取公共信息分类节点
        /// </summary>
        /// <param name="departmentId"></param>
        /// <param name="moldId"></param>
        /// <param name="searchValue"></param>
        /// <returns></returns>
        public IEnumerable<Node> GetPublicInformationNode(int departmentId, int? moldId = null, string searchValue = null)
        {
            // Only nodes whose mold has MoldType PublicInformation qualify. The IDs are put into a
            // list so that Contains can be used inside the predicate.
            var publicInformationMoldIds = contentMoldLogic.GetMany(m => m.MoldType == MoldType.PublicInformation).Select(m => m.MoldId).ToList();


            Expression<Func<Node, bool>> predicate = (sc => true);
            // A department ID of zero or below is replaced by the lowest DepartmentId known to
            // dispatchDepartmentLogic.
            if (departmentId <= 0)
            {
                //默认获取部门编号最小的部门
                departmentId = dispatchDepartmentLogic.GetAll().Min(s => s.DepartmentId);

            }
            predicate = predicate.And(n =>n.DepartmentId==departmentId && n.NodeType != NodeType.Link && !n.IsParentAndContentChangeless && n.MoldId.HasValue && publicInformationMoldIds.Contains(n.MoldId.Value));

            if (moldId.HasValue)
            {
                
                predicate = predicate.And(sc => sc.MoldId == moldId);
            }
            // The filters combine as (base filters AND a case-insensitive name match) OR, when the
            // search is numeric, an exact NodeId match. The OR branch does not check
            // IsParentAndContentChangeless or moldId. So a search for "42" can also return node 42
            // under another public-information mold.
            if (!string.IsNullOrEmpty(searchValue))
            {
                predicate = predicate.And(n => n.NodeName.ToLower().Contains(searchValue.ToLower()));

                if (int.TryParse(searchValue, out var nodeId))
                {
                    predicate = predicate.Or(n => n.NodeId == nodeId && n.NodeType != NodeType.Link && n.DepartmentId==departmentId && publicInformationMoldIds.Contains(n.MoldId.Value));
                }
            }
            return GetMany(predicate);
        }

        public IEnumerable<MenuNodeViewModel> GetPublicInformationNodeTree(int departmentId, int? moldId, string searchValue)
        {
            var result = GetPublicInformationNode(departmentId, moldId, searchValue);
            return BuildTreeNodeNodesList(result, false, false);
        }
        #endregion

        #region 权限管理 公共信息树(一般模型（非拥有审核权限），一般用户（审核权限）-->获取内容管理权限节点树)
        public IEnumerable<Node> GetPermissionPublicInformationNodeTree(int administratorId, int departmentId, int? moldId = null, string searchValue = null)
        {

            var publicInformationMoldIds = contentMoldLogic.Repository.GetMany(m => m.MoldType == MoldType.PublicInformation).Select(m => m.MoldId).ToList();

            // An unknown department ID returns an empty list rather than null.
            var department= dispatchDepartmentLogic.GetEntity(d => d.DepartmentId == departmentId);
            if (department != null)
            {
                // Nodes are reached through the administrator's permission-set relations and must
                // match the department's site and ID. Filters applied after AsEnumerable run in
                // memory and are deferred until the caller enumerates the result.
                var result = nodePermissionSetRelationLogic.GetAll()
                    .Where(n => n.Node.SiteId == department.SiteId && n.AdministratorId == administratorId && n.Node != null &&
                               n.Node.DepartmentId.HasValue && n.Node.DepartmentId == departmentId && n.Node.MoldId.HasValue && publicInformationMoldIds.Contains(n.Node.MoldId.Value))
                    .Select(s => s.Node).AsEnumerable();

                if (moldId.HasValue)
                {
                    result = result.Where(n => n.MoldId == moldId.Value);
                }
                if (!string.IsNullOrEmpty(searchValue))
                {
                    if (int.TryParse(searchValue, out int nodeId))
                    {
                        result = result.Where(n => n.NodeName.ToLower().Contains(searchValue.ToLower()) ||(n.NodeId==nodeId && n.NodeType!=NodeType.Link));

                    }
                    else
                    {
                        result = result.Where(n => n.NodeName.ToLower().Contains(searchValue.ToLower()));
                    }
                }

                // One administrator can have several permission-set relations on the same node, so
                // grouping by NodeId keeps each node only once.
                result = result.GroupBy(n => n.NodeId).Select(g => g.First());

                return result;
            }
            else
            {
                return new List<Node>();
            }

        }

       #endregion

        /// <summary>
        /// 获取节点ID
        /// </summary>
        /// <param name="nodeId"></param>
        /// <param name="coverDescendantNodes"></param>
        /// <returns></returns>
        public List<int> GetNodeIds(int nodeId,bool coverDescendantNodes)
        {
            var nodeIds = new List<int>() { nodeId };
            if (coverDescendantNodes)
            {
                // If there are child nodes, their IDs replace the list instead of being added to
                // it. Whether nodeId itself stays in the result depends on what GetChildNodeList
                // returns. With no children, the result is just [nodeId].
                var childList = GetChildNodeList(nodeId).ToList();
                if (childList.Any() && childList.Count > 0)
                {
                    nodeIds = childList.Select(c => c.NodeId).ToList();
                }
            }

            return nodeIds;
        }
        #region 栏目对应用户组权限管理

        /// <summary>
        /// 批量增加栏目用户组
        /// </summary>
        /// <param name="node"></param>
        public void BatchAddNodeUserGroup(Node node)
        {
            var nodeviewModel=new  NodeUserGroupViewModel()
            {
                NodeId = node.NodeId,
                NodeUserGroupListPurview = node.NodeUserGroupListPurview,
                NodeUserGroupContentPurview=node.NodeUserGroupContentPurview,
                PurviewType=node.PurviewType,
                PurviewCoverDescendantNodes=node.PurviewCoverDescendantNodes,
                NodeUserGroupContributePurview = node.NodeUserGroupContributePurview,
                UserGroupContributePurviewType= node.UserGroupContributePurviewType
            };

           
            var nodeIds = GetNodeIds(nodeviewModel.NodeId,nodeviewModel.PurviewCoverDescendantNodes);
            BatchAddNodeUserGroupPurview(nodeviewModel, nodeIds);
            // The user-group permission cache is cleared after the write, so later reads see the
            // new entries.
            nodeUserGroupPurviewLogic.ClearCache();
        }
     
        #endregion
    }
}
