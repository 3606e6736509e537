/*
 * Gives cached access to department categories in the common database context. It implements
 * IInjectedService, and every operation is inherited from the cached base logic.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.DepartmentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 部门分类的业务逻辑
    /// </summary>
    public class GlobalDepartmentCategoryLogic : CachedBaseLogic<GlobalDepartmentCategory, GenericCachedRepository<GlobalDepartmentCategory, CommonDbContext>>, IInjectedService
    {
        public GlobalDepartmentCategoryLogic(GenericCachedRepository<GlobalDepartmentCategory, CommonDbContext> repository) : base(repository)
        {
        }
    }
}
