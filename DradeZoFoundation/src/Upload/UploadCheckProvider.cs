/*
 * Rejects a file before saving, by throwing InvalidOperationException, when the field's settings
 * forbid uploads, its extension or its size.
 */
using System;
using System.IO;
using System.Linq;
using DradeZo.Foundation.Abstractions;

namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 上传前按设置检查：允许上传、扩展名、单个文件大小；保存后不再处理
    /// </summary>
    public class UploadCheckProvider : IBeforeUploadProvider, IAfterUploadProvider, IInjectedService
    {
        public void BeforeUpload(UploadFileContext context, PowerHttpFile file)
        {
            var config = context.UploadConfig;
            // Editor uploads skip the EnableUpload switch but still face the extension and size
            // checks.
            if (!context.IsEditor && !config.EnableUpload)
            {
                throw new InvalidOperationException("该字段不允许上传。");
            }
            var extension = Path.GetExtension(file.FileName)?.TrimStart('.').ToLowerInvariant();
            // Example: Photo.JPG gives jpg, and Extensions "JPG, png" gives jpg and png; a null or
            // empty list allows nothing.
            var allowed = (config.Extensions ?? string.Empty).ToLowerInvariant().Split(',').Select(e => e.Trim());
            if (string.IsNullOrEmpty(extension) || !allowed.Contains(extension))
            {
                throw new InvalidOperationException("不允许上传扩展名为 " + extension + " 的文件。");
            }
            // A limit of zero or less means no size limit.
            if (config.FileSingleSizeLimit > 0 && file.ContentLength > config.FileSingleSizeLimit)
            {
                throw new InvalidOperationException("文件超过了大小限制。");
            }
        }

        public void AfterUpload(UploadFileContext context, UploadFilePathResult path)
        {
        }
    }
}
