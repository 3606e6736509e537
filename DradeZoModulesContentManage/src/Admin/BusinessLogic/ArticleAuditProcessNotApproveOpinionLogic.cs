/*
 * Manages the opinions recorded when an article fails an audit process step and links them back to
 * their articles. Besides the opinion repository handed to the base class, it keeps an article
 * repository, so GetModelByContentId can fetch the Article whose ContentId matches and return it
 * as IContent.
 */
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 文章审核流程未通过的意见 业务逻辑
    /// </summary>
    public class ArticleAuditProcessNotApproveOpinionLogic : BaseContentAuditProcessNotApproveOpinionLogic<ArticleAuditProcessNotApproveOpinion>
    {
        private readonly GenericRepository<Article, Data.ContentManageDbContext> articleRepository;

        public ArticleAuditProcessNotApproveOpinionLogic(GenericRepository<ArticleAuditProcessNotApproveOpinion, ContentManageDbContext> repository
            , GenericRepository<Article, ContentManageDbContext> articleRepository)
            : base(repository)
        {
            this.articleRepository = articleRepository;
        }

        public override IContent GetModelByContentId(int contentId)
        {
            return articleRepository.Get(a => a.ContentId == contentId);
        }
    }

}
