using System.Collections.Generic;
using DradeZo.Foundation.Web;

namespace DradeZo.Foundation.Principal
{
    /// <summary>
    /// 站点与站点权限
    /// </summary>
    public interface ISiteProvider
    {
        string GetSiteName(int siteId);

        /// <summary>
        /// 所有站点
        /// </summary>
        System.Collections.IEnumerable GetAllSite();

        IEnumerable<int> GetAdminIds(int siteId);

        IEnumerable<int> GetSiteSupperAdminIds(int siteId);

        /// <summary>
        /// 包含 "模块/控制器/操作" 权限的站点权限集合
        /// </summary>
        int[] GetSitePermissionSetIds(string moduleName, string controllerName, string operationName);

        /// <summary>
        /// 站点的标识符（目录名）
        /// </summary>
        string GetSiteIdentifier(int siteId);

        /// <summary>
        /// 站点中这些权限集合与管理员的关系
        /// </summary>
        IEnumerable<ISitePermissionSetRelation> GetSitePermissionSetRelationList(int[] sitePermissionSetIds, int siteId);

        /// <summary>
        /// 当前管理员在当前站点的身份
        /// </summary>
        SiteUserIdentity SiteAuthorize();

        /// <summary>
        /// 当前管理员在站点中的身份
        /// </summary>
        SiteUserIdentity SiteAuthorize(int siteId);

        /// <summary>
        /// 管理员在站点中的身份
        /// </summary>
        SiteUserIdentity SiteAuthorize(string administratorName, int siteId);

        /// <summary>
        /// 管理员在当前站点是否有 "模块/控制器/操作" 的权限
        /// </summary>
        bool SiteAuthorize(string administratorName, string moduleName, string controllerName, string operationName);
    }
}
