/*
 * Cached data service for AuditProcessStep rows in ContentManageDbContext, with every operation
 * inherited from CachedBaseService.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    public class AuditProcessStepService : CachedBaseService<AuditProcessStep, ContentManageDbContext>
    {
        /// <summary>
        /// Passes the cached repository and the cache to the base service.
        /// </summary>
        public AuditProcessStepService(GenericCachedRepository<AuditProcessStep, ContentManageDbContext> repository, IPowerCache powerCache) : base(repository, powerCache)
        {
        }
    }
}
