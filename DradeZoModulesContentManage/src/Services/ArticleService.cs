/*
 * Returns lists of articles that have a featured image, using the generic list retrieval inherited
 * from ContentBaseService<Article>. The constructor passes almost every injected service to the
 * base class and keeps a subset in fields of its own. The two public methods are thin wrappers.
 * Each forwards its arguments to GetList with a featured-image filter, and the two calls differ
 * only in one boolean flag.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Foundation.Power;

namespace DradeZo.Modules.ContentManage.Services
{
    public partial class ArticleService : ContentBaseService<Article>
    {
        /// <summary>
        /// Most of these fields hold the same instances the constructor also hands to the base
        /// class. The exceptions are articleTagRelationService, pathHelper and signinLogService,
        /// which are kept only here.
        /// </summary>
        private readonly DispatchDepartmentService dispatchDepartmentService;
        private readonly SiteService siteService;
        private readonly NodeService nodeService;
        private readonly ArticleTagService articleTagService;
        private readonly ArticleTagRelationService articleTagRelationService;
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
        private readonly PathHelper pathHelper;
        private readonly IndexManage indexManage;
        private readonly SiteContentManageConfigService siteContentManageConfigService;
        private readonly SigninLogService signinLogService;
        private readonly IUserProvider userProvider;

        /// <summary>
        /// The base call lists its arguments in a different order from this parameter list and
        /// leaves out three parameters. A new dependency must be placed to match the base
        /// constructor's positions, not the order written here.
        /// </summary>
        public ArticleService(GenericRepository<Article, ContentManageDbContext> repository,
            ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic, ContentNotApproveOpinionLogic contentNotApproveOpinionLogic,
            PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic, VideoNotApproveOpinionLogic videoNotApproveOpinionLogic, PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic,
            AuditProcessStepService auditProcessStepService, AuditProcessService auditProcessService,
            DispatchDepartmentService dispatchDepartmentService, SiteService siteService, NodeService nodeService,
            GenericContentService<Article> genericContentService, ContentExtendFieldService contentExtendFieldService,
            NodeReferenceRelationService nodeReferenceRelationService, ArticleTagService articleTagService,
            ContentMoldService contentMoldService, BaseContentLogic<Article> baseContentLogicArticle,
            ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, TemplateEngineDbContext templateEngineDbContext,
            PathHelper pathHelper, IndexManage indexManage, IPowerCache powerCache,
            ContentManageViewCacheManager contentManageViewCacheManager, ArticleTagRelationService articleTagRelationService,
            SpecialSectionService specialSectionService, PhotoTagService photoTagService, SiteContentManageConfigService siteContentManageConfigService, SigninLogService signinLogService, ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic, IUserProvider userProvider)
            : base(repository, articleNotApproveOpinionLogic, contentNotApproveOpinionLogic, photoNotApproveOpinionLogic, videoNotApproveOpinionLogic, publicInformationNotApproveOpinionLogic,
            auditProcessStepService, auditProcessService, dispatchDepartmentService,
            siteService, nodeService, genericContentService, contentExtendFieldService, nodeReferenceRelationService,
            contentMoldService, baseContentLogicArticle, contentRouteUrlHelperExtend, templateEngineDbContext, indexManage, powerCache,
            contentManageViewCacheManager, specialSectionService, articleTagService, photoTagService, archiveNotApproveOpinionLogic, siteContentManageConfigService, userProvider)
        {
            // Each assignment copies a constructor parameter into the field of the same name
            // without any null check.
            this.dispatchDepartmentService = dispatchDepartmentService;
            this.siteService = siteService;
            this.nodeService = nodeService;
            this.articleTagService = articleTagService;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.pathHelper = pathHelper;
            this.indexManage = indexManage;
            this.articleTagRelationService = articleTagRelationService;
            this.siteContentManageConfigService = siteContentManageConfigService;
            this.signinLogService = signinLogService;
            this.userProvider = userProvider;
        }


        /// <summary>
        ///     获取图文文章列表
        /// </summary>
        public IEnumerable<Article> GetPicArticle(int count, IList<Node> nodes, bool includeChildNodes, string orderBy = "", bool useSimpleModelList = true)
        {
            // GetList takes nodes before count, the reverse of this method's parameters. The
            // fourth and sixth arguments are fixed at false. The predicate keeps only articles
            // whose FeaturedImage has at least one character. For example, count 5 with one node
            // and includeChildNodes true becomes GetList(nodes, 5, true, false, orderBy, false,
            // filter, useSimpleModelList).
            return GetList(nodes, count, includeChildNodes, false, orderBy, false, x => x.FeaturedImage.Length > 0, useSimpleModelList);
        }

        /// <summary>
        ///     获取缓存中的图文文章列表
        /// </summary>
        public IEnumerable<Article> GetCachedPicArticle(int count, IList<Node> nodes, bool includeChildNodes, string orderBy = "", bool useSimpleModelList = true)
        {
            // This is the same call as in GetPicArticle except that the sixth argument is true.
            // Node selection, count, ordering, filter and model choice therefore behave
            // identically in both methods.
            return GetList(nodes, count, includeChildNodes, false, orderBy, true, x => x.FeaturedImage.Length > 0, useSimpleModelList);
        }
    }
}
