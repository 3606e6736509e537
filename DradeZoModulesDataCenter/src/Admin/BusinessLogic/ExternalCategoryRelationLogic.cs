/*
 * Gives uncached access to the relations between external site or interface categories and shared
 * categories. Every operation is inherited from the base logic, which gets the injected
 * repository.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.DataCenter.Data;
using DradeZo.Modules.DataCenter.Models;

namespace DradeZo.Modules.DataCenter.Admin.BusinessLogic
{
    /// <summary>
    /// 外部站点（接口）分类与共享分类的关系
    /// </summary>
    public class ExternalCategoryRelationLogic : BaseLogic<ExternalCategoryRelation, GenericRepository<ExternalCategoryRelation, DataCenterDbContext>>
    {
        public ExternalCategoryRelationLogic(GenericRepository<ExternalCategoryRelation, DataCenterDbContext> repository) : base(repository)
        {
        }
    }
}
