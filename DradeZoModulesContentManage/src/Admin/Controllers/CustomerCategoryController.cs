/*
 * Manages the customer-category tree in the admin area, adding a guard against deleting categories
 * still used by public information. Both delete actions collect the category and the nodes
 * GetChildrenNodes returns for it, and refuse when any public-information record points at one of
 * them. The detail page returns 404 for a missing id, the edit form gets the category tree as its
 * parent choices, and the logic's cache is cleared after data changes.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class CustomerCategoryController : AdminTreeController<CustomerCategory, CustomerCategoryLogic>
    {
        private readonly PublicInformationLogic publicInformationLogic;

        public CustomerCategoryController(CustomerCategoryLogic logic,
                PublicInformationLogic publicInformationLogic, ILogger<CustomerCategoryController> logger)
                : base(logic, logger)
        {
            this.publicInformationLogic = publicInformationLogic;
        }
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult Delete(int id)
        {
            // Deleting 5 with child nodes 7 and 9 checks the ids [7, 9, 5].
            var ids = Logic.GetChildrenNodes(id).Select(x => x.CustomerCategoryId).ToList();
            ids.Add(id);
            // A record with no category counts as 0, so it matches only when 0 is in the list.
            if (publicInformationLogic.Exists(pi => ids.Contains(pi.CustomerCategoryId ?? 0)))
            {
                return ErrorMessage("删除失败，所选服务对象或其子对象下存在公开信息，请先处理！", "");
            }
            return base.Delete(id);
        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult DeleteAndBackToManage(int id)
        {
            // Same check as Delete, so both delete routes block categories still in use.
            var ids = Logic.GetChildrenNodes(id).Select(x => x.CustomerCategoryId).ToList();
            ids.Add(id);
            if (publicInformationLogic.Exists(pi => ids.Contains(pi.CustomerCategoryId ?? 0)))
            {
                return ErrorMessage("删除失败，所选服务对象下存在公开信息，请先处理！", "");
            }
            return base.DeleteAndBackToManage(id);
        }

        [HttpGet]
        public override ActionResult Details(int id)
        {
            var entity = Logic.GetEntity(x => x.CustomerCategoryId == id);
            if (entity == null)
            {
                return NotFound();
            }

            ViewBag.ModelId = id;
            // The hook runs before the default title is set, so it can set ViewBag.PageTitle
            // itself.
            OnDetailsExecuting(entity);
            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = GetDetailsPageTitle();
            }
            return View(entity);
        }

        protected override void OnEditExecuting(CustomerCategory model)
        {
            // Supplies the tree items as the ParentId choices on the edit form.
            InjectDataSource(u => u.ParentId, Logic.GetTreeListItems());
        }

        protected override void OnDataChangedActionExecuted(ActionExecutedContext filterContext)
        {
            Logic.ClearCache();
        }
    }
}
