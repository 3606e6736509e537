using System;
using System.IO;
using DradeZo.Foundation.Compatible;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 虚拟路径（~/x）转为物理路径
    /// </summary>
    public static class ServerHelper
    {
        private static IWebHostEnvironment Environment => HttpContextTemp.Current?.RequestServices.GetService<IWebHostEnvironment>();

        /// <summary>
        /// 由宿主设置的 Web 根目录（请求之外使用）
        /// </summary>
        public static string WebRootPath { get; set; }

        /// <summary>
        /// 由宿主设置的内容根目录（请求之外使用）
        /// </summary>
        public static string ContentRootPath { get; set; }

        private static string Map(string root, string path)
        {
            var relative = (path ?? string.Empty).TrimStart('~').TrimStart('/', '\\').Replace('\\', '/');
            var mapped = Path.Combine(root ?? AppContext.BaseDirectory, relative);
            // "~/" maps to the root with its trailing separator, so callers can append a name to it.
            return relative.Length == 0 ? mapped.TrimEnd('/') + "/" : mapped;
        }

        /// <summary>
        /// 相对于 Web 根目录（wwwroot）
        /// </summary>
        public static string HttpContextMapPath(string path)
        {
            return Map(Environment?.WebRootPath ?? WebRootPath, path);
        }

        /// <summary>
        /// 相对于内容根目录（视图所在）
        /// </summary>
        public static string HttpContextMapContentRootPath(string path)
        {
            return Map(Environment?.ContentRootPath ?? ContentRootPath, path);
        }

        /// <summary>
        /// 相对于 Web 根目录，请求之外也可用
        /// </summary>
        public static string HostingMapPath(string path)
        {
            return Map(WebRootPath ?? Environment?.WebRootPath, path);
        }
    }
}
