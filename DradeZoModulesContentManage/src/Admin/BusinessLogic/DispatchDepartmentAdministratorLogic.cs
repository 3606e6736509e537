/*
 * Gives administrator-to-department relation records (GlobalDepartmentRelation) a cached logic
 * layer over the common database context and adds nothing beyond its cached base class.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class DispatchDepartmentAdministratorLogic : CachedBaseLogic<GlobalDepartmentRelation, GenericCachedRepository<GlobalDepartmentRelation, CommonDbContext>>
    {
        public DispatchDepartmentAdministratorLogic(GenericCachedRepository<GlobalDepartmentRelation, CommonDbContext> repository)
            : base(repository)
        {
        }
    }
}
