using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.Bll.UserManage
{
    /// <summary>
    /// 会员组
    /// </summary>
    public sealed class UserGroups
    {
        private UserGroups() { }

        private static readonly IUserGroups dal = DataAccess.CreateUserGroups();

        /// <summary>
        /// 根据会员组ID获取会员组，没有时 IsNull 为 true
        /// </summary>
        public static UserGroupsInfo GetUserGroupById(int groupId)
        {
            return dal.GetUserGroupById(groupId);
        }
    }
}
