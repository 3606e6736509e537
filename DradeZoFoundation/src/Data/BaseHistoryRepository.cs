/*
 * Repository for history records, limited to types that derive from BaseHistory; it adds no
 * behaviour and passes the context straight to GenericRepository.
 */
using DradeZo.Foundation.History;
using Microsoft.EntityFrameworkCore;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 历史记录的仓储
    /// </summary>
    public class BaseHistoryRepository<THistory, TContext> : GenericRepository<THistory, TContext>
        where THistory : BaseHistory
        where TContext : DbContext
    {
        public BaseHistoryRepository(TContext dbContext) : base(dbContext)
        {
        }
    }
}
