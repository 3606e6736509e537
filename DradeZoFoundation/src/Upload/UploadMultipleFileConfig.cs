namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 多文件上传设置
    /// </summary>
    public class UploadMultipleFileConfig : UploadFileConfig
    {
        /// <summary>
        /// 选择后自动上传
        /// </summary>
        public bool EnableAutoUpload { get; set; }

        /// <summary>
        /// 一次最多上传的文件数
        /// </summary>
        public int FileNumLimit { get; set; }

        /// <summary>
        /// 一次上传的总大小上限（字节）
        /// </summary>
        public long FileSizeLimit { get; set; }
    }
}
