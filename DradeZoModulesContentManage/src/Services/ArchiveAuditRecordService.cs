/*
 * Exposes ArchiveAuditRecord entities through the cached base service and adds no members; the
 * constructor only passes the cached repository and cache to the base class.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    public class ArchiveAuditRecordService : CachedBaseService<ArchiveAuditRecord, ContentManageDbContext>
    {
        public ArchiveAuditRecordService(GenericCachedRepository<ArchiveAuditRecord, ContentManageDbContext> repository,
            IPowerCache powerCache) : base(repository, powerCache)
        {
        }
    }
}
