/*
 * Loads and stores site content-management settings through a cached repository. Lookup by ID is
 * overridden to match on SiteContentManageConfigId, and everything else comes from
 * CachedBaseLogic.
 */
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class SiteContentManageConfigLogic
        : CachedBaseLogic<SiteContentManageConfig, GenericCachedRepository<SiteContentManageConfig, ContentManageDbContext>>
    {
        public SiteContentManageConfigLogic(GenericCachedRepository<SiteContentManageConfig, ContentManageDbContext> repository) : base(repository)
        {
        }

        /// <summary>
        /// Returns the row whose SiteContentManageConfigId equals id through Repository.Get, or
        /// whatever Get gives when nothing matches.
        /// </summary>
        public override SiteContentManageConfig GetEntity(int id)
        {
            return Repository.Get(r => r.SiteContentManageConfigId == id);
        }
    }
}
