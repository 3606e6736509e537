/*
 * Serves the admin manage page for content items under a category node. Without a category id it
 * redirects to the mold-content manage action, forwarding push-manage filter values only when
 * pushmanage equals "pushManage". With a category id it looks up the node and its mold, and fills
 * view data for remuneration and child nodes. It then renders either a plain view for phone
 * requests or the mold's own manage view, and falls back to the base manage page when no mold
 * matches.
 */
#region

using System.Linq;
using System.Linq.Expressions;

using Microsoft.AspNetCore.Mvc;

using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Compatible;
using DradeZo.Modules.ContentManage;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.History;

#endregion

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容管理控制器
    /// </summary>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic>
        : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
		where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {

        /// <summary>
        /// 管理界面
        /// </summary>
        [HttpGet]
        public override ActionResult Manage()
        {
            var pageSourceType = Request.Get("pagesourcetype");
            ViewBag.PageSourceType = pageSourceType;

            // Runs before the branch, so node permissions are injected on the redirect paths as
            // well.
            InjectNodePermission(SuperordinateId);

            if (SuperordinateId == 0)
            {
                var moldType = Request.Get("moldType");
                var nodeId = Request.Get("nodeid");
                var moldId = Request.Get("moldid");
                var pushmanage = Request.Get("pushmanage");
                if (pushmanage == "pushManage")
                {
                    ViewBag.pushManage = pushmanage;
                    ViewBag.filterparams = Request.Get("filterparams");
                    // ViewBag does not survive a redirect, so its two values are passed on as
                    // route values instead.
                    return RedirectToAdminAction("managemoldcontent",
                        new { moldType, moldId, nodeid = nodeId, pagesourcetype = pageSourceType, ViewBag.filterparams, ViewBag.pushManage });
                }
                else
                {
                    ViewBag.pushManage = string.Empty;
                    // The empty pushManage set above is not included in these route values.
                    return RedirectToAdminAction("managemoldcontent",
                        new { moldType, moldId, nodeid = nodeId, pagesourcetype = pageSourceType });

                }
            }
            else
            {
                #region 判断是否要显示排序按钮

                // A category with no matching node is looked up as MoldId 0, like a node without
                // a mold.
                var node = contentNodeLogic.GetEntity(x => x.NodeId == SuperordinateId);
                var nodeMoldId = node?.MoldId ?? 0;
                var mold = ContentMoldLogic.GetEntity(x => x.MoldId == nodeMoldId);

                var siteContentManageConfig = siteContentManageConfigLogic.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);
                // A site with no config row is treated as having remuneration disabled.
                ViewBag.EnabledRemuneration = siteContentManageConfig != null && siteContentManageConfig.EnabledRemuneration;

                // True as soon as the category has at least one child node.
                ViewBag.IsParentNode = contentNodeLogic.GetChildrenNodes(SuperordinateId).Any();

                #endregion

                if (mold != null)
                {
                    ViewBag.SuperordinateId = SuperordinateId;
                    // A new, empty model instance serves as the view model for both the phone and
                    // the normal view.
                    var viewBag = new TModel();
                    // Titles are only computed when nothing has set PageTitle yet, so an earlier
                    // value is kept.
                    if (ViewBag.PageTitle == null)
                    {
                        ViewBag.ModelDisplayName = GetModelDisplayName();
                        ViewBag.PageTitle = GetManagePageTitle();
                    }

                    ViewData["Page::SuperordinateName"] = ModelTypeData.GetSuperordinateIdName();
                    // This hook runs before any view is chosen.
                    OnManageExecuting(SuperordinateId);
                    var oNode = contentNodeLogic.GetEntity(x => x.NodeId == SuperordinateId);
                    //判断是否为手机网站管理
                    if (!string.IsNullOrEmpty(Request.Get("isPhoneRequest")))
                    {
                        return View(viewBag);
                    }
                    else
                    {
                        // A node without a MoldId yields a null mold, so a null ManageViewPath
                        // reaches GetViewResult along with the "Manage" name.
                        var onemold = !oNode.MoldId.HasValue ? null : ContentMoldLogic.GetEntity(x => x.MoldId == oNode.MoldId.Value);
                        return GetViewResult(onemold?.ManageViewPath, "Manage", viewBag, SuperordinateId);
                    }
                }
                else
                {
                    // Categories whose node has no matching mold get the generic manage page.
                    return base.Manage();
                }
            }
        }
    }
}
