/*
 * Cached service bound to GenericCachedRepository. Like CachedBaseLogic, it clears the repository
 * cache after every Save. It also keeps the IPowerCache passed to its constructor for subclasses.
 */
using DradeZo.Foundation.Data;
using Microsoft.EntityFrameworkCore;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 带缓存的服务
    /// </summary>
    public class CachedBaseService<TModel, TContext> : BaseService<TModel, GenericCachedRepository<TModel, TContext>>
        where TModel : class
        where TContext : DbContext
    {
        public CachedBaseService(GenericCachedRepository<TModel, TContext> repository, IPowerCache powerCache) : base(repository)
        {
            PowerCache = powerCache;
        }

        protected IPowerCache PowerCache { get; }

        /// <summary>
        /// Hides the inherited DbSet with the repository's typed property, so no cast is needed.
        /// </summary>
        public new DbSet<TModel> DbSet => Repository.DbSet;

        public override void Save()
        {
            base.Save();
            ClearCache();
        }

        public virtual void ClearCache()
        {
            Repository.ClearCache();
        }
    }
}
