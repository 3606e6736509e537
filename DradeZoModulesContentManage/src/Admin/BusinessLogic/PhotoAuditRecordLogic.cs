/*
 * Binds the shared audit record logic to photo audit records, passing the cached repository and
 * the audit process and step logic straight to the base class.
 */
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic;

    public class PhotoAuditRecordLogic : BaseAuditRecordLogic<PhotoAuditRecord>
    {
        public PhotoAuditRecordLogic(GenericCachedRepository<PhotoAuditRecord, ContentManageDbContext> repository,
            AuditProcessLogic auditProcessLogic,
            AuditProcessStepLogic auditProcessStepLogic)
            : base(repository, auditProcessLogic, auditProcessStepLogic)
        {
        }
    }
