/*
 * Business layer for member groups. Single lookups and updates go to a data-access object created
 * once. Both list methods take the full group list from it, either paging it through ListPage or
 * filtering it by GroupType in memory. GetGroupSetting turns a group's stored XML permission
 * setting into a UserPurviewInfo.
 */
using System.Collections.Generic;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Enumerations;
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

        /// <summary>
        /// 分页取得会员组，按会员组ID排序；maxNumberRows 为 0 时取从 startRowIndexId 起的所有会员组
        /// </summary>
        public static IList<UserGroupsInfo> GetUserGroupList(int startRowIndexId, int maxNumberRows)
        {
            return ListPage.GetPage(dal.GetUserGroupList(), startRowIndexId, maxNumberRows);
        }

        /// <summary>
        /// 某类型的会员组（注册会员组、代理商组或系统组），按会员组ID排序
        /// </summary>
        public static IList<UserGroupsInfo> GetGroupTable(GroupType groupType)
        {
            // Filtering runs in memory over every group and keeps the data layer's order.
            IList<UserGroupsInfo> list = new List<UserGroupsInfo>();
            foreach (UserGroupsInfo groupInfo in dal.GetUserGroupList())
            {
                if (groupInfo.GroupType == groupType)
                {
                    list.Add(groupInfo);
                }
            }
            return list;
        }

        /// <summary>
        /// 由会员组的权限设置（XML）还原权限；没有设置或不能读出时为空设置
        /// </summary>
        public static UserPurviewInfo GetGroupSetting(string groupSetting)
        {
            // When deserialization returns null, a UserPurviewInfo(true) is returned instead, so
            // callers never get null.
            return new Serialize<UserPurviewInfo>().DeserializeField(groupSetting) ?? new UserPurviewInfo(true);
        }

        /// <summary>
        /// 更新会员组
        /// </summary>
        public static DataActionState Update(UserGroupsInfo userGroupsInfo)
        {
            // A false result from the data layer is reported as Unknown, not as a specific
            // failure.
            return dal.Update(userGroupsInfo) ? DataActionState.Successed : DataActionState.Unknown;
        }
    }
}
