/*
 * Runs one upload in a fixed order: the before-check may throw and stop everything, then the save
 * location is built from the provider's resolved path rule plus the original extension, the
 * processor writes the file, the after-hook runs, and the result is logged and returned.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Extensions.Logging;

namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 上传一个文件：检查、定位、保存
    /// </summary>
    public class UploadFileLogic
    {
        private readonly UploadFileContext context;
        private readonly IUploadFileProcessor processor;
        private readonly IBeforeUploadProvider beforeUploadProvider;
        private readonly IAfterUploadProvider afterUploadProvider;
        private readonly ILogger<UploadFileLogic> logger;

        public UploadFileLogic(UploadFileContext context, IUploadFileProcessor processor, IBeforeUploadProvider beforeUploadProvider, IAfterUploadProvider afterUploadProvider, ILogger<UploadFileLogic> logger)
        {
            this.context = context;
            this.processor = processor;
            this.beforeUploadProvider = beforeUploadProvider;
            this.afterUploadProvider = afterUploadProvider;
            this.logger = logger;
        }

        /// <summary>
        /// 按上传路径规则得出的保存位置：规则的最后一段为文件名（不含扩展名），扩展名取原文件的
        /// </summary>
        public UploadFilePathResult GetFileFullPath(PowerHttpFile file)
        {
            // Example: rule {SiteIdentifier}/doc/{Guid} with site Default and file Report.PDF
            // resolves to Default/doc/ plus 32 hex digits, then .pdf is appended; backslashes
            // become slashes and outer slashes are trimmed.
            var resolved = context.UploadProvider.ResolveUploadPath(context.UploadConfig.UploadPathRule, context.UploadRuleKeys).Replace('\\', '/').Trim('/');
            // A file name without an extension gets nothing appended.
            var relativePath = resolved + Path.GetExtension(file.FileName)?.ToLowerInvariant();
            return new UploadFilePathResult
            {
                RelativePath = relativePath,
                FileName = Path.GetFileName(relativePath),
                PhysicalPath = Path.Combine(context.UploadPhysicalDirectory, relativePath)
            };
        }

        /// <summary>
        /// 上传文件，返回保存位置；不允许的文件抛出 <see cref="InvalidOperationException"/>
        /// </summary>
        public UploadFilePathResult Upload(PowerHttpFile file)
        {
            // Runs first so a rejected file never gets a path or a write.
            beforeUploadProvider.BeforeUpload(context, file);
            var path = GetFileFullPath(file);
            processor.Save(path);
            afterUploadProvider.AfterUpload(context, path);
            logger?.LogInformation("上传文件 {FileName} 保存为 {Path}", file.FileName, path.RelativePath);
            return path;
        }
    }
}
