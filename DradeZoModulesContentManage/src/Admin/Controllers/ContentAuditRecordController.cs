/*
 * Serves admin viewing and management of content audit records. Access needs the ContentManage
 * licence and the Performance/ArticleAuditRecord/Manage admin permission. The class declares only
 * a constructor, and the base audit-record controller does the work using the injected logic,
 * providers and permission helper.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using Microsoft.Extensions.Logging;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容审核记录
    /// </summary>
    [LicensedModule("ContentManage")]
    [AdminAuthorize("Performance", "ArticleAuditRecord", "Manage")]
    [Area("ContentManage")]
    public class ContentAuditRecordController : BaseAuditRecordController<ContentAuditRecord, ContentAuditRecordLogic>
    {
        /// <summary>
        /// Every dependency is passed to the base by position, with contentNodeLogic in the node
        /// slot, so reordering these parameters without matching the base call would pass the wrong
        /// arguments or fail to compile.
        /// </summary>
        public ContentAuditRecordController(ContentAuditRecordLogic logic
            , AuditProcessLogic auditProcessLogic
            , AuditProcessStepLogic auditProcessStepLogic
            , NodeLogic contentNodeLogic
            , ContentMoldLogic contentMoldLogic
            , NodePermissionSetRelationLogic nodePermissionSetRelationLogic
            , IManagerProvider managerProvider
            , IUserProvider userProvider
            , PurviewHelper purviewHelper
            , ILogger<ContentAuditRecordController> logger
            )
            : base(logic, auditProcessLogic, auditProcessStepLogic, contentNodeLogic, contentMoldLogic, nodePermissionSetRelationLogic, managerProvider, userProvider, purviewHelper, logger)
        {
        }
    }
}
