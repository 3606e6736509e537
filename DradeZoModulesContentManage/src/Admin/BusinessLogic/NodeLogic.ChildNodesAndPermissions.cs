/*
 * Builds node lists and per-node permission flags for a site's node tree, where each node's
 * subtree is defined by its Left/Right bounds and its level by Depth. The tree queries filter
 * nodes by site, by bounds relative to a parent node, and sometimes by content mold, then order
 * the result by Left so each parent comes before its descendants. GetNodesPermissionList merges
 * three permission sources for one administrator into a flag per purview for every node of a site.
 * The single-purview checks and HasNodeApprovePermission answer the same kind of question for one
 * node through GetPermission or the audit process steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class NodeLogic : CachedTreeSubordinateLogic<Models.Node,NodeRepository>
    {
        /// <summary>
        /// 获得指定站点下前端展示的栏目下拉列表
        /// </summary>
        /// <param name="siteId">站点ID</param>
        /// <param name="moldType">模型类型</param>
        /// <param name="nodeId">节点ID，用于判断排除自身节点及子节点</param>
        public IEnumerable<TreeSetNode> GetTreeListItemsBySiteIdAndMoldType(int siteId,MoldType moldType,int? nodeId)
        {
            // The mold ids of the requested MoldType, used below to keep only nodes bound to a
            // mold of that type; nodes with a null MoldId are always left out.
            var moldIds = contentMoldLogic.GetMany(x => x.MoldType == moldType).Select(x => x.MoldId);
            // A null or non-positive nodeId takes the branch that returns every matching node of
            // the site.
            if (nodeId.HasValue && nodeId.Value > 0)
            {
                Models.Node node = GetEntity(nodeId.Value);
                // The strict bounds keep only nodes inside the given node's subtree, not the node
                // itself. For example, with node Left 2, Right 9, a node at Left 3, Right 4 is
                // kept and the node at 2/9 is not.
                return GetMany(m => m.SiteId == siteId && m.MoldId != null && (moldIds.Contains(m.MoldId.Value) && m.Left > node.Left && m.Right < node.Right)).BuildTreeSetList(m => m.NodeName,m=>m.NodeId);
            }
            else
            {
                return GetMany(m => m.SiteId == siteId && m.MoldId!= null && moldIds.Contains(m.MoldId.Value)).BuildTreeSetList(m => m.NodeName,m=>m.NodeId);
            }
        }

        /// <summary>
        /// 获得节点列表(停用c.IsDisabled == false条件)
        /// </summary>
        /// <param name="nodeId">节点Id</param>
        public IEnumerable<Models.Node> GetChildNodeList(int nodeId)
        {
            Models.Node parentNode = GetEntity(n => n.NodeId == nodeId);
            if (parentNode == null)
            {
                return Enumerable.Empty<Models.Node>();
            }
            // The bounds are inclusive, so the parent node itself is in the result along with
            // every descendant at any depth, limited to the parent's site.
            var list = GetMany(x => x.Left >= parentNode.Left && x.Right <= parentNode.Right && x.SiteId == parentNode.SiteId);
            return list.OrderBy(x => x.Left);
        }

        /// <summary>
        /// 获取当前网站的所有节点
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Models.Node> GetAllNodeList() {
            // Uses the site of the current request context, not a parameter, so the result depends
            // on which site is active.
            return GetMany(x=>x.SiteId==SiteContext.Current.SiteId).OrderBy(x => x.Left);
        }

        /// <summary>
        /// 获得节点列表(停用c.IsDisabled == false条件) 无缓存
        /// </summary>
        /// <param name="node">节点</param>
        public IEnumerable<Models.Node> GetChildNodeListNoCache(Models.Node node)
        {
            // Reads the node set straight from the DbContext without change tracking, instead of
            // going through GetMany.
            Models.Node parentNode = Repository.DbContext.Set<Models.Node>().AsNoTracking().FirstOrDefault(x => x.NodeId == node.NodeId);
            if (parentNode == null)
            {
                return Enumerable.Empty<Models.Node>();
            }
            // The site filter uses the SiteId of the node passed in, not of the row just reloaded.
            // The ordered query is returned unexecuted and runs against the database when it is
            // enumerated.
            return Repository.DbContext.Set<Models.Node>().AsNoTracking().Where(x => x.Left >= parentNode.Left && x.Right <= parentNode.Right && x.SiteId == node.SiteId).OrderBy(x => x.Left);
        }


        /// <summary>
        /// 获得子节点列表(指定内容模型)
        /// </summary>
        /// <param name="nodeId">父节点Id</param>
        /// <param name="moldId"></param>
        public IEnumerable<Models.Node> GetChildNodeList(int nodeId, int moldId)
        {
            Models.Node parentNode = GetEntity(nodeId);
            if (parentNode == null)
            {
                return Enumerable.Empty<Models.Node>();
            }
            //根据左右边界，判断是否是子节点(需要类型模型一致)
            var list = GetMany(x => x.Left > parentNode.Left && x.Right < parentNode.Right && x.Depth == parentNode.Depth + 1 && x.MoldId == moldId && x.SiteId == parentNode.SiteId);

            // The Depth check limits the result to direct children, one level below the parent. A
            // grandchild with the same mold lies inside the bounds but is excluded.
            return list.OrderBy(x => x.Left);
        }

        /// <summary>
        /// 获取栏目权限设置列表
        /// </summary>
        /// <param name="siteId">站点ID</param>
        /// <param name="administratorId">管理员ID</param>
        /// <returns></returns>
        public IEnumerable<DetailsPermissionViewModel> GetNodesPermissionList(int siteId,
            int administratorId = 0)
        {
            var allList = GetMany(n => n.SiteId == siteId, "left").ToList();
            int[] nodeIds = allList.Select(n => n.NodeId).ToArray();
            // A non-positive administratorId means the administrator of the current site context
            // is checked.
            int adminId = administratorId > 0
                ? administratorId
                : SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            var permissionLogic = nodePermissionSetPermissionLogic;
            // A site super admin or a global super admin gets every flag set on every node,
            // whatever the other sources hold.
            bool isAllAdmin = siteProvider.GetSiteSupperAdminIds(siteId).Contains(adminId) ||
                              administratorLogic.IsSupperAdmin(adminId);
            // Purview names granted to the administrator for the whole site; a name found here
            // sets that flag on every node.
            var adminNodePermission =
                nodePermissionSetAllRelationLogic.GetAdminAllNodePermission(siteId, adminId).ToArray();
            // Per-node grants: the administrator's permission-set relations, limited to nodes of
            // this site.
            var permissionSetRelations = nodePermissionSetRelationLogic.GetMany(t =>
                t.AdministratorId == adminId && nodeIds.Contains(t.NodeId)).ToList();
            // For each purview name, the node ids whose relation points at a permission set listed
            // for that purview. The same pattern repeats for each of the nine purviews.
            var tagNodeIds = permissionSetRelations
                .FindAll(n =>
                    permissionLogic.GetRoleIdsByPurview("Tag").Contains(n.NodePermissionSetId)).Select(n => n.NodeId)
                .ToArray();
            var detailsNodeIds = permissionSetRelations
                .FindAll(n => permissionLogic.GetRoleIdsByPurview("Details").Contains(n.NodePermissionSetId))
                .Select(n => n.NodeId).ToArray();
            var editNodeIds = permissionSetRelations
                .FindAll(n => permissionLogic.GetRoleIdsByPurview("Edit").Contains(n.NodePermissionSetId))
                .Select(n => n.NodeId).ToArray();
            var deleteNodeIds = permissionSetRelations
                .FindAll(n => permissionLogic.GetRoleIdsByPurview("Delete").Contains(n.NodePermissionSetId))
                .Select(n => n.NodeId).ToArray();
            var auditNodeIds = permissionSetRelations
                .FindAll(n => permissionLogic.GetRoleIdsByPurview("Audit").Contains(n.NodePermissionSetId))
                .Select(n => n.NodeId).ToArray();

            var scoreNodeIds = permissionSetRelations
                .FindAll(n => permissionLogic.GetRoleIdsByPurview("Score").Contains(n.NodePermissionSetId))
                .Select(n => n.NodeId).ToArray();
            var historyNodeIds = permissionSetRelations
                .FindAll(n => permissionLogic.GetRoleIdsByPurview("History").Contains(n.NodePermissionSetId))
                .Select(n => n.NodeId).ToArray();
            var manageNodeIds = permissionSetRelations
                .FindAll(n => permissionLogic.GetRoleIdsByPurview("Manage").Contains(n.NodePermissionSetId))
                .Select(n => n.NodeId).ToArray();
            var recycleNodeIds = permissionSetRelations
                .FindAll(n => permissionLogic.GetRoleIdsByPurview("Recycle").Contains(n.NodePermissionSetId))
                .Select(n => n.NodeId).ToArray();

            var list = new List<DetailsPermissionViewModel>();
            // Each flag is true if any of the three sources grants it. Example: a non-super admin
            // has "Edit" site-wide and node 5 has a relation in a "Details" set. Node 5 gets Edit
            // and Details, while node 6 gets only Edit.
            foreach (var node in allList)
            {
                var permission = new DetailsPermissionViewModel
                {
                    NodeId = node.NodeId,
                    SiteId = node.SiteId,
                    NodeName = node.NodeName,
                    ParentId = node.ParentId,
                    Left = node.Left,
                    Right = node.Right,
                    Depth = node.Depth,
                    Tag = isAllAdmin || adminNodePermission.Contains("Tag") ||
                          tagNodeIds.Contains(node.NodeId),
                    Details = isAllAdmin || adminNodePermission.Contains("Details") ||
                              detailsNodeIds.Contains(node.NodeId),
                    Edit = isAllAdmin || adminNodePermission.Contains("Edit") ||
                           editNodeIds.Contains(node.NodeId),
                    Delete = isAllAdmin || adminNodePermission.Contains("Delete") ||
                             deleteNodeIds.Contains(node.NodeId),
                    Audit = isAllAdmin || adminNodePermission.Contains("Audit") ||
                            auditNodeIds.Contains(node.NodeId),
                    Score = isAllAdmin || adminNodePermission.Contains("Score") ||
                            scoreNodeIds.Contains(node.NodeId),
                    History = isAllAdmin || adminNodePermission.Contains("History") ||
                              historyNodeIds.Contains(node.NodeId),
                    Manage = isAllAdmin || adminNodePermission.Contains("Manage") ||
                             manageNodeIds.Contains(node.NodeId),
                    Recycle = isAllAdmin || adminNodePermission.Contains("Recycle") ||
                              recycleNodeIds.Contains(node.NodeId)
                };
                list.Add(permission);
            }

            return list;
        }

        /// <summary>
        /// 判断是否有详细的权限(包括任意一个角色权限)
        /// </summary>
        public bool GetDetailsPermission(int nodeId)
        {
            // Each single-purview check passes the same purview name string used in
            // GetNodesPermissionList, so those names must stay in step.
            return GetPermission(nodeId, "Details");
        }

        /// <summary>
        /// 判断是否有删除权限(包括任意一个角色权限)
        /// </summary>
        public bool GetDeletePermission(int nodeId)
        {
            return GetPermission(nodeId, "Delete");
        }
        
        /// <summary>
        /// 判断是否有审批权限(包括任意一个角色权限)
        /// </summary>
        public bool GetAuditPermission(int nodeId)
        {
            return GetPermission(nodeId, "Audit");
        }

        /// <summary>
        /// 判断是否有编辑权限(包括任意一个角色权限)
        /// </summary>
        public bool GetEditPermission(int nodeId)
        {
            return GetPermission(nodeId, "Edit");
        }

        /// <summary>
        /// 判断是否有回收栏目的权限(包括任意一个角色权限)
        /// </summary>
        public bool GetRecyclePermission(int nodeId)
        {
            return GetPermission(nodeId, "Recycle");
        }

        /// <summary>
        /// 判断是否由节点审批权限(允许最后审批权限，以及栏目的审批权限)
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        public bool HasNodeApprovePermission(int nodeId)
        {
            Models.Node node = GetEntity(c => c.NodeId == nodeId);
            // A node with an audit process delegates to the audit step logic, so a plain Audit
            // grant alone is not enough there.
            if (node != null && node.AuditProcessId != null)
            {
                //只有最后的审批人才能进行审批
                return auditProcessStepLogic.HasLastApprovePermission(nodeId);
            }
            else
            {
                // Also reached when no node has this id, so the Audit purview check decides the
                // result in that case.
                return GetAuditPermission(nodeId);
            }
        }
    }
}
