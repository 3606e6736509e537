using System.Collections.Generic;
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

        /// <summary>
        /// 所有会员组，按会员组ID排序
        /// </summary>
        IList<UserGroupsInfo> GetUserGroupList();

        /// <summary>
        /// 更新会员组
        /// </summary>
        bool Update(UserGroupsInfo userGroupsInfo);
    }
}
