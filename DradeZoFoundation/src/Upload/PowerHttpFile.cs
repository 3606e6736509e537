/*
 * Carries a file's name, size, MIME type and content stream to the upload checks and processors.
 */
using System.IO;

namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 要保存的文件（上传的或下载到的）
    /// </summary>
    public class PowerHttpFile
    {
        public string FileName { get; set; }

        public long ContentLength { get; set; }

        public string ContentType { get; set; }

        /// <summary>
        /// 文件内容
        /// </summary>
        public Stream InputStream { get; set; }
    }
}
