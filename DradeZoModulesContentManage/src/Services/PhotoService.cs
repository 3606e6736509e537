/*
 * Serves photo-gallery content to front-end templates, building on the shared content base
 * service. Tag lookups go through PhotoTagService: they find one tag, sort its photo relations by
 * publish time and project them to the photos. The paged variant reads the page number from the
 * route and stores a PageModel in the HTTP context, which a pager can render. GetSlideDataHtml
 * combines the photo, its previous and next neighbours from PrevAndNext, their node URLs and their
 * image paths into one JSON string for a slideshow. The overrides of AppendQueryCondition and
 * GetSelectorByTagNames narrow the base-class queries by a title keyword or by tag names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Routing;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 图片服务类
    /// </summary>
    public class PhotoService : ContentBaseService<Photo>
    {
        /// <summary>
        /// These are dependencies the methods below use directly; all of them except pathHelper are
        /// also handed to the base constructor.
        /// </summary>
        private readonly NodeService nodeService;
        private readonly PhotoTagService photoTagService;
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
        private readonly PathHelper pathHelper;

        public PhotoService(GenericRepository<Photo, ContentManageDbContext> repository,
            ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic,
            ContentNotApproveOpinionLogic contentNotApproveOpinionLogic,
            PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic,
            VideoNotApproveOpinionLogic videoNotApproveOpinionLogic,
            PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic,
            AuditProcessStepService auditProcessStepService,
            AuditProcessService auditProcessService,
            DispatchDepartmentService dispatchDepartmentService,
            SiteService siteService,
            NodeService nodeService,
            GenericContentService<Photo> genericContentService,
            ContentExtendFieldService contentExtendFieldService,
            NodeReferenceRelationService nodeReferenceRelationService,
            PhotoTagService photoTagService,
            ContentMoldService contentMoldService,
            BaseContentLogic<Photo> baseContentLogicPhoto,
            ContentRouteUrlHelperExtend contentRouteUrlHelperExtend,
            TemplateEngineDbContext templateEngineDbContext,
            PathHelper pathHelper,
            IndexManage indexManage,
            IPowerCache powerCache,
            ContentManageViewCacheManager contentManageViewCacheManager,
            SpecialSectionService specialSectionService,
            ArticleTagService articleTagService,
            ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic,
            SiteContentManageConfigService siteContentManageConfigService,
            Foundation.Principal.IUserProvider userProvider)
            : base(repository, articleNotApproveOpinionLogic, contentNotApproveOpinionLogic,
                photoNotApproveOpinionLogic,
                videoNotApproveOpinionLogic,
                publicInformationNotApproveOpinionLogic, auditProcessStepService,
                auditProcessService, dispatchDepartmentService, siteService, nodeService, genericContentService,
                contentExtendFieldService, nodeReferenceRelationService, contentMoldService, baseContentLogicPhoto,
                contentRouteUrlHelperExtend, templateEngineDbContext, indexManage, powerCache,
                contentManageViewCacheManager, specialSectionService, articleTagService, photoTagService,
                archiveNotApproveOpinionLogic, siteContentManageConfigService, userProvider)
        {
            this.nodeService = nodeService;
            this.photoTagService = photoTagService;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.pathHelper = pathHelper;
        }


        /// <summary>
        /// 获得图片标签relation
        /// </summary>
        /// <param name="siteIdentifier">站点唯一标识</param>
        /// <param name="tagName">标签名称</param>
        /// <param name="pageCount"></param>
        public IEnumerable<Photo> GetPhotosPageList(string siteIdentifier, string tagName, int pageCount)
        {
            // The whole tag list is loaded first, because the pager needs the total count; paging
            // then happens in memory. For example, 23 matching photos with pageCount 10 and route
            // pageid 3 record DataCount 23, PageSize 10 and PageIndex 3, and the third page is
            // returned.
            List<Photo> photoList = GetPhotosByTag(siteIdentifier, tagName).ToList();
            int pageNumber = GetPageId();
            SetPageModel(photoList.Count, pageCount, pageNumber);
            return photoList.ToPagedList(pageNumber, pageCount);
        }

        /// <summary>
        /// 获得图片标签relation
        /// </summary>
        /// <param name="nodeIdentifier">栏目唯一标识</param>
        /// <param name="tagName">标签名称</param>
        /// <param name="count">数据量</param>
        public IEnumerable<Photo> GetPhotosByTag(string nodeIdentifier, string tagName, int count)
        {
            // Unlike the private overload, this one matches the tag within the current SiteContext
            // site, not by an identifier. It keeps only relations whose photo sits in the given
            // node, orders them oldest-published first and takes at most count. For example, count
            // 5 yields the five earliest photos in that node with the tag.
            IEnumerable<Photo> photoList = photoTagService.GetEntity(t => t.TagName.Equals(tagName) && t.SiteId == SiteContext.Current.SiteId)
                .Photos
                .Where(a => a.Content.Node.Identifier == nodeIdentifier)
                .OrderBy(a => a.Content.PublishTime).Take(count).
                ToList().Select(t => t.Content);

            return photoList;
        }


        /// <summary>
        /// 根据关键字，得到搜索分页结果
        /// </summary>
        /// <param name="nodeIdentifier">栏目唯一标识,为String.Empty时，则执行全站搜索</param>
        /// <param name="keyword">关键词</param>
        /// <param name="preTag">替换的html标记</param>
        /// <param name="postTag">替换的结束html标记</param>
        /// <param name="count">数据量。</param>
        /// <param name="isSearchIntro">是否执行简介搜索。true则执行 简介模糊查询</param>
        /// <returns></returns>
        public IEnumerable<Photo> GetSearchPagedListByKeyword(string nodeIdentifier, string keyword, string preTag,
            string postTag,
            int count, bool isSearchIntro)
        {
            // The expression stays null unless isSearchIntro is true, so the intro-contains
            // condition is handed to GetSearchPagedList only in that case.
            System.Linq.Expressions.Expression<System.Func<Photo, bool>> expression = null;

            if (isSearchIntro)
            {
                expression = a => a.Intro.Contains(keyword);
            }
            return GetSearchPagedList(nodeIdentifier, keyword, preTag, postTag, count, expression, 0, 0);
        }

        public override System.Linq.IQueryable<Photo> AppendQueryCondition(Dictionary<string, object> parameterDictionary,
            IQueryable<Photo> selector)
        {
            // The title filter comes from AnalyzeKeyword, which applies it only when a non-empty
            // "keyword" entry is present.
            return AnalyzeKeyword(parameterDictionary, selector);
        }

        /// <summary>
        /// 获得幻灯片circle标签。
        /// </summary>
        /// <param name="urlHelper">URL助手</param>
        /// <param name="model">图片情况</param>
        /// <param name="defaultImgUrl">默认图片</param>
        /// <returns></returns>
        public IHtmlContent GetSlideDataHtml(PowerUrlHelper urlHelper, Photo model, string defaultImgUrl)
        {
            // The fixed texts are the subject lines shown when there is no next or no previous
            // album.
            return GetSlideDataHtml(urlHelper, model, defaultImgUrl, "没有下一图集", "没有上一图集");
        }

        /// <summary>
        /// 获得幻灯片circle标签。
        /// </summary>
        /// <param name="urlHelper">URL助手</param>
        /// <param name="model">图片情况</param>
        /// <param name="defaultImgUrl">默认图片</param>
        /// <param name="nextTitle">下一个图集标题</param>
        /// <param name="prevTitle">上一个图集标题</param> 
        /// <returns></returns>
        public IHtmlContent GetSlideDataHtml(PowerUrlHelper urlHelper, Photo model, string defaultImgUrl, string nextTitle, string prevTitle)
        {
            // Index 0 of the result is used as the previous photo and index 1 as the next.
            var prevAndNext = PrevAndNext(model, false);

            Photo prev = prevAndNext[0];
            Photo next = prevAndNext[1];

            var nextUrl = string.Empty;
            var prevUrl = string.Empty;

            // Both neighbour links default to this photo's own node page, so a missing neighbour
            // links back to the column; with no NodeId they stay empty.
            if (model.NodeId.HasValue)
            {
                var node = nodeService.GetEntity(model.NodeId.Value);
                nextUrl = urlHelper.NodeUrl(node);
                prevUrl = urlHelper.NodeUrl(node);
            }

            // Neighbour images stay at defaultImgUrl unless that neighbour has at least one photo,
            // in which case the first one is used.
            var nextImg = defaultImgUrl;
            var prevImg = defaultImgUrl;
            var hasNext = false;
            var hasPrev = false;


            if (next != null)
            {
                nextUrl = contentRouteUrlHelperExtend.ContentUrl(next);
                if (next.PhotosList != null && next.PhotosList.Count > 0)
                {
                    nextImg = pathHelper.GetContentUrl(next.PhotosList[0].PhotoUrl);
                }

                // A real neighbour's title replaces the placeholder subject passed in.
                nextTitle = next.Title().ToString();
                hasNext = true;
            }

            if (prev != null)
            {
                prevUrl = contentRouteUrlHelperExtend.ContentUrl(prev);
                if (prev.PhotosList != null && prev.PhotosList.Count > 0)
                {
                    prevImg = pathHelper.GetContentUrl(prev.PhotosList[0].PhotoUrl);
                }

                prevTitle = prev.Title().ToString();
                hasPrev = true;
            }

            // A null photo list becomes one placeholder entry holding defaultImgUrl, so the
            // slideshow gets one slide; an empty but non-null list stays empty.
            IList<PhotoParameters> photoParametersList = model.PhotosList;
            if (photoParametersList == null)
            {
                photoParametersList = new List<PhotoParameters> { new PhotoParameters { PhotoUrl = defaultImgUrl } };
            }

            IList<PhotoParameters> list = photoParametersList;

            // A null intro becomes an empty string, so the JSON always carries a string value.
            var intro = model.Intro(true) ?? string.Empty;

            // The property names here become the JSON keys the slideshow reads, so renaming any of
            // them changes the output contract. The current item shows CreateTime as "yyyy-MM-dd",
            // while each slide carries PublishTime as "yyyy-MM-dd HH:mm". The thumb, image and
            // picSize01 to picSize04 keys all resolve to the same content URL.
            var viewData = new
            {
                currentItem =
                new { title = model.Title().ToString(), time = model.CreateTime.ToString("yyyy-MM-dd"), url = contentRouteUrlHelperExtend.ContentUrl(model), thumb = string.Empty, intro },
                list = list.Select(c =>
                  new
                  {
                      albumTitle = model.Title().ToString(),
                      title = c.PhotoTitle,
                      intro = c.PhotoIntro,
                      link = string.Empty,
                      thumb = pathHelper.GetContentUrl(c.PhotoUrl),
                      image = pathHelper.GetContentUrl(c.PhotoUrl),
                      picSize01 = pathHelper.GetContentUrl(c.PhotoUrl),
                      picSize02 = pathHelper.GetContentUrl(c.PhotoUrl),
                      picSize03 = pathHelper.GetContentUrl(c.PhotoUrl),
                      picSize04 = pathHelper.GetContentUrl(c.PhotoUrl),
                      date = model.PublishTime.ToString("yyyy-MM-dd HH:mm"),
                      copyFrom = model.CopyFrom,
                      contentId = model.ContentId
                  }).ToList(),
                nextData =
                new { hasnext = hasNext, title = string.Empty, subject = nextTitle, link = nextUrl, image = nextImg, thumb = nextImg },
                prevData =
                new { hasprev = hasPrev, title = string.Empty, subject = prevTitle, link = prevUrl, image = prevImg, thumb = prevImg }
            };

            // Newtonsoft keeps the member names exactly as written, so the keys come out in the
            // casing shown above.
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(viewData);

            // Wrapping the JSON in HtmlString makes Razor emit it unencoded, for example directly
            // inside a script block.
            return new HtmlString(json);
        }



        /// <summary>
        /// （前台）获取指定栏目下和传入栏目相同标签集合的内容，智能调取由父栏目所调取内容的标签。
        /// </summary>
        /// <param name="nodeIdentifier">栏目唯一标识</param>
        /// <param name="count">数据量数量限制</param>
        /// <returns></returns>
        public override List<Photo> RandomArticleList(string nodeIdentifier, int count)
        {
            return base.RandomArticleList(nodeIdentifier, count);
        }

        /// <summary>
        /// This keeps photos that have any tag whose name is in tagNames and whose site is in
        /// siteIds. A null or empty tagNames leaves the selector unchanged. For example, tagNames
        /// ["sea"] with siteIds [1, 2] keeps photos tagged "sea" in site 1 or 2.
        /// </summary>
        protected override IQueryable<Photo> GetSelectorByTagNames(List<string> tagNames, System.Linq.IQueryable<Photo> selector, List<int> siteIds)
        {
            if (tagNames != null && tagNames.Any())
            {
                selector = selector.Where(x => x.Tags.Any(t => siteIds.Contains(t.Tag.SiteId) && tagNames.Contains(t.Tag.TagName)));
            }

            return selector;
        }

        #region 商定方法

        /// <summary> 
        /// 获得图片标签relation
        /// </summary> 
        /// <param name="siteIdentifier">站点唯一标识</param>
        /// <param name="tagName">标签名称</param> 
        private IEnumerable<Photo> GetPhotosByTag(string siteIdentifier, string tagName)
        {
            // When IsEmpty reports the site identifier empty, the current request's site is used
            // instead.
            if (siteIdentifier.IsEmpty())
            {
                siteIdentifier = SiteContext.Current.SiteIdentifier;
            }
            // The tag is matched by site identifier, and all its photos come back oldest-published
            // first, with no node filter and no limit.
            IEnumerable<Photo> photoList = photoTagService.GetEntity(t => t.TagName.Equals(tagName) && t.Site.Identifier == siteIdentifier)
                .Photos
                .OrderBy(a => a.Content.PublishTime)
                .ToList().Select(t => t.Content);

            return photoList;
        }

        #endregion
        #region 私有方法

        private int GetPageId()
        {
            // The page number comes from the "pageid" route value and defaults to 1 when that
            // value is absent; Convert.ToInt32 throws a FormatException for a non-numeric string.
            var pageValue = HttpContextTemp.Current.GetRouteData().Values["pageid"];
            return pageValue == null ? 1 : Convert.ToInt32(pageValue);
        }

        /// <summary>
        /// The pager data is stored on the current HTTP context through PagerHelper, so this has to
        /// run inside a request.
        /// </summary>
        private void SetPageModel(int dataCount, int pageSize, int pageIndex)
        {
            var pageModel = new PageModel
            {
                DataCount = dataCount,
                PageSize = pageSize,
                PageIndex = pageIndex
            };
            PagerHelper.AddPageModelToHttpContext(pageModel);
        }

        private IQueryable<Photo> AnalyzeKeyword(Dictionary<string, object> parameterDictionary, IQueryable<Photo> selector)
        {
            if (parameterDictionary.ContainsKey("keyword"))
            {
                // The stored value is turned into text with ToString, and an empty result adds no
                // filter.
                string keywordParameterString = parameterDictionary["keyword"].ToString();
                if (!string.IsNullOrEmpty(keywordParameterString))
                {
                    return selector.Where(x => x.Title.Contains(keywordParameterString));
                }
            }

            return null;
        }
        #endregion
    }
}
