/*
 * Manages archive categories through the generic admin controller. After any action that changes
 * data, it clears the category logic's cache.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 存档类别 控制器
    /// </summary>
    [LicensedModule("ContentManage")]
	[Area("ContentManage")]
    public class ArchiveCategoryController : AdminController<Models.ArchiveCategory, ArchiveCategoryLogic>
    {
        /// <summary>
        /// Has no logic of its own and passes the logic and logger to the base.
        /// </summary>
        public ArchiveCategoryController(ArchiveCategoryLogic logic,ILogger<ArchiveCategoryController> logger) : base(logic,logger)
        {
        }

        protected override void OnDataChangedActionExecuted(ActionExecutedContext filterContext)
        {
            base.OnDataChangedActionExecuted(filterContext);
            // Runs after the base handler has finished, so the cache is cleared only once the base
            // has dealt with the change.
            Logic.ClearCache();
        }
    }
}
