/*
 * Builds and filters the node tree data used by the content admin, checks node permissions, and
 * turns submitted permission settings into relation records. Several helpers work together on tree
 * pickers. GetSiteTreeParentNodes makes one root entry per site with the negated site id.
 * SetReferenceNodeTreeParentNodes hangs each node group's roots under the entry whose id is the
 * negated group key. GetEnableTreeParentNodes then keeps the enabled entries plus every ancestor
 * they need, using BuildParentNodes to walk upward. Node ids are split into blocks of 100000 per
 * site, which GetCurrentCreateId and CheckNodeIdLimit both rely on.
 */
namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    using Foundation.Mvc;
    using Foundation.Web;
    using Models;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Utilities;
    using ViewModel;
    using ViewModels;
    using Admin;

    /// <summary>
    /// 内容模块-节点业务
    /// </summary>
    public partial class NodeLogic
    {
        #region 私有方法

        /// <summary>
        /// 生成从根部到目标节点的树型
        /// </summary>
        /// <param name="nodeList"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        private List<TreeMoldNode> SetParentNode(List<TreeMoldNode> nodeList, TreeMoldNode node)
        {
            // Marks this node, then finds the entry whose id equals its ParentId and recurses
            // upward. The walk stops at the top, or at an ancestor that is already visible, so
            // each chain is walked only as far as needed.
            node.Visible = true;
            TreeMoldNode moldNode = nodeList.Find(n => n.TreeParentNodeId == node.ParentId);
            if (node.Visible && moldNode != null && !moldNode.Visible)
            {
                SetParentNode(nodeList, moldNode);
            }

            // ToList returns a new list that holds the same node objects, so the Visible flags set
            // above show through the caller's list too.
            return nodeList.ToList();
        }

        /// <summary>
        /// 获取节点权限
        /// </summary>
        /// <param name="nodeId">节点ID</param>
        /// <param name="permission">权限</param>
        /// <returns></returns>
        private bool GetPermission(int nodeId, string permission)
        {
            // Ids of zero or below never grant access, and GetEntity is not called for them.
            if (nodeId <= 0)
            {
                return false;
            }

            Node node = GetEntity(nodeId);
            // A site administrator of the node's site passes every check, without any relation
            // lookup.
            bool isSuperAdmin = siteProvider.SiteAuthorize(node.SiteId) == SiteUserIdentity.网站管理员;
            if (isSuperAdmin)
            {
                return true;
            }

            int adminId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            var relationRoles = nodePermissionSetRelationLogic
                .GetMany(t => t.AdministratorId == adminId && nodeId == t.NodeId)
                .ToList();

            NodePermissionSetPermissionLogic permissionLogic = nodePermissionSetPermissionLogic;
            var permissionSetIds = permissionLogic.GetRoleIdsByPurview(permission);
            // First looks for a grant on this exact node through any permission set that carries
            // the requested permission.
            bool result = relationRoles.Any(n => permissionSetIds.Contains(n.NodePermissionSetId) && n.NodeId == nodeId);
            if (!result)
            {
                // If there is no node-level grant, a site-wide grant through a matching permission
                // set in the node's site is enough.
                var allRelationRoles = nodePermissionSetAllRelationLogic
                    .GetMany(t => t.AdministratorId == adminId && node.SiteId == t.SiteId)
                    .ToList();
                result = allRelationRoles.Any(n => permissionSetIds.Contains(n.NodePermissionSetId));
            }

            return result;
        }

        /// <summary>
        /// 设置外键数据
        /// </summary>
        /// <param name="nodeGroup">节点分组</param>
        /// <param name="moldType">模型分类</param>
        /// <returns>外键列表</returns>
        private IEnumerable<ExternalTreeParentNode> SetReferenceNodeTreeParentNodes(IGrouping<int, Node> nodeGroup, string moldType)
        {
            // Ids of the molds whose MoldType text equals the moldType argument; only content
            // nodes using one of these molds stay selectable.
            var moldIds = contentMoldLogic.GetMany(x => x.MoldType.ToString() == moldType).Select(x => x.MoldId);
            List<Node> nodes = nodeGroup.Where(n => n.NodeType == NodeType.Content && n.MoldId.HasValue && moldIds.Contains(n.MoldId.Value)).ToList();
            List<ContentMold> allMold = contentMoldLogic.GetAll().ToList();
            // The whole group is kept in the tree, so non-matching nodes still appear as structure
            // for the selectable ones.
            var treeParentNodes = nodeGroup.BuildTreeParentList(m => m.NodeName, m => m.NodeId).ToList();
            var mapper = new AutoMapper.MapperConfiguration(cfg =>
                        cfg.CreateMap<DradeZo.Foundation.Web.TreeParentNode, ExternalTreeParentNode>()).CreateMapper();
            var result = new List<ExternalTreeParentNode>();
            // If no node in the group matches, the group adds no entries at all, not even disabled
            // ones.
            if (nodes.Count > 0)
            {
                foreach (var treeParentNode in treeParentNodes)
                {
                    if (treeParentNode.ParentId == 0)
                    {
                        // A root entry of the group gets the negated group key as its parent. For
                        // key 5 it hangs under id -5, which is the id GetSiteTreeParentNodes gives
                        // site 5.
                        var max = -nodeGroup.Key;
                        treeParentNode.ParentId = max;
                    }

                    // Entries outside the filtered list stay in the tree but cannot be picked.
                    if (nodes.All(n => n.NodeId != treeParentNode.TreeParentNodeId))
                    {
                        treeParentNode.Enable = false;
                    }
                    
                    var externalTreeParentNode = mapper.Map<DradeZo.Foundation.Web.TreeParentNode, ExternalTreeParentNode>(treeParentNode);
                    // Looks up the mold of the matching node. For disabled entries no node
                    // matches, so MoldTypeId is left unset.
                    var nodeMold = allMold.FirstOrDefault(x=> x.MoldId == nodes.FirstOrDefault(n => n.NodeId == treeParentNode.TreeParentNodeId)?.MoldId);
                    if (nodeMold != null)
                    {
                        externalTreeParentNode.MoldTypeId = (int)nodeMold.MoldType;
                    }
                    result.Add(externalTreeParentNode);
                }
            }

            return result;
        }

        /// <summary>
        /// 设置外键数据
        /// </summary>
        /// <param name="siteIds">站点ID列表</param>
        /// <returns>外键列表</returns>
        private IEnumerable<ExternalTreeParentNode> GetSiteTreeParentNodes(IQueryable<int> siteIds)
        {
            var result = new List<ExternalTreeParentNode>();
            var sites = siteLogic.GetMany(s => siteIds.Contains(s.SiteId)).ToList();
            foreach (var site in sites)
            {
                // Site entries use negative ids, so they never clash with node ids, which are
                // positive.
                var siteTreeParentNode = new ExternalTreeParentNode
                {
                    TreeParentNodeId = -site.SiteId,
                    ParentId = 0,//设置为固定值
                    Name = site.SiteName,
                    IsLeaf = false,//设置为固定值
                    Enable = true//设置为固定值
                };
                result.Add(siteTreeParentNode);
            }

            return result;
        }

        /// <summary>
        /// 设置外键数据是否可用
        /// </summary>
        /// <param name="treeParentNodes">整理之前栏目节点</param>
        /// <returns>外键列表</returns>
        private IEnumerable<ExternalTreeParentNode> GetEnableTreeParentNodes(List<ExternalTreeParentNode> treeParentNodes)
        {
            // Two separate lists: one is grown with ancestors while the other is looped over, so
            // the loop is not changed as it runs.
            var enableTreeParentNodes = treeParentNodes.FindAll(t => t.Enable);
            var sourceTreeParentNodes = treeParentNodes.FindAll(t => t.Enable);
            foreach (var checkNode in sourceTreeParentNodes)
            {
                // BuildParentNodes adds into the same list it is given, so reassigning keeps the
                // same growing list.
                enableTreeParentNodes = BuildParentNodes(treeParentNodes, enableTreeParentNodes, checkNode);
            }

            // Sites come first, ordered by descending negative id, so -1, -2, -3 gives ascending
            // site ids. Nodes follow in ascending id order. An entry with id 0 would be dropped.
            var sites = enableTreeParentNodes.FindAll(e => e.TreeParentNodeId < 0).OrderByDescending(e => e.TreeParentNodeId).ToList();
            var nodes = enableTreeParentNodes.FindAll(e => e.TreeParentNodeId > 0).OrderBy(e => e.TreeParentNodeId).ToList();
            return sites.Concat(nodes);
        }

        /// <summary>
        /// 设置父节点是否可用
        /// </summary>
        /// <param name="sourceNodes">树形节点数据</param>
        /// <param name="targetNodes">可用的树形节点数据</param>
        /// <param name="checkNode">检测节点</param>
        private List<ExternalTreeParentNode> BuildParentNodes(List<ExternalTreeParentNode> sourceNodes, List<ExternalTreeParentNode> targetNodes, ExternalTreeParentNode checkNode)
        {
            // Climbs by ParentId until no entry has that id, as with the ParentId 0 of site
            // entries. Ancestors are added even if disabled, so enabled entries stay reachable in
            // the tree.
            var parentNode = sourceNodes.Find(t => t.TreeParentNodeId == checkNode.ParentId);
            if (parentNode != null)
            {
                if (!targetNodes.Exists(t => t.TreeParentNodeId == parentNode.TreeParentNodeId))
                {
                    targetNodes.Add(parentNode);
                }

                BuildParentNodes(sourceNodes, targetNodes, parentNode);
            }

            return targetNodes;
        }

        /// <summary>
        /// Creates one relation for each submitted relation and each administrator. For 2 relations
        /// and 3 administrators, that is up to 6 records.
        /// </summary>
        private IList<NodePermissionSetRelation> InitNodePermissionSetRelations(NodePermissionRelationsViewModel model, List<NodePermissionSetRelation> currentSitePermissionSetRelations)
        {
            var sitePermissionSetRelations = new List<NodePermissionSetRelation>();
            // A null relation list gives an empty result.
            if (model.NodePermissionSetRelations != null)
            {
                foreach (NodePermissionSetRelation relation in model.NodePermissionSetRelations)
                {
                    foreach (var administratorId in model.AdministratorIds)
                    {
                        // Without Append every combination is returned. With Append, combinations
                        // already in the current site's relations are skipped, so only new ones
                        // are added.
                        if (!model.Append)
                        {
                            sitePermissionSetRelations.Add(new NodePermissionSetRelation { AdministratorId = administratorId, NodeId = relation.NodeId, NodePermissionSetId = relation.NodePermissionSetId });
                        }
                        else
                        {
                            if (!currentSitePermissionSetRelations.Any(t => t.AdministratorId == administratorId && t.NodeId == relation.NodeId && t.NodePermissionSetId == relation.NodePermissionSetId && t.AdministratorId != null))
                            {
                                sitePermissionSetRelations.Add(new NodePermissionSetRelation { AdministratorId = administratorId, NodeId = relation.NodeId, NodePermissionSetId = relation.NodePermissionSetId });
                            }
                        }
                    }
                }
            }
            return sitePermissionSetRelations;
        }

        /// <summary>
        /// Site-wide counterpart of InitNodePermissionSetRelations. The site always comes from the
        /// current context, and only NodePermissionSetId is read from each submitted relation.
        /// </summary>
        private IList<NodePermissionSetAllRelation> InitNodePermissionSetAllRelations(NodePermissionRelationsViewModel model, List<NodePermissionSetAllRelation> currentSitePermissionSetAllRelations)
        {
            var sitePermissionSetAllRelations = new List<NodePermissionSetAllRelation>();
            var currentSiteId = SiteContext.Current.SiteId;
            if (model.NodePermissionSetAllRelations != null)
            {
                foreach (var relation in model.NodePermissionSetAllRelations)
                {
                    foreach (var administratorId in model.AdministratorIds)
                    {
                        if (!model.Append)
                        {
                            sitePermissionSetAllRelations.Add(new NodePermissionSetAllRelation { AdministratorId = administratorId, SiteId = currentSiteId, NodePermissionSetId = relation.NodePermissionSetId });
                        }
                        else
                        {
                            if (!currentSitePermissionSetAllRelations.Any(t => t.AdministratorId == administratorId && t.SiteId == currentSiteId && t.NodePermissionSetId == relation.NodePermissionSetId && t.AdministratorId != null))
                            {
                                sitePermissionSetAllRelations.Add(new NodePermissionSetAllRelation { AdministratorId = administratorId, SiteId = currentSiteId, NodePermissionSetId = relation.NodePermissionSetId });
                            }
                        }
                    }
                }
            }
            return sitePermissionSetAllRelations;
        }

        /// <summary>
        /// 获取当前站点的最大ID值加1
        /// </summary>
        /// <returns>当前站点的最大ID值加1</returns>
        private int GetCurrentCreateId(int siteId = 0)
        {
            // Zero means the current site.
            if (siteId == 0)
            {
                siteId = SiteContext.Current.SiteId;
            }

            // Each site owns a block of 100000 node ids. For site 3 the bounds given are 200000
            // and 299999.
            var siteNodeRange = new Block<int>((siteId - 1) * 100000, siteId * 100000 - 1);
            // Reads the largest NodeId of the site that lies inside its block.
            int maxId = AddHelpers.GetCurrentMaxPrimaryKey(Repository, o => o.SiteId == siteId && o.NodeId >= siteNodeRange.IdMin && o.NodeId < siteNodeRange.IdMax, o => o.NodeId);
            // When the site has no nodes in its block yet, the block's lower bound is returned.
            if (maxId < siteNodeRange.IdMin)
            {
                maxId = siteNodeRange.IdMin;
            }
            return maxId;
        }

        /// <summary>
        /// 检测节点是否超出最大限制
        /// </summary>
        /// <param name="node"></param>
        private void CheckNodeIdLimit(Node node)
        {
            // For site 2, any NodeId above 199999 is past the site's block and throws.
            if (node.NodeId > node.SiteId * 100000 - 1 && node.SiteId == node.SiteId)
            {
                throw new Exception("当前节点已超过最大值，请联系管理员。");
            }
        }

        #endregion
    }
}
