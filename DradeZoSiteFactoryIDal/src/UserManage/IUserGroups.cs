using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.IDal.UserManage
{
    /// <summary>
    /// 会员组数据访问接口
    /// </summary>
    public interface IUserGroups
    {
        /// <summary>
        /// 根据会员组ID获取会员组，没有时 IsNull 为 true
        /// </summary>
        UserGroupsInfo GetUserGroupById(int groupId);
    }
}
