/*
 * Writes a downloaded file's stream to disk at the physical path chosen for it.
 */
using System.IO;
using DradeZo.Foundation.Provider;

namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 保存从远程地址下载到的文件
    /// </summary>
    public class RemoteDownloadFileProcessor : IUploadFileProcessor
    {
        private readonly PowerHttpFile httpFile;

        public RemoteDownloadFileProcessor(PowerHttpFile httpFile, UploadFileContext uploadFileContext, IWatermarkProvider watermarkProvider, IImageUtilitiesBuilderFactory imageUtilitiesBuilderFactory, WatermarkLogic watermarkLogic)
        {
            this.httpFile = httpFile;
        }

        public void Save(UploadFilePathResult path)
        {
            // Creates any missing parent directories and does nothing if they already exist.
            Directory.CreateDirectory(Path.GetDirectoryName(path.PhysicalPath));
            // File.Create overwrites a file already at this path.
            using var output = File.Create(path.PhysicalPath);
            // Copies from the stream's current position to its end.
            httpFile.InputStream.CopyTo(output);
        }
    }
}
