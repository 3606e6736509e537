/*
 * Serves the admin management page for information-center content and a JSON tree of nodes for
 * picking a target node. Manage fills ViewBag with the title, node id, display names, site list,
 * audit steps and any filter parameters, then renders a per-model view with an empty view model.
 * GetNodeListByMoldType returns the node tree for the current site.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using DradeZo.Foundation.Compatible;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using System;
using System.Collections.Generic;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public partial class BaseInformationCenterController<TModel, TViewModel, TLogic>
        : AdminController<TModel, TLogic> where TModel : class, IContent, new()
        where TViewModel : class, IInformationCenter, new()
        where TLogic : BaseContentLogic<TModel>
    {

        [HttpGet]
        public override ActionResult Manage()
        {
            // A page title that is already set is kept, and the display name is then not computed.
            if (ViewBag.PageTitle == null)
            {
                ViewBag.ModelDisplayName = GetModelDisplayName(typeof(TViewModel));
                // For example, a display name of "文章" gives the title "文章管理".
                ViewBag.PageTitle = ViewBag.ModelDisplayName + "管理";
            }

            // A missing NodeId converts to 0, but a non-numeric value makes Convert.ToInt32 throw.
            ViewBag.NodeId = Convert.ToInt32(Request.Get("NodeId"));
            ViewBag.BatchMoldDisplay = GetModelDisplayName(typeof(TModel));

            OnManageExecuting();

            InjectDataSource<int?>(c => c.BelongSiteId, siteLogic.GetSelectListItems());

            InjectAuditProcessStepDataToManage();

            string filterParams = Request.Get("filterparams") ?? string.Empty;
            if (!string.IsNullOrWhiteSpace(filterParams))
            {
                // Without a target type, the JSON is parsed into a generic Newtonsoft token object
                // for the view.
                ViewBag.FilterParams = JsonConvert.DeserializeObject(filterParams);
            }

            // For example, a TModel named Article renders
            // ~/Admin/Views/ContentManage/InformationCenter/Article/Manage.cshtml.
            return View("~/Admin/Views/ContentManage/InformationCenter/" + typeof(TModel).Name + "/Manage.cshtml", new TViewModel());
        }

        /// <summary>
        /// 获取指定节点类型的树形节点集合
        /// </summary>
        [NotSiteConstraintDataPurview]
        [DisableValidateAntiForgeryToken]
        public ActionResult GetNodeListByMoldType(MoldType moldType, ICollection<int> ids)
        {
            // The site comes from the current site context, not from the request.
            var nodeTree = nodeLogicHelper.GetTreeMoldNodesForContentAddMoveCopyToNode(SiteContext.Current.SiteId, moldType);
            return JsonNet(nodeTree);
        }
    }
}
