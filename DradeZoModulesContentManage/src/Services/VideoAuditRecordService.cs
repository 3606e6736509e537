/*
 * Exposes VideoAuditRecord entities through the cached base service and adds no members of its
 * own. The constructor only hands the cached repository and the cache to the base.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    public class VideoAuditRecordService : CachedBaseService<VideoAuditRecord, ContentManageDbContext>
    {
        public VideoAuditRecordService(GenericCachedRepository<VideoAuditRecord, ContentManageDbContext> repository, IPowerCache powerCache)
            : base(repository, powerCache)
        {
        }
    }
}
