/*
 * Cached data service for GlobalDepartmentMold records in CommonDbContext.
 * DispatchDepartmentService reads mold 1 through it to get extended field definitions.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
namespace DradeZo.Modules.ContentManage.Services
{
    public class DispatchDepartmentMoldService : CachedBaseService<GlobalDepartmentMold, CommonDbContext>
    {
        public DispatchDepartmentMoldService(GenericCachedRepository<GlobalDepartmentMold, CommonDbContext> repository, IPowerCache powerCache)
            : base(repository, powerCache)
        {

        }
    }
}
