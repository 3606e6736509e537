/*
 * Gives cached data access to article audit records through the generic cached base service,
 * adding nothing beyond handing over its repository and cache.
 */
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Services
{
    public class ArticleAuditRecordService : CachedBaseService<ArticleAuditRecord, ContentManageDbContext>
    {
        public ArticleAuditRecordService(GenericCachedRepository<ArticleAuditRecord, ContentManageDbContext> repository, IPowerCache powerCache) : base(repository, powerCache)
        {
        }
    }
}
