namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 组图中的一张图片
    /// </summary>
    public class PhotoParameters
    {
        /// <summary>
        /// 图片地址
        /// </summary>
        public string PhotoUrl { get; set; }

        /// <summary>
        /// 图片标题
        /// </summary>
        public string PhotoTitle { get; set; }

        /// <summary>
        /// 图片说明
        /// </summary>
        public string PhotoIntro { get; set; }
    }
}
