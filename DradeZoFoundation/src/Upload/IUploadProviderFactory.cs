namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 按上传键取上传提供者
    /// </summary>
    public interface IUploadProviderFactory
    {
        IUploadProvider GetUploadProvider(string uploadProviderKey);

        /// <summary>
        /// 是否有该上传键的提供者
        /// </summary>
        bool AnyContainsKey(string key);
    }
}
