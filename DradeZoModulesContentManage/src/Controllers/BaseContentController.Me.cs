/*
 * Serves the detail page for one of the current user's own submissions. It loads the content,
 * attaches its rejection opinions, fills view data, lets subclasses adjust the model through
 * OnDetailsExecuting, and renders a template chosen by model type.
 */
#region

using DradeZo.Foundation.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;

#endregion

namespace DradeZo.Modules.ContentManage.Controllers
{
    public partial class BaseContentController<TModel, TService, TLogic>
    {
        /// <summary>
        ///     我的文章-详情页
        /// </summary>
        [UserLoginAuthentication]
        [HttpGet]
        public virtual ActionResult MySubmission(int id = 0)
        {
            TModel model = ContentBaseLogic.GetEntity(id);
            // A missing entity and one owned by a different user both give NotFound, so users only
            // see their own submissions.
            if (model == null || model.UserId != userProvider.GetCurrentUserId())
            {
                return NotFound();
            }

            model.ContentNotApproveOpinionList = ContentBaseLogic.GetContentNotApproveOpinionList(model);

            // Hides the rejection-reason property on linked content with no opinions; the lambda n
            // => n.ContentNotApproveOpinionList is built by hand through the IContent getter, and
            // it relies on the list assigned just above.
            if (model.LinkUrl != null && !model.ContentNotApproveOpinionList.Any())
            {
                var parameter = Expression.Parameter(typeof(TModel), "n");
                //拒绝原因
                InjectPropertyDynamicMetadata(Expression.Lambda<Func<TModel, List<ContentNotApproveOpinionViewModel>>>
                    (Expression.Property(parameter, typeof(IContent).GetMethod("get_ContentNotApproveOpinionList")),
                        parameter), new DynamicPropertySetting {ShowForDisplay = false});
            }

            // Without query values, pos falls back to "MySubmissionList" and the page index to
            // "1".
            ViewBag.Pos = Request.Get("pos") ?? "MySubmissionList";
            ViewBag.PageId = Request.Get("pageIndex") ?? "1";
            ViewBag.DisplayStatus = contentBaseService.GetStatusDisplayText(model);
            ViewBag.ModelName =  typeof(TModel).Name;
            ViewBag.NodeIdentifier = Request.Get("pos") ?? "MySubmissionList";
            ViewBag.Enable = HasEditPermission(model, true);

            // Blank nicknames are filled from the user record, or left null if no user is found.
            if (model.UserNickName.IsNullOrWhiteSpace())
            {
                var user = userProvider.GetUserByUserId(model.UserId);
                model.UserNickName = user?.NickName;
            }

            // Runs after the model and view data are complete, so overrides see the final values.
            OnDetailsExecuting(model);

            // For a model type named Article, the path starts with
            // "_Common/ContentManage/Article/".
            return TemplateView($"_Common/ContentManage/{typeof(TModel).Name}/我的投稿-{GetModelDisplayName(typeof(TModel))}详情页.cshtml",
                model, true, true);
        }
    }
}
