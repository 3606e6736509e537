using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
#if Module_ContentManage_ArticleAudit
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class PublicInformationAuditProcessNotApproveOpinionController : BaseAuditProcessNotApproveOpinionController<PublicInformationAuditProcessNotApproveOpinion, PublicInformationAuditProcessNotApproveOpinionLogic>
    {
        public PublicInformationAuditProcessNotApproveOpinionController(PublicInformationAuditProcessNotApproveOpinionLogic logic, AuditProcessLogic auditProcessLogic, AuditProcessStepLogic auditProcessStepLogic, NodeLogic nodeLogic, ILogger<PublicInformationAuditProcessNotApproveOpinionController> logger) : base(logic, auditProcessLogic, auditProcessStepLogic, nodeLogic, logger)
        { }
    }
#endif
}
