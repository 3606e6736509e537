/*
 * Repository whose reads may come from a cache; ClearCache drops it so that later reads reload.
 */
namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 带缓存的仓储
    /// </summary>
    public interface ICachedRepository<TEntity> : IRepository<TEntity> where TEntity : class
    {
        void ClearCache();
    }
}
