/*
 * Exposes the not-approve opinions of the archive audit process in the ContentManage admin area by
 * binding the generic base controller to the archive model and logic types. All actions come from
 * the base class, and the license attribute limits it to the ContentManage module.
 */
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Security;
using Microsoft.Extensions.Logging;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 审核状态步骤 控制器
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class ArchiveAuditProcessNotApproveOpinionController : BaseAuditProcessNotApproveOpinionController<Models.ArchiveAuditProcessNotApproveOpinion, ArchiveAuditProcessNotApproveOpinionLogic>
    {
        /// <summary>
        /// Forwards every dependency to the base unchanged, so the container must resolve each of
        /// them.
        /// </summary>
        public ArchiveAuditProcessNotApproveOpinionController(
            ArchiveAuditProcessNotApproveOpinionLogic logic,
            AuditProcessLogic auditProcessLogic,
            AuditProcessStepLogic auditProcessStepLogic,
            NodeLogic nodeLogic,
            ILogger<ArchiveAuditProcessNotApproveOpinionController> logger) : base(logic, auditProcessLogic, auditProcessStepLogic, nodeLogic, logger)
        {

        }
    }
}
