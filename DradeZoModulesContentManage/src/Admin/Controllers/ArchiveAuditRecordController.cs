/*
 * Gives admins the audit records for archives by binding the generic audit record controller to
 * ArchiveAuditRecord and its logic. Every action and permission check comes from the base class.
 * The AdminAuthorize attribute limits the whole controller to the
 * Performance/ArticleAuditRecord/Manage permission, and LicensedModule limits it to the
 * ContentManage module.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 文章审核记录 控制器
    /// </summary>
    [LicensedModule("ContentManage")]
    [AdminAuthorize("Performance", "ArticleAuditRecord", "Manage")]
    [Area("ContentManage")]
    public class ArchiveAuditRecordController : BaseAuditRecordController<ArchiveAuditRecord, ArchiveAuditRecordLogic>
    {
        /// <summary>
        /// Takes the record logic together with the shared process, step, node, content mold,
        /// node-permission, manager, user and purview services, and passes them to the base in the
        /// same order.
        /// </summary>
        public ArchiveAuditRecordController(ArchiveAuditRecordLogic logic,
            AuditProcessLogic auditProcessLogic,
            AuditProcessStepLogic auditProcessStepLogic,
            NodeLogic nodeLogic,
            ContentMoldLogic contentMoldLogic,
            NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
            IManagerProvider managerProvider,
            IUserProvider userProvider,
            PurviewHelper purviewHelper,
            ILogger<ArchiveAuditRecordController> logger) : base(logic, auditProcessLogic, auditProcessStepLogic, nodeLogic, contentMoldLogic, nodePermissionSetRelationLogic, managerProvider, userProvider, purviewHelper, logger)
        {

        }
    }
}
