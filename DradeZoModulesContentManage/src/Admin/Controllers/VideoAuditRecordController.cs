/*
 * Serves video audit records in the ContentManage area by specialising BaseAuditRecordController
 * for VideoAuditRecord; it adds no actions, only attributes and the services the base needs for
 * processes, steps, nodes, content molds, permissions, manager and user.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers;

/// <summary>
/// Admin access is checked against the Performance, ArticleAuditRecord and Manage arguments given
/// here, on top of the module licence check.
/// </summary>
[LicensedModule("ContentManage")]
[AdminAuthorize("Performance", "ArticleAuditRecord", "Manage")]
[Area("ContentManage")]
public class VideoAuditRecordController : BaseAuditRecordController<VideoAuditRecord, VideoAuditRecordLogic>
{
    public VideoAuditRecordController(VideoAuditRecordLogic logic,
        AuditProcessLogic auditProcessLogic,
        AuditProcessStepLogic auditProcessStepLogic, NodeLogic nodeLogic,
        ContentMoldLogic contentMoldLogic,
        NodePermissionSetRelationLogic nodePermissionSetRelationLogic, IManagerProvider managerProvider,
        IUserProvider userProvider, PurviewHelper purviewHelper,
        ILogger<VideoAuditRecordController> logger) : base(logic, auditProcessLogic, auditProcessStepLogic,
        nodeLogic, contentMoldLogic,
        nodePermissionSetRelationLogic, managerProvider, userProvider, purviewHelper, logger)
    {
    }
}
