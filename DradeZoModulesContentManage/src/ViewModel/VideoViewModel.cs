namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// 视频类
    /// </summary>
    public class VideoViewModel:BaseContentViewModel
    {
        /// <summary>
		/// 附加属性
		/// </summary>
		public string Photos { get; set; }
        /// <summary>
        /// 视频地址
        /// </summary>
        public string VideoUrl { get; set; }
        /// <summary>
        /// 播放页图片
        /// </summary>
        public string WaitPlayPhoto { get; set; }
        /// <summary>
		/// 链接地址
		/// </summary>
		public string LinkUrl { get; set; }
        /// <summary>
        /// 视频封面图片地址
        /// </summary>
        public string VideoUrlForCoverImage { get; set; }
    }
}
