/*
 * Plain settings for a file upload field, serialized with Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 文件上传设置
    /// </summary>
    public class UploadFileConfig : IUploadConfig
    {
        public bool EnableUpload { get; set; }

        public string Extensions { get; set; }

        public long FileSingleSizeLimit { get; set; }

        public string UploadPathRule { get; set; }

        /// <summary>
        /// Left out of JSON, so it is neither saved with nor loaded from stored settings.
        /// </summary>
        [JsonIgnore]
        public string UploadPathPrefix { get; set; }
    }
}
