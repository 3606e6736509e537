/*
 * Admin controller for emergency level records, with its actions inherited from the generic
 * AdminController over EmergencyLevelLogic. It adds one step: once the base data-changed hook has
 * run, it clears the logic's cache.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 紧急程度
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class EmergencyLevelController : AdminController<DradeZo.Modules.ContentManage.Models.EmergencyLevel, EmergencyLevelLogic> 
    {
        public EmergencyLevelController(EmergencyLevelLogic logic, ILogger<EmergencyLevelController> logger) : base(logic, logger)
        {}

		/// <summary>
		/// 数据修改后，执行
		/// </summary>
		/// <param name="filterContext"></param>
		protected override void OnDataChangedActionExecuted(ActionExecutedContext filterContext)
        {
            base.OnDataChangedActionExecuted(filterContext);
            // The cache is cleared after the base handling so that later reads rebuild it from the
            // changed data instead of serving old levels.
            Logic.ClearCache();
        }
    }
}
