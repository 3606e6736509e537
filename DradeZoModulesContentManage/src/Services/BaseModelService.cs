/*
 * Service for IContent in the content-manage database that adds nothing of its own; querying and
 * caching come from CachedBaseService and the power cache.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    public class BaseModelService : CachedBaseService<IContent, ContentManageDbContext>
    {
        public BaseModelService(GenericCachedRepository<IContent, ContentManageDbContext> repository, IPowerCache powerCache) : base(repository, powerCache)
        {
        }
    }
}
