/*
 * Gives cached access to external site records stored in the data center context. Every behaviour
 * comes from the cached base logic.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.DataCenter.Data;

namespace DradeZo.Modules.DataCenter.Admin.BusinessLogic
{
    /// <summary>
    /// 外部站点
    /// </summary>
    public class ExternalSiteLogic : CachedBaseLogic<ExternalSite, GenericCachedRepository<ExternalSite, DataCenterDbContext>>
    {
        public ExternalSiteLogic(GenericCachedRepository<ExternalSite, DataCenterDbContext> repository) : base(repository)
        {
        }
    }
}
