using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 审核记录(ContentAuditRecord)            
    /// </summary>
    public class ContentAuditRecordLogic : BaseAuditRecordLogic<ContentAuditRecord>
    {
        /// <summary>
        /// public ContentAuditRecordLogic
        /// </summary>
        /// <param name="repository">repository</param>
        /// <param name="auditProcessLogic">auditProcessLogic</param>
        /// <param name="auditProcessStepLogic">auditProcessStepLogic</param>
        public ContentAuditRecordLogic(GenericCachedRepository<ContentAuditRecord, ContentManageDbContext> repository, AuditProcessLogic auditProcessLogic, AuditProcessStepLogic auditProcessStepLogic)
            : base(repository, auditProcessLogic, auditProcessStepLogic)
        {
        }
    }
}
