using System;
using System.Collections.Concurrent;

namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 上传设置
    /// </summary>
    public interface IUploadConfig
    {
        string AllowExtensions { get; }

        int MaxContentLength { get; }
    }

    /// <summary>
    /// 字段的上传设置提供者：键为类名去掉 UploadProvider（如 CreateUserViewModelHeadUploadProvider 为 CreateUserViewModelHead），
    /// 与字段的 [UploadImage(..., 键)] 对应
    /// </summary>
    public abstract class GeneralFieldUploadProvider
    {
        public virtual string Key => GetType().Name.EndsWith("UploadProvider") ? GetType().Name.Substring(0, GetType().Name.Length - "UploadProvider".Length) : GetType().Name;

        public abstract IUploadConfig GetUploadConfig();
    }

    /// <summary>
    /// 登记的上传设置提供者
    /// </summary>
    public static class UploadProviders
    {
        private static readonly ConcurrentDictionary<string, GeneralFieldUploadProvider> Providers = new ConcurrentDictionary<string, GeneralFieldUploadProvider>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// 登记（同键的替换）
        /// </summary>
        public static void Register(GeneralFieldUploadProvider provider)
        {
            Providers[provider.Key] = provider;
        }

        public static GeneralFieldUploadProvider Get(string key)
        {
            return key != null && Providers.TryGetValue(key, out GeneralFieldUploadProvider provider) ? provider : null;
        }
    }
}

namespace DradeZo.Foundation.Upload.Config
{
    /// <summary>
    /// 图片的上传设置
    /// </summary>
    public class UploadImageConfig : IUploadConfig
    {
        public string AllowExtensions { get; set; } = "jpg|jpeg|png|gif|bmp";

        public int MaxContentLength { get; set; } = 2048;

        /// <summary>
        /// 宽度大于此值时缩小到此宽度（0 为不缩小）
        /// </summary>
        public int ScaleWidth { get; set; }

        /// <summary>
        /// 是否先压缩
        /// </summary>
        public bool Precompression { get; set; }
    }
}
