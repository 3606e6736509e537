/*
 * Manages node permission sets for content administration and answers two kinds of question from
 * them: how much content the current administrator may see on a node, and which administrators
 * hold a given permission on a site or node. Each answer joins three sources: sets bound to an
 * administrator for a whole site (SiteId, AdministratorId), sets bound to an administrator for one
 * node (NodeId, AdministratorId), and the permission strings inside each set (PermissionSetId,
 * Permission). A set's ContentRange decides scope, and when several sets apply the lowest
 * ContentRange value is taken. Site administrators skip the range checks, and site super
 * administrators are added to the administrator-id lists. Modify writes through the repository and
 * then clears the caches of this logic and three related logics, so later lookups see the change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using AutoMapper;
using AutoMapper.QueryableExtensions;

using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;

using DradeZo.Foundation.Data;
using DradeZo.Foundation.Html;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;

using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// The base is a cached logic over a cached repository, so the GetMany and GetAll calls below
    /// may be served from a cache; this is why Modify clears caches after writing.
    /// </summary>
    public class NodePermissionSetLogic
        : CachedBaseLogic<NodePermissionSet, GenericCachedRepository<NodePermissionSet, ContentManageDbContext>>
    {
        /// <summary>
        /// Related logics are injected once and kept for the object's lifetime. The two relation
        /// logics hold site-wide and per-node bindings between administrators and sets, and
        /// nodePermissionLogic holds the permission strings inside each set.
        /// </summary>
        readonly NodePermissionSetPermissionLogic nodePermissionSetPermissionLogic;
        readonly NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic;
        /// <summary>
        /// Used only to list the members of an administrator's department when a set's range is
        /// DepartmentInfo.
        /// </summary>
        readonly DispatchDepartmentLogic dispatchDepartmentLogic;
        readonly NodePermissionLogic nodePermissionLogic;
        readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;
        readonly IManagerProvider managerProvider;
        readonly ISiteProvider siteProvider;
        /// <summary>
        /// NodeLogic is wrapped in Lazy, so it is created on the first .Value access, which happens
        /// only in GetNodePermissionSetIds(int) for a positive node id.
        /// </summary>
        readonly Lazy<NodeLogic> lazyNodeLogic;

        public NodePermissionSetLogic(
            GenericCachedRepository<NodePermissionSet, ContentManageDbContext> repository,
           
            DispatchDepartmentLogic dispatchDepartmentLogic,
            NodePermissionLogic nodePermissionLogic,
            NodePermissionSetPermissionLogic nodePermissionSetPermissionLogic,
            NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic,
            NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
            IManagerProvider managerProvider,
            ISiteProvider siteProvider,
            Lazy<NodeLogic> lazyNodeLogic)
            : base(repository)
        {
            this.dispatchDepartmentLogic = dispatchDepartmentLogic;
            this.nodePermissionLogic = nodePermissionLogic;
            this.nodePermissionSetPermissionLogic = nodePermissionSetPermissionLogic;
            this.nodePermissionSetAllRelationLogic = nodePermissionSetAllRelationLogic;
            this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;
            this.managerProvider = managerProvider;
            this.siteProvider = siteProvider;
            this.lazyNodeLogic = lazyNodeLogic;
        }

        /// <summary>
        /// Loads the stored set by id, copies the incoming values onto it and saves that loaded
        /// instance rather than the incoming object. The set's permissions are then updated from
        /// entity.NodePermissions.
        /// </summary>
        public override void Modify(NodePermissionSet entity)
        {
            //获取原始值
            var originalEntity = this.Repository.Get(entity.NodePermissionSetId);

            //把可用(经过判断的数据)赋值到原始值里面去
            Repository.ApplyCurrentValues(originalEntity, entity);

            base.Modify(originalEntity);

            nodePermissionSetPermissionLogic.UpdateRolePermissions(entity.NodePermissionSetId, entity.NodePermissions);

            // Caches are cleared only after both writes, and for all four logics, because the
            // range and administrator lookups below combine sets, relations and permissions. A
            // stale cache in any one of them would mix old and new data.
            ClearCache();
            nodePermissionSetRelationLogic.ClearCache();
            nodePermissionSetAllRelationLogic.ClearCache();
            nodePermissionLogic.ClearCache();
        }

        /// <summary>
        /// 节点权限集权限描述提示信息
        /// </summary>
        /// <param name="nodePermissionSet"></param>
        /// <returns></returns>
        public string GetNodePermissionSetPurviewDescriptionTooltip(NodePermissionSet nodePermissionSet)
        {
            // Builds one line per permission held by the set, each a DisplayPermission text
            // followed by <br/>. For example, two permissions A and B give "A<br/>B<br/>".
            var tooltipConent = new StringBuilder();
            var nodePermissionSetPermissionLogicquery = nodePermissionSetPermissionLogic;
            // Permissions are matched on PermissionSetId, and ToList materialises them before the
            // loop.
            var nodePermissionlist = nodePermissionLogic.GetMany(x => x.PermissionSetId == nodePermissionSet.NodePermissionSetId).ToList();
            foreach (var nodePermission in nodePermissionlist)
            {
                var permission = nodePermission.Permission;
                tooltipConent.Append(nodePermissionSetPermissionLogicquery.GetRolePermission(permission).DisplayPermission+"<br/>");
            }
            var tooltip = tooltipConent.ToString();
            // An empty string means the set has no permissions, and then no icon is rendered at
            // all.
            if (!string.IsNullOrEmpty(tooltip))
            {
                // The joined text goes into data-content on an <i> info icon, with data-trigger
                // and data-position set for the client script that shows it. The trailing span
                // adds a space after the icon.
                var info = new TagBuilder("i");
                info.AddCssClass("fa fa-info-circle");
                info.MergeAttribute("data-content", tooltip);
                info.MergeAttribute("data-trigger", "tooltip");
                info.MergeAttribute("data-position", "ne");
                return new HtmlContentBuilder().AppendHtml(info)
                    .AppendHtml("<span> </span>").ToHtmlString();
            }

            else
            {
                return string.Empty;
            }


        }

       

        /// <summary>
        /// 当前管理员对某一节点的查看范围
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        public ContentRange GetNodeContentRange(int nodeId)
        {
           
            //超级管理员返回查看全部权限
            if (siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员)
                return ContentRange.AllInfo;
            // Any other user is resolved through the current administrator. The provider lookup
            // must return an administrator, because its id is read below without a null check.
            var administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            var administrator = managerProvider.GetAdministratorByAdminId(administratorId);
            //全站权限
            var allNodeSetIds = nodePermissionSetAllRelationLogic.GetAll().Where(
                    t => t.SiteId == SiteContext.Current.SiteId &&
                         t.AdministratorId == administrator.AdministratorId)
                .Select(t => t.NodePermissionSetId).ToList();

            // Site-wide sets are those bound to this administrator on the current request's site.
            // An empty id list gives no sets.
            var allNodePermissionset = GetMany(x => allNodeSetIds.Contains(x.NodePermissionSetId));
           
            //节点权限
            var nodeSetIds = nodePermissionSetRelationLogic.GetAll().Where(
                    t => t.AdministratorId == administrator.AdministratorId &&
                         t.NodeId == nodeId)
                .Select(t => t.NodePermissionSetId)
                .ToList();

            // Node sets are those bound to this administrator on the given node only. The relation
            // query does not filter by site.
            IEnumerable<NodePermissionSet> nodePermissionSets = GetMany(x => nodeSetIds.Contains(x.NodePermissionSetId)).AsEnumerable();

            //取两权限集合数量最小值
            var allRange = allNodePermissionset.Any() ? allNodePermissionset.Select(n => n.ContentRange).Min() : ContentRange.OwnInformation;

            // allRange is the lowest ContentRange among the site-wide sets, or OwnInformation when
            // there are none. When it equals AllInfo, the node sets are not consulted at all.
            if (allRange == ContentRange.AllInfo)
            {
                return ContentRange.AllInfo;
            }
            else
            {
                // Null entries are dropped before the minimum is taken. With no node sets, the
                // node range also defaults to OwnInformation.
                nodePermissionSets = nodePermissionSets?.Where(n => n != null).ToList();
                var nodeRange = (nodePermissionSets != null && nodePermissionSets.Any())
                    ? nodePermissionSets.Select(n => n.ContentRange).Min()
                    : ContentRange.OwnInformation;
                // The lower enum value of the two wins, so with no sets at either level the result
                // is OwnInformation.
                return nodeRange <= allRange ? nodeRange : allRange;
            }
        }
        /// <summary>
        /// 批量获取当前管理员对节点的权限
        /// </summary>
        public void GetNodesContentRange(int[] nodeIds, out List<int> allRangeNodeIds, out List<int> departmentRangeNodeIds, out List<int> ownRangeNodeIds)
        {
            // All three out lists are created first, so callers always receive non-null lists,
            // even on the early site-administrator return.
            departmentRangeNodeIds = new List<int>();
            ownRangeNodeIds = new List<int>();
            allRangeNodeIds = new List<int>();

            //超级管理员返回查看全部权限
            if (siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员)
            {
                // A site administrator gets every requested id in the all-range list, and the
                // other two lists stay empty.
                allRangeNodeIds.AddRange(nodeIds);
                return;
            }
            // Unlike GetNodeContentRange, the current administrator id is used directly, without
            // the provider lookup.
            var administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            //全站权限
            var nodeSetIds = nodePermissionSetAllRelationLogic.GetMany(t => t.SiteId == SiteContext.Current.SiteId && t.AdministratorId == administratorId).Select(t => t.NodePermissionSetId);

            // Site-wide sets are for the current site. Node relations for all requested nodes are
            // loaded once into a list and then filtered per node in memory inside the loop.
            var nodePermissionset = GetMany(x => nodeSetIds.Contains(x.NodePermissionSetId));
            //节点权限
            var nodePermissionRelation =
                nodePermissionSetRelationLogic.GetMany(t => t.AdministratorId == administratorId && nodeIds.Contains(t.NodeId))
                    .ToList();
            //取两权限集合数量最小值
            var allRange = nodePermissionset.Any() ? nodePermissionset.Select(n => n.ContentRange).Min() : ContentRange.OwnInformation;
            // When the site-wide minimum is AllInfo, every requested id is added here before the
            // per-node loop, and the loop then classifies each id again.
            if (allRange == ContentRange.AllInfo)
            {
                allRangeNodeIds.AddRange(nodeIds);
            }

            foreach (var nodeId in nodeIds)
            {
                // For each node, the set ids bound to it are picked from the preloaded relations,
                // and their sets are fetched with one GetMany call per node.
                var allNodeSetIds = nodePermissionRelation.FindAll(n => n.NodeId == nodeId).Select(t => t.NodePermissionSetId).ToList();
                var nodeset = GetMany(x => allNodeSetIds.Contains(x.NodePermissionSetId));
                // A node with no node-level sets gets OwnInformation. The next step caps the value
                // at allRange by keeping the lower enum value, so tempRange never ends above
                // allRange in enum order.
                var tempRange = nodeset.Any() ? nodeset.Select(n => n.ContentRange).Min() : ContentRange.OwnInformation;
                tempRange = tempRange > allRange
                    ? allRange
                    : tempRange;
                //归类
                if (tempRange == ContentRange.AllInfo)
                {
                    // Each pass adds the id to at most one of the three lists. A range that
                    // matches none of the three checks adds the id nowhere.
                    allRangeNodeIds.Add(nodeId);
                }
                if (tempRange == ContentRange.DepartmentInfo)
                {
                    departmentRangeNodeIds.Add(nodeId);
                }
                if (tempRange == ContentRange.OwnInformation)
                {
                    ownRangeNodeIds.Add(nodeId);
                }
            }
        }

        /// <summary>
        /// 获取有指定权限的管理员ID
        /// </summary>
        /// <param name="permission"></param>
        /// <param name="siteId"></param>
        /// <param name="nodeIds"></param>
        /// <param name="administratorId"></param>
        /// <param name="hasSupperAdminIds"></param>
        /// <param name="currentSiteId"></param>
        /// <returns></returns>
        public int[] GetPermissionAdministratorIds(string permission, int siteId,
            List<int?> nodeIds, int administratorId, bool hasSupperAdminIds = false,int? currentSiteId=null)
        {
            // Ids are collected from each range bucket and de-duplicated only at the end, so
            // adding the same id more than once along the way does no harm.
            var result = new List<int>();
            //超级管理员ID
            var supperIds = siteProvider.GetSiteSupperAdminIds(siteId);
            // Finds every set id that contains the permission string, then splits those ids into
            // three arrays by the set's ContentRange. A set id appears in at most one array.
            var nodePermissionSetIds = nodePermissionLogic.GetMany(n => n.Permission == permission).Select(n => n.PermissionSetId).ToList();
            //权限集Ids
            var nodePermissionSetForAllInfoIds = GetMany(n => nodePermissionSetIds.Contains(n.NodePermissionSetId) && n.ContentRange == ContentRange.AllInfo).Select(n => n.NodePermissionSetId).ToArray();

            var nodePermissionSetForDepartmentInfoIds = GetMany(n => nodePermissionSetIds.Contains(n.NodePermissionSetId) && n.ContentRange == ContentRange.DepartmentInfo).Select(n => n.NodePermissionSetId).ToArray();

            var nodePermissionSetForOwnInfoIds = GetMany(n => nodePermissionSetIds.Contains(n.NodePermissionSetId) && n.ContentRange == ContentRange.OwnInformation).Select(n => n.NodePermissionSetId).ToArray();

            //权限集设置为查看全局
            if (nodePermissionSetForAllInfoIds.Any())
            {
                // For AllInfo sets, every administrator bound to such a set site-wide on siteId,
                // plus every administrator bound to one on any listed node, is added without
                // further filtering.
                var allAdministratorIds = nodePermissionSetAllRelationLogic.GetPermissionAdministratorIds(siteId, nodePermissionSetForAllInfoIds);
                //节点权限
                var allNodeAdministratorIds = new List<int>();
                // Each node id must have a value, because .Value on a null entry throws
                // InvalidOperationException. An empty list adds no node-level ids.
                foreach (var nodeId in nodeIds)
                {
                    var adminIds =
                        nodePermissionSetRelationLogic.GetPermissionAdministratorIds(nodeId.Value,
                            nodePermissionSetForAllInfoIds).ToList();
                    foreach (var adminId in adminIds)
                    {
                        // The Contains check keeps node-level ids unique within this bucket. Each
                        // check scans the whole list.
                        if (!allNodeAdministratorIds.Contains(adminId))
                        {
                            allNodeAdministratorIds.Add(adminId);
                        }
                    }
                }
                if (allAdministratorIds.Any())
                {
                    result.AddRange(allAdministratorIds);
                }
                if (allNodeAdministratorIds.Any())
                {
                    result.AddRange(allNodeAdministratorIds);
                }
            }
            //权限集设置为选择部门全部权限
            if (nodePermissionSetForDepartmentInfoIds.Any())
            {
                // For DepartmentInfo sets, holders are kept only if they are in administratorId's
                // department, looked up for currentSiteId or, when that is null, the current
                // request's site. For example, holders {3,5,8} and department {5,8,9} add 5 and 8.
                var administratorIds = dispatchDepartmentLogic.GetDepartmentMemberIds(administratorId, currentSiteId ?? SiteContext.Current.SiteId);
                var allAdministratorIds = nodePermissionSetAllRelationLogic.GetPermissionAdministratorIds(siteId, nodePermissionSetForDepartmentInfoIds);
                var allNodeAdministratorIds = new List<int>();
                foreach (var nodeId in nodeIds)
                {
                    var nodeAdministratorIds = nodePermissionSetRelationLogic.GetPermissionAdministratorIds(nodeId.Value,
                            nodePermissionSetForDepartmentInfoIds).ToList();
                    foreach (var nodeAdministratorId in nodeAdministratorIds)
                    {
                        if (!allNodeAdministratorIds.Contains(nodeAdministratorId))
                        {
                            allNodeAdministratorIds.Add(nodeAdministratorId);
                        }
                    }
                }
                // Intersect yields the distinct ids present in both sequences. It is evaluated
                // twice here, once to test and once to add.
                if (allAdministratorIds.Intersect(administratorIds).Any())
                {
                    result.AddRange(allAdministratorIds.Intersect(administratorIds));
                }
                if (allNodeAdministratorIds.Intersect(administratorIds).Any())
                {
                    result.AddRange(allNodeAdministratorIds.Intersect(administratorIds));
                }
            }
            //权限集设置为个人
            if (nodePermissionSetForOwnInfoIds.Any())
            {
                // For OwnInformation sets, only administratorId itself can be added, and only if
                // it holds such a set site-wide or on one of the listed nodes. Other holders of
                // these sets are not added.
                var allAdministratorIds = nodePermissionSetAllRelationLogic.GetPermissionAdministratorIds(siteId, nodePermissionSetForOwnInfoIds);
                var allNodeAdministratorIds = new List<int>();
                foreach (var nodeId in nodeIds)
                {
                    var nodeAdministratorIds = nodePermissionSetRelationLogic.GetPermissionAdministratorIds(nodeId.Value,
                            nodePermissionSetForOwnInfoIds).ToList();
                    foreach (var nodeAdministratorId in nodeAdministratorIds)
                    {
                        if (!allNodeAdministratorIds.Contains(nodeAdministratorId))
                        {
                            allNodeAdministratorIds.Add(nodeAdministratorId);
                        }
                    }
                }
                if (allAdministratorIds.Contains(administratorId) || allNodeAdministratorIds.Contains(administratorId))
                {
                    result.Add(administratorId);
                }
            }
            //添加超级管理员ID
            if (supperIds.Any())
            {
                // Site super administrators for siteId are added whatever sets were found, so even
                // a permission that no set contains still returns them.
                result.AddRange(supperIds);
            }
            // When hasSupperAdminIds is true, super administrator ids from managerProvider are
            // also added; that call takes no site argument.
            if (hasSupperAdminIds)
            {
                var allSuperAdminIds = managerProvider.GetSupperAdminIds();
                result.AddRange(allSuperAdminIds);
            }
            // Removes repeats across the buckets and the super administrator lists.
            return result.Distinct().ToArray();
        }
        /// <summary>
        /// 获取有指定权限的管理员ID
        /// </summary>
        public int[] GetPermissionAdministratorIds(string permission, int siteId, List<int?> nodeIds)
        {
            // Performs the same lookup as the overload above but with no reference administrator.
            // DepartmentInfo holders are added with no department filter, and only the AllInfo and
            // DepartmentInfo buckets plus the site super administrators contribute ids.
            var result = new List<int>();
            //超级管理员ID
            var supperIds = siteProvider.GetSiteSupperAdminIds(siteId);
            var nodePermissionSetIds = nodePermissionLogic.GetMany(n => n.Permission == permission).Select(n => n.PermissionSetId).ToList();
            //权限集Ids
            var nodePermissionSetForAllInfoIds = GetMany(n => nodePermissionSetIds.Contains(n.NodePermissionSetId) && n.ContentRange == ContentRange.AllInfo).Select(n => n.NodePermissionSetId).ToArray();

            var nodePermissionSetForDepartmentInfoIds = GetMany(n => nodePermissionSetIds.Contains(n.NodePermissionSetId) && n.ContentRange == ContentRange.DepartmentInfo).Select(n => n.NodePermissionSetId).ToArray();

            var nodePermissionSetForOwnInfoIds = GetMany(n => nodePermissionSetIds.Contains(n.NodePermissionSetId) && n.ContentRange == ContentRange.OwnInformation).Select(n => n.NodePermissionSetId).ToArray();

            //权限集设置为查看全局
            if (nodePermissionSetForAllInfoIds.Any())
            {
                var allAdministratorIds = nodePermissionSetAllRelationLogic.GetPermissionAdministratorIds(siteId, nodePermissionSetForAllInfoIds);
                //节点权限
                var allNodeAdministratorIds = new List<int>();
                // Every node id must be non-null, because .Value throws on a null entry.
                foreach (var nodeId in nodeIds)
                {
                    var adminIds =
                        nodePermissionSetRelationLogic.GetPermissionAdministratorIds(nodeId.Value,
                            nodePermissionSetForAllInfoIds).ToList();
                    foreach (var adminId in adminIds)
                    {
                        if (!allNodeAdministratorIds.Contains(adminId))
                        {
                            allNodeAdministratorIds.Add(adminId);
                        }
                    }
                }
                if (allAdministratorIds.Any())
                {
                    result.AddRange(allAdministratorIds);
                }
                if (allNodeAdministratorIds.Any())
                {
                    result.AddRange(allNodeAdministratorIds);
                }
            }
            //权限集设置为选择部门全部权限
            if (nodePermissionSetForDepartmentInfoIds.Any())
            {
                var allAdministratorIds = nodePermissionSetAllRelationLogic.GetPermissionAdministratorIds(siteId, nodePermissionSetForDepartmentInfoIds);
                var allNodeAdministratorIds = new List<int>();
                foreach (var nodeId in nodeIds)
                {
                    var nodeAdministratorIds = nodePermissionSetRelationLogic.GetPermissionAdministratorIds(nodeId.Value,
                            nodePermissionSetForDepartmentInfoIds).ToList();
                    foreach (var nodeAdministratorId in nodeAdministratorIds)
                    {
                        if (!allNodeAdministratorIds.Contains(nodeAdministratorId))
                        {
                            allNodeAdministratorIds.Add(nodeAdministratorId);
                        }
                    }
                }
                // Both the site-wide and the node-level DepartmentInfo holders are added in full.
                result.AddRange(allAdministratorIds);
                result.AddRange(allNodeAdministratorIds);
            }
            //添加超级管理员ID
            if (supperIds.Any())
            {
                result.AddRange(supperIds);
            }
            // Removes repeats across the buckets and the super administrator list.
            return result.Distinct().ToArray();
        }

        /// <summary>
        /// 获取有指定权限的管理员ID
        /// </summary>
        public int[] GetPermissionAdministratorIds(string permission, int siteId, int nodeId, int administratorId, int? currentSiteId = null)
        {
            // Single-node form of the first overload. It uses the same three buckets and filters,
            // but node-level holders come from one relation query for nodeId instead of a loop,
            // and there is no option to add extra super administrators.
            var result = new List<int>();
            //超级管理员ID
            var supperIds = siteProvider.GetSiteSupperAdminIds(siteId);
            var nodePermissionSetIds = nodePermissionLogic.GetMany(n => n.Permission == permission).Select(n => n.PermissionSetId).ToList();
            //权限集Ids
            var nodePermissionSetForAllInfoIds = GetMany(n => nodePermissionSetIds.Contains(n.NodePermissionSetId) && n.ContentRange == ContentRange.AllInfo).Select(n => n.NodePermissionSetId).ToArray();

            var nodePermissionSetForDepartmentInfoIds = GetMany(n => nodePermissionSetIds.Contains(n.NodePermissionSetId) && n.ContentRange == ContentRange.DepartmentInfo).Select(n => n.NodePermissionSetId).ToArray();

            var nodePermissionSetForOwnInfoIds = GetMany(n => nodePermissionSetIds.Contains(n.NodePermissionSetId) && n.ContentRange == ContentRange.OwnInformation).Select(n => n.NodePermissionSetId).ToArray();

            //权限集设置为查看全局
            if (nodePermissionSetForAllInfoIds.Any())
            {
                var allAdministratorIds = nodePermissionSetAllRelationLogic.GetPermissionAdministratorIds(siteId, nodePermissionSetForAllInfoIds);
                //节点权限
                var allNodeAdministratorIds = nodePermissionSetRelationLogic.GetPermissionAdministratorIds(nodeId, nodePermissionSetForAllInfoIds).ToList();

                if (allAdministratorIds.Any())
                {
                    result.AddRange(allAdministratorIds);
                }
                if (allNodeAdministratorIds.Any())
                {
                    result.AddRange(allNodeAdministratorIds);
                }
            }
            //权限集设置为选择部门全部权限
            if (nodePermissionSetForDepartmentInfoIds.Any())
            {
                // Applies the same department filter as the first overload: holders outside
                // administratorId's department on currentSiteId, or on the request's site when
                // that is null, are dropped.
                var administratorIds = dispatchDepartmentLogic.GetDepartmentMemberIds(administratorId, currentSiteId ?? SiteContext.Current.SiteId);
                var allAdministratorIds = nodePermissionSetAllRelationLogic.GetPermissionAdministratorIds(siteId, nodePermissionSetForDepartmentInfoIds);
                var allNodeAdministratorIds = nodePermissionSetRelationLogic.GetPermissionAdministratorIds(nodeId, nodePermissionSetForDepartmentInfoIds).ToList();

                if (allAdministratorIds.Intersect(administratorIds).Any())
                {
                    result.AddRange(allAdministratorIds.Intersect(administratorIds));
                }
                if (allNodeAdministratorIds.Intersect(administratorIds).Any())
                {
                    result.AddRange(allNodeAdministratorIds.Intersect(administratorIds));
                }
            }
            //权限集设置为个人
            if (nodePermissionSetForOwnInfoIds.Any())
            {
                var allAdministratorIds = nodePermissionSetAllRelationLogic.GetPermissionAdministratorIds(siteId, nodePermissionSetForOwnInfoIds);
                var allNodeAdministratorIds = nodePermissionSetRelationLogic.GetPermissionAdministratorIds(nodeId, nodePermissionSetForOwnInfoIds).ToList();

                // Own-range sets add only administratorId, and only when it holds such a set
                // site-wide or on this node.
                if (allAdministratorIds.Contains(administratorId) || allNodeAdministratorIds.Contains(administratorId))
                {
                    result.Add(administratorId);
                }
            }
            //添加超级管理员ID
            if (supperIds.Any())
            {
                result.AddRange(supperIds);
            }
            return result.Distinct().ToArray();
        }

        /// <summary>
        /// 获取审核流程某一审核步骤的管理员ID：持有关联到该步骤的权限集（在站点全部节点或此节点上）的管理员；
        /// includeSuperAdmins 为 true 时加上站点的超级管理员
        /// </summary>
        public int[] GetAuditAdministratorIds(int auditProcessId, int auditProcessStepStatus, int nodeId, int siteId, bool includeSuperAdmins = true)
        {
            // Queries the context's step tables directly rather than going through a cached logic.
            var dbContext = Repository.DbContext;
            // Steps are matched on both process id and step status. Several steps may match, and
            // all of their ids are kept.
            var stepIds = dbContext.AuditProcessSteps.Where(s => s.AuditProcessId == auditProcessId && s.AuditProcessStepStatus == auditProcessStepStatus).Select(s => s.AuditProcessStepId).ToList();
            // Collects set ids linked to any matched step, with repeats removed. When no step
            // matches, this array is empty and no set holders are found.
            var setIds = dbContext.NodePermissionSetAuditProcessSteps.Where(s => stepIds.Contains(s.AuditProcessStepId)).Select(s => s.NodePermissionSetId).Distinct().ToArray();
            // Union joins site-wide holders on siteId and node-level holders on nodeId without
            // repeats. ContentRange plays no part here, unlike in GetPermissionAdministratorIds.
            var result = nodePermissionSetAllRelationLogic.GetPermissionAdministratorIds(siteId, setIds)
                .Union(nodePermissionSetRelationLogic.GetPermissionAdministratorIds(nodeId, setIds));
            if (includeSuperAdmins)
            {
                result = result.Union(siteProvider.GetSiteSupperAdminIds(siteId));
            }
            return result.Distinct().ToArray();
        }

        /// <summary>
        /// 获取管理员某节点的权限
        /// </summary>
        public List<int> GetNodePermissionSetIds(int nodeId)
        {
            // The site defaults to the current request's site. It is replaced by the node's own
            // site when nodeId is positive and the node exists, so a node from another site is
            // checked against that site's site-wide sets.
            var siteId = SiteContext.Current.SiteId;
            if (nodeId > 0)
            {
                //取得模型栏目对应的siteId信息
                var node = lazyNodeLogic.Value.GetEntity(x => x.NodeId == nodeId);
                if (node != null)
                {
                    siteId = node.SiteId;
                }
            }
            // The current administrator is taken from the request context.
            return GetNodePermissionSetIds(nodeId, siteId, SiteContext.Current.Admin.AdministratorInfo.AdministratorId);
        }
        /// <summary>
        /// Returns the union of set ids bound to administratorId on nodeId and site-wide on siteId,
        /// without repeats. For example, node sets [2,4] and site sets [4,7] give [2,4,4,7] after
        /// AddRange, then [2,4,7] after Distinct.
        /// </summary>
        public List<int> GetNodePermissionSetIds(int nodeId, int siteId, int administratorId)
        {

            //节点权限
            var relationPermissionSetIds = nodePermissionSetRelationLogic.GetMany(pi => pi.NodeId == nodeId && pi.AdministratorId == administratorId).Select(pi => pi.NodePermissionSetId).ToList();  //节点ID为参数nodeID
            //全局权限
            var relationPermissionSetAllIds = nodePermissionSetAllRelationLogic.GetMany(pi => pi.SiteId == siteId && pi.AdministratorId == administratorId).Select(pi => pi.NodePermissionSetId).ToList();

            relationPermissionSetIds.AddRange(relationPermissionSetAllIds);
            //去重，出去 相同节点权限
            relationPermissionSetIds = relationPermissionSetIds.Distinct().ToList();

            return relationPermissionSetIds;
        }

        /// <summary>
        /// Returns the current administrator's id once for each site-wide set relation it has on
        /// the current site, so the list is empty when it has none.
        /// </summary>
        public List<int> GetNodeAdministratorIds(int nodeId)
        {
            var administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            // .Value cannot meet null here, because the filter only matches rows whose
            // AdministratorId equals an int.
            return nodePermissionSetAllRelationLogic.GetMany(pi => pi.SiteId== SiteContext.Current.SiteId && pi.AdministratorId == administratorId).Select(pi => pi.AdministratorId.Value).ToList();
            
        }
        /// <summary>
        /// 获取管理员的节点权限
        /// </summary>
        /// <param name="administratorId"></param>
        /// <returns></returns>
        public List<NodePermissionSet> GetNodePermissionSetsByAdministratorId(int administratorId)
        {
            // Returns the site-wide sets of the given administrator on the current request's site,
            // as entities. Node-level bindings are not included, and an administrator with no
            // site-wide sets gets an empty list.
            var nodeSetIds = nodePermissionSetAllRelationLogic.GetAll().Where(
                    t => t.SiteId == SiteContext.Current.SiteId &&
                         t.AdministratorId == administratorId)
                .Select(t => t.NodePermissionSetId).ToList();

            return GetMany(x => nodeSetIds.Contains(x.NodePermissionSetId)).ToList();
        }

    }
}
