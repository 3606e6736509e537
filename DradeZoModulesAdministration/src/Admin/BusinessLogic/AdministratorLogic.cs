/*
 * Provides cached logic for administrators and adds queries for super administrators. Unlike the
 * group and site-relation logic, it does not implement IInjectedService.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.Administration.Admin.BusinessLogic
{
    /// <summary>
    /// 管理员
    /// </summary>
    public class AdministratorLogic : CachedBaseLogic<Administrator, GenericCachedRepository<Administrator, CommonDbContext>>
    {
        public AdministratorLogic(GenericCachedRepository<Administrator, CommonDbContext> repository) : base(repository)
        {
        }

        /// <summary>
        /// 超级管理员的Id
        /// </summary>
        public IReadOnlyList<int> GetSupperAdminIds()
        {
            // Ids of all administrators flagged IsSuperAdmin, whether enabled or not.
            return GetMany(a => a.IsSuperAdmin).Select(a => a.AdministratorId).ToList();
        }

        public bool IsSupperAdmin(int administratorId)
        {
            // True only when the id exists and that administrator is flagged as a super
            // administrator.
            return Exists(a => a.AdministratorId == administratorId && a.IsSuperAdmin);
        }
    }
}
