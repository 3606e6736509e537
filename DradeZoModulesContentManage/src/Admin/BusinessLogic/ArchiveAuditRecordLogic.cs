namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    using DradeZo.Modules.ContentManage.Data;
    using DradeZo.Modules.ContentManage.Models;

    using DradeZo.Foundation.Data;

    /// <summary>
    /// 归档信息审核记录服务逻辑
    /// </summary>
    public class ArchiveAuditRecordLogic : BaseAuditRecordLogic<ArchiveAuditRecord>
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ArchiveAuditRecordLogic(GenericCachedRepository<ArchiveAuditRecord, ContentManageDbContext> repository, AuditProcessLogic auditProcessLogic, AuditProcessStepLogic auditProcessStepLogic)
           : base(repository, auditProcessLogic, auditProcessStepLogic)
        {
        }
    }
}
