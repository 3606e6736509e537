/*
 * Admin MVC controller that shows and saves the node permission-set relations for a site. The GET
 * action builds a view model for the superordinate id and passes administrator data for that
 * site's content-management permission sets to the view. The POST action replaces every relation
 * of the current site: it deletes the existing rows, then adds each posted item. Details loads a
 * single relation by id. After a data-changing action, the logic's cache is cleared.
 */
using Microsoft.AspNetCore.Mvc;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Mvc;
using System.Collections.Generic;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using Microsoft.Extensions.Logging;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 节点权限组权限配置
    /// </summary>
    [LicensedModule("ContentManage")]
    [AdminAuthorize("Node", "NodePurviewManage")]
    [Area("ContentManage")]
    public class NodePermissionSetAllRelationController : AdminSubordinateController<NodePermissionSetAllRelation, NodePermissionSetAllRelationLogic>
    {
        private readonly IManagerProvider managerProvider;
        private readonly ISiteProvider siteProvider;
        public NodePermissionSetAllRelationController(NodePermissionSetAllRelationLogic logic, IManagerProvider managerProvider, ISiteProvider siteProvider, ILogger<NodePermissionSetAllRelationController> logger) : base(logic, logger)
        {
            this.managerProvider = managerProvider;
            this.siteProvider = siteProvider;
        }

        [HttpGet]
        public ActionResult NodePermissionSetAllRelationConfig()
        {
            ViewBag.SuperordinateId = SuperordinateId;

            // A page title that is already set is kept, and only a missing one gets the default.
            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = "所有节点角色配置";
            }

            OnManageExecuting(SuperordinateId);

            var viewModel = new NodePermissionSetAllRelationViewModel { SiteId = SuperordinateId };

            // The permission-set ids for ContentManage/BaseContent/Manage are combined with the
            // superordinate id to build the administrator data that the view reads from ViewData.
            var sitePermissionIds = siteProvider.GetSitePermissionSetIds("ContentManage", "BaseContent", "Manage");
            var administrator = managerProvider.InjectAdministratorData(sitePermissionIds, SuperordinateId);
            ViewData["Administrator"] = administrator;

            return View(viewModel);

        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [DataChanged]
        [NotSiteConstraintDataPurview]
        public ActionResult NodePermissionSetAllRelationConfig(ICollection<NodePermissionSetAllRelation> nodePermissionSetAllRelations)
        {
            // Deleting first means the posted collection fully replaces the site's relations, so a
            // null or empty post leaves the site with none.
            Logic.BatchDelete(c => c.SiteId == SiteContext.Current.SiteId);

            if (nodePermissionSetAllRelations != null)
            {
                foreach (var item in nodePermissionSetAllRelations)
                {
                    Logic.Add(item);
                }
            }

            var ret = SaveSuccessMessage("所有节点角色配置", Url.AdminAction("Manage", "Node", true), false);

            return ret;
        }

        [HttpGet]
        public override ActionResult Details(int id)
        {
            ViewBag.ModelId = id;
            var info = Logic.GetEntity(x => x.Id == id);
            ViewBag.SuperordinateId = ModelTypeData.GetSuperordinateIdValue(info);

            // An unknown id returns 404 before the page title or the details hook is set up.
            if (info == null)
            {
                return NotFound();
            }

            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = GetDetailsPageTitle();
            }
            OnDetailsExecuting(info);

            return View(info);
        }

        protected override void OnDataChangedActionExecuted(Microsoft.AspNetCore.Mvc.Filters.ActionExecutedContext context)
        {
            // Clearing the cache keeps later reads from returning relations that the save has
            // replaced.
            Logic.ClearCache();
        }

    }
}
