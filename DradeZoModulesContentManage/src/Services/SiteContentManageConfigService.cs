/*
 * Cached service for SiteContentManageConfig entities; its constructor only hands the cached
 * repository and the cache to the base class and adds no members.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    public class SiteContentManageConfigService : CachedBaseService<SiteContentManageConfig,
        ContentManageDbContext>
    {
        public SiteContentManageConfigService(GenericCachedRepository<SiteContentManageConfig, ContentManageDbContext> repository, IPowerCache powerCache) : base(repository, powerCache)
        {
        }
    }
}
