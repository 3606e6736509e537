/*
 * Manages sign-in records that assign users to an article, or to a Guid when no saved article
 * exists yet. Every change to a record linked to an article ends with a call to
 * articleLogic.UpdateArticleSigninSchedule so the article's sign-in statistics match the rows.
 * Actions that take or find a positive content id first check Edit permission on that article
 * through nodeInformationPermissionHelper. Changes that affect only Guid records skip both the
 * check and the statistics update. The content id and Guid are passed on in each redirect, so the
 * Manage page stays filtered. Each Manage render also deletes old records that have no article.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using DradeZo.Modules.ContentManage.Business;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// These attributes apply to every action. Actions that touch records linked to an article also
    /// check that article's Edit permission themselves.
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    [AdminAuthorize("BaseContent", "Manage")]
    public class SigninLogController : AdminController<SigninLog, SigninLogLogic>
    {
        /// <summary>
        /// Reads article data and recomputes the article's sign-in statistics after records change.
        /// It also sends the sign-in notifications.
        /// </summary>
        private readonly ArticleLogic articleLogic;
        private readonly NodeInformationPermissionHelper nodeInformationPermissionHelper;
        private readonly IUserProvider userProvider;

        public SigninLogController(SigninLogLogic logic, ILogger<SigninLogController> logger, ArticleLogic articleLogic, NodeInformationPermissionHelper nodeInformationPermissionHelper, IUserProvider userProvider)
            : base(logic, logger)
        {
            this.articleLogic = articleLogic;
            this.nodeInformationPermissionHelper = nodeInformationPermissionHelper;
            this.userProvider = userProvider;
        }

        #region 删除相关

        /// <summary>
        /// 删除记录(详情操作)
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("contentId", Purview = "Edit", ControllerName = "article")]
        public ActionResult DeleteLogByContentId(int contentId)
        {
            // The Guid is only carried into the redirect URL. It does not affect which rows are
            // reset.
            var guid = Request.Get("Guid");
            // When contentId is 0, nothing is reset, but the same success message is still
            // returned.
            if (contentId != 0)
            {
                // The rows are kept, so users stay assigned; only their sign-in state is cleared.
                // DeleteAll is the action that removes the rows.
                BatchUpdate(pi => pi.ContentId == contentId, pi => new SigninLog { IP = null, IsSignin = false, IsNotification = false, SigninTime = null }, "清除全部用户签收记录成功！", string.Empty);
                //更新文章签收统计
                articleLogic.UpdateArticleSigninSchedule(contentId);
            }

            return SuccessMessage("清除全部用户签收记录成功！", Url.AdminAction("Manage", new { Guid = guid, ContentId = contentId }));

        }
        /// <summary>
        /// 删除记录(详情操作)
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("contentId", Purview = "Edit", ControllerName = "article")]
        public ActionResult DeleteLogById(int id, int contentId)
        {
            // Both the id and the contentId must match, so an id belonging to another article
            // gives the deleted-user error.
            var val = Logic.GetEntity(pi => pi.SigninLogId == id && pi.ContentId == contentId);
            if (val == null) return ErrorMessage("该用户已被删除！");

            //清空签收信息
            if (val != null)
            {
                val.IP = null;
                val.IsSignin = false;
                val.IsNotification = false;
                val.SigninTime = null;
                // The row must be saved before the statistics are recomputed, otherwise the
                // recount would still see it as signed in.
                Logic.Update(val);
                //更新文章签收统计
                articleLogic.UpdateArticleSigninSchedule(contentId);
            }
            return SuccessMessage("清除用户签收记录成功！", Url.AdminAction("Manage", new { ContentId = contentId }));
        }
        #endregion

        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult AddSigninLog(string userIds, string guid, int contentId)
        {
            // A contentId of 0 or less means the records are tied only to a Guid, so there is no
            // article to check.
            if (contentId > 0)
            {
                if (!nodeInformationPermissionHelper.AuthorizeByContentId<Article>(contentId, "Edit"))
                {
                    return ErrorMessage("当前请求未授权！");
                }
            }
            // When there is neither a Guid nor a content id, nothing changes, but success is still
            // reported.
            if (!string.IsNullOrEmpty(guid) || contentId != 0)
            {
                // For example, "3,,5,3" becomes [3,5,3], and Distinct turns it into [3,5]. A value
                // that is not a number makes int.Parse throw.
                var idList = (userIds ?? string.Empty).Split(',').Where(v => ! string.IsNullOrEmpty(v)).Select(v => int.Parse(v)).ToList();
                idList = idList.Distinct().ToList();

                // These keep their defaults when the article is not found. New rows then get a
                // null ContentId, live by Guid only, and fall under ClearRedundancyLog.
                int? TempContentId = 0;
                DateTime? TempExpirationTime = null;
                string Title = string.Empty;
                var Enabled = false;

                //更新文章签收统计
                var article = articleLogic.GetEntity(contentId);
                if (article != null)
                {
                    TempContentId = contentId;
                    TempExpirationTime = article.SigninDeadlines;
                    Title = article.Title;
                    // New rows are enabled only when the article is already approved.
                    Enabled = article.Status == Status.Approve;
                }

                var hasGuid = !string.IsNullOrEmpty(guid);
                // The current assignment is every row that matches either the article or the Guid.
                var oldUserIds = Logic.GetMany(pi => pi.ContentId == contentId || (hasGuid && pi.Guid == guid)).Select(v => v.UserId).ToList();

                //新增用户
                var addUserIds = idList.Where(v => !oldUserIds.Contains(v)).ToList();
                foreach (int id in addUserIds)
                {
                    var user = userProvider.GetUserById(id);
                    // An id the user provider cannot find is skipped. It is also not in
                    // oldUserIds, so no row is deleted for it.
                    if (user == null)
                        continue;
                    var log = new SigninLog()
                    {
                        ContentId = TempContentId > 0 ? TempContentId : null,
                        UserId = id,
                        UserName = user.UserName,
                        CreateTime = DateTime.Now,
                        Guid = guid,
                        Enabled = Enabled,
                        Title = Title,
                        SigninDeadlines = TempExpirationTime
                    };
                    Logic.Add(log);
                }

                //删除用户
                var deleteUserIds = oldUserIds.Where(v => !idList.Contains(v)).ToList();
                if(deleteUserIds.Any())
                {
                    // The delete uses the same article-or-Guid scope as the lookup, so the same
                    // user's rows for other articles are kept.
                    Logic.BatchDelete(pi=>deleteUserIds.Contains(pi.UserId)&&(pi.ContentId==contentId||(hasGuid&&pi.Guid==guid)));
                }

                if (contentId > 0)
                {
                    //更新文章签收统计
                    articleLogic.UpdateArticleSigninSchedule(contentId);
                }
            }
            return SuccessMessage("添加签收用户成功！", Url.AdminAction("Manage", new { Guid = guid, ContentId = contentId }));
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        [DataChanged]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult Delete(int id)
        {
            // These values are only used to rebuild the redirect URL.
            var contentId = Request.Get("ContentId");
            var guid = Request.Get("Guid");
            var val = Logic.GetEntity(id);
            if (val == null) return ErrorMessage("该用户已被删除！");

            // A record with no ContentId has no article to authorize against, so it is deleted
            // without a permission check.
            if (val != null && val.ContentId.HasValue)
            {
                //检查编辑内容时是否有当前节点的相应权限
                if (!nodeInformationPermissionHelper.AuthorizeByContentId<Article>(val.ContentId.Value, "Edit"))
                {
                    return ErrorMessage("当前请求未授权！");
                }
            }

            // The row is deleted first so the statistics recount no longer includes it.
            Logic.Delete(id);
            if (val != null && val.ContentId.HasValue)
            {
                //更新文章签收统计
                articleLogic.UpdateArticleSigninSchedule(val.ContentId.Value);
            }
            return DeleteSuccessMessage(GetModelDisplayName(), Url.AdminAction("Manage", new { Guid = guid, ContentId = contentId }));
        }

        /// <summary>
        /// 批量删除记录
        /// </summary>
        [DataChanged]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult BatchDelete(ICollection<int> ids)
        {
            // A single permission check covers the articles of all the records found.
            var list = Logic.GetMany(pi => ids.Contains(pi.SigninLogId));
            if (list.Any())
            {
                // Records without a ContentId are left out of the check. The list can repeat an id
                // when several records share an article.
                var passList = list.Where(pi => pi.ContentId != null).Select(v => v.ContentId.Value).ToList();
                //检查编辑内容时是否有当前节点的相应权限
                if (!nodeInformationPermissionHelper.AuthorizeByContentIds<Article>(passList, "Edit"))
                {
                    return ErrorMessage("当前请求未授权！");
                }
            }

            // Only the article of the first record found has its statistics recomputed. When no
            // ids match, no statistics are recomputed at all.
            var val = list.FirstOrDefault();
            var contentId = Request.Get("ContentId");

            var guid = Request.Get("Guid");
            //删除记录
            Logic.BatchDelete(ids);
            if (val?.ContentId != null)
            {
                //更新文章签收统计
                articleLogic.UpdateArticleSigninSchedule(val.ContentId.Value);
            }
            return BatchDeleteSuccessMessage(GetModelDisplayName(), Url.AdminAction("Manage", new { Guid = guid, ContentId = contentId }));
        }

        [DataChanged]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult DeleteAll()
        {
            var contentId = Request.Get("ContentId");
            var signinGuid = Request.Get("Guid");

            // An empty value or "0" means the page is showing a Guid set, so the Guid branch is
            // used instead.
            if (!string.IsNullOrEmpty(contentId) && contentId != "0")
            {

                int articleId;
                // A value that is not a number leaves articleId at 0. The check and the delete
                // then target content id 0.
                int.TryParse(contentId, out articleId);
                //检查编辑内容时是否有当前节点的相应权限
                if (!nodeInformationPermissionHelper.AuthorizeByContentId<Article>(articleId, "Edit"))
                {
                    return ErrorMessage("当前请求未授权！");
                }

                Logic.BatchDelete(pi => pi.ContentId == articleId);
                //更新文章签收统计
                articleLogic.UpdateArticleSigninSchedule(articleId);

            }
            else if (!string.IsNullOrEmpty(signinGuid))
            {
                // Guid records have no article, so there is no permission check and no statistics
                // update.
                Logic.BatchDelete(pi => pi.Guid == signinGuid);
            }
            // Success is reported even when neither the content id nor the Guid was given.
            return DeleteAllSuccessMessage("签收用户", Url.AdminAction("Manage", new { Guid = signinGuid, ContentId = contentId }));
        }

        /// <summary>
        /// 签收审核
        /// </summary>
        [HttpGet]
        public ActionResult DetailsSigninManage(int contentId)
        {
            // OnManageExecuting assigns ViewBag.ContentId again from the request string and runs
            // the cleanup. The view gets an empty SigninLog as its model.
            ViewBag.ContentId = contentId;
            OnManageExecuting();
            return View(new SigninLog());
        }

        [HttpGet]
        public string GetSelectUserNickNames(string guid, int contentId)
        {
            var jsonStr = string.Empty;
            var resultList = new List<SigninLog>();

            // The content id takes precedence over the Guid. With neither, an empty id array is
            // sent to the user provider.
            if (contentId > 0)
            {
                if (!nodeInformationPermissionHelper.AuthorizeByContentId<Article>(contentId, "Edit"))
                {
                    // When not authorized, this returns an empty string instead of an error
                    // message, because the action returns a plain string.
                    return string.Empty;
                }
                resultList.AddRange(Logic.GetMany(v => v.ContentId == contentId));
            }
            else if (!string.IsNullOrEmpty(guid))
            {
                resultList.AddRange(Logic.GetMany(v => v.Guid == guid));
            }

            var userIds = resultList.Select(v => v.UserId).ToArray();
            var userList = userProvider.GetUsersByUserIds(userIds);

            // Produces a JSON array of {id, nickName} pairs for the users assigned to the article
            // or Guid.
            var result = userList.Select(pi => new { id = pi.UserId, nickName = pi.NickName });
            return result.SerializeObject();
        }

        /// <summary>
        /// 发送签收通知
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult SendSigninMessage(int contentId, int id)
        {
            // The check uses the posted contentId, not the ContentId stored on the record.
            if (contentId > 0)
            {
                if (!nodeInformationPermissionHelper.AuthorizeByContentId<Article>(contentId, "Edit"))
                {
                    return ErrorMessage("当前请求未授权！");
                }
            }
            var val = Logic.GetEntity(id);
            if (val == null) return ErrorMessage("该用户已被删除！");
            // articleLogic returns an error text; an empty or null result means the notification
            // was sent.
            var error = articleLogic.SendSigninMessage(contentId, val?.UserId ?? 0);
            if (!string.IsNullOrEmpty(error))
            {
                return ErrorMessage(error);
            }
            return SuccessMessage("发送通知成功！");
        }

        /// <summary>
        /// 发送签收通知
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult SendAllSigninMessage(ICollection<int> ids, int contentId)
        {
            if (contentId > 0)
            {
                if (!nodeInformationPermissionHelper.AuthorizeByContentId<Article>(contentId, "Edit"))
                {
                    return ErrorMessage("当前请求未授权！");
                }
            }
            // The id collection is passed on as posted. Any error is shown with a redirect back to
            // Manage.
            var error = articleLogic.SendSigninMessage(contentId, ids);
            var guid = Request.Get("Guid");
            if (!string.IsNullOrEmpty(error))
            {
                return ErrorMessage(error, redirectUrl: Url.AdminAction("Manage", new { Guid = guid, ContentId = contentId }));
            }

            return SuccessMessage("发送通知成功！", Url.AdminAction("Manage", new { Guid = guid, ContentId = contentId }));
        }
        /// <summary>
        /// 发送签收通知
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DetailsSendAllSigninMessage(ICollection<int> ids, int contentId)
        {
            if (contentId > 0)
            {
                if (!nodeInformationPermissionHelper.AuthorizeByContentId<Article>(contentId, "Edit"))
                {
                    return ErrorMessage("当前请求未授权！");
                }
            }
            // Same as SendAllSigninMessage, except that both outcomes redirect to
            // DetailsSigninManage instead of Manage.
            var error = articleLogic.SendSigninMessage(contentId, ids);
            var guid = Request.Get("Guid");
            if (!string.IsNullOrEmpty(error))
            {
                return ErrorMessage(error, redirectUrl: Url.AdminAction("DetailsSigninManage", new { Guid = guid, ContentId = contentId }));
            }

            return SuccessMessage("发送通知成功！", Url.AdminAction("DetailsSigninManage", new { Guid = guid, ContentId = contentId }));
        }

        #region 权限验证
        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult GetCurrentSiteUserGroups()
        {
            // Maps the current site's user groups to text and val pairs.
            var userGroups = userProvider.GetCurrentSiteUserGroups();
            var result = userGroups.Select(pi => new { text = pi.UserGroupName, val = pi.UserGroupId });
            return Json(result);
        }
        #endregion

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthorize("BaseContent", "Manage")]
        public override ActionResult GetList(PageSearchParameters searchParameters)
        {
            // A missing or non-numeric ContentId parses to 0 and skips the permission check.
            // SetListRules then filters by Guid.
            int.TryParse(Request.Get("ContentId"), out var listContentId);
            if (listContentId > 0)
            {
                if (!nodeInformationPermissionHelper.AuthorizeByContentId<Article>(listContentId, "Edit"))
                {
                    return ErrorMessage("当前请求未授权！");
                }
            }
            var predicate = SetListRules(searchParameters);
            var gridResult = new GridResult();
            var list = Logic.GetPagedList(searchParameters, predicate);
            var userIds = list.Select(v => v.UserId).ToArray();
            //会员用户名
            var userList = userProvider.GetUsersByUserIds(userIds);
            foreach (var item in list)
            {
                // UserName is replaced with the provider's nickname for display. It is null when
                // the provider returns no match for the user.
                item.UserName = userList.Where(x => x.UserId == item.UserId).FirstOrDefault()?.NickName;
            }
            // The paging numbers are copied from the paged list so the grid pages through the full
            // result.
            gridResult.SetDataSource(list);
            gridResult.PageCount = list.PageCount;
            gridResult.PageIndex = list.PageIndex;
            gridResult.TotalItemCount = list.TotalItemCount;
            return gridResult;
        }

        /// <summary>
        /// 管理执行之后
        /// </summary>
        protected override void OnManageExecuting()
        {
            // The Guid here is read from the SigninGuid key, while the other actions read it from
            // Guid.
            var contentId = Request.Get("ContentId");
            var signinGuid = Request.Get("SigninGuid");
            ViewBag.SigninGuid = signinGuid;
            ViewBag.ContentId = contentId;
            // Both the total and the signed-in counts are computed only for a nonzero numeric
            // content id.
            if (!string.IsNullOrEmpty(contentId) && contentId != "0")
            {
                int articleId;
                int.TryParse(contentId, out articleId);
                ViewBag.AllCount = Logic.Count(pi => pi.ContentId == articleId);
                ViewBag.SigninCount = Logic.Count(pi => pi.ContentId == articleId && pi.IsSignin);
            }

            base.OnManageExecuting();

            // The cleanup runs on every Manage render, after the base setup.
            ClearRedundancyLog();
        }

        protected override Expression<Func<SigninLog, bool>> SetListRules(PageSearchParameters searchParameters)
        {
            // Starts from an always-true predicate, so the single And below is the only filter.
            var predicate = PredicateBuilder.True<SigninLog>();

            var contentId = Request.Get("ContentId");
            var guid = Request.Get("Guid");
            int.TryParse(contentId, out var intContentId);
            //存在该文章则按文章查询,否则按guid查询
            if (intContentId > 0 && articleLogic.Exists(pi => pi.ContentId == intContentId))
            {
                //文章则按文章查询
                predicate = predicate.And(v => v.ContentId == intContentId);
            }
            else
            {
                predicate = predicate.And(v => v.Guid == guid);//单页则按guid查询
            }

            return predicate;
        }

        /// <summary>
        /// 清除文章未发布前的签收记录
        /// </summary>
        private void ClearRedundancyLog()
        {
            // Uses local time, so it matches CreateTime values that are also written with
            // DateTime.Now.
            var nowTime = DateTime.Now;
            // Records created before their article exists carry no ContentId and are removed once
            // 24 hour boundaries lie between CreateTime and now, so a row created at 09:00 is deleted by the
            // first Manage view at or after 09:00 the next day.
            var limit = nowTime.Date.AddHours(nowTime.Hour - 23);
            // For example, at 09:30 the limit is 10:00 of the previous day. Rows with a null or 0
            // ContentId created before that hour are deleted.
            Logic.BatchDelete(pi => (pi.ContentId == null || pi.ContentId == 0) && pi.CreateTime < limit);
        }

    }
}
