using System;
using System.Web;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Primitives;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Security;
using DradeZo.Modules.Common;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using Array = System.Array;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容基类
    /// </summary>
    /// <typeparam name="TModel">内容类型</typeparam>
    /// <typeparam name="TLogic">内容操作类型</typeparam>
    /// <typeparam name="THistory">历史数据类型</typeparam>
    /// <typeparam name="THistoryLogic">历史数据操作类型</typeparam>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : Admin.BusinessLogic.BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        #region 相关内容管理

        /// <summary>
        /// Shows the related-content picker for the section named by superordinateId. NodeName is
        /// left null when the lookup finds no section.
        /// </summary>
        [HttpGet]
        public ActionResult RelatedContentManage()
        {
            // ContentHome's RelatedManageContent redirects here with the section id as nodeId.
            string nodeId = Request.Get("superordinateId") ?? Request.Get("nodeId");
            ViewBag.ModelDisplayName = GetModelDisplayName();
            ViewBag.PageTitle = GetManagePageTitle();
            ViewBag.PageSourceType = Request.Get("pagesourcetype");
            ViewBag.NodeId = nodeId;
            ViewBag.MoldId = Request.Get("moldId");
            ViewBag.BaseMoldId = Request.Get("baseMoldId");
            // Convert.ToInt32 turns a missing superordinateId into 0 and throws FormatException
            // for non-numeric text, so this page needs a numeric section id.
            ViewBag.NodeName = contentNodeLogic.GetEntity(x => x.NodeId == Convert.ToInt32(nodeId))?.NodeName;
            ViewBag.NoDisplayContentId = Request.Get("noDisplayContentId");
            ViewBag.NoDisplayBaseMoldId = Request.Get("noDisplayBaseMoldId");
            InjectAuditProcessStepDataToManage();
            // Parses the same section id again, so it yields 0 or fails under the same rules as
            // the lookup above.
            OnManageExecuting(Convert.ToInt32(nodeId));
            return View(new RelatedContentManageViewModel());
        }
        #endregion
        /// <summary>
        /// Unlike the related-content page, the export page passes the section id as the raw query
        /// string, without parsing it or looking it up.
        /// </summary>
        [HttpGet]
        public ActionResult ExportExcelManage()
        {
            string nodeId = Request.Get("superordinateId");
            ViewBag.ModelDisplayName = GetModelDisplayName();
            ViewBag.PageTitle = GetManagePageTitle();
            ViewBag.NodeId = nodeId;
            ViewBag.MoldId = Request.Get("moldId");

            return View(new ExportExcelViewModel());
        }
    }
}
