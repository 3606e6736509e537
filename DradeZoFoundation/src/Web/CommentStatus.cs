/*
 * Moderation states of a comment, each with a user-facing display name and an explicit number, for
 * example Deleted is -1.
 */
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 评论状态
    /// </summary>
    public enum CommentStatus
    {
        [Display(Name = "已删除")]
        Deleted = -1,

        [Display(Name = "待审核")]
        Verifying = 0,

        [Display(Name = "审核通过")]
        Verified = 1,

        [Display(Name = "已驳回")]
        JustVerified = 2
    }
}
