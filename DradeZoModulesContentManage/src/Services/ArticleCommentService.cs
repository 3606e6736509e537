/*
 * Checks and lists article comments on top of the generic comment service. An article accepts
 * comments only when three switches are on (the site's content config, the article and its column
 * node) and the article is approved. CheckComment and both EnabledComment overloads evaluate that
 * rule, and the overloads funnel into one private method. The listing methods build LINQ
 * predicates step by step with PredicateBuilder, then fill each comment's NickName from the user
 * provider in one batched lookup. Reply threads are modelled by the ReplyIds path string, where
 * top-level comments hold "/".
 */
using System;
using System.Linq;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Infrastructure.Comment;
using DradeZo.Modules.ContentManage.Models;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using System.Collections.Generic;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Services
{
    public class ArticleCommentService : BaseCommentService<ArticleComment, ContentManageDbContext>
    {
        private readonly NodeService nodeService;
        private readonly ArticleService articleService;
        private readonly SiteContentManageConfigService siteContentManageConfigService;
        private readonly IUserProvider userProvider;
        public ArticleCommentService(GenericRepository<ArticleComment, ContentManageDbContext> repository, NodeService nodeService, ArticleService articleService, SiteContentManageConfigService siteContentManageConfigService, IUserProvider userProvider) : base(repository, userProvider)
        {
            this.nodeService = nodeService;
            this.articleService = articleService;
            this.siteContentManageConfigService = siteContentManageConfigService;
            this.userProvider = userProvider;
        }
        /// <summary>
        /// Returns an empty string when the comment may be posted, otherwise a message for the
        /// user; the article is looked up by the comment's SourceId as its key.
        /// </summary>
        public string CheckComment(ArticleComment articleComment)
        {
            string result = string.Empty;
            var article = articleService.GetEntity(articleComment.SourceId);
            if (article == null)
            {
                return "该信件无法评论！";
            }
            var siteContentManageConfig = siteContentManageConfigService.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);
            var siteEnabledComment = siteContentManageConfig != null && siteContentManageConfig.EnabledComment;
            var columnEnabledCommont = nodeService.GetEntity(article.NodeId.Value);
            // A missing site config counts as comments disabled.
            if(!(siteEnabledComment && article.EnabledComment && columnEnabledCommont.EnabledComment && article.IsApprove()))
            {
                result =  "该信件无法评论！";
            }
            // Runs after the enable check and overwrites its message, so when the column belongs
            // to another site the caller sees only the cross-site message, even if commenting is
            // also disabled.
            if (columnEnabledCommont.SiteId != SiteContext.Current.SiteId)
            {
                result = "越权操作！";
            }

            // The inherited limit check runs only when both earlier checks passed, and its result
            // becomes the return value.
            if (string.IsNullOrEmpty(result))
            {
                result = CheckComentLimit(articleComment);
            }
            return result;
        } 
        /// <summary>
        /// Looks the article up by ContentId within the given site, which defaults to the current
        /// site when 0; an id from another site yields false.
        /// </summary>
        public bool EnabledComment(int id, int siteId = 0)
        {
            return EnabledComment(id, null, siteId);
        }

        /// <summary>
        /// Skips the lookup and checks the given article directly; siteId still selects which site
        /// config is read.
        /// </summary>
        public bool EnabledComment(Article article, int siteId = 0)
        {
            return EnabledComment(0, article, siteId);
        }

        public IPagedList<ArticleComment> GetMyCommentList(int outputCount,int pageId,int userId,int siteId,string orderBy = "CreateTime desc",string title ="")
        {
            // Keeps only the user's own non-deleted comments on the given site; the title filter
            // matches comment content, and the last clause keeps top-level comments only.
            Expression<Func<ArticleComment, bool>> where = r => r.UserId == userId && r.SiteId == siteId && r.Status != CommentStatus.Deleted;

            if(!string.IsNullOrEmpty(title))
            {
                where = PredicateBuilder.And(where, x => x.Content.Contains(title));
            }
            where = PredicateBuilder.And(where, o => o.ReplyIds=="/");
          
            return GetCommentPagedList(outputCount, pageId, where, orderBy);
        }
        public IEnumerable<ArticleComment> GetReplyList(int outputCount, int sourceId, int replyId, int userId, Expression<Func<ArticleComment, bool>> where = null, string orderBy = "")
        {
            if(where == null)
            {
                where = PredicateBuilder.True<ArticleComment>();
            }
            where = PredicateBuilder.And(where, m => m.SourceId == sourceId);
            // A reply's ReplyIds is its parent's ReplyIds plus the parent id and a slash: children
            // of comment 12 whose ReplyIds is "/5/" have ReplyIds "/5/12/", and replyId 0 selects
            // top-level comments.
            if (replyId == 0)
            {
                where = PredicateBuilder.And(where, m => m.ReplyIds == "/");
            }
            else
            {
                //先得到父级的ReplyId
                var replyIds = GetEntity(replyId).ReplyIds;
                where = PredicateBuilder.And(where, m => m.ReplyIds == replyIds + replyId + "/");
            }

            // A signed-in user also sees their own comments that are not yet verified but not
            // deleted; anonymous callers see verified comments only.
            if (userId > 0)
            {
                where = PredicateBuilder.And(where, x => x.Status == CommentStatus.Verified || (x.UserId == userId && x.Status != CommentStatus.Deleted));
            }
            else
            {
                where = PredicateBuilder.And(where, x => x.Status == CommentStatus.Verified);
            }

            // An empty order falls back to most-replied first.
            if (string.IsNullOrEmpty(orderBy))
            {
                orderBy = "ReplyCount Desc";
            }
            IEnumerable<ArticleComment> list = GetList(outputCount, where, orderBy);
            list = GetListWithNickName(list);
            return list;
        }
        /// <summary>
        /// 包装NickName
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        IEnumerable<ArticleComment> GetListWithNickName(IEnumerable<ArticleComment> list)
        {
            // Fetches all distinct authors in one call rather than once per comment and changes
            // items in place; a comment whose author is not returned gets a null NickName, and if
            // no users come back NickName is left as it was.
            var ids = list.Select(n => n.UserId).Distinct().ToArray();
            var userList = userProvider.GetUsersByUserIds(ids).ToList();
            if (userList.Any())
            {
                foreach (var item in list)
                {
                    item.NickName = userList.FirstOrDefault(n => n.UserId == item.UserId)?.NickName;
                }
            }
            return list;
        }
        IPagedList<ArticleComment> GetCommentPagedList(int outputCount, int pageId, Expression<Func<ArticleComment, bool>> where, string orderBy = "CreateTime desc")
        {
            // Page 0 means the page index comes from the inherited GetIndex; nicknames are then
            // filled the same way as in GetListWithNickName.
            pageId = pageId == 0 ? GetIndex() : pageId;
            var sublist = GetPagedList(outputCount, pageId, where, orderBy);
            var ids = sublist.Select(n => n.UserId).Distinct().ToArray();
            var userList = userProvider.GetUsersByUserIds(ids).ToList();
            if (userList.Any())
            {
                foreach (var item in sublist)
                {
                    item.NickName = userList.FirstOrDefault(n => n.UserId == item.UserId)?.NickName;
                }
            }
            return sublist;
        }

        private bool EnabledComment(int id, Article article,int siteId = 0)
        {
            if (siteId == 0)
            {
                siteId = SiteContext.Current.SiteId;
            }
            if (article == null)
            {
                article = articleService.GetEntity(m => m.ContentId == id && m.BelongSiteId == siteId);
            }
            if (article == null) return false;

            var siteContentManageConfig= siteContentManageConfigService.GetEntity(pi => pi.SiteId == siteId);
            var siteEnabledComment = siteContentManageConfig != null && siteContentManageConfig.EnabledComment;
            var node = nodeService.GetEntity(article.NodeId.Value);
            // siteEnabledComment != false is the same as requiring it to be true, so all three
            // switches must be on and the article approved.
            if (!(article.EnabledComment && node.EnabledComment && siteEnabledComment != false) || !article.IsApprove())
                return false;
            return true;
        }

         

    }
}
