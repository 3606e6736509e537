/*
 * A thin static wrapper over the admin profile data layer. Every call goes straight to a dal
 * instance created once, when the class is first used, and the private constructor stops the class
 * from being instantiated.
 */
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.Bll.UserManage
{
    /// <summary>
    /// 管理员的个人设置：工作台布局和快捷菜单
    /// </summary>
    public sealed class AdminProfile
    {
        private AdminProfile() { }

        private static readonly IAdminProfile dal = DataAccess.CreateAdminProfile();

        /// <summary>
        /// 管理员的个人设置；没有时 IsNull 为 true，AdminName 为所查的管理员名
        /// </summary>
        public static AdminProfileInfo GetAdminProfile(string adminName)
        {
            // The data layer's object is returned as is, so callers check IsNull rather than null.
            return dal.GetAdminProfile(adminName);
        }

        /// <summary>
        /// 添加个人设置
        /// </summary>
        public static bool Add(AdminProfileInfo info)
        {
            return dal.Add(info);
        }

        /// <summary>
        /// 更新个人设置
        /// </summary>
        public static bool Update(AdminProfileInfo info)
        {
            return dal.Update(info);
        }
    }
}
