/*
 * Handles audit records for articles, with all behaviour inherited from BaseAuditRecordLogic; the
 * constructor only passes a cached repository and the audit process and step logic to the base
 * class.
 */
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 文章审核记录    业务逻辑
    /// </summary>
    public class ArticleAuditRecordLogic : BaseAuditRecordLogic<Models.ArticleAuditRecord>
    {
        public ArticleAuditRecordLogic(GenericCachedRepository<Models.ArticleAuditRecord, ContentManageDbContext> repository
            , AuditProcessLogic auditProcessLogic, AuditProcessStepLogic auditProcessStepLogic) : base(repository, auditProcessLogic, auditProcessStepLogic)
        {
        }
    }

}
