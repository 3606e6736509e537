/*
 * Provides extend-field logic for department records by binding GlobalDepartmentExtendField and
 * GlobalDepartmentMold to the common context through a GenericRepository rather than a cached
 * repository.
 */
using DradeZo.Foundation.Data;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class DispatchDepartmentExtendFieldLogic : BaseExtendFieldLogic<GlobalDepartmentExtendField, GlobalDepartmentMold, CommonDbContext>
    {
        public DispatchDepartmentExtendFieldLogic(GenericRepository<GlobalDepartmentExtendField, CommonDbContext> repository)
            : base(repository)
        {
        }
    }
}
