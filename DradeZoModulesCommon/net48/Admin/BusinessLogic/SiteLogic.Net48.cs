using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.Common.Admin.BusinessLogic
{
    /// <summary>
    /// 站点（.NET Framework 版）
    /// </summary>
    public class SiteLogic : BaseLogic<Site, GenericRepository<Site, CommonDbContext>>
    {
    }
}
