/*
 * Resets a site's member data by batch-deleting its user groups and then its user-site relations,
 * matching rows whose SiteId equals the given site id.
 */
using DradeZo.Modules.UserManage.Admin.BusinessLogic;

namespace DradeZo.Modules.UserManage.Business
{
    /// <summary>
    /// 初始化会员相关数据
    /// </summary>
    public class InitModulesData
    {
        /// <summary>
        /// 初始化指定站点的会员相关数据
        /// </summary>
        internal static void InitSiteData(int siteId)
        {

            new UserGroupLogic().BatchDelete(pi => pi.SiteId == siteId);

            new UserSiteRelationLogic().BatchDelete(pi => pi.SiteId == siteId);
        }
    }
}
