namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 图片上传设置
    /// </summary>
    public class UploadImageConfig : UploadFileConfig
    {
        /// <summary>
        /// 是否加水印
        /// </summary>
        public bool EnableWatermark { get; set; }

        /// <summary>
        /// 缩放宽度，0 为不限
        /// </summary>
        public int ScaleWidth { get; set; }

        /// <summary>
        /// 缩放高度，0 为不限
        /// </summary>
        public int ScaleHeight { get; set; }

        /// <summary>
        /// 缩放时是否保留原图
        /// </summary>
        public bool HoldOriginal { get; set; }

        /// <summary>
        /// 是否在浏览器端预先压缩
        /// </summary>
        public bool Precompression { get; set; }
    }
}
