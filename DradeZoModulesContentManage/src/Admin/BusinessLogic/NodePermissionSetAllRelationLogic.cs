/*
 * Answers column permission questions for an administrator on a site. It first reads the relation
 * rows that link the administrator to permission sets, then filters permission rows whose
 * PermissionSetId is in those set IDs. Both string-based methods use this two-step lookup through
 * the injected NodePermissionLogic. The other methods work on the relation rows alone: checking
 * that a link exists, collecting administrator IDs for a group of sets, and batch inserting links.
 */
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 栏目权限关系逻辑
    /// </summary>
    public class NodePermissionSetAllRelationLogic : CachedBaseLogic<NodePermissionSetAllRelation, NodePermissionSetAllRelationRepository>
    {
        /// <summary>
        /// Source of the permission rows that the relation rows point to by set ID.
        /// </summary>
        private readonly NodePermissionLogic nodePermissionLogic;

        public NodePermissionSetAllRelationLogic(NodePermissionSetAllRelationRepository repository,
                                                 NodePermissionLogic nodePermissionLogic) : base(repository)
        {
            this.nodePermissionLogic = nodePermissionLogic;
        }

        /// <summary>
        /// 检查栏目权限关系
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="administratorId"></param>
        /// <param name="purview"></param>
        /// <returns></returns>
        public bool CheckNodePermissionSetAllRelation(int siteId, int administratorId, string purview)
        {
            // Step one: the permission set IDs linked to this administrator on this site.
            var administratorNodePermissionSetIds =
                GetMany(d => d.SiteId == siteId&&d.AdministratorId == administratorId).Select(c => c.NodePermissionSetId);
            // Step two: match the permission name ignoring case, so a stored "Edit" satisfies a
            // purview of "edit". If no relation rows match, the ID list is empty and the result is
            // false.
            var query = nodePermissionLogic.GetMany(c => administratorNodePermissionSetIds.Contains(c.PermissionSetId) && c.Permission.Equals(purview, StringComparison.OrdinalIgnoreCase));
            return query.Any();
        }

        /// <summary>
        /// 获取栏目权限关系
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="administratorId"></param>
        /// <returns></returns>
        public IEnumerable<string> GetAdminAllNodePermission(int siteId, int administratorId)
        {
            // Same two-step lookup as the string overload, but it keeps every permission name
            // instead of testing for one.
            var query = GetMany(d => d.SiteId == siteId && d.AdministratorId == administratorId);
            var administratorNodePermissionSetIds = query.Select(c => c.NodePermissionSetId);
            // Permission rows from different sets are not merged, so the same name can come back
            // more than once.
            var nodePermissionLists = nodePermissionLogic.GetMany(c => administratorNodePermissionSetIds.Contains(c.PermissionSetId));
            return nodePermissionLists.Select(x => x.Permission);
        }

        /// <summary>
        /// 检查栏目权限关系
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="administratorId"></param>
        /// <param name="nodePermissionSetId"></param>
        /// <returns></returns>
        public bool CheckNodePermissionSetAllRelation(int siteId, int administratorId, int nodePermissionSetId = 0)
        {
            var query = GetMany(c => c.SiteId == siteId && c.AdministratorId == administratorId);
            // Zero acts as "any set": the check only asks whether the administrator has at least
            // one relation on the site. A call with just siteId and administratorId resolves to
            // this overload through the default value.
            if (nodePermissionSetId == 0)
            { return query.Any(); }
            return query.Any(c => c.NodePermissionSetId == nodePermissionSetId);
        }

        /// <summary>
        /// 获取权限栏目权限的管理员
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="nodePermissionSetIds"></param>
        /// <returns></returns>
        public IEnumerable<int> GetPermissionAdministratorIds(int siteId, int[] nodePermissionSetIds)
        {
            // Starts empty, so a nodePermissionSetIds with no match yields an empty sequence
            // rather than null.
            IEnumerable<int> administratorIds = new List<int>();

            //获取含有栏目内容管理权限权限的角色的管理员IDlist
            var administratorOfNodePermissionSetIds = GetMany(x => nodePermissionSetIds.Contains(x.NodePermissionSetId) && x.SiteId == siteId).Where(x => x.AdministratorId != null).Select(x => x.AdministratorId.Value);
            // Rows with a null AdministratorId were dropped above, so only real IDs are merged in.
            if (administratorOfNodePermissionSetIds.Any())
            {
                administratorIds = administratorIds.Union(administratorOfNodePermissionSetIds);
            }
            // Each administrator appears once. For example, administrator 7 linked to both set 1
            // and set 2 is returned a single time.
            return administratorIds.Distinct();
        }

        /// <summary>
        /// 批量创建
        /// </summary>
        /// <param name="nodePermissionSetAllRelations"></param>
        public void BatchCreate(IList<NodePermissionSetAllRelation> nodePermissionSetAllRelations)
        {
            // All rows are added first, and then one Save call writes the whole batch.
            Repository.AddRange(nodePermissionSetAllRelations);
            Repository.Save();
        }
    }
}
