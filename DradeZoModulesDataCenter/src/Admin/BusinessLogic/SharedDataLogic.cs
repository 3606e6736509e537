/*
 * Gives uncached access to data submitted to shared categories. All operations come from the base
 * logic, which gets the injected repository.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.DataCenter.Data;
using DradeZo.Modules.DataCenter.Models;

namespace DradeZo.Modules.DataCenter.Admin.BusinessLogic
{
    /// <summary>
    /// 提交到共享分类的数据
    /// </summary>
    public class SharedDataLogic : BaseLogic<SharedData, GenericRepository<SharedData, DataCenterDbContext>>
    {
        public SharedDataLogic(GenericRepository<SharedData, DataCenterDbContext> repository) : base(repository)
        {
        }
    }
}
