using System.Web.Security;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.Bll.UserManage
{
    /// <summary>
    /// 管理员
    /// </summary>
    public sealed class Administrators
    {
        private Administrators() { }

        private static readonly IAdministrators dal = DataAccess.CreateAdministrators();

        /// <summary>
        /// 根据管理员名获取管理员，没有时 IsNull 为 true
        /// </summary>
        public static AdministratorInfo GetAdministratorByAdminName(string adminName)
        {
            return dal.GetAdministratorByAdminName(adminName);
        }

        /// <summary>
        /// 更新管理员
        /// </summary>
        public static bool Update(AdministratorInfo administratorInfo)
        {
            return dal.Update(administratorInfo);
        }

        /// <summary>
        /// 密码校验值：保存的 MD5 密码加上站点的 SiteHashCode 后的 SHA1（与升级程序转换旧管理员表时的算法相同）
        /// </summary>
        public static string GetAuthenticatePassHash(string password)
        {
            return FormsAuthentication.HashPasswordForStoringInConfigFile(password + SiteConfig.SiteOptionFromConfig.SiteHashCode, "SHA1");
        }
    }
}
