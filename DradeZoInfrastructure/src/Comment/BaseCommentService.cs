/*
 * Serves comment lists to the front end and throttles posting. Each list query is one composed
 * expression. ReplyCondition joins the content id, a status filter, the reply path from ReplyPath
 * and an optional caller filter. The result is paged or capped, then passed through FillNickName,
 * which fetches every author in one batched user lookup. ReplyPath matches the stored ReplyIds
 * path exactly, so a query returns direct replies only, not deeper descendants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using Microsoft.EntityFrameworkCore;

namespace DradeZo.Infrastructure.Comment
{
    /// <summary>
    /// 评论的前台与接口服务：回复列表、发表间隔
    /// </summary>
    public class BaseCommentService<TComment, TContext> : BaseService<TComment, GenericRepository<TComment, TContext>>
        where TComment : BaseComment
        where TContext : DbContext
    {
        /// <summary>
        /// 同一会员两次评论的最短间隔（秒）
        /// </summary>
        public const int CommentIntervalSeconds = 5;

        /// <summary>
        /// Source of display nicknames, which are not stored on the comment rows.
        /// </summary>
        private readonly IUserProvider userProvider;

        public BaseCommentService(GenericRepository<TComment, TContext> repository, IUserProvider userProvider) : base(repository)
        {
            this.userProvider = userProvider;
        }

        /// <summary>
        /// 内容下某条评论（replyId 为 0 时为顶层）的审核通过的回复，分页
        /// </summary>
        public IPagedList<TComment> GetReplyPageList(int outputCount, int pageId, int sourceId, int replyId, Expression<Func<TComment, bool>> where, string orderBy)
        {
            // Only Verified replies are listed; the caller's where is ANDed on and may narrow the
            // result but cannot widen it.
            var list = GetPagedList(outputCount, pageId, ReplyCondition(sourceId, replyId, where, c => c.Status == CommentStatus.Verified), orderBy);
            FillNickName(list);
            return list;
        }

        /// <summary>
        /// 会员自己的评论（replyId 为 0 时为顶层，其他为该评论的回复），不含已删除的，分页
        /// </summary>
        public IPagedList<TComment> GetReplyPageListByUserId(int outputCount, int pageId, int replyId, int userId, string orderBy)
        {
            // Unlike the public lists this keeps every status except Deleted, so members also see
            // their pending and rejected comments.
            Expression<Func<TComment, bool>> where = c => c.UserId == userId && c.Status != CommentStatus.Deleted;
            where = where.And(ReplyPath(replyId));
            var list = GetPagedList(outputCount, pageId, where, orderBy);
            FillNickName(list);
            return list;
        }

        /// <summary>
        /// 内容下某条评论的全部审核通过的回复（不分页，最多 outputCount 条）
        /// </summary>
        public IList<TComment> GetLetterCommentALLReplyList(int outputCount, int sourceId, int replyId, Expression<Func<TComment, bool>> where, string orderBy)
        {
            var list = GetList(outputCount, ReplyCondition(sourceId, replyId, where, c => c.Status == CommentStatus.Verified), orderBy);
            FillNickName(list);
            return list;
        }

        /// <summary>
        /// 会员是否可以再发表评论：距其上一条评论不足 <see cref="CommentIntervalSeconds"/> 秒时返回提示，否则返回空字符串
        /// </summary>
        public string CheckComentLimit(TComment comment)
        {
            // Takes the member's newest comment on the same site by CreateTime, whatever its
            // status, deleted ones included.
            var last = Repository.GetMany(c => c.UserId == comment.UserId && c.SiteId == comment.SiteId, "CreateTime desc").FirstOrDefault();
            // The comparison is inclusive: a comment exactly 5 seconds after the last is still
            // refused. An empty string means posting is allowed.
            return last != null && (DateTime.Now - last.CreateTime).TotalSeconds <= CommentIntervalSeconds ? "评论过于频繁，请稍后再发表！" : string.Empty;
        }

        /// <summary>
        /// Null where means no extra filter; otherwise all four parts must hold.
        /// </summary>
        private Expression<Func<TComment, bool>> ReplyCondition(int sourceId, int replyId, Expression<Func<TComment, bool>> where, Expression<Func<TComment, bool>> status)
        {
            Expression<Func<TComment, bool>> condition = c => c.SourceId == sourceId;
            condition = condition.And(status).And(ReplyPath(replyId));
            return where == null ? condition : condition.And(where);
        }

        /// <summary>
        /// Top-level comments store "/" as their path; a reply stores its parent's path plus the
        /// parent id and a slash.
        /// </summary>
        private Expression<Func<TComment, bool>> ReplyPath(int replyId)
        {
            if (replyId == 0)
            {
                return c => c.ReplyIds == "/";
            }
            // Example: replyId 12 whose ReplyIds is "/3/" gives "/3/12/". A missing parent falls
            // back to "/", giving "/12/".
            var path = (GetEntity(replyId)?.ReplyIds ?? "/") + replyId + "/";
            return c => c.ReplyIds == path;
        }

        private void FillNickName(IEnumerable<TComment> list)
        {
            // Distinct ids keep the lookup to one call per page however many comments share an
            // author.
            var users = userProvider.GetUsersByUserIds(list.Select(c => c.UserId).Distinct().ToArray()).ToList();
            foreach (var comment in list)
            {
                // A comment whose user is not returned gets a null NickName rather than an error.
                comment.NickName = users.FirstOrDefault(u => u.UserId == comment.UserId)?.NickName;
            }
        }
    }
}
