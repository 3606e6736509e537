/*
 * Factory contract: returns a provider for a key and reports whether it holds that key itself.
 */
namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 文件管理模块的上传提供者工厂：其他工厂找不到的上传键由它处理
    /// </summary>
    public interface IFileManageUploadProviderFactory
    {
        IUploadProvider GetUploadProvider(string uploadProviderKey);

        bool SelfContainsKey(string uploadProviderKey);
    }
}
