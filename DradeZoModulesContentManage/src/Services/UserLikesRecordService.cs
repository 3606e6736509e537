/*
 * Lists the current user's likes on approved content, joined to the liked items and paged, and
 * also builds a filter for the user's own like records and counts like records for given content
 * ids. GetUserLikeRecordList turns the mold string into a MoldType and sends it to one of three
 * readers: a generic one for the shared IContent fields, one for photos and one for videos. Each
 * reader filters the like records and the content table on their own, then joins them on
 * ContentId. Each then reads the page number from the request, builds a PagedList ordered by
 * newest like, and registers it with PagerHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Data;
using System.Linq;
using System.Web;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Utilities;
using Microsoft.AspNetCore.Routing;
using Microsoft.EntityFrameworkCore;

namespace DradeZo.Modules.ContentManage.Services
{
    public class UserLikesRecordService : BaseService<UserLikesRecord, GenericRepository<UserLikesRecord, ContentManageDbContext>>
    {
        /// <summary>
        /// Supplies the current user's id for the listing and for GetMyInfoFilter.
        /// </summary>
        private readonly IUserProvider userProvider;

        public UserLikesRecordService(GenericRepository<UserLikesRecord, ContentManageDbContext> repository, IUserProvider userProvider)
            : base(repository)
        {
            this.userProvider = userProvider;
        }

        /// <summary>
        /// 获取操作用户的点赞记录
        /// </summary>
        public IPagedList<ContentRecordViewModel> GetUserLikeRecordList(string mold, string title, int outputCount)
        {
            // If the mold string does not parse, TryParse leaves moldType at the enum's default
            // value. A type with no case below, whether parsed or left at that default, falls
            // through to the final return null.
            MoldType moldType;
            Enum.TryParse(mold, out moldType);
            var userId = userProvider.GetCurrentUserId();

            // For example, mold "Photo" parses to MoldType.Photo and goes to the photo reader,
            // which also carries the photo list.
            switch (moldType)
            {
                case MoldType.Article:
                    return GetUserLikeRecordList<Article>(moldType, userId, title, outputCount);

                case MoldType.Content:
                    return GetUserLikeRecordList<Content>(moldType, userId, title, outputCount);

                case MoldType.Photo:
                    return GetUserLikeRecordListByPhoto(moldType, userId, title, outputCount);

                case MoldType.Video:
                    return GetUserLikeRecordListByVideo(moldType, userId, title, outputCount);
                case MoldType.PublicInformation:
                    return GetUserLikeRecordList<PublicInformation>(moldType, userId, title, outputCount);
                case MoldType.Archive:
                    return GetUserLikeRecordList<Archive>(moldType, userId, title, outputCount);
            }


            return null;
        }

        public override Expression<Func<UserLikesRecord, bool>> GetMyInfoFilter()
        {
            Expression<Func<UserLikesRecord, bool>> filter = PredicateBuilder.True<UserLikesRecord>();

            var useId = this.userProvider.GetCurrentUserId();

            // Limits records to the current site and the current user, whose id is read once when
            // the filter is built.
            filter = (model) => model.SiteId == SiteContext.Current.SiteId && model.UserId == useId;

            return filter;
        }

        public int GetUserLikesRecordCount(MoldType moldType, params int[] contentIdList)
        {
            // The ids arrive as a params array, so calling with no ids gives an empty array that
            // matches no record.
            return Count(o => o.MoldType == moldType && contentIdList.Contains(o.ContentId));
        }

        // 获取用户所有的点赞记录
        private IPagedList<ContentRecordViewModel> GetUserLikeRecordList<T>(MoldType moldType, int userId, string title, int outputCount)
            where T : class, IContent, new()
        {
            // Only approved items can appear, and a non-empty title narrows them to titles
            // containing that text.
            Expression<Func<T, bool>> queryCondishion = x => x.Status == Status.Approve;
            if (!string.IsNullOrEmpty(title))
            {
                queryCondishion = queryCondishion.And(x => x.Title.Contains(title));
            }
            var data = Repository.DbContext.Set<T>().Where(queryCondishion).AsNoTracking();

            // Like records are limited to the current site, the given user and the same MoldType.
            // Without the type check, a ContentId from another mold could join to an unrelated
            // item.
            Expression<Func<UserLikesRecord, bool>> recordsExpression = x =>
                    x.SiteId == SiteContext.Current.SiteId &&
                    x.UserId == userId && x.MoldType == moldType;
            var recrods = Repository.DbContext.UserLikesRecords.Where(recordsExpression).AsNoTracking();

            // This is an inner join, so a like whose item is unapproved, missing or filtered out
            // by title produces no row. CreateTime comes from the like record, not from the item.
            var result = recrods.Join(data, records => records.ContentId, articles => articles.ContentId, (records, articles) =>
              new ContentRecordViewModel
              {
                  ContentId = records.ContentId,
                  Title = articles.Title,
                  CreateTime = records.CreateTime,
                  ContentRouteUrl = articles.ContentRouteUrl,
                  LinkUrl = articles.LinkUrl,
                  FeaturedImage = articles.FeaturedImage,
                  Likes = articles.Likes
              });

            // The page number is read first from the "pageid" query value, then from the "pageid"
            // route value, and is "1" if both are missing. A value that is not numeric makes
            // Convert.ToInt32 throw.
            var pageId = HttpContextTemp.Current.Request.Query("pageid");
            if (string.IsNullOrEmpty(pageId))
            {
                pageId = HttpContextTemp.Current.GetRouteData().Values["pageid"]?.ToString(); //兼容旧版本格式
            }

            pageId = pageId ?? "1";
            // Sorting by the like's CreateTime puts the newest like first. The Count call runs a
            // separate query for the total number of rows across all pages.
            var resultQ = result.OrderByDescending(x => x.CreateTime).AsQueryable();
            var list = new PagedList<ContentRecordViewModel>(resultQ, Convert.ToInt32(pageId), outputCount, resultQ.Count(), true);

            PagerHelper.RegisterPager(list);
            return list;
        }

        // 获取用户所有的点赞记录 图集
        private IPagedList<ContentRecordViewModel> GetUserLikeRecordListByPhoto(MoldType moldType, int userId, string title, int outputCount)
        {
            // Uses the same approval and title filtering as the generic reader, applied to photos.
            Expression<Func<Photo, bool>> queryCondishion = x => x.Status == Status.Approve;
            if (!string.IsNullOrEmpty(title))
            {
                queryCondishion = queryCondishion.And(x => x.Title.Contains(title));
            }
            var data = Repository.DbContext.Set<Photo>().Where(queryCondishion).AsNoTracking();

            Expression<Func<UserLikesRecord, bool>> recordsExpression = x =>
                    x.SiteId == SiteContext.Current.SiteId &&
                    x.UserId == userId && x.MoldType == moldType;
            var recrods = Repository.DbContext.UserLikesRecords.Where(recordsExpression).AsNoTracking();

            // Works like the generic join, but also copies PhotosList, which IContent does not
            // provide. The ordering is applied here rather than after paging.
            var result = recrods.Join(data, records => records.ContentId, articles => articles.ContentId, (records, articles) =>
              new ContentRecordViewModel
              {
                  ContentId = records.ContentId,
                  Title = articles.Title,
                  CreateTime = records.CreateTime,
                  ContentRouteUrl = articles.ContentRouteUrl,
                  LinkUrl = articles.LinkUrl,
                  FeaturedImage = articles.FeaturedImage,
                  Likes = articles.Likes,
                  PhotosList =articles.PhotosList
              }).OrderByDescending(x => x.CreateTime);

            var pageId = HttpContextTemp.Current.Request.Query("pageid");
            if (string.IsNullOrEmpty(pageId))
            {
                pageId = HttpContextTemp.Current.GetRouteData().Values["pageid"]?.ToString(); //兼容旧版本格式
            }

            pageId = pageId ?? "1";
            var resultQ = result.AsQueryable();
            var list = new PagedList<ContentRecordViewModel>(resultQ, Convert.ToInt32(pageId), outputCount, resultQ.Count(), true);

            PagerHelper.RegisterPager(list);
            return list;
        }

        /// <summary>
        /// Works like the photo reader, but copies the video's VideoUrl into VideoUrlForCoverImage
        /// and then rewrites that field for each row of the page.
        /// </summary>
        private IPagedList<ContentRecordViewModel> GetUserLikeRecordListByVideo(MoldType moldType, int userId, string title, int outputCount)
        {
            Expression<Func<Video, bool>> queryCondishion = x => x.Status == Status.Approve;
            if (!string.IsNullOrEmpty(title))
            {
                queryCondishion = queryCondishion.And(x => x.Title.Contains(title));
            }
            var data = Repository.DbContext.Set<Video>().Where(queryCondishion).AsNoTracking();

            Expression<Func<UserLikesRecord, bool>> recordsExpression = x =>
                    x.SiteId == SiteContext.Current.SiteId &&
                    x.UserId == userId && x.MoldType == moldType;
            var recrods = Repository.DbContext.UserLikesRecords.Where(recordsExpression).AsNoTracking();

            var result = recrods.Join(data, records => records.ContentId, articles => articles.ContentId, (records, articles) =>
              new ContentRecordViewModel
              {
                  ContentId = records.ContentId,
                  Title = articles.Title,
                  CreateTime = records.CreateTime,
                  ContentRouteUrl = articles.ContentRouteUrl,
                  LinkUrl = articles.LinkUrl,
                  FeaturedImage = articles.FeaturedImage,
                  Likes = articles.Likes,
                  VideoUrlForCoverImage = articles.VideoUrl
              }).OrderByDescending(x => x.CreateTime);

            var pageId = HttpContextTemp.Current.Request.Query("pageid");
            if (string.IsNullOrEmpty(pageId))
            {
                pageId = HttpContextTemp.Current.GetRouteData().Values["pageid"]?.ToString(); //兼容旧版本格式
            }

            pageId = pageId ?? "1";
            // The Count call gives the total number of rows. Only the rows of the current page are
            // loaded into the list.
            var resultQ = result.AsQueryable();
            var list = new PagedList<ContentRecordViewModel>(resultQ, Convert.ToInt32(pageId), outputCount, resultQ.Count(), true);
            foreach (var item in list)
            {
                // A row with no featured image gets its first video URL for use as a cover. A row
                // with a featured image has the field cleared to an empty string. For example,
                // FeaturedImage "" with a JSON array VideoUrl becomes the first entry's URL.
                item.VideoUrlForCoverImage = string.IsNullOrEmpty(item.FeaturedImage) ? GetFirstVideoUrl(item.VideoUrlForCoverImage) : string.Empty;
            }

            PagerHelper.RegisterPager(list);
            return list;
        }

        /// <summary>
        /// Accepts either a single URL or a JSON array of VideoParameters and passes one URL on to
        /// PathHelper.GetContentUrlAsync.
        /// </summary>
        private string GetFirstVideoUrl(string url)
        {
            string firstUrl = string.Empty;
            // The only test for JSON is whether the text starts with "[" and ends with "]". Any
            // other value, including null or empty, is passed on unchanged.
            if (!string.IsNullOrEmpty(url) && url.StartsWith("[") && url.EndsWith("]"))
            {
                // An empty array yields a null firstUrl through FirstOrDefault.
                firstUrl = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Business.VideoParameters>>(url).Select(v => v.VideoUrl).FirstOrDefault();
            }
            else
            {
                firstUrl = url;
            }

            return PathHelper.GetContentUrlAsync(firstUrl);
        }
    }
}
