namespace DradeZo.Foundation.Down
{
    /// <summary>
    /// 下载结果
    /// </summary>
    public class DownloadResult
    {
        public bool IsSuccess { get; set; }

        /// <summary>
        /// 保存后的路径（以 $/ 开头的上传目录相对路径）
        /// </summary>
        public string Path { get; set; }

        public string Message { get; set; }
    }
}
