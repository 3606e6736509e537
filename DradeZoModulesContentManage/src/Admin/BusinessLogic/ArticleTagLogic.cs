/*
 * Binds the generic tag logic to articles by supplying article lookups by id and the id of an
 * article, all read from the content database context.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Infrastructure.Tag;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 文章标签
    /// </summary>
    public class ArticleTagLogic : TagLogicBase<ArticleTag, Article, ArticleTagRelation, GenericCachedRepository<ArticleTag, ContentManageDbContext>>
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="repository"></param>
        public ArticleTagLogic(GenericCachedRepository<ArticleTag, ContentManageDbContext> repository)
            : base(repository)
        {

        }

        protected override Article GetContent(int id)
        {
            // Find checks entities already tracked by the context before querying, and returns
            // null when no article has that id.
            return Repository.DbContext.Articles.Find(id);
        }

        protected override IList<Article> GetContents(ICollection<int> ids)
        {
            // Ids with no article are simply absent from the list, so it can be shorter than ids.
            return Repository.DbContext.Articles.Where(m => ids.Contains(m.ContentId)).ToList();
        }

        /// <summary>
        /// ContentId is the key the tag relations use for an article.
        /// </summary>
        protected override int GetContentId(Article content) => content.ContentId;
    }
}
