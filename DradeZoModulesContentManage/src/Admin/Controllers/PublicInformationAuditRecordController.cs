using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.Administration;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using System.Linq.Expressions;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
#if Module_ContentManage_ArticleAudit
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    [AdminAuthorize("Performance", "ArticleAuditRecord", "Manage")]
    public class PublicInformationAuditRecordController : BaseAuditRecordController<PublicInformationAuditRecord, PublicInformationAuditRecordLogic>
    {
        public PublicInformationAuditRecordController(PublicInformationAuditRecordLogic logic,
                AuditProcessLogic auditProcessLogic, AuditProcessStepLogic auditProcessStepLogic, NodeLogic nodeLogic, ContentMoldLogic contentMoldLogic,
                NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
            IManagerProvider managerProvider, IUserProvider userProvider, PurviewHelper purviewHelper, ILogger<PublicInformationAuditRecordController> logger) :
                base(logic, auditProcessLogic, auditProcessStepLogic, nodeLogic, contentMoldLogic, nodePermissionSetRelationLogic, managerProvider, userProvider, purviewHelper, logger)
        { }
    }
#endif
}
