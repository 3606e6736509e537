/*
 * Fetches a remote file and, only when the response reports an image content type, saves it under
 * the site's UploadFiles folder and returns its site-relative path. Current holds a replaceable
 * instance.
 */
using System;
using System.IO;
using System.Net;
using System.Web.Hosting;

namespace DradeZo.Foundation.Down
{
    /// <summary>
    /// 下载的结果：成功时 Path 为站内地址
    /// </summary>
    public class DownloadResult
    {
        public bool IsSuccess { get; set; }

        public string Path { get; set; }
    }

    /// <summary>
    /// 把远程文件下载到站点的 UploadFiles/{键}/ 目录
    /// </summary>
    public class DownloadProviders
    {
        public static DownloadProviders Current { get; set; } = new DownloadProviders();

        /// <summary>
        /// 下载图片；不是图片或下载失败时 IsSuccess 为 false
        /// </summary>
        public virtual DownloadResult DownloadImage(string url, string key)
        {
            using (var client = new WebClient())
            {
                byte[] data = client.DownloadData(url);
                string type = client.ResponseHeaders?[HttpResponseHeader.ContentType] ?? string.Empty;
                // The check runs after the whole body has been downloaded. A missing Content-Type
                // header counts as empty and is rejected.
                if (!type.StartsWith("image/", StringComparison.OrdinalIgnoreCase))
                {
                    return new DownloadResult { IsSuccess = false };
                }
                // The extension is the subtype without its parameters. For example, "image/jpeg;
                // charset=x" gives a 32-hex-digit random name ending in ".jpeg".
                string name = Guid.NewGuid().ToString("N") + "." + type.Substring("image/".Length).Split(';')[0].Trim();
                string virtualPath = "/UploadFiles/" + key + "/" + name;
                // MapPath returns null outside an ASP.NET host, and the folder then falls back to
                // the application base directory.
                string folder = HostingEnvironment.MapPath("~/UploadFiles/" + key) ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UploadFiles", key);
                Directory.CreateDirectory(folder);
                File.WriteAllBytes(Path.Combine(folder, name), data);
                return new DownloadResult { IsSuccess = true, Path = virtualPath };
            }
        }
    }
}
