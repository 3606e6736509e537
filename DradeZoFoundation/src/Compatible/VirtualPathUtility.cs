/*
 * Turns ~/ paths into paths under the current request's path base.
 */
using System;
using DradeZo.Foundation.Compatible;

namespace DradeZo.Foundation.Compatible
{
    /// <summary>
    /// 应用内虚拟路径（~/x）的转换
    /// </summary>
    public static class VirtualPathUtility
    {
        /// <summary>
        /// ~/x 转为以应用根路径开头的绝对路径；已是 /x 的原样返回
        /// </summary>
        public static string ToAbsolute(string virtualPath)
        {
            if (string.IsNullOrEmpty(virtualPath) || !virtualPath.StartsWith("~", StringComparison.Ordinal))
            {
                return virtualPath;
            }
            var pathBase = HttpContextTemp.Current?.Request.PathBase.Value ?? string.Empty;
            // With path base /site, ~/css/a.css gives /site/css/a.css; with no request the path
            // base is empty, giving /css/a.css, and ~ alone gives /site/.
            return pathBase.TrimEnd('/') + "/" + virtualPath.Substring(1).TrimStart('/');
        }
    }
}
