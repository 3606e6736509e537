/*
 * Gives uncached access to the records that open shared categories to sites. Every operation is
 * inherited from the base logic, which gets the injected repository.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.DataCenter.Data;
using DradeZo.Modules.DataCenter.Models;

namespace DradeZo.Modules.DataCenter.Admin.BusinessLogic
{
    /// <summary>
    /// 共享分类对站点的开放
    /// </summary>
    public class CategorySiteLogic : BaseLogic<CategorySite, GenericRepository<CategorySite, DataCenterDbContext>>
    {
        public CategorySiteLogic(GenericRepository<CategorySite, DataCenterDbContext> repository) : base(repository)
        {
        }
    }
}
