/*
 * Cached repository for AuditProcessStep rows in ContentManageDbContext that adds nothing of its
 * own, so every operation comes from GenericCachedRepository.
 */
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Data
{
    /// <summary>
    /// 审核流程步骤表存储库
    /// </summary>
    public class AuditProcessStepRepository : GenericCachedRepository<AuditProcessStep, ContentManageDbContext>
    {
        public AuditProcessStepRepository(ContentManageDbContext dbContext, IPowerCache powerCache) : base(dbContext, powerCache)
        {
            
        }
    }
}
