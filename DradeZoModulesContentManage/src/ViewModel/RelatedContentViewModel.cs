namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// 获取相关稿件模型
    /// </summary>
    public class RelatedContentViewModel
    {
        /// <summary>
        /// 内容ID
        /// </summary>
        public int ContentId { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 链接
        /// </summary>
        public string LinkUrl { get; set; }

        /// <summary>
        /// 页面URL
        /// </summary>
        public string ContentRouteUrl { get; set; }

        /// <summary>
        /// 栏目ID
        /// </summary>
        public int? NodeId { get; set; }
    }
}
