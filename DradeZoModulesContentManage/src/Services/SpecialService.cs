/*
 * Serves special topics ("Special" entities) for a site. It lists them through the cached base
 * service's paged query, and it gathers the articles, photos, videos, contents and public
 * information items attached to one special. List overloads build a predicate with
 * PredicateBuilder, always add the site id condition and pass it to GetPagedList. Lookups by
 * identifier are scoped to the SiteContext.Current site. They then select the special's sections
 * by content mold type through SpecialSectionService, collect those sections' content ids through
 * SpecialSectionContentService, and fetch the matching items from the service for that item type.
 * Every identifier-based method returns an empty list when no special matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Routing;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// Cached service over Special entities; the injected services let it reach the sections of a
    /// special and the content kinds linked to them.
    /// </summary>
    public class SpecialService : CachedBaseService<Special, ContentManageDbContext>
    {
        private readonly ContentService contentService;
        private readonly ArticleService articleService;
        private readonly VideoService videoService;
        private readonly PhotoService photoService;
        private readonly PublicInformationService publicInformationService;
        private readonly SpecialSectionContentService specialSectionContentService;
        private readonly SpecialSectionService specialSectionService;

        /// <summary>
        /// The repository and cache go to the base class, which provides GetPagedList, GetEntity
        /// and caching; the remaining services are only stored for the per-kind lookups below.
        /// </summary>
        public SpecialService(GenericCachedRepository<Special, ContentManageDbContext> repository, ContentService contentService, ArticleService articleService, VideoService videoService, PhotoService photoService, PublicInformationService publicInformationService, SpecialSectionContentService specialSectionContentService, SpecialSectionService specialSectionService, IPowerCache powerCache) : base(repository, powerCache)
        {
            this.contentService = contentService;
            this.articleService = articleService;
            this.videoService = videoService;
            this.photoService = photoService;
            this.publicInformationService = publicInformationService;
            this.specialSectionContentService = specialSectionContentService;
            this.specialSectionService = specialSectionService;
        }

        /// <summary>
        /// 获得专题列表
        /// </summary>
        /// <param name="siteId">站点编号</param>
        /// <param name="outputCount">输出数量(0代表全部)</param>
        /// <param name="page">没有用</param>
        /// <returns></returns>
        public IEnumerable<Special> GetSpecialList(int siteId, int outputCount, int page)
        {
            // Orders by SpecialId with the flag set to false, while the predicate-based overload
            // passes true, so the two overloads can return specials in different orders.
            IOrderByExpression<Special> orderByExpression = new OrderByExpression<Special, int>(p => p.SpecialId, false);
            // Starting from an always-true expression lets conditions be appended with And without
            // a null check.
            Expression<Func<Special, bool>> @where = PredicateBuilder.True<Special>(); //初始化where表达式树
            Expression<Func<Special, bool>> @where1 = PredicateBuilder.True<Special>();


            @where = @where.And(m => m.SiteId == siteId);
            // The site condition is the only filter here, so every special of the site is eligible
            // before GetPagedList applies outputCount.
            IPagedList<Special> list = GetPagedList(outputCount, @where, orderByExpression);

            return list;
        }

        /// <summary>
        /// 获得专题列表
        /// </summary>
        /// <param name="siteId">站点编号</param>
        /// <param name="outputCount">输出数量(0代表全部)</param>
        /// <param name="specialTagId">专题标签编号。</param>
        /// <param name="keyword">专题标题关键字(模糊查询)</param>
        /// <param name="where">查询条件(WherePart)</param>
        /// <returns></returns>
        public IEnumerable<Special> GetSpecialList(int siteId, int outputCount, int specialTagId, string keyword, Expression<Func<Special, bool>> @where = null)
        {
            // A null caller predicate becomes always-true so the optional tag and keyword filters
            // can be ANDed onto it.
            if (@where == null)
            {
                @where = PredicateBuilder.True<Special>();
            }
            // A specialTagId of 0 or below skips the tag filter; a positive id keeps only specials
            // whose Tags collection contains that TagId.
            if (specialTagId > 0)
            {
                @where = @where.And(s => s.Tags.Select(t => t.TagId).Contains(specialTagId));
            }
            // A null or empty keyword adds no condition; otherwise SpecialName must contain the
            // keyword as a substring, e.g. keyword "news" matches "Spring news".
            if (!string.IsNullOrEmpty(keyword))
            {
                @where = @where.And(s => s.SpecialName.Contains(keyword));
            }
            // The third argument is an expression, so this resolves to the predicate overload
            // rather than the int page overload; that overload adds the site condition and the
            // ordering.
            return GetSpecialList(siteId, outputCount, @where);
        }

        /// <summary>
        /// 获得专题列表
        /// </summary>
        /// <param name="siteId">站点编号</param>
        /// <param name="outputCount">输出数量(0代表全部)</param>
        /// <param name="where">查询条件(WherePart)</param>
        ///  <returns></returns>
        public IEnumerable<Special> GetSpecialList(int siteId, int outputCount, Expression<Func<Special, bool>> @where = null)
        {
            IOrderByExpression<Special> orderByExpression = new OrderByExpression<Special, int>(p => p.SpecialId, true);
            // The site condition is ANDed after any caller predicate, so a caller cannot widen
            // results beyond siteId; null falls back to always-true.
            @where = (@where ?? PredicateBuilder.True<Special>()).And(m => m.SiteId == siteId);

            object routeData = HttpContextTemp.Current.GetRouteData().Values["pageid"];
            int pageIndex = routeData != null ? Convert.ToInt32(routeData) : 1;

            return GetPagedList(outputCount, @where, orderByExpression);
        }

        #region 取得专题中的内容,可用于大模板制作中

        /// <summary>
        /// 获取专题中的文章列表
        /// </summary>
        /// <param name="specialIdentifier">专题标识</param>
        /// <param name="count">Count = 0 时取所有的文章</param>
        /// <param name="orderBy">orderBy 不为空则取名为orderby的字段</param>
        public IEnumerable<Article> GetArticleBySpecial(string specialIdentifier, int count = 0, string orderBy = null)
        {
            // Matches on both the current site and the identifier, so the same identifier used on
            // another site is not picked up.
            Special special = GetEntity(x => x.SiteId == SiteContext.Current.SiteId && x.Identifier == specialIdentifier);
            if (special != null)
            {
                return GetArticleBySpecial(special, count, orderBy);
            }
            // Returns an empty list instead of null, so template code can enumerate the result
            // without a null check.
            return new List<Article>();
        }

        /// <summary>
        /// 获取专题中的文章列表
        /// </summary>
        /// <param name="special">专题</param>
        /// <param name="count">Count = 0 时取所有的文章</param>
        /// <param name="orderBy">orderBy 不为空则取名为orderby的字段</param>
        public IEnumerable<Article> GetArticleBySpecial(Special special, int count = 0, string orderBy = null)
        {
            // Step one keeps only the special's sections whose content mold is Article; ToList
            // turns the ids into a concrete list for the Contains predicate in the next query.
            List<int> specialSectionIds = specialSectionService.GetMany(x => x.SpecialId == special.SpecialId && x.ContentMold.MoldType == MoldType.Article).Select(x => x.SpecialSectionId).ToList();
            // Step two maps those sections to the content ids linked to them; if no section
            // matched, the id list is empty and the final query matches nothing.
            List<int> contentIds = specialSectionContentService.GetMany(x => specialSectionIds.Contains(x.SpecialSectionId)).Select(x => x.ContentId).ToList();

            if (string.IsNullOrEmpty(orderBy))
            {
                // nameof keeps the default sort string tied to the PublishTime property, giving
                // "PublishTime Desc"; a caller-supplied orderBy is passed to GetMany unchanged.
                orderBy = $"{nameof(Content.PublishTime)} Desc";
            }

            var list = articleService.GetMany(x => contentIds.Contains(x.ContentId), orderBy);
            // Take runs after GetMany has applied the ordering, so count = 5 yields the first five
            // articles in that order; count of 0 or below keeps all.
            if (count > 0)
            {
                list = list.Take(count);
            }

            // ToList materializes the query before returning, so the caller gets loaded items
            // rather than a deferred query.
            return list.ToList();
        }

        /// <summary>
        /// 获取专题中的图片列表
        /// </summary>
        /// <param name="specialIdentifier">专题名</param>
        /// <param name="count">Count = 0 时取所有的图片</param>
        /// <param name="orderBy">orderBy 不为空则取名为orderby的字段</param>
        public IEnumerable<Photo> GetPhotoBySpecial(string specialIdentifier, int count = 0, string orderBy = null)
        {
            // Same site-and-identifier lookup as the article variant, returning an empty photo
            // list when nothing matches.
            Special special = GetEntity(x => x.SiteId == SiteContext.Current.SiteId && x.Identifier == specialIdentifier);
            if (special != null)
            {
                return GetPhotoBySpecial(special, count, orderBy);
            }
            return new List<Photo>();
        }

        /// <summary>
        /// 获取专题中的图片列表
        /// </summary>
        /// <param name="special">专题</param>
        /// <param name="count">Count = 0 时取所有的图片</param>
        /// <param name="orderBy">orderBy 不为空则取名为orderby的字段</param>
        public IEnumerable<Photo> GetPhotoBySpecial(Special special, int count = 0, string orderBy = null)
        {
            // Identical two-step section lookup, here restricted to sections whose mold type is
            // Photo.
            List<int> specialSectionIds = specialSectionService.GetMany(x => x.SpecialId == special.SpecialId && x.ContentMold.MoldType == MoldType.Photo).Select(x => x.SpecialSectionId).ToList();
            List<int> contentIds = specialSectionContentService.GetMany(x => specialSectionIds.Contains(x.SpecialSectionId)).Select(x => x.ContentId).ToList();

            if (string.IsNullOrEmpty(orderBy))
            {
                orderBy = $"{nameof(Content.PublishTime)} Desc";
            }

            // Photos are fetched through photoService by the collected content ids, with the same
            // default ordering and count cap as articles.
            var list = photoService.GetMany(x => contentIds.Contains(x.ContentId), orderBy);
            if (count > 0)
            {
                list = list.Take(count);
            }

            return list.ToList();
        }

        /// <summary>
        /// 获取专题中的视频列表
        /// </summary>
        /// <param name="specialIdentifier">专题名</param>
        /// <param name="count">Count = 0 时取所有的视频</param>
        /// <param name="orderBy">orderBy 不为空则取名为orderby的字段</param>
        public IEnumerable<Video> GetVideoBySpecial(string specialIdentifier, int count = 0, string orderBy = null)
        {
            // Same site-scoped identifier lookup, here delegating to the video overload.
            Special special = GetEntity(x => x.SiteId == SiteContext.Current.SiteId && x.Identifier == specialIdentifier);
            if (special != null)
            {
                return GetVideoBySpecial(special, count, orderBy);
            }
            return new List<Video>();
        }

        /// <summary>
        /// 获取专题中的视频列表
        /// </summary>
        /// <param name="special">专题</param>
        /// <param name="count">Count = 0 时取所有的视频</param>
        /// <param name="orderBy">orderBy 不为空则取名为orderby的字段</param>
        public IEnumerable<Video> GetVideoBySpecial(Special special, int count = 0, string orderBy = null)
        {
            // Sections are restricted to mold type Video before their content ids are collected.
            List<int> specialSectionIds = specialSectionService.GetMany(x => x.SpecialId == special.SpecialId && x.ContentMold.MoldType == MoldType.Video).Select(x => x.SpecialSectionId).ToList();
            List<int> contentIds = specialSectionContentService.GetMany(x => specialSectionIds.Contains(x.SpecialSectionId)).Select(x => x.ContentId).ToList();

            if (string.IsNullOrEmpty(orderBy))
            {
                orderBy = $"{nameof(Content.PublishTime)} Desc";
            }

            // Videos come from videoService, filtered by the collected ids and sorted by orderBy
            // before any Take.
            var list = videoService.GetMany(x => contentIds.Contains(x.ContentId), orderBy);
            if (count > 0)
            {
                list = list.Take(count);
            }

            return list.ToList();
        }

        /// <summary>
        /// 获取专题中的内容列表
        /// </summary>
        /// <param name="specialIdentifier">专题标识</param>
        /// <param name="count">Count = 0 时取所有的内容</param>
        /// <param name="orderBy">orderBy 不为空则取名为orderby的字段</param>
        public IEnumerable<Content> GetContentBySpecial(string specialIdentifier, int count = 0, string orderBy = null)
        {
            // Same site-scoped identifier lookup, delegating to the generic content overload.
            Special special = GetEntity(x => x.SiteId == SiteContext.Current.SiteId && x.Identifier == specialIdentifier);
            if (special != null)
            {
                return GetContentBySpecial(special, count, orderBy);
            }
            return new List<Content>();
        }

        /// <summary>
        /// 获取专题中的内容列表
        /// </summary>
        /// <param name="special">专题</param>
        /// <param name="count">Count = 0 时取所有的内容</param>
        /// <param name="orderBy">orderBy 不为空则取名为orderby的字段</param>
        public IEnumerable<Content> GetContentBySpecial(Special special, int count = 0, string orderBy = null)
        {
            // Sections are restricted to mold type Content; the items are then read from
            // contentService rather than a type-specific service.
            List<int> specialSectionIds = specialSectionService.GetMany(x => x.SpecialId == special.SpecialId && x.ContentMold.MoldType == MoldType.Content).Select(x => x.SpecialSectionId).ToList();
            List<int> contentIds = specialSectionContentService.GetMany(x => specialSectionIds.Contains(x.SpecialSectionId)).Select(x => x.ContentId).ToList();

            if (string.IsNullOrEmpty(orderBy))
            {
                orderBy = $"{nameof(Content.PublishTime)} Desc";
            }

            // Uses the same id filter, default PublishTime descending order and count cap as the
            // other content kinds.
            var list = contentService.GetMany(x => contentIds.Contains(x.ContentId), orderBy);
            if (count > 0)
            {
                list = list.Take(count);
            }

            return list.ToList();
        }

        /// <summary>
        /// 获取专题中的公告列表
        /// </summary>
        /// <param name="specialIdentifier">专题标识</param>
        /// <param name="count">Count = 0 时取所有的公告</param>
        /// <param name="orderBy">orderBy 不为空则取名为orderby的字段</param>
        public IEnumerable<PublicInformation> GetPublicInformationBySpecial(string specialIdentifier, int count = 0, string orderBy = null)
        {
            // Same site-scoped identifier lookup, delegating to the public information overload.
            Special special = GetEntity(x => x.SiteId == SiteContext.Current.SiteId && x.Identifier == specialIdentifier);
            if (special != null)
            {
                return GetPublicInformationBySpecial(special, count, orderBy);
            }
            return new List<PublicInformation>();
        }

        /// <summary>
        /// 获取专题中的公告列表
        /// </summary>
        /// <param name="special">专题</param>
        /// <param name="count">Count = 0 时取所有的公告</param>
        /// <param name="orderBy">orderBy 不为空则取名为orderby的字段</param>
        public IEnumerable<PublicInformation> GetPublicInformationBySpecial(Special special, int count = 0, string orderBy = null)
        {
            List<int> specialSectionIds = specialSectionService.GetMany(x => x.SpecialId == special.SpecialId && x.ContentMold.MoldType == MoldType.Content).Select(x => x.SpecialSectionId).ToList();
            List<int> contentIds = specialSectionContentService.GetMany(x => specialSectionIds.Contains(x.SpecialSectionId)).Select(x => x.ContentId).ToList();

            if (string.IsNullOrEmpty(orderBy))
            {
                orderBy = $"{nameof(Content.PublishTime)} Desc";
            }

            // Public information items are read from publicInformationService by the collected
            // content ids, with the shared ordering and count handling.
            var list = publicInformationService.GetMany(x => contentIds.Contains(x.ContentId), orderBy);
            if (count > 0)
            {
                list = list.Take(count);
            }

            return list.ToList();
        }

        /// <summary>
        /// 获得专题的板块列表
        /// </summary>
        /// <param name="specialIdentifier">专题标识</param>
        public List<SpecialSection> GetSpecialSectionList(string specialIdentifier)
        {
            // Unlike the content lookups, this one also requires the special to be enabled, so a
            // disabled special yields an empty section list.
            Special special = GetEntity(x => x.SiteId == SiteContext.Current.SiteId && x.Identifier == specialIdentifier && x.Enable);
            var list = new List<SpecialSection>();
            if (special != null)
            {
                // Sections come back sorted ascending by their Order value, e.g. orders 3, 1, 2
                // are returned as 1, 2, 3.
                list = specialSectionService.GetMany(ss => ss.SpecialId == special.SpecialId).OrderBy(c => c.Order).ToList();
            }
            return list;
        }

        #endregion

        /// <summary>
        /// Joins, with "/", the identifiers of every special in specialList whose SpecialId equals
        /// that of the given special; two matches with identifiers "a" and "b" give "a/b".
        /// </summary>
        private static string GetSpecialDirectory(IEnumerable<Special> specialList, Special special)
        {
            IEnumerable<string> temp = specialList.Where(n => n.SpecialId == special.SpecialId).Select(n => n.Identifier);

            string directory = string.Join("/", temp.ToArray());

            return directory;
        }
    }
}
