using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 图片的审核记录
    /// </summary>
    public class PhotoAuditRecordService : CachedBaseService<PhotoAuditRecord, ContentManageDbContext>
    {
        public PhotoAuditRecordService(GenericCachedRepository<PhotoAuditRecord, ContentManageDbContext> repository, IPowerCache powerCache) : base(repository, powerCache)
        {
        }
    }
}
