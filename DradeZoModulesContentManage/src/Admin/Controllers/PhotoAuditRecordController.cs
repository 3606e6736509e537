/*
 * Controller for photo audit records whose actions all come from BaseAuditRecordController. The
 * class-level AdminAuthorize applies to every inherited action and uses the ArticleAuditRecord
 * permission key.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    [LicensedModule("ContentManage")]
    [AdminAuthorize("Performance", "ArticleAuditRecord", "Manage")]
    [Area("ContentManage")]
    public class PhotoAuditRecordController : BaseAuditRecordController<PhotoAuditRecord, PhotoAuditRecordLogic>
    {
        #region 构造函数
        /// <summary>
        /// All ten dependencies are passed to the base constructor in the order they are received,
        /// so the base class owns them.
        /// </summary>
        public PhotoAuditRecordController(PhotoAuditRecordLogic logic, AuditProcessLogic auditProcessLogic, AuditProcessStepLogic auditProcessStepLogic, NodeLogic nodeLogic, ContentMoldLogic contentMoldLogic, NodePermissionSetRelationLogic nodePermissionSetRelationLogic, IManagerProvider managerProvider, IUserProvider userProvider, PurviewHelper purviewHelper, ILogger<PhotoAuditRecordController> logger) : base(logic, auditProcessLogic, auditProcessStepLogic, nodeLogic, contentMoldLogic, nodePermissionSetRelationLogic, managerProvider, userProvider, purviewHelper, logger)
        {
        }

        #endregion
    }
}
