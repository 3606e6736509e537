/*
 * Comment repository: the generic repository bound to a comment type and a DbContext type, passing
 * the context through without adding behaviour.
 */
using DradeZo.Foundation.Data;
using Microsoft.EntityFrameworkCore;

namespace DradeZo.Infrastructure.Comment
{
    /// <summary>
    /// 评论的仓储
    /// </summary>
    public class BaseCommentRepository<TComment, TContext> : GenericRepository<TComment, TContext>
        where TComment : BaseComment
        where TContext : DbContext
    {
        public BaseCommentRepository(TContext dbContext) : base(dbContext)
        {
        }
    }
}
