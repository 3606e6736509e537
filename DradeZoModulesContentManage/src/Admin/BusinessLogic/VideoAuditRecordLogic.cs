/*
 * Connects video audit records to the shared audit-record base class, handing it a cached
 * repository plus the audit process and step logic; nothing video-specific is added.
 */
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
	

    public class VideoAuditRecordLogic : BaseAuditRecordLogic<VideoAuditRecord>
    {
        public VideoAuditRecordLogic(GenericCachedRepository<VideoAuditRecord, ContentManageDbContext> repository,
            AuditProcessLogic auditProcessLogic, AuditProcessStepLogic auditProcessStepLogic) : base(repository,
            auditProcessLogic, auditProcessStepLogic)
        {
        }
    }
}
