/*
 * Controller for the opinions recorded when a photo audit step is not approved. All actions come
 * from BaseAuditProcessNotApproveOpinionController. This class only binds the photo entity and
 * logic types and forwards its injected services to the base constructor.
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
    /// The attributes tie the controller to the ContentManage module licence and the ContentManage
    /// MVC area.
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class PhotoAuditProcessNotApproveOpinionController : BaseAuditProcessNotApproveOpinionController<PhotoAuditProcessNotApproveOpinion, PhotoAuditProcessNotApproveOpinionLogic>
    {
        #region 构造函数
        /// <summary>
        /// 初始化<see cref="PhotoAuditProcessNotApproveOpinionController"/>的新实例。
        /// </summary>
        public PhotoAuditProcessNotApproveOpinionController(PhotoAuditProcessNotApproveOpinionLogic logic, AuditProcessLogic auditProcessLogic, AuditProcessStepLogic auditProcessStepLogic, NodeLogic nodeLogic, ILogger<PhotoAuditProcessNotApproveOpinionController> logger) : base(logic, auditProcessLogic, auditProcessStepLogic, nodeLogic, logger)
        {
        }

        #endregion
    }
}
