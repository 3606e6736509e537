/*
 * Lists, counts and deletes a user's favourite records for content items. The public list method
 * reads the mold string, looks up the current user and picks a query helper. Each helper joins
 * that user's favourites on this site with approved items of one content type and projects them
 * into ContentRecordViewModel rows, newest favourite first. It then takes the page number from the
 * request, builds a PagedList and registers it with PagerHelper. Video rows get one more pass that
 * picks a cover video URL from the stored video data.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using Microsoft.AspNetCore.Routing;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

using Newtonsoft.Json;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// Works on UserFavoritesRecord through the generic repository. The list helpers also reach
    /// into the shared ContentManageDbContext so that they can query the content tables they join
    /// against.
    /// </summary>
    public class UserFavoritesRecordService : BaseService<UserFavoritesRecord, GenericRepository<UserFavoritesRecord, ContentManageDbContext>>
    {
        /// <summary>
        /// Supplies the current user's id to the list method and to GetMyInfoFilter.
        /// </summary>
        private readonly IUserProvider userProvider;
        public UserFavoritesRecordService(GenericRepository<UserFavoritesRecord, ContentManageDbContext> repository, IUserProvider userProvider) : base(repository)
        {
            this.userProvider = userProvider;
        }

        /// <summary>
        /// 删除收藏
        /// </summary>
        /// <param name="recordId"></param>
        /// <returns></returns>
        public void DeleteFavoritesRecord(int recordId)
        {
            // Matches on Id alone, so records of any user or site with that Id are removed. Save
            // then commits the batch delete.
            Repository.BatchDelete(r => r.Id == recordId);
            Save();
        }

        /// <summary>
        /// 获取当前登录用户的最新收藏
        /// </summary>
        /// <param name="mold">栏目类型 （类传过来的param参数）</param>
        /// <param name="title">关键字</param>
        /// <param name="outputCount">输出个数</param>
        /// <returns></returns>
        public IPagedList<ContentRecordViewModel> GetUserFavoriteRecordList(string mold, string title, int outputCount)
        {
            MoldType moldType;
            // The TryParse result is ignored. When mold does not parse, moldType keeps the enum's
            // default value, and the switch below treats it like any other value.
            Enum.TryParse(mold, out moldType);
            var userId = userProvider.GetCurrentUserId();
            // Article, Content, PublicInformation and Archive share the generic helper. Photo and
            // Video have their own helpers because they carry extra fields. Any other value
            // returns null, so callers must handle a null list.
            switch (moldType)
            {
                case MoldType.Article:
                    return GetUserFavoriteRecordList<Article>(moldType, userId, title, outputCount);
                case MoldType.Content:
                    return GetUserFavoriteRecordList<Content>(moldType, userId, title, outputCount);
                case MoldType.Photo:
                    return GetUserFavoriteRecordListByPhoto(moldType, userId, title, outputCount);
                case MoldType.Video:
                    return
                        GetUserFavoriteRecordListByVideo(moldType, userId, title, outputCount);
                case MoldType.PublicInformation:
                    return GetUserFavoriteRecordList<PublicInformation>(moldType, userId, title, outputCount);
                case MoldType.Archive:
                    return GetUserFavoriteRecordList<Archive>(moldType, userId, title, outputCount);
                default:
                    return null;
            }
        }

        /// <summary>
        /// 获取记录过滤器
        /// </summary>
        /// <returns></returns>
        public override Expression<Func<UserFavoritesRecord, bool>> GetMyInfoFilter()
        {
            Expression<Func<UserFavoritesRecord, bool>> filter = PredicateBuilder.True<UserFavoritesRecord>();
            var userId = userProvider.GetCurrentUserId();
            // This lambda replaces the PredicateBuilder seed, so the returned filter keeps only
            // records of the current site and the current user.
            filter = x => x.SiteId == SiteContext.Current.SiteId && x.UserId == userId;
            return filter;
        }

        /// <summary>
        /// 获取指定内容的收藏总数
        /// </summary>
        /// <returns></returns>
        public int GetUserFavoritesRecordCount(MoldType moldType, params int[] contentIdList)
        {
            // Counts across all users and sites for the given mold. The id array becomes an IN
            // list, so with no ids the count is zero. Example: (MoldType.Video, 4, 9) counts every
            // video favourite whose ContentId is 4 or 9.
            return this.Count(u => u.MoldType == moldType && contentIdList.Contains(u.ContentId));
        }

        #region 私有方法

        /// <summary>
        /// 获取当前用户收藏列表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="userId"></param>
        /// <param name="title">关键字</param>
        /// <param name="outputCount">输出个数</param>
        /// <returns></returns>
        private IPagedList<ContentRecordViewModel> GetUserFavoriteRecordList<T>(MoldType moldType, int userId, string title, int outputCount) where T : class, IContent, new()
        {
            // Only approved items can appear in the list, even if a user favourited an item that
            // was approved earlier.
            Expression<Func<T, bool>> articleFilter =
                x => x.Status == Status.Approve;
            if (!string.IsNullOrEmpty(title))
            {
                // An empty or null title skips the keyword match. Otherwise the title must contain
                // it, and And combines that test with the status test.
                articleFilter = articleFilter.And(x => x.Title.Contains(title));
            }
            // The rows are only read and projected, so AsNoTracking avoids attaching them to the
            // context.
            var articles =
                   Repository.DbContext.Set<T>().Where(articleFilter).AsNoTracking();

            // MoldType must match too, because ContentId values in favourite records are only
            // joined against this one content type's table.
            Expression<Func<UserFavoritesRecord, bool>> recordsfilter =
                x => x.SiteId == SiteContext.Current.SiteId && x.UserId == userId && x.MoldType == moldType;


            var records =
                Repository.DbContext.UserFavoritesRecords.Where(recordsfilter).AsNoTracking();
            // An inner join: a favourite whose item is missing, not approved or not matching the
            // keyword is dropped. CreateTime comes from the favourite record, so the order is by
            // when the item was favourited.
            var join = (from recordsdetail in records
                        join articlesetail in articles on recordsdetail.ContentId equals articlesetail.ContentId
                        select new ContentRecordViewModel()
                        {
                            ContentId = recordsdetail.ContentId,
                            Title = articlesetail.Title,
                            CreateTime = recordsdetail.CreateTime,
                            ContentRouteUrl = articlesetail.ContentRouteUrl,
                            LinkUrl = articlesetail.LinkUrl,
                            FeaturedImage = articlesetail.FeaturedImage,
                            Favorites = articlesetail.Favorites,
                        }).OrderByDescending(x => x.CreateTime).AsQueryable();
            // The page number comes from the "pageid" query value, then from the "pageid" route
            // value, then defaults to "1". Example: "?pageid=3" gives 3. A value that is not
            // numeric makes Convert.ToInt32 throw a FormatException.
            var pageIndex = HttpContextTemp.Current.Request.Query("pageid");//当前页
            if (string.IsNullOrEmpty(pageIndex))
                pageIndex = HttpContextTemp.Current.GetRouteData().Values["pageid"]?.ToString();
            pageIndex = pageIndex ?? "1";
            // join.Count() runs the whole filtered join as a separate count query. outputCount is
            // passed as the page size.
            var pagedList = new PagedList<ContentRecordViewModel>(join, Convert.ToInt32(pageIndex), outputCount, join.Count(), true);//分页对象
            // Registers the list after it is built, so the pager sees the final page and total.
            PagerHelper.RegisterPager(pagedList); //生成分页列表

            return pagedList;
        }

        /// <summary>
        /// 获取当前用户收藏视频列表
        /// </summary>
        /// <param name="moldType"></param>
        /// <param name="userId"></param>
        /// <param name="title">关键字</param>
        /// <param name="outputCount">输出个数</param>
        /// <returns></returns>
        private IPagedList<ContentRecordViewModel> GetUserFavoriteRecordListByVideo(MoldType moldType, int userId, string title, int outputCount)
        {
            // Same filtering rules as the generic helper, applied to Video.
            Expression<Func<Video, bool>> videosFilter = x => x.Status == Status.Approve;
            if (!string.IsNullOrEmpty(title))
            {
                videosFilter = videosFilter.And(x => x.Title.Contains(title));
            }
            var videos =
                Repository.DbContext.Set<Video>().Where(videosFilter).AsNoTracking();
            Expression<Func<UserFavoritesRecord, bool>> recordsfilter =
                x => x.SiteId == SiteContext.Current.SiteId && x.UserId == userId && x.MoldType == moldType;


            var records =
                Repository.DbContext.UserFavoritesRecords.Where(recordsfilter).AsNoTracking();
            // VideoUrlForCoverImage first holds the raw VideoUrl value. The loop after paging
            // turns it into a single URL.
            var join = (from recordsdetail in records
                        join videodetail in videos on recordsdetail.ContentId equals videodetail.ContentId
                        select new ContentRecordViewModel()
                        {
                            ContentId = recordsdetail.ContentId,
                            Title = videodetail.Title,
                            CreateTime = recordsdetail.CreateTime,
                            ContentRouteUrl = videodetail.ContentRouteUrl,
                            LinkUrl = videodetail.LinkUrl,
                            FeaturedImage = videodetail.FeaturedImage,
                            Favorites = videodetail.Favorites,
                            VideoUrlForCoverImage = videodetail.VideoUrl
                        }).OrderByDescending(x => x.CreateTime).AsQueryable();
            var pageIndex = HttpContextTemp.Current.Request.Query("pageid");//当前页
            if (string.IsNullOrEmpty(pageIndex))
                pageIndex = HttpContextTemp.Current.GetRouteData().Values["pageid"]?.ToString();
            pageIndex = pageIndex ?? "1";
            var pagedList = new PagedList<ContentRecordViewModel>(join, Convert.ToInt32(pageIndex), outputCount, join.Count(), true);//分页对象
            // Runs only over the rows of the current page. A row with a featured image gets an
            // empty VideoUrlForCoverImage. A row without one gets the first video URL. Example:
            // FeaturedImage "" and VideoUrl "[{\"VideoUrl\":\"a.mp4\"}]" give the result of
            // GetFirstVideoUrl for "a.mp4".
            foreach (var item in pagedList)
            {
                item.VideoUrlForCoverImage = string.IsNullOrEmpty(item.FeaturedImage) ? GetFirstVideoUrl(item.VideoUrlForCoverImage) : string.Empty;
            }
            PagerHelper.RegisterPager(pagedList); //生成分页列表

            return pagedList;
        }
        /// <summary>
        /// 获取当前用户收藏图集列表
        /// </summary>
        /// <param name="moldType"></param>
        /// <param name="userId"></param>
        /// <param name="title">关键字</param>
        /// <param name="outputCount">输出个数</param>
        /// <returns></returns>
        private IPagedList<ContentRecordViewModel> GetUserFavoriteRecordListByPhoto(MoldType moldType, int userId, string title, int outputCount)
        {
            // Same filtering rules as the generic helper, applied to Photo. PhotosList is copied
            // through unchanged.
            Expression<Func<Photo, bool>> photosFilter = x => x.Status == Status.Approve;
            if (!string.IsNullOrEmpty(title))
            {
                photosFilter = photosFilter.And(x => x.Title.Contains(title));
            }
            var photos =
                Repository.DbContext.Set<Photo>().Where(photosFilter).AsNoTracking();
            Expression<Func<UserFavoritesRecord, bool>> recordsfilter =
                x => x.SiteId == SiteContext.Current.SiteId && x.UserId == userId && x.MoldType == moldType;


            var records =
                Repository.DbContext.UserFavoritesRecords.Where(recordsfilter).AsNoTracking();
            var join = (from recordsdetail in records
                        join photosdetail in photos on recordsdetail.ContentId equals photosdetail.ContentId
                        select new ContentRecordViewModel()
                        {
                            ContentId = recordsdetail.ContentId,
                            Title = photosdetail.Title,
                            CreateTime = recordsdetail.CreateTime,
                            ContentRouteUrl = photosdetail.ContentRouteUrl,
                            LinkUrl = photosdetail.LinkUrl,
                            FeaturedImage = photosdetail.FeaturedImage,
                            Favorites = photosdetail.Favorites,
                            PhotosList = photosdetail.PhotosList
                        }).OrderByDescending(x => x.CreateTime).AsQueryable();
            var pageIndex = HttpContextTemp.Current.Request.Query("pageid");//当前页
            if (string.IsNullOrEmpty(pageIndex))
                pageIndex = HttpContextTemp.Current.GetRouteData().Values["pageid"]?.ToString();
            pageIndex = pageIndex ?? "1";
            var pagedList = new PagedList<ContentRecordViewModel>(join, Convert.ToInt32(pageIndex), outputCount, join.Count(), true);//分页对象
            PagerHelper.RegisterPager(pagedList); //生成分页列表

            return pagedList;
        }

        /// <summary>
        /// Handles a video value stored either as one URL or as a JSON array of VideoParameters.
        /// </summary>
        private string GetFirstVideoUrl(string url)
        {
            var firstVideoUrl = string.Empty;
            // Only a value that starts with "[" and ends with "]" is treated as JSON. Anything
            // else, including null or empty, is passed on as it is.
            if (!string.IsNullOrEmpty(url) && url.StartsWith("[") && url.EndsWith("]"))
            {
                // Takes the VideoUrl of the first element. An empty array yields null. Malformed
                // JSON makes DeserializeObject throw.
                firstVideoUrl = JsonConvert.DeserializeObject<List<VideoParameters>>(url).Select(v => v.VideoUrl).FirstOrDefault();
            }
            else
            {
                firstVideoUrl = url;
            }

           // The chosen URL, or null or empty, is handed to PathHelper.GetContentUrlAsync, and its
           // string result is returned.
           return PathHelper.GetContentUrlAsync(firstVideoUrl);
        }
        #endregion
    }
}
