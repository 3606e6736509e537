/*
 * Makes a cropped thumbnail for a site-relative image, writing it beside the source file and
 * reusing it on later calls unless regeneration is asked for.
 */
using System.IO;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Web;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Processing;

namespace DradeZo.Foundation.Utilities
{
    /// <summary>
    /// 缩略图：站内图片按宽高生成缩略图文件（原文件名后加 _宽x高），返回其地址；站外图片、找不到的文件及宽高为 0 时返回原地址
    /// </summary>
    public class ImageHelperExtend : IInjectedService
    {
        /// <param name="url">图片地址（站内为以 / 开头的路径）</param>
        /// <param name="width">宽</param>
        /// <param name="height">高</param>
        /// <param name="resizeModelType">缩放方式</param>
        /// <param name="regenerate">已有缩略图时是否重新生成</param>
        public string Thumbnail(string url, int width, int height, ResizeModelType resizeModelType, bool regenerate)
        {
            // Only paths starting with a single slash are handled; a leading // is a
            // protocol-relative address off the site.
            if (string.IsNullOrEmpty(url) || width <= 0 || height <= 0 || !url.StartsWith("/") || url.StartsWith("//"))
            {
                return url;
            }
            var path = ServerHelper.HttpContextMapPath(url.Split('?')[0]);
            if (!File.Exists(path))
            {
                return url;
            }
            var extension = Path.GetExtension(path);
            var suffix = "_" + width + "x" + height;
            // Example: /img/a.jpg at 200 by 100 gives a_200x100.jpg in the same folder.
            var thumbnailPath = path.Substring(0, path.Length - extension.Length) + suffix + extension;
            if (regenerate || !File.Exists(thumbnailPath))
            {
                using var image = Image.Load(path);
                // Crop fills the exact size, cutting off whatever falls outside the target aspect
                // ratio.
                image.Mutate(x => x.Resize(new ResizeOptions { Size = new Size(width, height), Mode = ResizeMode.Crop }));
                image.Save(thumbnailPath);
            }
            var urlPath = url.Split('?')[0];
            var urlExtension = Path.GetExtension(urlPath);
            // The returned address drops the original query string.
            return urlPath.Substring(0, urlPath.Length - urlExtension.Length) + suffix + urlExtension;
        }
    }
}
