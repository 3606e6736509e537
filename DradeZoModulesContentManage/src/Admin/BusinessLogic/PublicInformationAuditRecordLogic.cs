/*
 * Gives the base audit record logic a cached repository of public information audit records, plus
 * the audit process and step logic, and adds no behavior of its own.
 */
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Utilities;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 公共信息审核记录逻辑类
    /// </summary>
    public class PublicInformationAuditRecordLogic : BaseAuditRecordLogic<PublicInformationAuditRecord>
    {
        public PublicInformationAuditRecordLogic(GenericCachedRepository<PublicInformationAuditRecord, ContentManageDbContext> repository, AuditProcessLogic auditProcessLogic, AuditProcessStepLogic auditProcessStepLogic) : base(repository, auditProcessLogic, auditProcessStepLogic)
        {

        }
    }
}
