/*
 * Generic admin business logic for one comment type, built on its comment repository, which it
 * passes to the base logic without adding members.
 */
using DradeZo.Foundation.Web;
using Microsoft.EntityFrameworkCore;

namespace DradeZo.Infrastructure.Comment
{
    /// <summary>
    /// 评论的后台业务逻辑
    /// </summary>
    public class BaseCommentLogic<TComment, TContent, TContext> : BaseLogic<TComment, BaseCommentRepository<TComment, TContext>>
        where TComment : BaseComment
        where TContent : class
        where TContext : DbContext
    {
        public BaseCommentLogic(BaseCommentRepository<TComment, TContext> repository) : base(repository)
        {
        }
    }
}
