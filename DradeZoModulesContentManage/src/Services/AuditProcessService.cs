/*
 * Cached data service for AuditProcess rows in ContentManageDbContext; its behaviour all comes
 * from CachedBaseService.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    public class AuditProcessService : CachedBaseService<AuditProcess, ContentManageDbContext>
    {
        /// <summary>
        /// Passes the cached repository and the cache to the base service.
        /// </summary>
        public AuditProcessService(GenericCachedRepository<AuditProcess, ContentManageDbContext> repository, IPowerCache powerCache) : base(repository, powerCache)
        {
        }
    }
}
