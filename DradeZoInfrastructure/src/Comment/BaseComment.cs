using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;

namespace DradeZo.Infrastructure.Comment
{
    /// <summary>
    /// 评论：对一条内容（SourceId）的评论或对评论的回复。
    /// ReplyIds 为上级评论的路径：顶层评论为 "/"，回复评论 12（路径 "/"）时为 "/12/"。
    /// </summary>
    public abstract class BaseComment
    {
        [Key]
        public int CommentId { get; set; }

        /// <summary>
        /// 评论的内容Id
        /// </summary>
        [SuperordinateId]
        public int SourceId { get; set; }

        /// <summary>
        /// 站点Id
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// 评论人（会员）Id
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// 评论人昵称（显示时填入）
        /// </summary>
        [NotMapped]
        public string NickName { get; set; }

        /// <summary>
        /// 评论/回复内容
        /// </summary>
        public virtual string Content { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        [Enum("状态")]
        public CommentStatus Status { get; set; }

        /// <summary>
        /// 上级评论的路径
        /// </summary>
        public string ReplyIds { get; set; } = "/";

        /// <summary>
        /// 审核通过的回复数
        /// </summary>
        public int ReplyCount { get; set; }

        /// <summary>
        /// 推荐级别
        /// </summary>
        public int RecommendedLevel { get; set; }

        /// <summary>
        /// 评论人IP
        /// </summary>
        public string IpAddress { get; set; }

        /// <summary>
        /// 评论时间
        /// </summary>
        [DateTime("评论时间", ShowForEdit = false)]
        public DateTime CreateTime { get; set; } = DateTime.Now;

        /// <summary>
        /// 上级评论的Id；顶层评论为 0
        /// </summary>
        public int GetParentId()
        {
            var ids = (ReplyIds ?? "/").Trim('/');
            return ids.Length == 0 ? 0 : int.Parse(ids.Substring(ids.LastIndexOf('/') + 1));
        }
    }
}
