/*
 * Lists administrator roles, either as one page of all roles or split by whether a given
 * administrator belongs to each role. GetRoleListByRoleId and GetRoleListNotInRole both go through
 * GetRoleListByMember. That method reads the administrator's role IDs from RoleMembers as one
 * string and filters the full role list against it. With unchanged data, the two results
 * complement each other.
 */
using System.Collections.Generic;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.Bll.UserManage
{
    /// <summary>
    /// 管理员角色；角色 0 为超级管理员
    /// </summary>
    public sealed class UserRole
    {
        private UserRole() { }

        private static readonly IUserRole dal = DataAccess.CreateUserRole();

        /// <summary>
        /// 分页取得所有角色；maxNumberRows 为 0 时取到最后
        /// </summary>
        public static IList<RoleInfo> GetRoleList(int startRowIndexId, int maxNumberRows)
        {
            return ListPage.GetPage(dal.GetRoleList(), startRowIndexId, maxNumberRows);
        }

        /// <summary>
        /// 管理员所属的角色
        /// </summary>
        public static IList<RoleInfo> GetRoleListByRoleId(int adminId)
        {
            return GetRoleListByMember(adminId, true);
        }

        /// <summary>
        /// 管理员不属于的角色
        /// </summary>
        public static IList<RoleInfo> GetRoleListNotInRole(int adminId)
        {
            return GetRoleListByMember(adminId, false);
        }

        private static IList<RoleInfo> GetRoleListByMember(int adminId, bool isMember)
        {
            string roleIds = RoleMembers.GetRoleIdListByAdminId(adminId);
            List<RoleInfo> list = new List<RoleInfo>();
            foreach (RoleInfo info in dal.GetRoleList())
            {
                // The role ID is turned into a string before matching, and a role is kept when the
                // match result equals isMember: true gives the roles found in roleIds, false gives
                // all the rest.
                if (StringHelper.FoundCharInArr(roleIds, info.RoleId.ToString()) == isMember)
                {
                    list.Add(info);
                }
            }
            return list;
        }
    }
}
