using System.Web;

namespace DradeZo.Foundation.Principal
{
    /// <summary>
    /// 会员模块提供给框架的会员信息（.NET Framework 版），框架经 <see cref="Web.UserManage"/> 调用
    /// </summary>
    public interface IUserProvider
    {
        int GetCurrentUserId();

        IUser GetCurrentUserInfo();

        IUser GetUserByUserId(int userId);

        void DeleteUser(int oldUserId);

        void AddUserSiteRelation(int userId, int siteId);

        /// <summary>
        /// 为新站点建默认会员组和站点会员配置
        /// </summary>
        void AddDefaultUserGroup(int siteId);

        /// <summary>
        /// 请求所带的微信小程序登录信息键对应的会员
        /// </summary>
        IUser GetUserByWeixinMiniProgramLoginInfoKey(HttpContextBase context);
    }
}
