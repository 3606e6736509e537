/*
 * Serves the read-only details page for one content entry in this generic content admin
 * controller. The action loads the entry by id, checks that the caller may view it, and fills
 * ViewBag with the page source, status, mold, related-entry permission, inputter nickname and
 * site-level feature flags. It then renders the entry through the mold's details view path and the
 * default "Details" view name. An empty-page request returns before any data is read.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using System;
using DradeZo.Foundation.Compatible;
using System.Linq.Expressions;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 基础内容管理控制器
    /// </summary>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        [NodePermissionSetPermission("id", Purview = "Details")]
        [NotSiteConstraintDataPurview]
        [HttpGet]
        public override ActionResult Details(int id = 0)
        {
            var showEmptyPage = Request.Get("showEmptyPage");
            //异步加载时自动返回空白页

            if (showEmptyPage?.ToLower() == "true")
            {
                // The null-conditional makes a missing parameter compare as null, so only "true"
                // in any casing returns the empty view.
                return this.View("~/Admin/Views/Empty/Empty.cshtml");
            }

            var model = Logic.GetEntity(id);
            if (model == null)
            {
                // An id of 0, the default when none is given, only gets here if an entity with
                // that key exists; otherwise the result is 404.
                return NotFound();
            }

            string pageSourceType = string.Empty;

            if (!string.IsNullOrEmpty(Request.Get("pagesourcetype")))
            {
                pageSourceType = Request.Get("pagesourcetype");

                if (pageSourceType == "MyWorkbench")
                {
                    // The history-button flag is set only for workbench requests; other sources
                    // leave it unset for the view to treat as absent.
                    ViewBag.IsShowHistoryButton =
                        nodeInformationPermissionHelper.AuthorizeByNodeId(model.NodeId.Value, "History") ||
                        SiteContext.Current.Admin.IsSuperAdmin;
                }
            }

            //权限校验
            if (!baseContentLogicHelper.IsPermissionDetails(model, pageSourceType))
            {
                // The page source is passed in so the check can vary by where the request came
                // from; it is empty when the parameter is missing.
                return Error("无权查看");
            }

            ViewBag.PageSourceType = pageSourceType;
            ViewBag.MoldName = model.GetType().BaseType?.Name;
            ViewBag.ContentStatus = model.Status;
            ViewBag.SuperordinateId = ModelTypeData.GetSuperordinateIdValue(model);

            // A title that is already set is kept, and only a missing one is filled with the
            // default details title.
            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = GetDetailsPageTitle();
            }

            // The hook runs after the core ViewBag values are set and before the node and mold
            // lookups.
            OnDetailsExecuting(model);
            var node = contentNodeLogic.GetEntity(model.NodeId.Value);

            // A node without a mold leaves mold null, so MoldType and the view path given below
            // are both null.
            var mold = node.MoldId == null ? null : ContentMoldLogic.GetEntity(node.MoldId.Value);

            ViewBag.MoldType = mold?.MoldType;


            // A linked entry is looked up only for ids above zero; if it no longer exists, its
            // permission stays unset.
            if (model.ActualContentId.GetValueOrDefault() > 0)
            {
                var actualContent = Logic.GetEntity(model.ActualContentId.Value);
                if (actualContent != null)
                {
                    ViewBag.ActualContentPermission = contentNodeLogic.GetDetailsPermission(actualContent.NodeId.Value);
                }
            }

            // The inputter is matched by administrator name, and NickName is set only when that
            // name is found.
            var administratorEntity = administratorLogic.GetEntity(a => a.AdministratorName == model.Inputter);
            if (administratorEntity != null)
            {
                ViewBag.AdminNickName = administratorEntity.NickName;
            }

            if (DynamicSettingModelProperty.IdentifierRuleValue())
            {
                ViewBag.IsOpenIdentifier = true;
            }

            var siteContentManageConfig = siteContentManageConfigLogic.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);
            // A site with no config row gets false for both remuneration and related photos.
            ViewBag.EnabledRemuneration = siteContentManageConfig?.EnabledRemuneration??false;

            ViewBag.EnabledRelatedPhotos = siteContentManageConfig?.EnabledRelatedPhotos ?? false;

            model.UserNickName = userProvider.GetUserNickName(model.UserId);
            return GetViewResult(mold?.DetailsViewPath, "Details", model, model.NodeId.Value);
        }
    }
}
