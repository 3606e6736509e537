/*
 * Exposes ThemeCategory administration in the ContentManage area through the generic
 * AdminController base, and clears the ThemeCategoryLogic cache each time the base reports that an
 * action changed data.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers;

[LicensedModule("ContentManage")]
[Area("ContentManage")]
public class ThemeCategoryController : AdminController<ThemeCategory, ThemeCategoryLogic>
{
    public ThemeCategoryController(ThemeCategoryLogic logic, ILogger<ThemeCategoryController> logger)
        : base(logic, logger)
    {
    }

    protected override void OnDataChangedActionExecuted(ActionExecutedContext filterContext)
    {
        base.OnDataChangedActionExecuted(filterContext);
        // The cache is cleared after the base handling runs, so cached categories do not outlive
        // the edit that changed them.
        Logic.ClearCache();
    }
}
