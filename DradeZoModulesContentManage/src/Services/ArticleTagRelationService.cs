/*
 * Cached data service for ArticleTagRelation rows in ContentManageDbContext, with every operation
 * inherited from CachedBaseService.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    public class ArticleTagRelationService : CachedBaseService<ArticleTagRelation, ContentManageDbContext>
    {
        /// <summary>
        /// Passes the cached repository and the cache to the base service.
        /// </summary>
        public ArticleTagRelationService(GenericCachedRepository<ArticleTagRelation, ContentManageDbContext> repository, IPowerCache powerCache) : base(repository, powerCache)
        {
        }
    }
}
