/*
 * Serves admin management of confidentiality levels through the generic AdminController. After
 * each action the base reports as a data change, it clears the logic's cache so later reads pick
 * up the change.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.Extensions.Logging;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 密级管理
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class ConfidentialityLevelController : AdminController<ConfidentialityLevel, ConfidentialityLevelLogic>
    {
        public ConfidentialityLevelController(ConfidentialityLevelLogic logic, ILogger<ConfidentialityLevelController> logger) : base(logic, logger)
        {
        }

        protected override void OnDataChangedActionExecuted(ActionExecutedContext filterContext)
        {
            base.OnDataChangedActionExecuted(filterContext);
            // The cache is cleared after the base handler has run, so it is emptied once the
            // change has been handled.
            Logic.ClearCache();
        }
    }
}
