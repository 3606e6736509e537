/*
 * Article comment logic, binding the comment and article model types and ContentManageDbContext to
 * BaseCommentLogic, with no behaviour of its own.
 */
using DradeZo.Infrastructure.Comment;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class ArticleCommentLogic : BaseCommentLogic<Models.ArticleComment, Models.Article, ContentManageDbContext>
    {
        public ArticleCommentLogic(BaseCommentRepository<Models.ArticleComment, ContentManageDbContext> repository) : base(repository)
        {
        }
    }
}
