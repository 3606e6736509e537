/*
 * Admin actions for comments: setting a recommendation level and moving comments between review
 * states while keeping each parent comment's ReplyCount in step. Approval sets Verified, saves,
 * then adds one to the parent. Rejection sets JustVerified, saves, and subtracts one only when the
 * comment had been Verified beforehand. Deleted comments are refused by the single actions and
 * filtered out of the batch ones. Parent changes all go through ChangeReplyCount, which finds the
 * parent via GetParentId and never lets the count go below zero.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace DradeZo.Infrastructure.Comment
{
    /// <summary>
    /// 管理评论的控制器：审核、推荐级别，审核通过时累计上级评论的回复数
    /// </summary>
    public abstract class CommentControllerBase<TComment, TLogic> : AdminSubordinateController<TComment, TLogic>
        where TComment : BaseComment, new()
        where TLogic : IBaseLogic<TComment>
    {
        protected CommentControllerBase(TLogic logic, ILogger logger = null) : base(logic, logger)
        {
        }

        [HttpGet]
        public virtual ActionResult SetRecommendedLevel(int id)
        {
            // Shows the form for an existing comment; an unknown id yields 404.
            var model = Logic.GetEntity(id);
            return model == null ? NotFound() : View(model);
        }

        [HttpPost]
        public virtual ActionResult SetRecommendedLevel(int id, int recommendedLevel, bool isReturnDetails = true)
        {
            // Only RecommendedLevel is changed; the other fields are saved as loaded.
            var model = Logic.GetEntity(id);
            model.RecommendedLevel = recommendedLevel;
            Logic.Modify(model);
            return SuccessMessage("设置推荐级别成功！");
        }

        [HttpPost]
        public virtual ActionResult Approve(int id, bool isReturnDetails = false)
        {
            var model = Logic.GetEntity(id);
            // Deleted comments stay deleted; review cannot bring them back.
            if (model.Status == CommentStatus.Deleted)
            {
                return ErrorMessage("已经删除评论无法审核！");
            }
            model.Status = CommentStatus.Verified;
            Logic.Modify(model);
            // Runs after Modify so the comment's new status is saved before its parent is touched.
            AddReplyCount(model);
            return SuccessMessage("审核通过成功！");
        }

        [HttpPost]
        public virtual ActionResult BatchApprove(List<int> ids)
        {
            // Ids that match no comment are skipped, and only Verifying or JustVerified comments
            // are approved. Already Verified ones are left alone, so their parent is not counted
            // again.
            foreach (var model in ids.Select(Logic.GetEntity).Where(m => m != null && (m.Status == CommentStatus.Verifying || m.Status == CommentStatus.JustVerified)))
            {
                model.Status = CommentStatus.Verified;
                Logic.Modify(model);
                AddReplyCount(model);
            }
            return SuccessMessage("批量审核通过成功！");
        }

        [HttpPost]
        public virtual ActionResult NoPassApprove(int id, bool isReturnDetails = false)
        {
            var model = Logic.GetEntity(id);
            if (model.Status == CommentStatus.Deleted)
            {
                return ErrorMessage("已经删除评论无法审核！");
            }
            // Captured before the status changes. A comment that was never Verified was never
            // counted, so rejecting it must not lower the parent.
            var wasVerified = model.Status == CommentStatus.Verified;
            model.Status = CommentStatus.JustVerified;
            Logic.Modify(model);
            if (wasVerified) ReduceReplyCount(model);
            return SuccessMessage("审核不通过成功！");
        }

        [HttpPost]
        public virtual ActionResult BatchNoPassApprove(List<int> ids)
        {
            // Every non-deleted comment is rejected, whatever its current state; missing ids are
            // skipped.
            foreach (var model in ids.Select(Logic.GetEntity).Where(m => m != null && m.Status != CommentStatus.Deleted))
            {
                var wasVerified = model.Status == CommentStatus.Verified;
                model.Status = CommentStatus.JustVerified;
                Logic.Modify(model);
                if (wasVerified) ReduceReplyCount(model);
            }
            return SuccessMessage("批量审核不通过成功！");
        }

        /// <summary>
        /// 回复审核通过后，上级评论的回复数加一
        /// </summary>
        protected virtual void AddReplyCount(TComment model)
        {
            ChangeReplyCount(model, 1);
        }

        /// <summary>
        /// 回复不再通过后，上级评论的回复数减一（不小于 0）
        /// </summary>
        protected virtual void ReduceReplyCount(TComment model)
        {
            ChangeReplyCount(model, -1);
        }

        private void ChangeReplyCount(TComment model, int change)
        {
            // A parent id of 0 or below means a top-level comment, which has no count to adjust.
            var parentId = model.GetParentId();
            var parent = parentId > 0 ? Logic.GetEntity(parentId) : null;
            if (parent == null) return;
            // Clamped at zero: a parent showing 0 stays 0 when another reply is withdrawn.
            parent.ReplyCount = System.Math.Max(0, parent.ReplyCount + change);
            Logic.Modify(parent);
        }
    }
}
