namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 上传设置
    /// </summary>
    public interface IUploadConfig
    {
        /// <summary>
        /// 是否允许上传
        /// </summary>
        bool EnableUpload { get; set; }

        /// <summary>
        /// 允许的扩展名，逗号分隔
        /// </summary>
        string Extensions { get; set; }

        /// <summary>
        /// 单个文件大小上限（字节）
        /// </summary>
        long FileSingleSizeLimit { get; set; }

        /// <summary>
        /// 上传路径规则，如 {SiteIdentifier}/ContentManage/Article/image/{Year}/{Month}/{Day}/{Guid}
        /// </summary>
        string UploadPathRule { get; set; }

        /// <summary>
        /// 返回地址的前缀；为空时返回以 $/ 开头的上传目录相对地址
        /// </summary>
        string UploadPathPrefix { get; set; }
    }
}
