/*
 * Looks up administrators in CommonDbContext for the .NET Framework build. Each call opens a new
 * context and reads without change tracking. SignIn returns the administrator only when the
 * account is enabled and ASP.NET Identity's PasswordHasher verifies the password against the
 * stored hash.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Principal;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using Microsoft.AspNet.Identity;

namespace DradeZo.Modules.Administration.Admin.BusinessLogic
{
    /// <summary>
    /// 管理员（.NET Framework 版）：PE_Common_Administrator 中的管理员，密码为 ASP.NET Identity 的密码哈希
    /// </summary>
    public class ManagerProvider : IManagerProvider
    {
        public AdminIdentity GetAdminIdentity(int administratorId)
        {
            using (var context = new CommonDbContext())
            {
                // A disabled administrator yields no identity.
                Administrator administrator = context.Administrators.AsNoTracking().FirstOrDefault(a => a.AdministratorId == administratorId && a.Enable);
                return administrator == null ? null : new AdminIdentity(administrator, administrator.IsSuperAdmin);
            }
        }

        public IAdministrator GetAdministrator(string administratorName)
        {
            using (var context = new CommonDbContext())
            {
                // Unlike SignIn, this lookup does not filter on Enable.
                return context.Administrators.AsNoTracking().FirstOrDefault(a => a.AdministratorName == administratorName);
            }
        }

        public IEnumerable<IAdministrator> AdministratorByNickName(string nickName)
        {
            using (var context = new CommonDbContext())
            {
                // The list is materialized before the context is disposed, so it stays usable
                // afterward.
                return context.Administrators.AsNoTracking().Where(a => a.NickName == nickName).ToList();
            }
        }

        /// <summary>
        /// 名称与密码相符的启用的管理员；不符时为 null
        /// </summary>
        public Administrator SignIn(string administratorName, string password)
        {
            using (var context = new CommonDbContext())
            {
                Administrator administrator = context.Administrators.AsNoTracking().FirstOrDefault(a => a.AdministratorName == administratorName && a.Enable);
                // An empty password is rejected before hashing. Only a Failed result rejects, so
                // SuccessRehashNeeded still signs in.
                if (administrator == null || string.IsNullOrEmpty(password)
                    || new PasswordHasher().VerifyHashedPassword(administrator.Password, password) == PasswordVerificationResult.Failed)
                {
                    return null;
                }
                return administrator;
            }
        }
    }
}
