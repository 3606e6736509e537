/*
 * Describes the administrator of the current request. It exposes the id and names from
 * IAdministrator and holds role and site permission set ids. HasSitePermissionSet grants access
 * when the sets overlap, and super administrators pass every check.
 */
using System.Linq;

namespace DradeZo.Foundation.Principal
{
    /// <summary>
    /// 当前请求的管理员：已登录的管理员及其在当前站点的角色和权限集合
    /// </summary>
    public class AdminIdentity
    {
        public AdminIdentity(IAdministrator administratorInfo, bool isSuperAdmin)
        {
            AdministratorInfo = administratorInfo;
            IsSuperAdmin = isSuperAdmin;
        }

        /// <summary>
        /// 管理员信息
        /// </summary>
        public IAdministrator AdministratorInfo { get; set; }

        /// <summary>
        /// Zero when no administrator info is set; the names are then null.
        /// </summary>
        public int Id => AdministratorInfo?.AdministratorId ?? 0;

        public int AdministratorId => Id;

        public string AdministratorName => AdministratorInfo?.AdministratorName;

        public string NickName => AdministratorInfo?.NickName;

        /// <summary>
        /// 是否超级管理员
        /// </summary>
        public bool IsSuperAdmin { get; set; }

        /// <summary>
        /// 所属角色（管理员组）Id
        /// </summary>
        public int[] Roles { get; set; } = new int[0];

        /// <summary>
        /// 在当前站点拥有的站点权限集合Id
        /// </summary>
        public int[] SitePermissionSets { get; set; } = new int[0];

        /// <summary>
        /// 是否拥有其中任一站点权限集合；超级管理员总是拥有
        /// </summary>
        public bool HasSitePermissionSet(int[] sitePermissionSetIds)
        {
            // Passes if any requested id is also in SitePermissionSets; a null input fails unless
            // the administrator is a super administrator. Example: owned {3,5} and requested {5,9}
            // pass.
            return IsSuperAdmin || (sitePermissionSetIds != null && SitePermissionSets.Intersect(sitePermissionSetIds).Any());
        }
    }
}
