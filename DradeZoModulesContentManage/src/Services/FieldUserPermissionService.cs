/*
 * Gives cached data access to FieldUserPermission records in the content-manage database by
 * passing a cached repository and cache to its base service.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    public class FieldUserPermissionService : CachedBaseService<FieldUserPermission, ContentManageDbContext>
    {
        public FieldUserPermissionService(GenericCachedRepository<FieldUserPermission, ContentManageDbContext> repository, Foundation.Web.IPowerCache powerCache) : base(repository, powerCache)
        {
        }
    }
}
