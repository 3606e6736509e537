/*
 * Cached data service for GlobalDepartmentRelation records in CommonDbContext. It declares no
 * members of its own and relies entirely on the inherited base service.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    public class DispatchDepartmentAdministratorService : CachedBaseService<GlobalDepartmentRelation, CommonDbContext>
    {
        public DispatchDepartmentAdministratorService(GenericCachedRepository<GlobalDepartmentRelation, CommonDbContext> repository, IPowerCache powerCache)
            : base(repository, powerCache)
        {

        }

    }
}
