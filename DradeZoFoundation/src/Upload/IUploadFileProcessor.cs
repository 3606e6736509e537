/*
 * Writes one file to the location given by an UploadFilePathResult.
 */
namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 把文件写到保存位置
    /// </summary>
    public interface IUploadFileProcessor
    {
        void Save(UploadFilePathResult path);
    }
}
