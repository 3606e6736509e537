/*
 * Gathers what one upload needs: it looks up the provider for the key at construction, reads its
 * settings once, and computes the upload root from the site root and the global upload directory
 * on each read.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using DradeZo.Foundation.Config;

namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 一次上传的上下文：上传键对应的提供者与设置，以及上传根目录
    /// </summary>
    public class UploadFileContext
    {
        public UploadFileContext(IUploadProviderFactory uploadProviderFactory, string uploadProviderKey, NameValueCollection uploadRuleKeys, bool isEditor)
        {
            UploadProviderKey = uploadProviderKey;
            // A null key collection becomes empty, so path resolution never receives null from
            // here.
            UploadRuleKeys = uploadRuleKeys ?? new NameValueCollection();
            IsEditor = isEditor;
            // Throws if the factory is null or has no provider for the key, so a constructed
            // context always has a provider.
            UploadProvider = uploadProviderFactory?.GetUploadProvider(uploadProviderKey)
                ?? throw new InvalidOperationException("没有上传键为 " + uploadProviderKey + " 的上传提供者。");
            UploadConfig = UploadProvider.GetUploadConfig();
        }

        public string UploadProviderKey { get; }

        public NameValueCollection UploadRuleKeys { get; }

        /// <summary>
        /// 是否是编辑器中的上传
        /// </summary>
        public bool IsEditor { get; }

        public IUploadProvider UploadProvider { get; }

        public IUploadConfig UploadConfig { get; }

        /// <summary>
        /// 上传根目录的物理路径
        /// </summary>
        public string UploadPhysicalDirectory => Path.Combine(StaticPathHelper.GetRootPhysicalPath(), GlobalUploadConfig.Instance.UploadDirectory);
    }
}
