/*
 * Answers permission questions for administrators: super administrators pass every check, and
 * everyone else is checked through a comma list of role ids against operation and node permissions
 * held by the data layer. The current-admin checks read PEContext.Current.Admin, while the
 * name-based overloads first resolve roles through Administrators and RoleMembers. Node checks
 * build a comma list of candidate node ids that always starts with -1, the all-nodes marker, and
 * search the roles' granted node list for it.
 */
using System.Collections.Generic;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Components.Enumerations;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.IDal.AccessManage;
using DradeZo.SiteFactory.Model.AccessManage;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.Bll.AccessManage
{
    /// <summary>
    /// 当前管理员的权限检查：超级管理员通过所有检查，其他管理员按所属角色拥有的操作权限和栏目权限
    /// </summary>
    public sealed class RolePermissions
    {
        /// <summary>
        /// The private constructor keeps callers on the static members only.
        /// </summary>
        private RolePermissions() { }

        /// <summary>
        /// One data-access instance is created at type initialization and shared by every call.
        /// </summary>
        private static readonly IUserPermissions dal = DataAccess.CreatePermissionAccess();

        /// <summary>
        /// 栏目权限中管理员角色的 idType
        /// </summary>
        private const int RoleIdType = 2;

        /// <summary>
        /// 当前管理员是否有此操作权限
        /// </summary>
        public static bool AccessCheck(OperateCode operateCode)
        {
            return AccessCheck(operateCode.ToString());
        }

        /// <summary>
        /// 当前管理员是否有此操作权限（操作码的名称）
        /// </summary>
        public static bool AccessCheck(string operateCode)
        {
            AdminPrincipal admin = PEContext.Current.Admin;
            // Super administrators short-circuit here, so the data layer is never queried for
            // them.
            return admin.IsSuperAdmin || dal.AccessCheck(admin.Roles, operateCode);
        }

        /// <summary>
        /// 检查当前管理员的操作权限，没有时抛出 CustomException(PEExceptionType.InsufficientProperties)
        /// </summary>
        public static void BusinessAccessCheck(OperateCode operateCode)
        {
            if (!AccessCheck(operateCode))
            {
                throw new CustomException(PEExceptionType.InsufficientProperties);
            }
        }

        /// <summary>
        /// 当前管理员的角色是否有此栏目（nodeId 为 -1 时为所有栏目）的操作权限
        /// </summary>
        public static bool AccessCheckNodePermission(OperateCode operateCode, int nodeId)
        {
            AdminPrincipal admin = PEContext.Current.Admin;
            // For nodeId 5 the candidates are "-1,5", so the roles' node list is searched for the
            // all-nodes marker as well as the node itself.
            return admin.IsSuperAdmin || StringHelper.FoundCharInArr(GetRoleNodeId(admin.Roles, operateCode), "-1," + nodeId);
        }

        /// <summary>
        /// 以逗号分隔的角色拥有此操作权限的栏目ID，以逗号分隔；-1 表示所有栏目
        /// </summary>
        public static string GetRoleNodeId(string roles, OperateCode operateCode)
        {
            return dal.GetRoleNodeId(roles, operateCode.ToString(), RoleIdType);
        }

        /// <summary>
        /// roleNodeIds（GetRoleNodeId 取得的栏目ID）中是否有此栏目、它的某个父栏目或所有栏目
        /// </summary>
        public static bool AccessCheckNodeParentPermission(OperateCode operateCode, NodeInfo nodeInfo, string roleNodeIds)
        {
            // Super administrators return before roleNodeIds is examined, so the string can be
            // empty for them.
            if (PEContext.Current.Admin.IsSuperAdmin)
            {
                return true;
            }
            string nodeIds = "-1," + nodeInfo.NodeId;
            // Only nodes with a positive ParentId add their ParentPath, so a grant on any ancestor
            // also counts; top-level nodes check just -1 and themselves.
            if (nodeInfo.ParentId > 0)
            {
                nodeIds = nodeIds + "," + nodeInfo.ParentPath;
            }
            return StringHelper.FoundCharInArr(roleNodeIds, nodeIds);
        }

        /// <summary>
        /// 此管理员是否有此操作权限（超级管理员有所有权限）
        /// </summary>
        public static bool AccessCheck(OperateCode operateCode, string adminName)
        {
            string roles = GetRolesByAdminName(adminName);
            // A role list containing role id 0 passes without a data-layer query; this is how this
            // overload recognises the super administrator, since it does not go through PEContext.
            return StringHelper.FoundCharInArr(roles, "0") || dal.AccessCheck(roles, operateCode.ToString());
        }

        /// <summary>
        /// 此管理员的各角色在各栏目的栏目权限
        /// </summary>
        public static IList<RoleNodePermissionsInfo> GetAllNodePermissionsByAdminName(string adminName)
        {
            // Node id -2 asks for permissions on every node rather than on a single one.
            return dal.GetNodePermissions(GetRolesByAdminName(adminName), -2, RoleIdType);
        }

        /// <summary>
        /// 此管理员的各角色在各专题的专题权限
        /// </summary>
        public static IList<RoleSpecialPermissionsInfo> GetSpecialPermssionByAdminName(string adminName)
        {
            // The same -2 convention, applied to specials.
            return dal.GetSpecialPermissions(GetRolesByAdminName(adminName), -2, RoleIdType);
        }

        /// <summary>
        /// 管理员所属角色的ID，以逗号分隔
        /// </summary>
        private static string GetRolesByAdminName(string adminName)
        {
            AdministratorInfo adminInfo = Administrators.GetAdministratorByAdminName(adminName);
            // An unknown administrator name yields an empty role list instead of an error, and
            // that empty list is then passed on to the data layer.
            return adminInfo.IsNull ? string.Empty : RoleMembers.GetRoleIdListByAdminId(adminInfo.AdminId);
        }
    }
}
