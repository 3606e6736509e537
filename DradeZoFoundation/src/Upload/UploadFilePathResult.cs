namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 文件的保存位置
    /// </summary>
    public class UploadFilePathResult
    {
        /// <summary>
        /// 相对于上传根目录的路径（含文件名）
        /// </summary>
        public string RelativePath { get; set; }

        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 物理路径
        /// </summary>
        public string PhysicalPath { get; set; }
    }
}
