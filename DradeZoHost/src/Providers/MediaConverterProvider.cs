using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Upload;

namespace DradeZo.Host.Providers
{
    /// <summary>
    /// Stand-in for the media-conversion server (not available here): no video is converted, so contents keep the
    /// addresses they were saved with; the video addresses of a text are read from it.
    /// </summary>
    public class MediaConverterProvider : IMediaConverterProvider
    {
        private static readonly Regex VideoSource = new Regex("<(?:video|source|embed)[^>]*?\\ssrc\\s*=\\s*[\"']([^\"']+)[\"']", RegexOptions.IgnoreCase);

        public UploadFileContext GetUploadFileContext() => null;

        public string GetRelativePath(string path, UploadFileContext context) => path;

        /// <summary>
        /// 视频地址：正文中视频标签的 src，或单独的地址（逗号或竖线分隔）
        /// </summary>
        public List<string> GetVideoUrlList(string content)
        {
            if (string.IsNullOrWhiteSpace(content))
            {
                return new List<string>();
            }
            var sources = VideoSource.Matches(content).Select(m => m.Groups[1].Value).ToList();
            return sources.Count > 0 ? sources : content.Split(',', '|').Select(u => u.Trim()).Where(u => u.Length > 0).ToList();
        }

        public void RemoteConvertVideoToMp4<TModel>(TModel model)
        {
        }

        public void ReplaceVideoRate<TModel>(TModel model, string content)
        {
        }
    }
}
