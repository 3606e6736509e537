namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 保存上传文件之前的检查
    /// </summary>
    public interface IBeforeUploadProvider
    {
        /// <summary>
        /// 不允许上传时抛出 <see cref="System.InvalidOperationException"/>
        /// </summary>
        void BeforeUpload(UploadFileContext context, PowerHttpFile file);
    }
}
