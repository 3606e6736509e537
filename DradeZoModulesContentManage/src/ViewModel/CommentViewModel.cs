namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// 评论
    /// </summary>
    public class CommentViewModel
    {
        /// <summary>
        ///  评论人Id
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        ///  评论站点Id
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// 被评论内容的Id
        /// </summary>
        public int ArticleId { get; set; }

        /// <summary>
        /// 评论内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 回复的评论Id
        /// </summary>
        public int ReplyId { get; set; }
    }
}
