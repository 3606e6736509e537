/*
 * Two GET actions list the signed-in user's submissions of the content type TModel on the current
 * site. MySubmissionList checks contribute permission and builds a filter from site, user, status
 * and title. It then fetches a page of ten items from ContentBaseLogic and passes them to a
 * template view through ViewBag, along with mold, status and navigation data.
 * AjaxGetSubmissionData fetches pages of five items and projects each one into a small anonymous
 * object returned as JSON.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;

using DradeZo.Foundation;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Principal;

using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Controllers
{
    /// <summary>
    /// 用于模型内容投稿的基础控制器
    /// </summary>
    /// <typeparam name="TModel"></typeparam>
    /// <typeparam name="TService"></typeparam>
    /// <typeparam name="TLogic"></typeparam>
    public partial class BaseContentController<TModel, TService, TLogic> : FrontController
        where TModel : class, IContent, new()
        where TService : ContentBaseService<TModel>
        where TLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        /// 用户线面的投稿列表
        /// </summary>
        /// <param name="title"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        [UserLoginAuthentication]
        [HttpGet]
        public virtual ActionResult MySubmissionList(string title, int status = -99)
        {
            // A user without contribute permission gets a 404, not a forbidden result.
            if (!contentBaseService.CheckUserContributePermission())
                return NotFound();

            var siteId = SiteContext.Current.SiteId;
            var userId = userProvider.GetCurrentUserId();
            var pageId = GetPageId();
            ViewBag.Title = title;
            ViewBag.Mold = contentMoldService.GetEntity(m => m.MoldType.ToString() == typeof(TModel).Name);//当前模型
            // The base filter keeps only this user's non-deleted items on this site whose
            // ActualContentId is null or 0.
            Expression<Func<TModel, bool>> conditions = x => x.BelongSiteId == siteId
                && x.UserId == userId
                && x.Status != Status.Deleted
                && (x.ActualContentId == null || x.ActualContentId == 0);
            // And appends each optional clause to the same expression, so the title and status
            // filters narrow the base filter.
            if (!string.IsNullOrEmpty(title)) conditions = conditions.And(x => x.Title.Contains(title));
            // The default of -99 means no status filter, as does any value at or below -99. A
            // value such as 1 keeps only items whose Status equals (Status)1.
            if (status > -99) conditions = conditions.And(n => n.Status == (Status)status);

            // For controller "Article" and action "MySubmissionList" this gives
            // "/user/article/mysubmissionlist?pageid={pageid}". The {pageid} token is left in the
            // string for the pager to replace.
            ViewBag.PagingUrl = "/user/" + RouteData.Values["controller"].ToString().ToLower() + "/" + RouteData.Values["action"].ToString().ToLower() + "?pageid={pageid}";
            // The result is ten items per page, newest SubmissionTime first.
            var contentList = ContentBaseLogic.GetUserSubmissionPagedList(10, pageId, conditions, "SubmissionTime", "desc");
            ViewBag.TotalItemCount = contentList.TotalItemCount;
            ViewBag.ContentList = contentList.Select(m => new BaseContentViewModel(m)).ToList();
            ViewBag.MoldList = GetMoldList(0);
            ViewBag.ContentBaseLogic = ContentBaseLogic;
            ViewBag.Pos = GetPosString("MySubmissionList");
            ViewBag.NodeIdentifier = GetNodeIdString("MySubmissionList");
            ViewBag.ActionName = GetActionName("MySubmissionList");
            ViewBag.StatusList = GetStatusList();
            //获取视图路径地址
            var viewPath = $"_Common/ContentManage/{typeof(TModel).Name}/我的投稿-{GetModelDisplayName(typeof(TModel))}列表页.cshtml";
            // The view path combines the model's type name with its display name.
            return TemplateView(viewPath, null, true, true);
        }

        /// <summary>
        /// Ajax获取用户投稿列表
        /// </summary>
        /// <param name="pageId"></param>
        /// <returns></returns>
        [HttpGet]
        public JsonResult AjaxGetSubmissionData(int pageId)
        {
            var siteId = SiteContext.Current.SiteId;
            var userId = userProvider.GetCurrentUserId();
            // This query passes no sort column or direction, and it matches the site through
            // Node.SiteId rather than BelongSiteId.
            var data = ContentBaseLogic.GetUserSubmissionPagedList(5, pageId, x => x.Node.SiteId == siteId && x.UserId == userId
                     && x.Status != Status.Deleted
                     && x.Status != Status.Deleted, string.Empty, string.Empty).ToList();
            // SubmissionTime becomes null when unset. IsFixed is true only for a non-approved item
            // whose ActualContentId is non-zero.
            var result = data.Select(m => new
            {
                m.Identifier,
                m.Title,
                Summary = m.GetSummary(),
                m.UserName,
                SubmissionTime = m.SubmissionTime?.ToString("yyyy年MM月dd"),
                ShowMolditem = m.Status == Status.PendingAudit || m.Status == Status.NotApprove,
                m.ActualContentId,
                Status = (int)m.Status,
                IsFixed = (m.Status != Status.Approve) && !(m.ActualContentId == null || m.ActualContentId == 0),
            });
            return Json(result);
        }
    }
}
