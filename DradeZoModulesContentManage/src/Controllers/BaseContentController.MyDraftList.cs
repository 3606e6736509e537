/*
 * Two GET actions list the current user's submissions of type TModel with status -1 on the current
 * site, taking site and user from ambient context. MyDraftList checks contribute permission,
 * builds a filter, pages 10 items by SubmissionTime descending, fills ViewBag and renders a
 * template path built from the model type. AjaxGetDraftData returns 5 items per page as JSON with
 * a reduced field set.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.ContentManage.ViewModel;

namespace DradeZo.Modules.ContentManage.Controllers
{
    public partial class BaseContentController<TModel, TService, TLogic> : FrontController
        where TModel : class, IContent, new()
        where TService : ContentBaseService<TModel>
        where TLogic : BaseContentLogic<TModel>
    {
        #region 我的投稿-列表页
        /// <summary>
        /// 我的投稿-列表页
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        [UserLoginAuthentication]
        [HttpGet]
        public virtual ActionResult MyDraftList(string title)
        {
            if (!contentBaseService.CheckUserContributePermission())
                return NotFound();

            #region 条件组合
            var siteId = SiteContext.Current.SiteId;
            var userId = userProvider.GetCurrentUserId();
            #endregion
            var pageid = GetPageId();

            ViewBag.Title = title;
            // Matches the mold whose MoldType text equals TModel's class name, so a model class
            // named Article finds the mold whose MoldType prints as "Article".
            ViewBag.Mold = contentMoldService.GetEntity(m => m.MoldType.ToString() == typeof(TModel).Name);

            // Null and 0 in ActualContentId are both treated as having no linked content; rows
            // with any other value are left out.
            Expression<Func<TModel, bool>> where = m => m.BelongSiteId == siteId && m.UserId == userId && (int)m.Status == -1 && (m.ActualContentId == null || m.ActualContentId == 0);
            // A null or empty title adds no title condition, so every matching submission is
            // listed.
            if (!string.IsNullOrEmpty(title))
                where = where.And(m => m.Title.Contains(title));
            // For controller Article, action MyDraftList and title "a b", this gives
            // "/user/article/mydraftlist?pageid={pageid}&title=a%20b", leaving {pageid} as a
            // literal placeholder.
            ViewBag.PagingUrl = "/user/" + RouteData.Values["controller"].ToString().ToLower() + "/" + RouteData.Values["action"].ToString().ToLower() + "?pageid={pageid}" + (string.IsNullOrEmpty(title) ? "" : "&title=" + Uri.EscapeDataString(title));
            ViewBag.ContentList = ContentBaseLogic.GetUserSubmissionPagedList(10, pageid, where, "SubmissionTime", "desc").Select(m => new BaseContentViewModel(m)).ToList();
            ViewBag.MoldList = GetMoldList(1);
            ViewBag.ContentBaseLogic = ContentBaseLogic;
            ViewBag.Pos = "MyDraftList";
            ViewBag.NodeIdentifier = "MyDraftList";
            ViewBag.ActionName = "MyDraftList";

            return TemplateView("_Common/ContentManage/" + typeof(TModel).Name + "/我的投稿-" + GetModelDisplayName(typeof(TModel)) + "列表页.cshtml", null, true, true);
        }
        #endregion

        #region 异步取投稿
        /// <summary>
        /// 异步获取我的投稿列表
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public JsonResult AjaxGetDraftData(int pageId)
        {
            #region 条件组合
            var siteId = SiteContext.Current.SiteId;
            var userId = userProvider.GetCurrentUserId();
            #endregion

            // This filter uses Node.SiteId rather than BelongSiteId, does not test ActualContentId
            // and passes empty sort arguments.
            var results = ContentBaseLogic.GetUserSubmissionPagedList(5, pageId, x => x.Node.SiteId == siteId && x.UserId == userId
                                         && (int)x.Status == -1, string.Empty, string.Empty).ToList();
            // A TitleColor of exactly "#333333" is sent as null; any other value is passed through
            // unchanged.
            return Json(results.Select(c => new
            {
                c.Id, c.Title, c.Url, c.PageTitle, TitleIntact = c.Title,
                TitleColor = c.TitleColor == "#333333" ? null : c.TitleColor, c.Bold, 
                c.CustomLink, c.Status, c.ActualContentId, c.Verified
            }));
        }
        #endregion
    }
}
