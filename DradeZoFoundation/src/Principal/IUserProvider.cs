/*
 * Looks up members, the current member, member groups, site groups and member-site relations, and
 * whether a member's contributions skip review.
 */
using System.Collections.Generic;

namespace DradeZo.Foundation.Principal
{
    /// <summary>
    /// 会员信息
    /// </summary>
    public interface IUserProvider
    {
        /// <summary>
        /// Returns only the id; GetCurrentUserInfo returns the whole IUser.
        /// </summary>
        int GetCurrentUserId();

        IUser GetCurrentUserInfo();

        IUser GetUserById(int userId);

        IUser GetUserByUserId(int userId);

        IUser GetUserByUserName(string userName);

        IEnumerable<IUser> GetUsersByUserIds(int[] userIds);

        string GetUserNickName(int userId);

        List<int> GetUserGroupIds(int userId);

        IEnumerable<IUserGroup> GetCurrentSiteUserGroups();

        IEnumerable<IUserGroup> GetSiteUserGroupList(List<int> userGroupIds = null);

        IUserSiteRelation GetUserSiteId(int userId, int siteId);

        /// <summary>
        /// 会员的投稿是否自动通过审核
        /// </summary>
        bool CheckUserContributeAutoApprove(int userId);
    }
}
