/*
 * Cached repository for AuditProcess rows in ContentManageDbContext that adds nothing of its own,
 * so every operation comes from GenericCachedRepository.
 */
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Data
{
    /// <summary>
    /// 审核流程表存储库
    /// </summary>
    public class AuditProcessRepository : GenericCachedRepository<AuditProcess, ContentManageDbContext>
    {
        public AuditProcessRepository(ContentManageDbContext dbContext, IPowerCache powerCache) : base(dbContext, powerCache)
        {
            
        }
    }
}
