/*
 * Serves admin management of confidentiality periods through the generic AdminController. Whenever
 * the base reports a data-changing action, it also clears the logic's cache so stale periods are
 * not served afterwards.
 */
using Microsoft.AspNetCore.Http.Extensions;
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
    /// 保密期限管理
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class ConfidentialityPeriodController : AdminController<ConfidentialityPeriod, ConfidentialityPeriodLogic>
    {
        public ConfidentialityPeriodController(ConfidentialityPeriodLogic logic, ILogger<ConfidentialityPeriodController> logger)
            : base(logic, logger)
        {
        }

        protected override void OnDataChangedActionExecuted(ActionExecutedContext filterContext)
        {
            base.OnDataChangedActionExecuted(filterContext);
            // This runs after the base handler, so the cache is dropped only once the base has
            // finished with the change.
            Logic.ClearCache();
        }
    }
}
