/*
 * Records which approved content items the current user has viewed on the current site, and lists
 * those views back as paged view models. AddUserBrowseRecord turns a MoldType into a concrete
 * content entity type, then writes at most one record per user, mold type and content id, and only
 * if that content is approved. GetUserBrowseRecordList parses the mold name and sends the call to
 * a generic list method, or to the Photo or Video variant. Each list method inner-joins the user's
 * records with the approved content rows, orders the result newest first and pages it using a page
 * number taken from the request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query.SqlExpressions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;
using DradeZo.Foundation.Compatible;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// Stores browse records in ContentManageDbContext through the generic repository, and reads
    /// content tables through that repository's DbContext.
    /// </summary>
    public class UserBrowseRecordService : BaseService<UserBrowseRecord, GenericRepository<UserBrowseRecord, ContentManageDbContext>>
    {
        /// <summary>
        /// Supplies the current user's id to the list and filter methods, so those methods don't
        /// take a user argument.
        /// </summary>
        private readonly IUserProvider userProvider;
        public UserBrowseRecordService(GenericRepository<UserBrowseRecord, ContentManageDbContext> repository,IUserProvider userProvider)
            : base(repository)
        {
            this.userProvider=userProvider;
        }

        //增加用户浏览记录
        public void AddUserBrowseRecord(int contentId, int userId, MoldType moldType)
        {
            // The site id comes from the ambient SiteContext, so this method must run where a
            // current site is set.
            var siteid = SiteContext.Current.SiteId;
            // A mold type with no case below adds nothing and raises no error.
            switch (moldType)
            {
                case MoldType.Article:
                    {
                        AddUserBrowseRecord<Article>(contentId,siteid,userId, moldType);
                    }
                    break;

                case MoldType.Content:
                    {
                        AddUserBrowseRecord<Content>(contentId, siteid,userId, moldType);
                    }
                    break;

                case MoldType.Photo:
                    {
                        AddUserBrowseRecord<Photo>(contentId, siteid, userId, moldType);
                    }
                    break;

                case MoldType.Video:
                    {
                        AddUserBrowseRecord<Video>(contentId, siteid, userId, moldType);
                    }
                    break;

                case MoldType.PublicInformation:
                    {
                        AddUserBrowseRecord<PublicInformation>(contentId, siteid, userId, moldType);
                    }
                    break;

                case MoldType.Archive:
                    {
                        AddUserBrowseRecord<Archive>(contentId, siteid, userId, moldType);
                    }
                    break;
            }
        }

        /// <summary>
        /// 获取会员中心的浏览记录的筛选条件
        /// 特别注意：UserBrowseRecord表中只有ContentId和MoldType没有Title，因此不能使用contentRecordFilter
        /// </summary>
        /// <returns></returns>
        public override Expression<Func<UserBrowseRecord, bool>> GetMyInfoFilter()
        {
            var predicate = PredicateBuilder.True<UserBrowseRecord>();
            // The user id is read once here, so the returned expression compares against a fixed
            // value rather than calling the provider each time the query runs.
            var userid=userProvider.GetCurrentUserId();
            predicate = x => x.SiteId == SiteContext.Current.SiteId&&x.UserId==userid ;
            return predicate;
        }

        /// <summary>
        /// 获取会员浏览记录列表
        /// </summary>
        /// <returns></returns>
        public IPagedList<ContentRecordViewModel> GetUserBrowseRecordList(string mold, string title, int outputCount)
        {
            MoldType moldType;
            // The TryParse result is ignored, so an unparsable mold name leaves moldType at the
            // enum's zero value and the switch acts on that.
            Enum.TryParse(mold, out moldType);

            var userID = userProvider.GetCurrentUserId();
            // Photo and Video use their own methods because they fill extra view-model fields,
            // PhotosList and a video cover URL, that the generic projection does not set.
            switch (moldType)
            {
                case MoldType.Article:
                    {
                       return GetUserBrowseRecordList<Article>(moldType, userID, title, outputCount);
                    }



                case MoldType.Content:
                    {
                        return GetUserBrowseRecordList<Content>(moldType, userID, title, outputCount);
                    }

                case MoldType.Photo:
                    {
                        return GetUserBrowseRecordListByPhoto(moldType, userID, title, outputCount);
                    }

                case MoldType.Video:
                    {
                        return GetUserBrowseRecordListByVideo(moldType, userID, title, outputCount);
                    }
                case MoldType.PublicInformation:
                    {
                        return GetUserBrowseRecordList<PublicInformation>(moldType, userID, title, outputCount);
                    }

                case MoldType.Archive:
                    {
                        return GetUserBrowseRecordList<Archive>(moldType, userID, title, outputCount);
                    }
            }
            // Returned when the parsed mold type matches no case, so callers must handle a null
            // list.
            return null;
        }



        /// <summary>
        /// 获取内容浏览记录数
        /// </summary>
        /// <param name="moldType"></param>
        /// <param name="contentIdList"></param>
        /// <returns></returns>
        public int GetUserBrowseRecordCount(MoldType moldType, params int[] contentIdList)
        {
            // Counts stored records whose ContentId is one of the given ids; an empty array
            // matches nothing and gives 0.
            return Count(c => contentIdList.Contains(c.ContentId));
        }

        private void AddUserBrowseRecord<T>(int contentId, int siteId, int userId, MoldType moldType)
            where T : class, IContent, new()
        {

            // The duplicate check keys on mold type, user and content id only, so repeat views of
            // the same item never add a second row or update the first row's time.
            if (!(Exists(x => x.MoldType == moldType && x.UserId == userId && x.ContentId == contentId)))   //只记录一条
            {
                // The record is written only when the content row exists and has Approve status,
                // so a view of a draft or missing id is dropped without notice.
                var _content = this.Repository.DbContext.Set<T>()
                    .Where(x => x.ContentId == contentId && x.Status == Status.Approve)
                    .FirstOrDefault();

                if (_content != null)
                {
                    // CreateTime uses local DateTime.Now, and the list methods sort by this value.
                    var model = new UserBrowseRecord { ContentId = _content.ContentId, CreateTime = DateTime.Now, MoldType = moldType, SiteId = siteId, UserId = userId };
                    this.Add(model);
                }
            }

        }

        /// <summary>
        /// Builds one page of the current user's browse records for content type T, each joined
        /// with that content's title, URLs and featured image.
        /// </summary>
        private IPagedList<ContentRecordViewModel> GetUserBrowseRecordList<T>
            (MoldType moldType, int userId, string title, int outputCount)
            where T : class, IContent, new()
        {
            // Only approved content is listed, and a non-empty title narrows it further by
            // substring match.
            Expression<Func<T, bool>> predicate =
                x => x.Status == Status.Approve;
            if (!string.IsNullOrEmpty(title))
            {
                predicate = predicate.And(x => x.Title.Contains(title));
            }
            // Read-only queries use AsNoTracking because the projected rows are never saved back.
            var contents = Repository.DbContext.Set<T>().Where(predicate).AsNoTracking();

            Expression<Func<UserBrowseRecord, bool>> where
                 = x => x.SiteId == SiteContext.Current.SiteId && x.UserId == userId && x.MoldType == moldType;

            var records = Repository.DbContext.UserBrowseRecords.Where(where).AsNoTracking();

            // This is an inner join, so a record whose content is no longer approved, or does not
            // match the title filter, is left out of both the page and the total count.
            var model = records.Join(contents,
                records => records.ContentId,
                articles => articles.ContentId,
                (records, articles) =>
                    new ContentRecordViewModel
                    {
                        ContentId = records.ContentId,
                        Title = articles.Title,
                        CreateTime = records.CreateTime,
                        ContentRouteUrl = articles.ContentRouteUrl,
                        LinkUrl = articles.LinkUrl,
                        FeaturedImage = articles.FeaturedImage,
                    });


            // The page number is read from the query string first, then from the route value
            // pageid, and falls back to "1"; for example, ?pageid=3 gives page 3.
            var pageIndex = HttpContextTemp.Current.Request.Query("pageid");

            if (string.IsNullOrEmpty(pageIndex))
                pageIndex = HttpContextTemp.Current.GetRouteData().Values["pageid"]?.ToString(); 
            pageIndex = pageIndex == null ? "1" : pageIndex;

            var viewmodels = model.OrderByDescending(x => x.CreateTime).AsQueryable();
            // The total passed here is the count of the whole joined query, not of one page; a
            // pageid that isn't numeric makes Convert.ToInt32 throw FormatException.
            var pageList = new PagedList<ContentRecordViewModel>(viewmodels, Convert.ToInt32(pageIndex), outputCount, viewmodels.Count());

            // The pager is registered before returning, so a caller that bypasses these list
            // methods gets no registered pager.
            PagerHelper.RegisterPager(pageList);
            return pageList;
        }

        /// <summary>
        /// Same join, filters and paging as the generic method, fixed to Photo, and it also copies
        /// PhotosList into each view model.
        /// </summary>
        private IPagedList<ContentRecordViewModel> GetUserBrowseRecordListByPhoto
            (MoldType moldType, int userId, string title, int outputCount)
        {
            Expression<Func<Photo, bool>> predicate =
                x => x.Status == Status.Approve;
            if (!string.IsNullOrEmpty(title))
            {
                predicate = predicate.And(x => x.Title.Contains(title));
            }
            var contents = Repository.DbContext.Set<Photo>().Where(predicate).AsNoTracking();

            Expression<Func<UserBrowseRecord, bool>> where
                 = x => x.SiteId == SiteContext.Current.SiteId && x.UserId == userId && x.MoldType == moldType;

            var records = Repository.DbContext.UserBrowseRecords.Where(where).AsNoTracking();

            var model = records.Join(contents,
                records => records.ContentId,
                articles => articles.ContentId,
                (records, articles) =>
                    new ContentRecordViewModel
                    {
                        ContentId = records.ContentId,
                        Title = articles.Title,
                        CreateTime = records.CreateTime,
                        ContentRouteUrl = articles.ContentRouteUrl,
                        LinkUrl = articles.LinkUrl,
                        FeaturedImage = articles.FeaturedImage,
                        PhotosList = articles.PhotosList,
                    });


            var pageIndex = HttpContextTemp.Current.Request.Query("pageid");

            if (string.IsNullOrEmpty(pageIndex))
                pageIndex = HttpContextTemp.Current.GetRouteData().Values["pageid"]?.ToString();
            pageIndex = pageIndex == null ? "1" : pageIndex;

            var viewmodels = model.OrderByDescending(x => x.CreateTime).AsQueryable();
            var pageList = new PagedList<ContentRecordViewModel>(viewmodels, Convert.ToInt32(pageIndex), outputCount, viewmodels.Count());

            PagerHelper.RegisterPager(pageList);
            return pageList;
        }

        /// <summary>
        /// Same join, filters and paging as the generic method, fixed to Video; the raw VideoUrl is
        /// first projected into VideoUrlForCoverImage and then rewritten below.
        /// </summary>
        private IPagedList<ContentRecordViewModel> GetUserBrowseRecordListByVideo
            (MoldType moldType, int userId, string title, int outputCount)
        {
            Expression<Func<Video, bool>> predicate =
                x => x.Status == Status.Approve;
            if (!string.IsNullOrEmpty(title))
            {
                predicate = predicate.And(x => x.Title.Contains(title));
            }
            var contents = Repository.DbContext.Set<Video>().Where(predicate).AsNoTracking();

            Expression<Func<UserBrowseRecord, bool>> where
                 = x => x.SiteId == SiteContext.Current.SiteId && x.UserId == userId && x.MoldType == moldType;

            var records = Repository.DbContext.UserBrowseRecords.Where(where).AsNoTracking();

            var model = records.Join(contents,
                records => records.ContentId,
                articles => articles.ContentId,
                (records, articles) =>
                    new ContentRecordViewModel
                    {
                        ContentId = records.ContentId,
                        Title = articles.Title,
                        CreateTime = records.CreateTime,
                        ContentRouteUrl = articles.ContentRouteUrl,
                        LinkUrl = articles.LinkUrl,
                        FeaturedImage = articles.FeaturedImage,
                        VideoUrlForCoverImage = articles.VideoUrl
                    });


            var pageIndex = HttpContextTemp.Current.Request.Query("pageid");

            if (string.IsNullOrEmpty(pageIndex))
                pageIndex = HttpContextTemp.Current.GetRouteData().Values["pageid"]?.ToString();
            pageIndex = pageIndex == null ? "1" : pageIndex;

            var viewmodels = model.OrderByDescending(x => x.CreateTime).AsQueryable();
            var pageList = new PagedList<ContentRecordViewModel>(viewmodels, Convert.ToInt32(pageIndex), outputCount, viewmodels.Count());

            // Runs only over the items on the current page; the paged list is enumerated here,
            // before the pager is registered.
            foreach (var item in pageList)
            {
                // A video cover URL is kept only when there is no featured image; for example, an
                // item with an empty FeaturedImage gets its first video URL, and one with an image
                // gets an empty string.
                item.VideoUrlForCoverImage = string.IsNullOrEmpty(item.FeaturedImage)
                    ? GetFirstVideoUrl(item.VideoUrlForCoverImage)
                    : string.Empty;
            }

            PagerHelper.RegisterPager(pageList);
            return pageList;
        }

        /// <summary>
        /// Reduces a stored video value to a single URL and passes it through
        /// PathHelper.GetContentUrlAsync.
        /// </summary>
        private string GetFirstVideoUrl(string url)
        {
            var videoUrl = string.Empty;

            // A value wrapped in square brackets is treated as a JSON array of VideoParameters,
            // and the first entry's VideoUrl is used; "[{...},{...}]" yields the first object's
            // URL, and "[]" yields null.
            if (!string.IsNullOrEmpty(url) && url.StartsWith("[") && url.EndsWith("]"))
            {
                videoUrl = JsonConvert.DeserializeObject<List<VideoParameters>>(url).Select(v => v.VideoUrl)
                    .FirstOrDefault();
            }
            else
            {
                // Any other value, including an empty one, is passed on unchanged; for example,
                // "movie.mp4" stays "movie.mp4".
                videoUrl = url;
            }

            return PathHelper.GetContentUrlAsync(videoUrl);
        }

    }
}
