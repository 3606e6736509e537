/*
 * Reads site names and identifiers from CommonDbContext and decides whether an administrator
 * manages a site. The SiteAuthorize overloads funnel into the name-and-site version. The
 * parameterless and site-only forms take the site and the logged-in administrator from
 * SiteContext.Current, and the module/controller/operation form checks only the current site.
 * Permission-set lookups return empty results.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;

namespace DradeZo.Host.Providers
{
    /// <summary>
    /// 站点与站点权限：站点表与管理员—站点关系表。超级管理员和与站点有关系的管理员是该站点的网站管理员；
    /// 站点权限集合属于管理员模块，本宿主的库中没有，故为空。
    /// </summary>
    public class SiteProvider : ISiteProvider
    {
        private readonly CommonDbContext dbContext;

        public SiteProvider(CommonDbContext dbContext)
        {
            this.dbContext = dbContext;
        }

        public string GetSiteName(int siteId)
        {
            // Null when the site does not exist.
            return dbContext.Sites.Where(s => s.SiteId == siteId).Select(s => s.SiteName).FirstOrDefault();
        }

        public IEnumerable GetAllSite()
        {
            // Ordered by Order then SiteId, the same order SiteContextMiddleware uses for its
            // fallback, but disabled sites are returned too.
            return dbContext.Sites.OrderBy(s => s.Order).ThenBy(s => s.SiteId).ToList();
        }

        public IEnumerable<int> GetAdminIds(int siteId)
        {
            // Only relation rows count here; super administrators without a relation row are not
            // included.
            return dbContext.AdministratorSiteRelations.Where(r => r.SiteId == siteId).Select(r => r.AdministratorId).ToList();
        }

        public IEnumerable<int> GetSiteSupperAdminIds(int siteId)
        {
            var adminIds = dbContext.AdministratorSiteRelations.Where(r => r.SiteId == siteId).Select(r => r.AdministratorId);
            // Returns only super administrators that also have a relation row to the site,
            // although SiteAuthorize accepts super administrators without one.
            return dbContext.Administrators.Where(a => a.IsSuperAdmin && adminIds.Contains(a.AdministratorId)).Select(a => a.AdministratorId).ToList();
        }

        public int[] GetSitePermissionSetIds(string moduleName, string controllerName, string operationName)
        {
            return new int[0];
        }

        public string GetSiteIdentifier(int siteId)
        {
            return dbContext.Sites.Where(s => s.SiteId == siteId).Select(s => s.Identifier).FirstOrDefault();
        }

        public IEnumerable<ISitePermissionSetRelation> GetSitePermissionSetRelationList(int[] sitePermissionSetIds, int siteId)
        {
            return new List<ISitePermissionSetRelation>();
        }

        public SiteUserIdentity SiteAuthorize()
        {
            return SiteAuthorize(SiteContext.Current.SiteId);
        }

        public SiteUserIdentity SiteAuthorize(int siteId)
        {
            var admin = SiteContext.Current.Admin;
            // With no logged-in administrator the result is 未登录, and no database query is made.
            return admin == null ? SiteUserIdentity.未登录 : SiteAuthorize(admin.AdministratorName, siteId);
        }

        public SiteUserIdentity SiteAuthorize(string administratorName, int siteId)
        {
            // An unknown or disabled administrator counts as 未登录.
            var administrator = dbContext.Administrators.FirstOrDefault(a => a.AdministratorName == administratorName && a.Enable);
            if (administrator == null)
            {
                return SiteUserIdentity.未登录;
            }
            // Super administrators pass for any site id, even one with no site row; others need a
            // relation row for exactly this site.
            var isSiteAdmin = administrator.IsSuperAdmin
                              || dbContext.AdministratorSiteRelations.Any(r => r.AdministratorId == administrator.AdministratorId && r.SiteId == siteId);
            return isSiteAdmin ? SiteUserIdentity.网站管理员 : SiteUserIdentity.未登录;
        }

        public bool SiteAuthorize(string administratorName, string moduleName, string controllerName, string operationName)
        {
            // moduleName, controllerName and operationName do not affect the result.
            return SiteAuthorize(administratorName, SiteContext.Current.SiteId) == SiteUserIdentity.网站管理员;
        }
    }
}
