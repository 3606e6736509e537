/*
 * Video content service built on ContentBaseService<Video>; the constructor passes every
 * dependency to the base and keeps only the media converter provider for itself. Keyword search
 * can be widened to cover the intro. List queries are narrowed by a keyword on the title through
 * AppendQueryCondition. Content turns a stored video URL into a playable address, first swapping
 * in a requested bitrate when one is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Html;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 一个用来处理Video相关操作的服务类
    /// </summary>
    /// <seealso cref="Services.ContentBaseService{Video}" />
    public class VideoService : ContentBaseService<Video>
    {
        /// <summary>
        /// Used by Content and ReplaceVideoRate for path resolution and rate replacement; all other
        /// operations go through the base class.
        /// </summary>
        private readonly DradeZo.Foundation.Provider.IMediaConverterProvider mediaConverterProvider;

        /// <summary>
        ///  初始化一个<see cref="VideoService" />类型的新实例
        /// </summary>
        public VideoService(GenericRepository<Video, ContentManageDbContext> repository, ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic, ContentNotApproveOpinionLogic contentNotApproveOpinionLogic, PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic, VideoNotApproveOpinionLogic videoNotApproveOpinionLogic, PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic, AuditProcessStepService auditProcessStepService, AuditProcessService auditProcessService, DispatchDepartmentService dispatchDepartmentService, SiteService siteService, NodeService nodeService, GenericContentService<Video> genericContentService, ContentExtendFieldService contentExtendFieldService, NodeReferenceRelationService nodeReferenceRelationService, ContentMoldService contentMoldService, BaseContentLogic<Video> baseContentLogicVideo, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, TemplateEngineDbContext templateEngineDbContext, DradeZo.Foundation.Provider.IMediaConverterProvider mediaConverterProvider, IndexManage indexManage, DradeZo.Foundation.Web.IPowerCache powerCache, ContentManageViewCacheManager contentManageViewCacheManager, SpecialSectionService specialSectionService, ArticleTagService articleTagService, PhotoTagService photoTagService, ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic, SiteContentManageConfigService siteContentManageConfigService, IUserProvider userProvider) : base(repository, articleNotApproveOpinionLogic, contentNotApproveOpinionLogic, photoNotApproveOpinionLogic, videoNotApproveOpinionLogic, publicInformationNotApproveOpinionLogic, auditProcessStepService, auditProcessService, dispatchDepartmentService, siteService, nodeService, genericContentService, contentExtendFieldService, nodeReferenceRelationService, contentMoldService, baseContentLogicVideo, contentRouteUrlHelperExtend, templateEngineDbContext, indexManage, powerCache, contentManageViewCacheManager, specialSectionService, articleTagService, photoTagService, archiveNotApproveOpinionLogic, siteContentManageConfigService, userProvider)
        {
            this.mediaConverterProvider = mediaConverterProvider;
        }

        /// <summary>
        /// 根据关键字搜索视频
        /// </summary>
        /// <param name="nodeIdentifier">节点标识</param>
        /// <param name="keyword">关键字</param>
        /// <param name="preTag">关键字前的标签</param>
        /// <param name="postTag">关键字后的标签</param>
        /// <param name="count">返回的总记录数</param>
        /// <param name="isSearchIntro">是否搜索简介</param>
        /// <returns></returns>
        public IEnumerable<Video> GetSearchPagedListByKeyword(string nodeIdentifier, string keyword, string preTag, string postTag, int count, bool isSearchIntro)
        {
            //构建搜索表达式
            Expression<Func<Video, bool>> expression = null;
            // Without isSearchIntro the expression stays null and GetSearchPagedList gets no extra
            // condition; with it, the condition is that Intro contains the keyword.
            if (isSearchIntro)
            {
                expression = v => v.Intro.Contains(keyword);
            }
            return GetSearchPagedList(nodeIdentifier, keyword, preTag, postTag, count, expression);
        }

        /// <summary>
        /// 向查询表达式追加查询条件
        /// </summary>
        /// <param name="parameterDictionary">视图参数字典</param>
        /// <param name="selector">表达式查询数据集</param>
        /// <returns>查询表达式</returns>
        public override IQueryable<Video> AppendQueryCondition(Dictionary<string, object> parameterDictionary, IQueryable<Video> selector)
        {
            // Keyword handling is the only condition this override adds.
            return AnalyzeKeyword(parameterDictionary, selector);
        }

        /// <summary>
        /// 获取随机节点下的文章
        /// </summary>
        public override List<Video> RandomArticleList(string nodeIdentifier, int count)
        {
            // Adds no behavior over the base implementation.
            return base.RandomArticleList(nodeIdentifier, count);
        }

        /// <summary>
        /// 获取视频播放地址
        /// </summary>
        /// <param name="video">实体</param>
        /// <param name="videoRate">输出视频码率</param>
        /// <returns></returns>
        public IHtmlContent Content(Video video, string videoRate)
        {
            // A null or whitespace rate leaves the video as it is; otherwise the provider gets the
            // entity before VideoUrl is read, so the replacement must come first.
            if (!string.IsNullOrWhiteSpace(videoRate))
            {
                ReplaceVideoRate(video, videoRate);
            }
            var mediaUrl = video.VideoUrl;
            // Only URLs starting with "http:" or "https:" are kept as they are; the check is
            // case-sensitive, so "HTTPS:" goes through the provider like a stored file path.
            if (!mediaUrl.StartsWith("http:") && !mediaUrl.StartsWith("https:"))
            {
                // A stored path is turned into a relative path using the provider's upload file
                // context.
                mediaUrl = mediaConverterProvider.GetRelativePath(video.VideoUrl, mediaConverterProvider.GetUploadFileContext());
            }
            // HtmlString is written to the page without encoding.
            return new HtmlString(mediaUrl);
        }

        /// <summary>
        /// Takes IContent, so it accepts any content entity, not only a Video.
        /// </summary>
        internal void ReplaceVideoRate(IContent content, string videoRate)
        {
            mediaConverterProvider.ReplaceVideoRate(content, videoRate);
        }

        /// <summary>
        /// 解析查询参数中的关键字
        /// </summary>
        /// <param name="parameterDictionary">视图参数字典</param>
        /// <param name="selector">Linq查询数据集</param>
        /// <returns>解析后的LinqQuery查询数据集</returns>
        private IQueryable<Video> AnalyzeKeyword(Dictionary<string, object> parameterDictionary, IQueryable<Video> selector)
        {
            // The keyword value is turned into a string with ToString, and a non-empty keyword
            // keeps only videos whose Title contains it; unlike GetSearchPagedListByKeyword, this
            // never searches the intro.
            if (parameterDictionary.ContainsKey("keyword"))
            {
                var keywordParameterString = parameterDictionary["keyword"].ToString();
                if (!string.IsNullOrEmpty(keywordParameterString))
                {
                    return selector.Where(x => x.Title.Contains(keywordParameterString));
                }
            }
            return null;
        }
    }
}
