/*
 * Describes a single-file upload field: which upload provider handles it, which properties build
 * the upload path, and the size limits. Each constructor sets a longer run of these values;
 * whatever is not passed stays null or 0.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 上传文件
    /// </summary>
    public class UploadFileAttribute : BaseAttribute
    {
        public UploadFileAttribute(string displayName, string uploadProviderKey) : base(displayName)
        {
            UploadProviderKey = uploadProviderKey;
        }

        public UploadFileAttribute(string displayName, string uploadProviderKey, string pathParameters) : base(displayName)
        {
            UploadProviderKey = uploadProviderKey;
            PathParameters = pathParameters;
        }

        /// <summary>
        /// MaxContentLength is in KB, so 2048 means a 2 MB limit; MaxLength is separate and is set
        /// only through its property, so it stays 0 otherwise.
        /// </summary>
        public UploadFileAttribute(string displayName, string uploadProviderKey, string pathParameters, int maxContentLength) : base(displayName)
        {
            UploadProviderKey = uploadProviderKey;
            PathParameters = pathParameters;
            MaxContentLength = maxContentLength;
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
        /// 最大文件大小（KB）
        /// </summary>
        public int MaxContentLength { get; set; }
        /// <summary>
        /// 最大长度
        /// </summary>
        public int MaxLength { get; set; }
    }
}
