/*
 * Logic over a cached repository that keeps the cache in step with writes. Save persists through
 * the base class first and only then clears the repository cache, so later reads reload the saved
 * data.
 */
using DradeZo.Foundation.Data;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 带缓存的业务逻辑：读取走仓储的缓存，修改后清除
    /// </summary>
    public class CachedBaseLogic<TModel, TRepository> : BaseLogic<TModel, TRepository>
        where TModel : class
        where TRepository : ICachedRepository<TModel>
    {
        public CachedBaseLogic(TRepository repository) : base(repository)
        {
        }

        public override void Save()
        {
            base.Save();
            ClearCache();
        }

        /// <summary>
        /// 清除缓存
        /// </summary>
        public virtual void ClearCache()
        {
            Repository.ClearCache();
        }
    }
}
