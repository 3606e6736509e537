/*
 * Part of a generic content API controller that serves a mini-program user's liked and favorited
 * content as paged lists, and records browse and like actions. Every method reads the current user
 * id from WeixinMiniProgramContext, and each method except AddBrowseRecord's early null check also
 * derives a MoldType by parsing the name of TModel. If that name matches no member, Enum.TryParse
 * leaves moldType at the enum's default value. The list methods filter approved content in memory
 * and join it against the user's records for one site. The add methods check that the user and the
 * content exist and refuse duplicates before inserting a record.
 */
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using System;
using System.Linq;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Foundation.History;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Api
{
    public partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : BaseApiController where TModel : class, IContent, new() where TLogic : BaseContentLogic<TModel> where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// Lists content the current user liked on a site, newest first by default, keeping only
        /// approved items whose Title and Keyword contain the optional filters.
        /// </summary>
        [WeixinMiniProgramUserAuthorize]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public virtual IActionResult GetUserLikeRecordList(int pageIndex, int pageSize, string title = "", string keyword = "", int siteId = 1, string orderBy = "CreateTime Desc")
        {
            // The user id comes from the ambient mini-program context, not from a parameter, so
            // callers can only list their own records.
            int userId = WeixinMiniProgramContext.Current.User.UserId;

            var type = typeof(TModel).Name;

            // Record rows are tagged with the content type, so the type name must parse to a
            // MoldType for this controller's records to match.
            Enum.TryParse<MoldType>(type, out var moldType);
            var reSql = PredicateBuilder.True<UserLikesRecord>();
            var userLikesRecordService = UserLikesRecordService;
            // Restricts like records to this site, this user and this content type; orderBy is
            // passed through to the record query.
            reSql = reSql.And(x => x.SiteId == siteId && x.UserId == userId && x.MoldType == moldType);

            // Starts from an always-true predicate so the optional filters can be appended with
            // And only when given.
            var sql = PredicateBuilder.True<TModel>();
            sql = sql.And(x => x.Status == Status.Approve);
            if (!string.IsNullOrEmpty(title))
            {
                sql = sql.And(r => r.Title.Contains(title));
            }
            if (!string.IsNullOrEmpty(keyword))
            {
                sql = sql.And(r => r.Keyword.Contains(keyword));
            }

            // Materialises every matching content item, so the join below runs in memory rather
            // than in the database.
            var dataList = Logic.GetMany(sql).ToList();
            // An item without a Node gives a null NodeName instead of throwing.
            var baseService = userLikesRecordService.GetMany(reSql, orderBy).AsEnumerable().Join(dataList, records => records.ContentId, articles => articles.ContentId,
                         (records, articles) => new ContentRecordViewModel { ContentId = articles.ContentId, Title = articles.Title, CreateTime = records.CreateTime, ContentRouteUrl = articles.ContentRouteUrl, LinkUrl = articles.LinkUrl, MoldId = articles.Node?.MoldId, NodeName = articles.Node?.NodeName ,FeaturedImage = articles.FeaturedImage}
                         );

            // The inner join keeps the order of the records and drops any record whose content is
            // unapproved or filtered out. If a user has 5 like records and 3 of them point to
            // approved matching content, both the paging and the total count use those 3.
            var pagedRecords = new PagedList<ContentRecordViewModel>(baseService.AsQueryable(), pageIndex, pageSize, baseService.Count());

            // Projects each view model onto an anonymous object holding the same eight fields,
            // boxed as object for the JSON page result.
            var res = pagedRecords.Select(r => (new { r.ContentId, r.Title, r.CreateTime, r.ContentRouteUrl, r.LinkUrl, r.MoldId, r.NodeName, r.FeaturedImage})).ToList<object>();
            return JsonSuccessPageResult(res, pagedRecords.PageCount, pagedRecords.TotalItemCount);
        }

        /// <summary>
        /// Same flow as the like list, but it reads UserFavoritesRecord rows, so it returns the
        /// user's favorites for this content type and site.
        /// </summary>
        [WeixinMiniProgramUserAuthorize]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public virtual IActionResult GetUserFavoriteRecordList(int pageIndex, int pageSize, string title = "", string keyword = "", int siteId = 1, string orderBy = "CreateTime Desc")
        {
            int userId = WeixinMiniProgramContext.Current.User.UserId;
            var type = typeof(TModel).Name;
            Enum.TryParse<MoldType>(type, out var moldType);
            var reSql = PredicateBuilder.True<UserFavoritesRecord>();
            var userFavoriteService = UserFavoritesRecordService;
            reSql = reSql.And(x => x.SiteId == siteId && x.UserId == userId && x.MoldType == moldType);

            var sql = PredicateBuilder.True<TModel>();
            sql = sql.And(x => x.Status == Status.Approve);
            if (!string.IsNullOrEmpty(title))
            {
                sql = sql.And(r => r.Title.Contains(title));
            }
            if (!string.IsNullOrEmpty(keyword))
            {
                sql = sql.And(r => r.Keyword.Contains(keyword));
            }
            var dataList = Logic.GetMany(sql).ToList();
            // The inner join drops favorites whose content is missing, unapproved or filtered out
            // by title or keyword.
            var baseService = userFavoriteService.GetMany(reSql, orderBy).AsEnumerable().Join(dataList, records => records.ContentId, articles => articles.ContentId,
                        (records, articles) => new ContentRecordViewModel { ContentId = articles.ContentId, Title = articles.Title, CreateTime = records.CreateTime, ContentRouteUrl = articles.ContentRouteUrl, LinkUrl = articles.LinkUrl, MoldId = articles.Node?.MoldId, NodeName = articles.Node?.NodeName, FeaturedImage = articles.FeaturedImage}
                        );

            var pagedRecords = new PagedList<ContentRecordViewModel>(baseService.AsQueryable(), pageIndex, pageSize, baseService.Count());
            var res = pagedRecords.Select(r => (new { r.ContentId, r.Title, r.CreateTime, r.ContentRouteUrl, r.LinkUrl, r.MoldId, r.NodeName, r.FeaturedImage})).ToList<object>();
            return JsonSuccessPageResult(res, pagedRecords.PageCount, pagedRecords.TotalItemCount);
        }

        /// <summary>
        /// 添加浏览记录
        /// </summary>
        /// <param name="userRecord"></param>
        /// <returns></returns>
        [HttpPost]
        [WeixinMiniProgramUserAuthorize]
        [DisableValidateAntiForgeryToken]
        public virtual IActionResult AddBrowseRecord(UserRecordViewModel userRecord)
        {
            // A missing request body is rejected before any user or content lookup is made.
            if (userRecord == null)
            {
                return JsonFailedResult(WebApiStatusCode.UserContentRecordEmpty);
            }
            var userId = WeixinMiniProgramContext.Current.User.UserId;
            // The user id from the context must still resolve to a stored user; otherwise the
            // request falls through to UserNotExists.
            var user = userProvider.GetUserByUserId(userId);

            if (user != null)
            {
                var type = typeof(TModel).Name;
                Enum.TryParse<MoldType>(type, out var moldType);
                var userBrowseRecordService = UserBrowseRecordService;

                var contentService = contentBaseService;

                // Content existence is checked by ContentId only, without site or type, before any
                // record is written.
                if (!contentService.Exists(r => r.ContentId == userRecord.ContentId))
                {
                    // A missing content item is answered with the UserStatusExists status code.
                    return JsonFailedResult(WebApiStatusCode.UserStatusExists);
                }

                // A browse is unique per content type, user, content and site, so repeat views of
                // the same item add no new row.
                var existsUserBrowseRecord=userBrowseRecordService.Exists(x => x.MoldType == moldType && x.UserId == userId && x.ContentId == userRecord.ContentId && x.SiteId == userRecord.SiteId);
                if (!existsUserBrowseRecord)
                {
                    var model = new UserBrowseRecord()
                    {
                        ContentId = userRecord.ContentId,
                        CreateTime = DateTime.Now,
                        MoldType = moldType,
                        SiteId = userRecord.SiteId,
                        UserId = userId
                    };
                    // The record uses the server's local time and the SiteId from the request, not
                    // a default.
                    userBrowseRecordService.Add(model);
                    return JsonSuccessResult(null, "浏览记录添加成功。");
                }
                // A repeat browse of the same item is reported as a failure with UserHaveRecords.
                return JsonFailedResult(WebApiStatusCode.UserHaveRecords);
            }
            return JsonFailedResult(WebApiStatusCode.UserNotExists);
        }

        /// <summary>
        /// 添加喜欢记录
        /// </summary>
        /// <param name="userRecord"></param>
        /// <returns></returns>
        [WeixinMiniProgramUserAuthorize]
        [DisableValidateAntiForgeryToken]
        [HttpPost]
        public virtual IActionResult AddLikesRecord(UserRecordViewModel userRecord)
        {
            // The like flow matches the browse flow, with one difference: a new like also raises
            // the content's Likes counter.
            if (userRecord == null)
            {
                return JsonFailedResult(WebApiStatusCode.UserContentRecordEmpty);
            }
            var userId = WeixinMiniProgramContext.Current.User.UserId;
            var user = userProvider.GetUserByUserId(userId);
            if (user != null)
            {
                var type = typeof(TModel).Name;
                Enum.TryParse<MoldType>(type, out var moldType);
                var contentService = contentBaseService;
                if (!contentService.Exists(r => r.ContentId == userRecord.ContentId))
                {
                    return JsonFailedResult(WebApiStatusCode.UserStatusExists);
                }
                var userLikesRecordService = UserLikesRecordService;

                // Duplicate likes are detected on the same four keys as browses: user, content,
                // site and content type.
                var useLikesRecord=userLikesRecordService.Exists(r => r.UserId == userId && r.ContentId == userRecord.ContentId && r.SiteId == userRecord.SiteId && r.MoldType==moldType);
                if (!useLikesRecord)
                {
                    var records = new UserLikesRecord()
                    {
                        ContentId = userRecord.ContentId,
                        MoldType = moldType,
                        SiteId = userRecord.SiteId,
                        UserId = userId,
                        CreateTime=DateTime.Now
                    };
                    // The like row is added before the counter is updated, in two separate service
                    // calls.
                    userLikesRecordService.Add(records);

                    var entity = contentService.GetEntity(x => x.ContentId == userRecord.ContentId);
                    // Raises the stored count by one; for example, 7 becomes 8 before Modify saves
                    // the entity.
                    entity.Likes = entity.Likes += 1;
                    contentService.Modify(entity);

                    return JsonSuccessResult(null, "点赞成功。");
                }
                // A second like from the same user on the same item leaves the counter unchanged
                // and returns UserLikesRecordsExists.
                return JsonFailedResult(WebApiStatusCode.UserLikesRecordsExists);
            }
            return JsonFailedResult(WebApiStatusCode.UserNotExists);
        }
    }
}
