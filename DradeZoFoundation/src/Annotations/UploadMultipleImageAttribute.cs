/*
 * Describes a multiple-image upload field; its only constructor takes the display name, the upload
 * provider key and the comma-separated properties used to build the upload path, storing both as
 * given.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 上传多张图片
    /// </summary>
    public class UploadMultipleImageAttribute : BaseAttribute
    {
        public UploadMultipleImageAttribute(string displayName, string uploadProviderKey, string pathParameters) : base(displayName)
        {
            UploadProviderKey = uploadProviderKey;
            PathParameters = pathParameters;
        }

        /// <summary>
        /// 上传提供程序键
        /// </summary>
        public string UploadProviderKey { get; set; }
        /// <summary>
        /// 生成上传路径所用的属性，逗号分隔
        /// </summary>
        public string PathParameters { get; set; }
    }
}
