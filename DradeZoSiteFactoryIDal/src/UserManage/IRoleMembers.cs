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
    }
}
