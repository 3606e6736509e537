/*
 * Admin controller for the opinions recorded when an article is not approved at an audit process
 * step. It adds no actions, so all of its behavior comes from the generic base typed to the
 * article opinion model and logic, and the constructor only passes its dependencies on.
 */
namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
    using Models;
    using Foundation.Security;
    using Microsoft.Extensions.Logging;

    [LicensedModule("ContentManage")]
    [Microsoft.AspNetCore.Mvc.Area("ContentManage")]
    public class ArticleAuditProcessNotApproveOpinionController : BaseAuditProcessNotApproveOpinionController<
        ArticleAuditProcessNotApproveOpinion, ArticleAuditProcessNotApproveOpinionLogic>
    {
        public ArticleAuditProcessNotApproveOpinionController(
            ArticleAuditProcessNotApproveOpinionLogic logic, AuditProcessLogic auditProcessLogic,
            AuditProcessStepLogic auditProcessStepLogic, NodeLogic nodeLogic, ILogger<ArticleAuditProcessNotApproveOpinionController> logger)
            : base(logic, auditProcessLogic, auditProcessStepLogic, nodeLogic, logger)
        {
        }
    }
}
