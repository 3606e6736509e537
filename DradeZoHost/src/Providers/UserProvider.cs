/*
 * Reads members from CommonDbContext and the current member's id from SiteContext.Current. Lookups
 * by id or name return null when nothing matches. Member groups are shared by all sites, and a
 * member counts as related to any site as long as the member exists.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;

namespace DradeZo.Host.Providers
{
    /// <summary>
    /// 会员信息：会员表（PE_Common_User）与当前登录的会员（SiteContext.User）
    /// </summary>
    public class UserProvider : IUserProvider
    {
        private readonly CommonDbContext dbContext;

        public UserProvider(CommonDbContext dbContext)
        {
            this.dbContext = dbContext;
        }

        public int GetCurrentUserId()
        {
            // GetCurrentUserInfo treats a value of 0 or less as no member logged in and skips the
            // query.
            return SiteContext.Current.UserId;
        }

        public IUser GetCurrentUserInfo()
        {
            var userId = GetCurrentUserId();
            return userId > 0 ? GetUserById(userId) : null;
        }

        public IUser GetUserById(int userId)
        {
            return dbContext.Users.FirstOrDefault(u => u.UserId == userId);
        }

        public IUser GetUserByUserId(int userId)
        {
            // Same lookup as GetUserById.
            return GetUserById(userId);
        }

        public IUser GetUserByUserName(string userName)
        {
            return dbContext.Users.FirstOrDefault(u => u.UserName == userName);
        }

        public IEnumerable<IUser> GetUsersByUserIds(int[] userIds)
        {
            return dbContext.Users.Where(u => userIds.Contains(u.UserId)).ToList();
        }

        public string GetUserNickName(int userId)
        {
            var user = GetUserById(userId);
            // Returns the nickname, or the user name when the nickname is empty; null for an
            // unknown id.
            return string.IsNullOrEmpty(user?.NickName) ? user?.UserName : user.NickName;
        }

        public List<int> GetUserGroupIds(int userId)
        {
            // Each member row carries a single nullable UserGroupId, so the list holds one id per
            // matching row. It is empty when the member is unknown or has no group.
            return dbContext.Users.Where(u => u.UserId == userId && u.UserGroupId != null).Select(u => u.UserGroupId.Value).ToList();
        }

        /// <summary>
        /// 会员组不分站点：所有会员组
        /// </summary>
        public IEnumerable<IUserGroup> GetCurrentSiteUserGroups()
        {
            return dbContext.UserGroups.OrderBy(g => g.UserGroupId).ToList();
        }

        public IEnumerable<IUserGroup> GetSiteUserGroupList(List<int> userGroupIds = null)
        {
            // A null list means all groups, while an empty list gives no groups.
            return userGroupIds == null
                ? GetCurrentSiteUserGroups()
                : dbContext.UserGroups.Where(g => userGroupIds.Contains(g.UserGroupId)).OrderBy(g => g.UserGroupId).ToList();
        }

        /// <summary>
        /// 会员属于所有站点：会员存在时即有与该站点的关系
        /// </summary>
        public IUserSiteRelation GetUserSiteId(int userId, int siteId)
        {
            // A new relation object is built for any siteId, even one with no site row; the result
            // is null only when the member is unknown.
            return dbContext.Users.Any(u => u.UserId == userId) ? new UserSiteRelation(userId, siteId) : null;
        }

        /// <summary>
        /// 会员投稿免审的设置属于会员模块，本宿主中没有：以节点的设置为准
        /// </summary>
        public bool CheckUserContributeAutoApprove(int userId)
        {
            // Always false, so this check never lets a member's contribution skip review.
            return false;
        }

        /// <summary>
        /// Immutable id pair that only GetUserSiteId creates.
        /// </summary>
        private class UserSiteRelation : IUserSiteRelation
        {
            public UserSiteRelation(int userId, int siteId)
            {
                UserId = userId;
                SiteId = siteId;
            }

            public int UserId { get; }

            public int SiteId { get; }
        }
    }
}
