/*
 * Hook called with the context and final location after a file is saved.
 */
namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 上传文件保存之后的处理
    /// </summary>
    public interface IAfterUploadProvider
    {
        void AfterUpload(UploadFileContext context, UploadFilePathResult path);
    }
}
