namespace DradeZo.SiteFactory.IDal.UserManage
{
    /// <summary>
    /// 管理员所属角色的数据访问接口
    /// </summary>
    public interface IRoleMembers
    {
        /// <summary>
        /// 管理员所属角色的ID，以逗号分隔；不属于任何角色时为空字符串
        /// </summary>
        string GetRoleIdListByAdminId(int adminId);

        /// <summary>
        /// 把管理员加入角色，roleIds 以逗号分隔；已是其成员的角色不变
        /// </summary>
        bool AddMemberToRoles(int adminId, string roleIds);
    }
}
