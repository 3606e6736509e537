/*
 * Bulk-assigns user-group purviews to nodes and works out which node ids and site ids an
 * administrator may reach. Access checks combine three sources: global or site super-admin status,
 * whole-site grants read through nodePermissionSetAllRelationLogic, and per-node grants read
 * through nodePermissionSetRelationLogic. Most lookups read SiteContext.Current, so they need a
 * current administrator. The batch method builds new purview rows in memory, deletes the old rows,
 * creates the new ones, refreshes the purview list and then clears the caches of both logics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class NodeLogic : CachedTreeSubordinateLogic<Node, NodeRepository>
    {
        /// <summary>
        /// 批量栏目添加用户组权限
        /// </summary>
        /// <param name="nodeUserGroup">权限视图</param>
        /// <param name="nodeIdList">栏目列表</param>
        public void BatchAddNodeUserGroupPurview(NodeUserGroupViewModel nodeUserGroup, List<int> nodeIdList)
        {
            // Loads the existing purview rows for all target nodes once, so the loops below can
            // read each group's earlier flags from memory instead of querying per node.
            var nodeUserGroupList =
                nodeUserGroupPurviewLogic.GetMany(x => nodeIdList.Contains(x.NodeId.Value)).ToList();

            //权限为验证权限
            if (nodeUserGroup.PurviewType == PurviewType.Authentication)
            {
                // Collects one new row per (user group, node) pair. Content-purview groups are
                // added first, and list-purview groups are then merged into those rows.
                var userGroups = new List<NodeUserGroupPurview>();
                //添加前台内容权限
                if (nodeUserGroup.NodeUserGroupContentPurview != null && nodeUserGroup.NodeUserGroupContentPurview.Any())
                {
                    foreach (var nodeUserGroupContent in nodeUserGroup.NodeUserGroupContentPurview)
                    {
                        foreach (var nodeId in nodeIdList)
                        {
                            var nodeUserGroupPurview = new NodeUserGroupPurview();
                            var nodePurview =
                                nodeUserGroupList.FirstOrDefault(
                                    x => x.UserGroupId == nodeUserGroupContent.UserGroupId && x.NodeId == nodeId);
                            // In append mode the row keeps the stored list and contribute flags
                            // for this group and node, so only the content flag changes. Otherwise
                            // those flags stay at their defaults.
                            if (nodeUserGroup.PurviewAppend && nodePurview != null)
                            {
                                nodeUserGroupPurview.ListPurview = nodePurview.ListPurview;
                                nodeUserGroupPurview.ContributePurview = nodePurview.ContributePurview;
                            }
                            // Id 0 marks a new record. The deletion step below removes the old
                            // rows before this one is created.
                            nodeUserGroupPurview.Id = 0;
                            nodeUserGroupPurview.NodeId = nodeId;
                            nodeUserGroupPurview.UserGroupId = nodeUserGroupContent.UserGroupId;
                            nodeUserGroupPurview.ContentPurview = true;
                            userGroups.Add(nodeUserGroupPurview);
                        }
                    }
                }
                //添加列表权限
                if (nodeUserGroup.NodeUserGroupListPurview != null && nodeUserGroup.NodeUserGroupListPurview.Any())
                {
                    foreach (var nodeUserGroupContent in nodeUserGroup.NodeUserGroupListPurview)
                    {
                        // This is a deferred query over userGroups and is re-run on each use. A
                        // group that already got content rows has the list flag set on those rows
                        // instead of getting a second row.
                        var purviews =
                            userGroups.Where(x => x.UserGroupId == nodeUserGroupContent.UserGroupId);
                        if (purviews.Any())
                        {
                            foreach (var nodeId in nodeIdList)
                            {
                                // Content rows were added for every node in nodeIdList for each
                                // content group, so each nodeId finds its row here.
                                var purview = purviews.FirstOrDefault(x => x.NodeId == nodeId);
                                purview.ListPurview = true;
                            }
                        }
                        else
                        {
                            foreach (var nodeId in nodeIdList)
                            {
                                // A group that appears only in the list purview gets new rows with
                                // the list flag. In append mode these rows carry over the stored
                                // content and contribute flags.
                                var nodeUserGroupPurview = new NodeUserGroupPurview();
                                var nodePurview =
                                    nodeUserGroupList.FirstOrDefault(
                                        x => x.UserGroupId == nodeUserGroupContent.UserGroupId && x.NodeId == nodeId);
                                if (nodeUserGroup.PurviewAppend && nodePurview != null)
                                {
                                    nodeUserGroupPurview.ContentPurview = nodePurview.ContentPurview;
                                    nodeUserGroupPurview.ContributePurview = nodePurview.ContributePurview;
                                }
                                nodeUserGroupPurview.Id = 0;
                                nodeUserGroupPurview.NodeId = nodeId;
                                nodeUserGroupPurview.UserGroupId = nodeUserGroupContent.UserGroupId;
                                nodeUserGroupPurview.ListPurview = true;
                                userGroups.Add(nodeUserGroupPurview);
                            }
                        }
                    }
                }
                // Append mode deletes only the rows of the groups being rewritten, because their
                // earlier flags are already copied into the new rows. Otherwise the deletion is
                // driven by the whole view model. Example: groups 3 and 5 on nodes 10 and 11 build
                // four rows, and groupIds becomes 3,3,5,5.
                if (nodeUserGroup.PurviewAppend && userGroups.Count() > 0)
                {
                    var groupIds = userGroups.Select(x => x.UserGroupId.Value).ToList();
                    nodeUserGroupPurviewLogic.BatchDeleteNodeUserGroupPurview(groupIds, nodeIdList);
                }
                else
                {
                    nodeUserGroupPurviewLogic.BatchDeleteNodeUserGroupPurview(nodeUserGroup, nodeIdList);
                }
                // Creating after deleting leaves each group/node pair with just the newly built
                // row.
                nodeUserGroupPurviewLogic.BatchCreate(userGroups);
            }
            // This runs for every purview type, not only authentication. Both caches are cleared
            // last so later reads see the new rows.
            UpdateNodeUserGroupPurviewList(nodeUserGroup, nodeIdList);
            nodeUserGroupPurviewLogic.ClearCache();
            ClearCache();
        }

        /// <summary>
        /// 获得指定栏目下的权限栏目列表
        /// </summary>
        /// <param name="nodeId">栏目Id</param>
        /// <param name="moldId">模型Id</param>
        /// <param name="moldType">模型类型</param>
        /// <returns></returns>
        public int[] GetNodeIds(int? nodeId, int moldId = 0, MoldType? moldType = null)
        {
            // A null nodeId becomes 0. The child node ids are then narrowed to the nodes the
            // permission relations allow.
            var nodeIds = GetChildNodeList(nodeId.GetValueOrDefault(), moldId, moldType);
            return nodePermissionSetRelationLogic.GetPermissionNodeIds(nodeIds);
        }

        /// <summary>
        /// 获得指定站点指定栏目下的栏目列表
        /// </summary>
        /// <param name="siteId">站点Id</param>
        /// <param name="nodeId">栏目Id</param>
        /// <param name="moldId">模型Id</param>
        /// <param name="moldType">模型类型</param>
        /// <returns></returns>
        public int[] GetSiteNodeIds(int siteId, int? nodeId, int moldId = 0, MoldType? moldType = null)
        {
            // Same as GetNodeIds, but the children come from the given site and siteId is also
            // passed to the permission filter.
            var nodeIds = GetSiteChildNodeList(siteId, nodeId.GetValueOrDefault(), moldId, moldType);
            return nodePermissionSetRelationLogic.GetPermissionNodeIds(nodeIds, siteId);
        }

        /// <summary>
        /// 获得指定站点的栏目ID列表
        /// </summary>
        /// <param name="siteId">站点Id</param>
        /// <returns></returns>
        public int[] GetSiteNodeIds(int siteId)
        {
            // Delegates to the GetPermissionNodeIds overload that takes the site id.
            return GetPermissionNodeIds(siteId);
        }

        /// <summary>
        /// 获得指定站点的栏目ID列表
        /// </summary>
        /// <param name="siteId">站点Id</param>
        /// <returns></returns>
        public int[] GetSiteNodeIds(int siteId, bool isSuperAdmin, int administratorId)
        {
            // Passing false and 0 means "use the current administrator", so both values are read
            // from SiteContext. If that read throws, the error is logged and the values stay false
            // and 0, so the call falls through to the per-node lookup for administrator 0.
            if (!isSuperAdmin && administratorId == 0)
            {
                try
                {
                    isSuperAdmin = SiteContext.Current.Admin.IsSuperAdmin || SiteManager.SiteAuthorize() == SiteUserIdentity.网站管理员;
                    administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
                }
                catch (Exception ex)
                {
                    logger.AddFileLog(ex);
                }
            }

            // A super admin, or an administrator holding a whole-site permission relation for this
            // site, receives every node in the site.
            if (isSuperAdmin || nodePermissionSetAllRelationLogic.CheckNodePermissionSetAllRelation(siteId, administratorId))
            {
                return GetMany(n => n.SiteId == siteId).Select(n => n.NodeId).ToArray();
            }

            // Otherwise the result is the node ids from this administrator's per-node relations,
            // limited to nodes of this site and deduplicated.
            var siteNodeIds = GetMany(n => n.SiteId == siteId).Select(n => n.NodeId).ToArray();
            var adminNodeIds = nodePermissionSetRelationLogic.GetMany(t => t.AdministratorId == administratorId && siteNodeIds.Contains(t.NodeId)).Select(t => t.NodeId).Distinct();
            return adminNodeIds.ToArray();
        }

        /// <summary>
        /// 保存栏目权限集
        /// </summary>
        /// <param name="entity">实体</param>
        public void SaveNodePermissionSetRelation(Node entity)
        {
            // The stored entity is loaded, and the incoming relations are attached to it rather
            // than to the passed entity.
            var updateEntity = GetEntity(entity.NodeId);
            var oldPermissionSetRelations = nodePermissionSetRelationLogic.GetMany(n => n.NodeId == updateEntity.NodeId).Select(t => t.Id).ToList();
            // Old relations are deleted first, so the given set replaces the stored one rather
            // than adding to it. A null collection leaves the node with no relations.
            nodePermissionSetRelationLogic.BatchDelete(oldPermissionSetRelations);
            if (entity.NodePermissionSetRelations != null)
            {
                foreach (var relation in entity.NodePermissionSetRelations)
                {
                    updateEntity.NodePermissionSetRelations.Add(relation);
                }
            }
            // Persists the relations added to the stored entity.
            Modify(updateEntity);
        }
        /// <summary>
        ///  获得指定栏目下已经审核发布的栏目列表
        /// </summary>
        /// <param name="nodeId">栏目Id</param>
        /// <param name="moldId">模型Id</param>
        /// <param name="moldType">模型类型</param>
        /// <returns></returns>
        public int[] GetOpenNodeIds(int? nodeId, int? moldId = 0, MoldType? moldType = null)
        {
            // Apart from accepting a nullable moldId, this follows the same path as GetNodeIds.
            var openNodeIds = GetChildNodeList(nodeId.GetValueOrDefault(), moldId, moldType);
            return nodePermissionSetRelationLogic.GetPermissionNodeIds(openNodeIds);
        }
        /// <summary>
        /// 根据栏目Id获得知识库列表
        /// </summary>
        /// <param name="nodeId">栏目Id</param>
        /// <param name="moldId">模型Id</param>
        /// <param name="moldType">模型类型</param>
        /// <returns></returns>
        public int[] GetKnowledgeRepositoryIds(int? nodeId, int moldId = 0, MoldType? moldType = null)
        {
            // Passes true as the fourth argument to GetChildNodeList and applies no permission
            // filter to the result.
            return GetChildNodeList(nodeId.GetValueOrDefault(), moldId, moldType, true);
        }
        /// <summary>
        /// 根据权限值获取权限栏目ID集合
        /// </summary>
        /// <param name="permission">权限值</param>
        /// <returns>栏目ID集合</returns>
        public int[] GetPermissionNodeIds(string permission)
        {
            // Needs a current administrator in SiteContext.
            IAdministrator currentAdmin = SiteContext.Current.Admin.AdministratorInfo;
            // Collects the permission sets that contain the requested permission value.
            var nodePermissionSetIds = nodePermissionLogic.GetMany(n => n.Permission == permission).Select(n => n.PermissionSetId).ToArray();
            // Full access is granted if the site authorization reports a site administrator, or if
            // this administrator holds a whole-site relation in the current site for one of those
            // sets.
            var superAdmin = (siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员) || nodePermissionSetAllRelationLogic.Exists(n => n.SiteId == SiteContext.Current.SiteId && nodePermissionSetIds.Contains(n.NodePermissionSetId) && n.AdministratorId.HasValue && n.AdministratorId == currentAdmin.AdministratorId);
            if (superAdmin)
            {
                // Full access returns every node of the current site.
                return GetMany(n => n.SiteId == SiteContext.Current.SiteId).Select(n => n.NodeId).ToArray();
            }
            // Otherwise the result is the distinct nodes from this administrator's per-node
            // relations for those sets. The site filter is not applied on this path.
            return nodePermissionSetRelationLogic.GetMany(n => nodePermissionSetIds.Contains(n.NodePermissionSetId) && n.AdministratorId.HasValue && n.AdministratorId == currentAdmin.AdministratorId).Select(t => t.NodeId).Distinct().ToArray();
        }
        /// <summary>
        /// 根据权限值获取权限站点ID集合
        /// </summary>
        /// <param name="permission">权限值</param>
        /// <returns>站点ID集合</returns>
        public int[] GetPermissionSiteIds(string permission)
        {
            IAdministrator currentAdmin = SiteContext.Current.Admin.AdministratorInfo;
            var sites = SiteManager.GetAllSite() as IEnumerable<Site>;
            // Only sites with at least one open node are candidates in either branch.
            var hasNodeSiteIds = GetMany(n => n.NodeStatus == NodeStatus.Open).Select(n => n.SiteId).Distinct().ToArray();
            List<int> hasPermissionSiteIds = new List<int>();
            if (SiteContext.Current.Admin.IsSuperAdmin)
            {
                // A global super admin receives every enabled site that has an open node.
                hasPermissionSiteIds = sites.Where(n => n.Enable && hasNodeSiteIds.Contains(n.SiteId)).Select(n => n.SiteId).ToArray().ToList();
            }
            else
            {
                List<int> siteIds = new List<int>();
                // For other administrators, a site qualifies if it is among the administrator's
                // own sites and has an open node. It must also satisfy one of three conditions:
                // the administrator is one of its site super admins, holds a whole-site relation
                // for a set with this permission, or owns a per-node relation there.
                var nodePermissionSetIds = nodePermissionLogic.GetMany(n => n.Permission == permission).Select(n => n.PermissionSetId);
                var siteSuperAdmins = nodePermissionSetAllRelationLogic.GetMany(n => nodePermissionSetIds.Contains(n.NodePermissionSetId) && n.AdministratorId.HasValue && n.AdministratorId == currentAdmin.AdministratorId).Select(n => n.SiteId).ToArray();
                var hasPermissionNodes = nodePermissionSetRelationLogic.GetMany(n => nodePermissionSetIds.Contains(n.NodePermissionSetId) && n.AdministratorId.HasValue && n.AdministratorId == currentAdmin.AdministratorId).Select(n => n.NodeId).ToArray();
                // Maps the nodes from the administrator's per-node relations to their site ids.
                var hasNodeSites = GetMany(n => hasPermissionNodes.Contains(n.NodeId)).Select(n => n.SiteId).ToArray();
                // The administrator's sites are looked up by name and then narrowed to sites with
                // open nodes.
                var administratorSiteIds = managerProvider.GetSiteIds(currentAdmin.AdministratorName).ToList();
                administratorSiteIds = administratorSiteIds.Where(n => hasNodeSiteIds.Contains(n)).ToList();
                foreach (var siteId in administratorSiteIds)
                {
                    // Site super-admin ids are fetched separately for each candidate site.
                    var isSiteSupperAdmin = SiteManager.GetSiteSupperAdminIds(siteId).Contains(currentAdmin.AdministratorId);
                    if (isSiteSupperAdmin || siteSuperAdmins.Contains(siteId) || hasNodeSites.Contains(siteId))
                    {
                        siteIds.Add(siteId);
                    }
                }
                hasPermissionSiteIds = siteIds;
            }
            return hasPermissionSiteIds.ToArray();
        }
        /// <summary>
        ///  获得指定站点的权限栏目ID集合
        /// </summary>
        /// <param name="permission">权限值</param>
        /// <param name="siteId">站点Id</param>
        /// <returns>栏目Id集合</returns>
        public int[] GetPermissionNodeIdsBySiteId(string permission, int siteId)
        {
            int[] hasPermissionNodes = new int[0];
            // A siteId of 0 or below returns an empty array before SiteContext is read.
            if (siteId < 1)
            {
                return hasPermissionNodes;
            }
            var currentAdmin = SiteContext.Current.Admin.AdministratorInfo;
            var nodePermissionSetIds = nodePermissionLogic.GetMany(n => n.Permission == permission).Select(n => n.PermissionSetId).ToArray();
            // Being a super admin of this site or a global super admin both count as full access.
            var siteSupperAdmin = siteProvider.GetSiteSupperAdminIds(siteId).Contains(currentAdmin.AdministratorId) || SiteContext.Current.Admin.IsSuperAdmin;
            // A whole-site relation for this site on one of the matching permission sets also
            // grants full access.
            bool superAdmin = siteSupperAdmin || nodePermissionSetAllRelationLogic.Exists(n => n.SiteId == siteId && nodePermissionSetIds.Contains(n.NodePermissionSetId) && n.AdministratorId.HasValue && n.AdministratorId == currentAdmin.AdministratorId);
            if (superAdmin)
            {
                return GetMany(n => n.SiteId == siteId).Select(n => n.NodeId).ToArray();
            }
            else
            {
                // Without full access, the distinct node ids from the administrator's per-node
                // relations are returned. siteId is not applied as a filter on this path.
                hasPermissionNodes = nodePermissionSetRelationLogic.GetMany(n => nodePermissionSetIds.Contains(n.NodePermissionSetId) && n.AdministratorId.HasValue && n.AdministratorId == currentAdmin.AdministratorId).Select(t => t.NodeId).Distinct().ToArray();
                return hasPermissionNodes;
            }
        }
    }
}
