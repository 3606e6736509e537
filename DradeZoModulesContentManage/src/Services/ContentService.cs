/*
 * Content service for the general Content type. It passes every dependency to ContentBaseService
 * unchanged, and adds a keyword-search shortcut plus a title keyword filter. The base class calls
 * AppendQueryCondition while building queries; this override runs AnalyzeKeyword, which returns
 * null instead of the incoming query when no keyword is supplied.
 */
using MediatR;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 内容服务
    /// </summary>
    public class ContentService : ContentBaseService<Content>
    {
        /// <summary>
        /// Each argument is forwarded positionally to the base constructor, so the order must match
        /// the ContentBaseService signature.
        /// </summary>
        public ContentService(GenericRepository<Content, ContentManageDbContext> repository, ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic, ContentNotApproveOpinionLogic contentNotApproveOpinionLogic, PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic, VideoNotApproveOpinionLogic videoNotApproveOpinionLogic, PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic, AuditProcessStepService auditProcessStepService, AuditProcessService auditProcessService, DispatchDepartmentService dispatchDepartmentService, SiteService siteService, NodeService nodeService, GenericContentService<Content> genericContentService, ContentExtendFieldService contentExtendFieldService, NodeReferenceRelationService nodeReferenceRelationService, ContentMoldService contentMoldService, BaseContentLogic<Content> baseContentLogicContent, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, TemplateEngineDbContext templateEngineDbContext, IndexManage indexManage, IPowerCache powerCache, ContentManageViewCacheManager contentManageViewCacheManager, SpecialSectionService specialSectionService, ArticleTagService articleTagService, PhotoTagService photoTagService, ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic, SiteContentManageConfigService siteContentManageConfigService, IUserProvider userProvider)
        : base(repository, articleNotApproveOpinionLogic, contentNotApproveOpinionLogic, photoNotApproveOpinionLogic, videoNotApproveOpinionLogic, publicInformationNotApproveOpinionLogic, auditProcessStepService, auditProcessService, dispatchDepartmentService , siteService, nodeService, genericContentService, contentExtendFieldService, nodeReferenceRelationService, contentMoldService, baseContentLogicContent, contentRouteUrlHelperExtend, templateEngineDbContext, indexManage, powerCache, contentManageViewCacheManager, specialSectionService, articleTagService, photoTagService, archiveNotApproveOpinionLogic, siteContentManageConfigService, userProvider)
        {

        }

        /// <summary>
        /// 搜索关键词
        /// </summary>
        /// <param name="nodeIdentifier"></param>
        /// <param name="keyword"></param>
        /// <param name="preTag"></param>
        /// <param name="postTag"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public IEnumerable<Content> GetSearchPagedListByKeyword(string nodeIdentifier, string keyword, string preTag, string postTag, int count)
        {
            // Shortcut to GetSearchPagedList so callers supply only the node identifier, keyword,
            // highlight tags and count; the trailing arguments are fixed.
            return GetSearchPagedList(nodeIdentifier, keyword, preTag, postTag, count, null, 0, 0);
        }

        /// <summary>
        /// 追加查询条件
        /// </summary>
        /// <param name="parameterDictionary"></param>
        /// <param name="selector"></param>
        /// <returns></returns>
        public override IQueryable<Content> AppendQueryCondition(Dictionary<string, object> parameterDictionary, IQueryable<Content> selector)
        {
            // The whole condition comes from AnalyzeKeyword, so this may return null as well as a
            // filtered query.
            return AnalyzeKeyword(parameterDictionary, selector);
        }

        /// <summary>
        /// 分析关键词
        /// </summary>
        /// <param name="parameterDictionary"></param>
        /// <param name="selector"></param>
        /// <returns></returns>
        private IQueryable<Content> AnalyzeKeyword(Dictionary<string, object> parameterDictionary, IQueryable<Content> selector)
        {
            // Checking the key first avoids a KeyNotFoundException when no keyword was passed.
            if (parameterDictionary.ContainsKey("keyword"))
            {
                // The value is converted with ToString, so non-string values are matched by their
                // text form; a null value here would throw NullReferenceException.
                string keywordParameterString = parameterDictionary["keyword"].ToString();
                if (!string.IsNullOrEmpty(keywordParameterString))
                {
                    // Substring match on Title only: keyword "news" matches the title "Daily news"
                    // but not content that mentions news only in its body.
                    return selector.Where(x => x.Title.Contains(keywordParameterString));
                }
            }
            // With no keyword, or an empty one, null is returned instead of the unfiltered
            // selector, so callers get null rather than the original query.
            return null;
        }
    }
}
