/*
 * Describes a single-image upload field: the upload provider key, the comma-separated properties
 * that build the upload path, whether a web address may be typed in, and a maximum width.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 上传图片
    /// </summary>
    public class UploadImageAttribute : BaseAttribute
    {
        public UploadImageAttribute(string displayName, string uploadProviderKey) : base(displayName)
        {
            UploadProviderKey = uploadProviderKey;
        }

        public UploadImageAttribute(string displayName, string uploadProviderKey, string pathParameters) : base(displayName)
        {
            UploadProviderKey = uploadProviderKey;
            PathParameters = pathParameters;
        }

        /// <summary>
        /// This overload skips path parameters, so PathParameters stays null while IsAllowUrl is
        /// set.
        /// </summary>
        public UploadImageAttribute(string displayName, string uploadProviderKey, bool isAllowUrl) : base(displayName)
        {
            UploadProviderKey = uploadProviderKey;
            IsAllowUrl = isAllowUrl;
        }

        /// <summary>
        /// Only this overload sets MaxWidth; through the other constructors it stays 0 unless the
        /// property is assigned.
        /// </summary>
        public UploadImageAttribute(string displayName, string uploadProviderKey, string pathParameters, bool isAllowUrl, int maxWidth) : base(displayName)
        {
            UploadProviderKey = uploadProviderKey;
            PathParameters = pathParameters;
            IsAllowUrl = isAllowUrl;
            MaxWidth = maxWidth;
        }

        /// <summary>
        /// 上传提供程序键
        /// </summary>
        public string UploadProviderKey { get; set; }
        /// <summary>
        /// 生成上传路径所用的属性，逗号分隔
        /// </summary>
        public string PathParameters { get; set; }
        /// <summary>
        /// 是否允许填写网址
        /// </summary>
        public bool IsAllowUrl { get; set; }
        /// <summary>
        /// 最大宽度
        /// </summary>
        public int MaxWidth { get; set; }
    }
}
