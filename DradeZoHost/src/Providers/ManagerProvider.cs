/*
 * Reads administrators from CommonDbContext for lookups by id or name, for display names and for
 * select lists. It also works out which administrators belong to the current site (taken from
 * SiteContext) and which sites an administrator may use. Super administrators count for every
 * site, while other administrators go through the administrator–site relation table. Role and
 * permission-set queries return empty results, and the queries that build lists materialise them
 * with ToList.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace DradeZo.Host.Providers
{
    /// <summary>
    /// 管理员信息：管理员表与管理员—站点关系表。角色和站点权限集合属于管理员模块，本宿主的库中没有，故为空。
    /// </summary>
    public class ManagerProvider : IManagerProvider
    {
        private readonly CommonDbContext dbContext;

        public ManagerProvider(CommonDbContext dbContext)
        {
            this.dbContext = dbContext;
        }

        public IAdministrator GetAdministratorByAdminId(int administratorId)
        {
            // Null when no administrator has this id; Enable is not checked here.
            return dbContext.Administrators.FirstOrDefault(a => a.AdministratorId == administratorId);
        }

        public IEnumerable<IAdministrator> GetAdministratorByAdminIds(int[] administratorIds)
        {
            // Duplicate ids yield each administrator once, and ids with no row are simply absent
            // from the result.
            return dbContext.Administrators.Where(a => administratorIds.Contains(a.AdministratorId)).ToList();
        }

        public IAdministrator GetAdministratorByAdminName(string administratorName)
        {
            return dbContext.Administrators.FirstOrDefault(a => a.AdministratorName == administratorName);
        }

        public IEnumerable<IAdministrator> GetAdministratorByAdminNames(IEnumerable<string> administratorNames)
        {
            // The names are copied into a list first, so the input sequence is enumerated once and
            // the query gets a concrete collection.
            var names = administratorNames.ToList();
            return dbContext.Administrators.Where(a => names.Contains(a.AdministratorName)).ToList();
        }

        public string GetAdministratorNickNameByAdminName(string administratorName, bool useNameIfEmpty = true)
        {
            var nickName = dbContext.Administrators.Where(a => a.AdministratorName == administratorName).Select(a => a.NickName).FirstOrDefault();
            // Falls back to the login name only when the nickname is empty and useNameIfEmpty is
            // true, so with the default an unknown name comes back as the name passed in. With
            // useNameIfEmpty false, an unknown name returns null and an empty nickname is returned
            // as it is.
            return string.IsNullOrEmpty(nickName) && useNameIfEmpty ? administratorName : nickName;
        }

        public string GetNickNameByAdminId(int administratorId)
        {
            var administrator = dbContext.Administrators.FirstOrDefault(a => a.AdministratorId == administratorId);
            // An unknown id returns null through the null-conditional; otherwise the result is the
            // nickname, or the login name when the nickname is empty.
            return string.IsNullOrEmpty(administrator?.NickName) ? administrator?.AdministratorName : administrator.NickName;
        }

        public IEnumerable<IAdministrator> ExcludeLockedAdministratorList(int[] administratorIds)
        {
            // Drops disabled administrators from the given ids; ids with no row are also absent.
            return dbContext.Administrators.Where(a => administratorIds.Contains(a.AdministratorId) && a.Enable).ToList();
        }

        public IEnumerable<SelectListItem> GetAdministratorSelectListItems(IEnumerable<int> administratorIds)
        {
            // The ids are copied to an array so GetAdministratorByAdminIds can be reused.
            return ToSelectListItems(GetAdministratorByAdminIds(administratorIds.ToArray()));
        }

        public IEnumerable<SelectListItem> GetCurrentSiteAdministratorSelectListItems()
        {
            return ToSelectListItems(GetCurrentSiteAdministrators());
        }

        /// <summary>
        /// 当前站点的管理员：与站点有关系的和超级管理员
        /// </summary>
        public IEnumerable<IAdministrator> GetCurrentSiteAdministrators()
        {
            // The site comes from the request's SiteContext, which SiteContextMiddleware fills;
            // adminIds stays a query, so it becomes a subquery of the next statement.
            var siteId = SiteContext.Current.SiteId;
            var adminIds = dbContext.AdministratorSiteRelations.Where(r => r.SiteId == siteId).Select(r => r.AdministratorId);
            // Super administrators are included even without a relation row, and disabled
            // administrators are left out. Ordering by id gives a stable list order.
            return dbContext.Administrators.Where(a => a.Enable && (a.IsSuperAdmin || adminIds.Contains(a.AdministratorId))).OrderBy(a => a.AdministratorId).ToList();
        }

        public int[] GetCurrentAdminRoleIds(int administratorId)
        {
            // Always empty, so the AdminIdentity.Roles that SiteContextMiddleware builds carries
            // no roles.
            return new int[0];
        }

        public int[] GetCurrentAdminSitePermissionSetIds(int administratorId, bool includeGroups)
        {
            return new int[0];
        }

        public int[] GetRoleIds(string administratorName)
        {
            return new int[0];
        }

        public IEnumerable<int> GetSiteIds(string administratorName)
        {
            var administrator = dbContext.Administrators.FirstOrDefault(a => a.AdministratorName == administratorName);
            if (administrator == null)
            {
                // An unknown name yields an empty array rather than null.
                return new int[0];
            }
            // Super administrators get every site id, disabled sites included; others get only the
            // sites in their relation rows, which may be none.
            return administrator.IsSuperAdmin
                ? dbContext.Sites.Select(s => s.SiteId).ToList()
                : dbContext.AdministratorSiteRelations.Where(r => r.AdministratorId == administrator.AdministratorId).Select(r => r.SiteId).ToList();
        }

        public IReadOnlyList<int> GetSupperAdminIds()
        {
            // Disabled super administrators are included, as Enable is not filtered.
            return dbContext.Administrators.Where(a => a.IsSuperAdmin).Select(a => a.AdministratorId).ToList();
        }

        /// <summary>
        /// 没有站点权限集合，故没有经权限集合得到的管理员
        /// </summary>
        public IEnumerable<IAdministrator> InjectAdministratorData(int[] sitePermissionSetIds, int siteId)
        {
            return new List<IAdministrator>();
        }

        private static IEnumerable<SelectListItem> ToSelectListItems(IEnumerable<IAdministrator> administrators)
        {
            // The option text is the nickname, or the login name when the nickname is empty; the
            // option value is the administrator id as a string.
            return administrators.Select(a => new SelectListItem(string.IsNullOrEmpty(a.NickName) ? a.AdministratorName : a.NickName, a.AdministratorId.ToString())).ToList();
        }
    }
}
