/*
 * Turns stored paths into page URLs. It first replaces the upload path marker, then resolves the
 * result to a content URL.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Utilities;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 存储的地址转为页面中使用的地址
    /// </summary>
    public class StringExtensionsHelper : IInjectedService
    {
        /// <summary>
        /// 上传文件的 $/ 路径换为上传目录的地址，~/ 路径换为站点根相对地址，其他原样返回
        /// </summary>
        public string ToUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                // Null or empty input is returned unchanged.
                return url;
            }
            return PathHelper.GetContentUrlAsync(PathHelper.ReplaceUploadPath(url));
        }
    }
}
