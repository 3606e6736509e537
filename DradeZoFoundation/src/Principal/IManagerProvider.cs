/*
 * Looks up administrators by id or name, one at a time or in batches. It also builds their
 * nicknames, dropdown items, role and site permission set ids, and site memberships.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace DradeZo.Foundation.Principal
{
    /// <summary>
    /// 管理员信息
    /// </summary>
    public interface IManagerProvider
    {
        IAdministrator GetAdministratorByAdminId(int administratorId);

        IEnumerable<IAdministrator> GetAdministratorByAdminIds(int[] administratorIds);

        IAdministrator GetAdministratorByAdminName(string administratorName);

        IEnumerable<IAdministrator> GetAdministratorByAdminNames(IEnumerable<string> administratorNames);

        /// <summary>
        /// 管理员的昵称；没有昵称时 useNameIfEmpty 为 true 则返回管理员名
        /// </summary>
        string GetAdministratorNickNameByAdminName(string administratorName, bool useNameIfEmpty = true);

        /// <summary>
        /// Looks up by id; the name-based GetAdministratorNickNameByAdminName is the one with the
        /// useNameIfEmpty choice.
        /// </summary>
        string GetNickNameByAdminId(int administratorId);

        /// <summary>
        /// 除去已锁定的管理员
        /// </summary>
        IEnumerable<IAdministrator> ExcludeLockedAdministratorList(int[] administratorIds);

        /// <summary>
        /// 这些管理员的下拉列表项
        /// </summary>
        IEnumerable<SelectListItem> GetAdministratorSelectListItems(IEnumerable<int> administratorIds);

        IEnumerable<SelectListItem> GetCurrentSiteAdministratorSelectListItems();

        IEnumerable<IAdministrator> GetCurrentSiteAdministrators();

        /// <summary>
        /// Returns int[] of the same shape as AdminIdentity.Roles and
        /// AdminIdentity.SitePermissionSets, so the results can be assigned to them directly.
        /// </summary>
        int[] GetCurrentAdminRoleIds(int administratorId);

        int[] GetCurrentAdminSitePermissionSetIds(int administratorId, bool includeGroups);

        int[] GetRoleIds(string administratorName);

        IEnumerable<int> GetSiteIds(string administratorName);

        /// <summary>
        /// Takes no site id, unlike ISiteProvider.GetSiteSupperAdminIds, and returns a read-only
        /// list.
        /// </summary>
        IReadOnlyList<int> GetSupperAdminIds();

        /// <summary>
        /// 有这些站点权限集合的管理员（站点 siteId 中）
        /// </summary>
        IEnumerable<IAdministrator> InjectAdministratorData(int[] sitePermissionSetIds, int siteId);
    }
}
