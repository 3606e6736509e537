/*
 * Gives upload provider factories a shared lookup from a provider key to one of the class names
 * that the subclass passes in. Keys may be given with or without the UploadProvider suffix and
 * match case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 上传提供者工厂基类：持有本工厂内置的提供者类名，上传键为类名去掉 UploadProvider
    /// </summary>
    public abstract class BaseUploadProviderFactory
    {
        private readonly List<string> uploadProviderNames;

        protected BaseUploadProviderFactory(List<string> uploadProviderNames)
        {
            // A null list becomes empty, so every lookup then returns null.
            this.uploadProviderNames = uploadProviderNames ?? new List<string>();
        }

        /// <summary>
        /// 上传键对应的内置提供者类名；不是内置的返回 null
        /// </summary>
        protected string GetUploadProviderName(string uploadProviderKey)
        {
            if (string.IsNullOrEmpty(uploadProviderKey))
            {
                return null;
            }
            // e.g. the key "local" becomes "localUploadProvider" and matches a listed
            // "LocalUploadProvider"; the value returned keeps the spelling used in the list.
            var name = uploadProviderKey.EndsWith("UploadProvider", StringComparison.OrdinalIgnoreCase) ? uploadProviderKey : uploadProviderKey + "UploadProvider";
            return uploadProviderNames.FirstOrDefault(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// 是否是本工厂内置的上传键
        /// </summary>
        public bool SelfContainsKey(string uploadProviderKey)
        {
            return GetUploadProviderName(uploadProviderKey) != null;
        }
    }
}
