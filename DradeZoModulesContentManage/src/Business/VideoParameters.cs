namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// 视频参数
    /// </summary>
    public class VideoParameters
    {

        /// <summary>
        /// 视频地址
        /// </summary>
        public string VideoUrl { get; set; }
        /// <summary>
        /// 视频标题
        /// </summary>
        public string VideoTitle { get; set; }

        /// <summary>
        /// 视频文件名
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 视频文件大小
        /// </summary>
        public string FileSize { get; set; }
    }
}
