/*
 * Gives cached access to the data center's shared categories. Every operation is inherited from
 * the cached base logic, and the constructor only hands the injected repository to it.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.DataCenter.Data;
using DradeZo.Modules.DataCenter.Models;

namespace DradeZo.Modules.DataCenter.Admin.BusinessLogic
{
    /// <summary>
    /// 共享分类
    /// </summary>
    public class CategoryLogic : CachedBaseLogic<Category, GenericCachedRepository<Category, DataCenterDbContext>>
    {
        public CategoryLogic(GenericCachedRepository<Category, DataCenterDbContext> repository) : base(repository)
        {
        }
    }
}
