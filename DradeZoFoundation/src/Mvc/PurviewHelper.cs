using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 当前管理员的权限判断
    /// </summary>
    public class PurviewHelper : IInjectedService
    {
        private readonly ISiteProvider siteProvider;

        public PurviewHelper(ISiteProvider siteProvider)
        {
            this.siteProvider = siteProvider;
        }

        /// <summary>
        /// 在当前站点是否有 "模块/控制器/操作" 的权限：超级管理员与网站管理员都有，其他管理员看站点权限集合
        /// </summary>
        public bool SiteAuthorize(string moduleName, string controllerName, string operationName)
        {
            var admin = SiteContext.Current.Admin;
            if (admin == null)
            {
                return false;
            }
            if (admin.IsSuperAdmin || siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员)
            {
                return true;
            }
            return admin.HasSitePermissionSet(siteProvider.GetSitePermissionSetIds(moduleName, controllerName, operationName));
        }

        /// <summary>
        /// 是否有平台（角色）的 "模块/控制器/操作" 权限：超级管理员都有，其他管理员看角色权限
        /// </summary>
        public bool PlatformAuthorize(string moduleName, string controllerName, string operationName)
        {
            var admin = SiteContext.Current.Admin;
            if (admin == null)
            {
                return false;
            }
            if (admin.IsSuperAdmin)
            {
                return true;
            }
            var user = HttpContextTemp.Current?.User;
            return user != null && AdminAuthorizeAttribute.HasPurview(user, moduleName, controllerName, operationName);
        }
    }
}
