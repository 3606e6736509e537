/*
 * Decides whether an administrator may act on content nodes under a named purview. Each check
 * first looks for a blanket grant, either the site-administrator identity or a site-wide
 * all-relation record, and otherwise maps the purview to permission set ids and looks for that
 * administrator's per-node relation rows in those sets. Members without an administrator argument
 * read it from SiteContext.Current, so they need a current context with an administrator.
 */
#nullable enable
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 管理员在栏目操作的一些权限
    /// </summary>
    public class NodeInformationPermission : IInjectedService
    {
        /// <summary>
        /// Answers site-wide grants for a site, administrator and purview, which bypass every
        /// per-node check.
        /// </summary>
        private readonly NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic;
        /// <summary>
        /// Holds per-node rows linking an administrator, a node and a permission set.
        /// </summary>
        private readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;
        private readonly NodePermissionSetPermissionLogic nodePermissionSetPermissionLogic;
        private readonly ISiteProvider siteProvider;

        public NodeInformationPermission(
            NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic,
            NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
            NodePermissionSetPermissionLogic nodePermissionSetPermissionLogic,
            ISiteProvider siteProvider)
        {
            this.nodePermissionSetAllRelationLogic = nodePermissionSetAllRelationLogic;
            this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;
            this.nodePermissionSetPermissionLogic = nodePermissionSetPermissionLogic;
            this.siteProvider = siteProvider;
        }

        /// <summary>
        /// Does no lookups: the caller supplies the blanket result and a relation list, which is
        /// not filtered by administrator here. With purview false, nodeId 5 and rows for nodes 3
        /// and 5 it returns true; nodeId 0 returns false whatever the list holds.
        /// </summary>
        internal static bool AuthorizeByNodeId(int nodeId, bool purview,
            IEnumerable<NodePermissionSetRelation> list)
        {
            if (purview)
            {
                return true;
            }

            if (nodeId < 1)
            {
                return false;
            }

            return list.Any(t => t.NodeId == nodeId);
        }

        /// <summary>
        /// The site-administrator test runs first, so the all-relation lookup happens only for
        /// other users.
        /// </summary>
        internal bool SpecialAuthorizeByPurview(string purview) =>
            siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员 ||
            nodePermissionSetAllRelationLogic.CheckNodePermissionSetAllRelation(
                SiteContext.Current.SiteId,
                SiteContext.Current.Admin.AdministratorInfo.AdministratorId, purview);

    /// <summary>
    /// Returns the current administrator's rows in any set tied to the purview, suited as the list
    /// for the static check; empty when no set carries the purview.
    /// </summary>
    internal IList<NodePermissionSetRelation> GetNodePermissionSetRelationByPurview(string purview)
        {
            var roleIds =
                nodePermissionSetPermissionLogic.GetRoleIdsByPurview(purview);
            var administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            return nodePermissionSetRelationLogic.GetMany(
                    t => t.AdministratorId == administratorId &&
                         roleIds.Contains(t.NodePermissionSetId)).ToList();
        }

        /// <summary>
        /// 检测节点ID的操作权限，purview参数：有增、删、改权限即有效
        /// </summary>
        /// <param name="nodeIds"></param>
        /// <param name="purview"></param>
        internal bool AuthorizeByNodeIds(ICollection<int> nodeIds, string purview)
        {
            if (siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员 ||
                nodePermissionSetAllRelationLogic.CheckNodePermissionSetAllRelation(
                    SiteContext.Current.SiteId,
                    SiteContext.Current.Admin.AdministratorInfo.AdministratorId,
                    purview))
            {
                return true;
            }

            // An empty collection, or any id below 1, denies the whole request.
            if (nodeIds.Count <= 0 || nodeIds.Count(n => n < 1) > 0)
            {
                return false;
            }

            var roleIds =
                nodePermissionSetPermissionLogic.GetRoleIdsByPurview(purview);
            var administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;

            // Collects only requested node ids granted through a purview set; a node in several
            // sets may appear more than once, which does not change the result.
            var permittedNodeIds = nodePermissionSetRelationLogic.GetMany(
                    t => t.AdministratorId == administratorId &&
                         nodeIds.Contains(t.NodeId) && roleIds.Contains(t.NodePermissionSetId))
                .Select(t => t.NodeId)
                .ToList();

            // Every requested id must be granted: asking for 2 and 7 with only 2 permitted returns
            // false.
            return nodeIds.All(n => permittedNodeIds.Contains(n));
        }

        /// <summary>
        /// Takes the administrator and site explicitly, so it needs no SiteContext, and it skips
        /// the site-administrator identity test, relying only on the all-relation record.
        /// </summary>
        internal bool AuthorizeByNodeId(int nodeId, string purview, int administratorId, int siteId)
        {
            //站点管理员
            if (nodePermissionSetAllRelationLogic.CheckNodePermissionSetAllRelation(siteId,
                    administratorId,
                    purview))
            {
                return true;
            }

            if (nodeId < 1)
            {
                return false;
            }

            var roleIds =
                nodePermissionSetPermissionLogic.GetRoleIdsByPurview(purview);
            // One matching row for this administrator, node and a purview set is enough.
            return nodePermissionSetRelationLogic.Exists(t => t.AdministratorId == administratorId &&
                                                              t.NodeId == nodeId
                                                              && roleIds.Contains(
                                                                  t.NodePermissionSetId));
        }
    }
}
