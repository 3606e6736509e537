/*
 * Exposes UndertakeOffice administration in the ContentManage area through the generic
 * AdminController base, and clears the UndertakeOfficeLogic cache each time the base reports that
 * an action changed data.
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
public class UndertakeOfficeController : AdminController<UndertakeOffice, UndertakeOfficeLogic>
{
    public UndertakeOfficeController(UndertakeOfficeLogic logic, ILogger<UndertakeOfficeController> logger)
        : base(logic, logger)
    {
    }

    protected override void OnDataChangedActionExecuted(ActionExecutedContext filterContext)
    {
        base.OnDataChangedActionExecuted(filterContext);
        // The base handling comes first, and then the cache is emptied so that stale office
        // entries are not served after an edit.
        Logic.ClearCache();
    }
}
