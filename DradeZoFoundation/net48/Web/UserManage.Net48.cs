/*
 * Forwards member operations to the IUserProvider registered with ProviderFactory. When none is
 * registered, each call returns a default or does nothing instead of failing.
 */
using DradeZo.Foundation.AppFactory;
using DradeZo.Foundation.Principal;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 会员信息（会员模块经 <see cref="IUserProvider"/> 提供）
    /// </summary>
    public static class UserManage
    {
        /// <summary>
        /// Looked up on each access, so a provider registered later is picked up.
        /// </summary>
        private static IUserProvider Provider => ProviderFactory.Get<IUserProvider>();

        /// <summary>
        /// 当前登录会员的Id；未登录时为 0
        /// </summary>
        public static int GetCurrentUserId()
        {
            // Also 0 when no provider is registered.
            return Provider?.GetCurrentUserId() ?? 0;
        }

        public static IUser GetCurrentUser()
        {
            // Null when no provider is registered.
            return Provider?.GetCurrentUserInfo();
        }

        public static IUser GetUser(int userId)
        {
            return Provider?.GetUserByUserId(userId);
        }

        public static void DeleteUser(int userId)
        {
            // Without a provider this does nothing, and the caller gets no sign of it.
            Provider?.DeleteUser(userId);
        }

        public static void AddUserSiteRelation(int userId, int siteId)
        {
            Provider?.AddUserSiteRelation(userId, siteId);
        }

        /// <summary>
        /// 为新站点建默认会员组和站点会员配置
        /// </summary>
        public static void AddDefaultUserGroup(int siteId)
        {
            Provider?.AddDefaultUserGroup(siteId);
        }
    }
}
