/*
 * Holds the site root path and returns it with forward slashes and a trailing slash.
 */
using System;

namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 网站根目录的物理路径
    /// </summary>
    public static class StaticPathHelper
    {
        /// <summary>
        /// 由宿主设置为网站的 Web 根目录
        /// </summary>
        public static string RootPhysicalPath { get; set; } = AppContext.BaseDirectory;

        public static string GetRootPhysicalPath()
        {
            var root = RootPhysicalPath.Replace('\\', '/');
            // Example: C:\site becomes C:/site/.
            return root.EndsWith("/", StringComparison.Ordinal) ? root : root + "/";
        }
    }
}
