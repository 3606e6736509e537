using System.Configuration;
using DradeZo.Web.Configuration;

#pragma warning disable 1591
namespace DradeZo.SiteFactory.Web.Configuration
{
    /// <summary>
    /// 页面安全配置节（dradezo.web/UserSecurity、dradezo.web/AdminSecurity）：需要安全码的页面、
    /// 页面的访问权限，以及后台中不需要管理员登录的页面。
    /// </summary>
    public sealed class SecuritySection : ConfigurationSection
    {
        [ConfigurationProperty("checkSecurityCode")]
        public CheckSecurityCodeElement CheckSecurityCode
        {
            get { return (CheckSecurityCodeElement)base["checkSecurityCode"]; }
        }

        [ConfigurationProperty("checkPermissions")]
        public CheckPermissionsElement CheckPermissions
        {
            get { return (CheckPermissionsElement)base["checkPermissions"]; }
        }

        [ConfigurationProperty("noCheckAdminLogin")]
        public NoCheckAdminLoginElement NoCheckAdminLogin
        {
            get { return (NoCheckAdminLoginElement)base["noCheckAdminLogin"]; }
        }
    }
}
