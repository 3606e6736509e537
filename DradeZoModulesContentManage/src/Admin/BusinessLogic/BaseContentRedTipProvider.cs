/*
 * Raises a red-tip flag for the BaseContent Manage action when the current site has a node flagged
 * as having content pending audit. Super administrators are checked against every node of the
 * site. Other users are checked only against nodes where they hold the "Audit" or "AuditProcess"
 * node permission, and get false without a query when they hold neither.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// Base内容审核基类红提
    /// </summary>
    public class BaseContentRedTipProvider : IRedTipInfoProvider, IInjectedService
    {
        #region 变量
        private readonly NodeLogic nodeLogic;
        private readonly NodeExistsPendingAuditLogic nodeExistsPendingAuditLogic;
        private readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;
        private readonly NodePermissionSetPermissionLogic nodePermissionSetPermissionLogic;

        #endregion
        #region 构造
        public BaseContentRedTipProvider(
         NodeLogic nodeLogic,
         NodeExistsPendingAuditLogic nodeExistsPendingAuditLogic,
         NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
         NodePermissionSetPermissionLogic nodePermissionSetPermissionLogic)
        {
            this.nodeLogic = nodeLogic;
            this.nodeExistsPendingAuditLogic = nodeExistsPendingAuditLogic;

            this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;
            this.nodePermissionSetPermissionLogic = nodePermissionSetPermissionLogic;
        } 
        #endregion

        public string RedTipInfoProviderName => "BaseContentRedTipProvider";

        public string AreaName => "ContentManage";

        public string ControllerName => "BaseContent";

        public string ActionName => "Manage";

        public string AreaNameAndRedTipInfoProviderName => AreaName + "_" + ControllerName + "_" + ActionName + "_" + RedTipInfoProviderName;

        public bool IsHasRedTipInfo()
        {

            bool result = false;
            if (nodeLogic.IsSuperAdmin())
            {
                // Looks for any record of the current site whose ExistsPendingAudit flag is set,
                // whatever its node.
                result = nodeExistsPendingAuditLogic.Exists(x => x.SiteId == SiteContext.Current.SiteId && x.ExistsPendingAudit);
            }
            else
            {
                int[] permissionNodeIds = nodeLogic.GetPermissionNodeIds("Audit");
                int[] processIds = nodeLogic.GetPermissionNodeIds("AuditProcess");

                // When no node grants "Audit", the "AuditProcess" ids are used alone; otherwise
                // both lists are joined with duplicates kept, which does not change the Contains
                // test below. For Audit [3, 7] and AuditProcess [7, 9] the ids become 3, 7, 7, 9.
                IEnumerable<int> allNodeIds = permissionNodeIds.Length == 0 ? processIds : permissionNodeIds.Concat(processIds);
                // An empty id list leaves result false and skips the query entirely.
                if (allNodeIds.Count() > 0)
                {
                    result = nodeExistsPendingAuditLogic.Exists(x => x.SiteId == SiteContext.Current.SiteId && allNodeIds.Contains(x.NodeId) && x.ExistsPendingAudit);
                }
            }
            return result;
        }
    }
}
