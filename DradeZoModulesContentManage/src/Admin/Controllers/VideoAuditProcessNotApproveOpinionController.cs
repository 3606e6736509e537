/*
 * Manages VideoAuditProcessNotApproveOpinion records in the ContentManage area by binding the
 * shared BaseAuditProcessNotApproveOpinionController to this entity and its logic, so every action
 * and rule comes from that base.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers;

/// <summary>
/// 实体类 VideoAuditProcessNotApproveOpinion 的管理
/// </summary>
[LicensedModule("ContentManage")]
[Area("ContentManage")]
public class VideoAuditProcessNotApproveOpinionController : BaseAuditProcessNotApproveOpinionController<VideoAuditProcessNotApproveOpinion, VideoAuditProcessNotApproveOpinionLogic>
{
    /// <summary>
    /// Only forwards the injected services to the base; the audit process, audit process step and
    /// node logic arrive through dependency injection and are handed on unchanged.
    /// </summary>
    public VideoAuditProcessNotApproveOpinionController(VideoAuditProcessNotApproveOpinionLogic logic,
        AuditProcessLogic auditProcessLogic,
        AuditProcessStepLogic auditProcessStepLogic,
        NodeLogic nodeLogic,
        ILogger<VideoAuditProcessNotApproveOpinionController> logger) : base(logic, auditProcessLogic,
        auditProcessStepLogic, nodeLogic, logger)
    {
    }
}
