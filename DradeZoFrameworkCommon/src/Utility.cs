using System;
using System.IO;
using System.Web;

namespace DradeZo.Framework.Common
{
    /// <summary>
    /// 路径工具。
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// 相对地址加上 basePath；已是绝对地址（以 / 开头或含 ://）的原样返回。
        /// 如 ("/", "PayOnline/a.aspx") 得到 "/PayOnline/a.aspx"。
        /// </summary>
        public static string ConvertAbsolutePath(string basePath, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return basePath;
            }
            if (path.StartsWith("/", StringComparison.Ordinal) || path.IndexOf("://", StringComparison.Ordinal) >= 0)
            {
                return path;
            }
            return basePath + path;
        }

        /// <summary>
        /// 站点虚拟路径（如 "~/Config/a.config"，或相对于站点根目录的 "Config/a.config"）的物理路径；不在请求中时相对于程序目录。
        /// </summary>
        public static string ServerMapPath(string path)
        {
            if (HttpContext.Current != null)
            {
                return HttpContext.Current.Server.MapPath("~/" + path.TrimStart('~', '/', '\\'));
            }
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path.TrimStart('~', '/', '\\'));
        }
    }
}
