/*
 * Admin controller for article audit records, marked with AdminAuthorize naming Performance,
 * ArticleAuditRecord and Manage. Every action comes from the generic audit-record base, typed to
 * the article record model and logic.
 */
namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    using Microsoft.AspNetCore.Mvc;
    using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
    using Foundation.Security;
    using Foundation.Mvc;
    using Foundation.Principal;
    using Models;
    using Microsoft.Extensions.Logging;


    [LicensedModule("ContentManage")]
    [AdminAuthorize("Performance", "ArticleAuditRecord", "Manage")]
    [Area("ContentManage")]
    public class ArticleAuditRecordController : BaseAuditRecordController<ArticleAuditRecord, ArticleAuditRecordLogic>
    {
        /// <summary>
        /// Forwards the audit, node, mold and permission logic, the manager and user providers, the
        /// purview helper and the logger to the base, in the order they arrive.
        /// </summary>
        public ArticleAuditRecordController(ArticleAuditRecordLogic logic, AuditProcessLogic auditProcessLogic, AuditProcessStepLogic auditProcessStepLogic, NodeLogic nodeLogic, ContentMoldLogic contentMoldLogic,
            NodePermissionSetRelationLogic nodePermissionSetRelationLogic, IManagerProvider managerProvider,
            IUserProvider userProvider, PurviewHelper purviewHelper,ILogger<ArticleAuditRecordController> logger)
            : base(logic, auditProcessLogic, auditProcessStepLogic, nodeLogic, contentMoldLogic, nodePermissionSetRelationLogic, managerProvider, userProvider, purviewHelper,logger)
        {
        }
    }
}
