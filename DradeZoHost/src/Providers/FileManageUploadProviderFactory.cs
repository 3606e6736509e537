/*
 * Implements the file-manage upload factory by passing each key straight to the static
 * UploadProviders registry, both to look up a provider and to check whether a key exists.
 */
using DradeZo.Foundation.Upload;

namespace DradeZo.Host.Providers
{
    /// <summary>
    /// 文件管理模块的上传提供者工厂：本宿主没有文件管理模块，其他工厂找不到的上传键取各模块登记的上传提供者（UploadProviders）
    /// </summary>
    public class FileManageUploadProviderFactory : IFileManageUploadProviderFactory
    {
        public IUploadProvider GetUploadProvider(string uploadProviderKey)
        {
            return UploadProviders.GetNoLogicProvider(uploadProviderKey);
        }

        public bool SelfContainsKey(string uploadProviderKey)
        {
            return UploadProviders.SelfContainsKey(uploadProviderKey);
        }
    }
}
