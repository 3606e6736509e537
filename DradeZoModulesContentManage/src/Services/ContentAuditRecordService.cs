/*
 * Service over ContentAuditRecord rows with caching from CachedBaseService; AuditRecordService
 * uses its GetMany to fetch the audit records of Content-type molds.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    public class ContentAuditRecordService : CachedBaseService<ContentAuditRecord, ContentManageDbContext>
    {
        public ContentAuditRecordService(GenericCachedRepository<ContentAuditRecord, ContentManageDbContext> repository, IPowerCache powerCache) : base(repository, powerCache)
        {
        }
    }
}
