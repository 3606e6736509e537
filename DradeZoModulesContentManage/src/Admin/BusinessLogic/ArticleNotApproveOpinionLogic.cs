/*
 * Business logic for article rejection opinions, built on a generic repository passed to its base
 * class.
 */
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class ArticleNotApproveOpinionLogic : BaseContentNotApproveOpinionLogic<ArticleNotApproveOpinion>
    {
        /// <summary>
        /// The repository is bound to ContentManageDbContext; the class adds no members of its own.
        /// </summary>
        public ArticleNotApproveOpinionLogic(GenericRepository<ArticleNotApproveOpinion, ContentManageDbContext> repository) : base(repository)
        {
        }
    }
}
