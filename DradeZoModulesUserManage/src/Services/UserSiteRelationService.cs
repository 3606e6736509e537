/*
 * Exposes the generic base service operations for user–site relation records in the common
 * database context.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.UserManage.Services
{
    public class UserSiteRelationService : BaseService<UserSiteRelation, GenericRepository<UserSiteRelation, CommonDbContext>>
    {
    }
}
