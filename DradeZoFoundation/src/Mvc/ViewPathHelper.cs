using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 视图路径的存储格式
    /// </summary>
    public static class ViewPathHelper
    {
        /// <summary>
        /// 视图文件路径（~/Views/站点标识/…、Views.Phone、Views.Pad 下的也一样）转为以站点标识开头的存储格式，如 SiteA/List.cshtml
        /// </summary>
        public static string RestoreIdentifier(string viewPath)
        {
            if (string.IsNullOrEmpty(viewPath))
            {
                return viewPath;
            }
            var path = viewPath.Replace('\\', '/').TrimStart('~').TrimStart('/');
            var slash = path.IndexOf('/');
            if (slash > 0 && path.Substring(0, slash).StartsWith("Views", StringComparison.OrdinalIgnoreCase))
            {
                path = path.Substring(slash + 1);
            }
            return path;
        }
    }
}
