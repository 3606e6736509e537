/*
 * A static pass-through to the role-membership data layer that exchanges role IDs as
 * comma-separated strings. Administrators uses GetRoleIdListByAdminId to pick out super admins,
 * who hold role 0.
 */
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.UserManage;

namespace DradeZo.SiteFactory.Bll.UserManage
{
    /// <summary>
    /// 管理员所属的角色；角色 0 为超级管理员
    /// </summary>
    public sealed class RoleMembers
    {
        private RoleMembers() { }

        private static readonly IRoleMembers dal = DataAccess.CreateRoleMembers();

        /// <summary>
        /// 管理员所属角色的ID，以逗号分隔，如 "0" 或 "3,5"；不属于任何角色时为空字符串
        /// </summary>
        public static string GetRoleIdListByAdminId(int adminId)
        {
            return dal.GetRoleIdListByAdminId(adminId);
        }

        /// <summary>
        /// 把管理员加入角色，roleIds 以逗号分隔，如 "0" 或 "3,5"
        /// </summary>
        public static bool AddMemberToRoles(int adminId, string roleIds)
        {
            return dal.AddMemberToRoles(adminId, roleIds);
        }
    }
}
