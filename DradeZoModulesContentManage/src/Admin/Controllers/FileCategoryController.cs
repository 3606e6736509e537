/*
 * Admin controller for file categories whose actions all come from the generic base controller;
 * its one addition runs after data-changing actions, letting the base handler finish before the
 * category logic's cache is cleared.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System.Linq.Expressions;
using System.Web;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 文件分类管理
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class FileCategoryController : AdminController<FileCategory, FileCategoryLogic>
    {
        public FileCategoryController(FileCategoryLogic logic, ILogger<FileCategoryController> logger) : base(logic, logger)
        {
        }

        protected override void OnDataChangedActionExecuted(ActionExecutedContext filterContext)
        {
            base.OnDataChangedActionExecuted(filterContext);
            // Runs after the base handler, so anything the base does comes before the cache is
            // cleared.
            Logic.ClearCache();
        }
    }
}
