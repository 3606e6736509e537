/*
 * Serves admin management of the opinions recorded when a content audit step is not approved. The
 * class declares only a constructor, and the base audit-opinion controller does the work. It is
 * given the opinion logic along with the audit process, step and node logic.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容审核过程不通过意见模块管理
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class ContentAuditProcessNotApproveOpinionController : BaseAuditProcessNotApproveOpinionController<ContentAuditProcessNotApproveOpinion, ContentAuditProcessNotApproveOpinionLogic>
    {
        /// <summary>
        /// The arguments go to the base by position, so their order must match the base
        /// constructor's parameters.
        /// </summary>
        public ContentAuditProcessNotApproveOpinionController(ContentAuditProcessNotApproveOpinionLogic logic
            , AuditProcessLogic auditProcessLogic
            , AuditProcessStepLogic auditProcessStepLogic
            , NodeLogic nodeLogic
            , ILogger<ContentAuditProcessNotApproveOpinionController> logger)
            : base(logic, auditProcessLogic, auditProcessStepLogic, nodeLogic, logger)
        {
        }
    }
}
