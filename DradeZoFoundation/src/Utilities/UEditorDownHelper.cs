/*
 * Finds remote image URLs in a model's string Content property, downloads each one through the
 * injected IDownloadProvider, and writes the content back with each downloaded URL replaced by the
 * returned local path. Content is found by reflection on the runtime type, so a model without a
 * string Content property has nothing collected. DownFiles and DownImage gather the http and https
 * img sources and pass them to the list overload of DownImageVideoFile, which returns the failure
 * messages. DownImage throws those messages as one exception unless errors are ignored.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Threading;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Down;
using HtmlAgilityPack;

namespace DradeZo.Foundation.Utilities
{
    /// <summary>
    /// 把内容正文（模型的 Content 属性）中引用的站外图片、视频与文件下载到上传目录，并把地址换为本地地址
    /// </summary>
    public class UEditorDownHelper : IInjectedService
    {
        private readonly IDownloadProvider downloadProvider;

        public UEditorDownHelper(IDownloadProvider downloadProvider)
        {
            this.downloadProvider = downloadProvider;
        }

        private static PropertyInfo ContentProperty(Type type)
        {
            // GetProperty with a return type matches only a public property named Content of type
            // string. A Content property of any other type gives null, and the get and set then do
            // nothing.
            return type.GetProperty("Content", typeof(string));
        }

        private static string GetContent<T>(T model)
        {
            return model == null ? null : ContentProperty(model.GetType())?.GetValue(model) as string;
        }

        private static void SetContent<T>(T model, string content)
        {
            ContentProperty(model.GetType())?.SetValue(model, content);
        }

        /// <summary>
        /// 正文中站外图片的地址
        /// </summary>
        private static List<string> GetOutsideImageUrls(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return new List<string>();
            }
            var document = new HtmlDocument();
            document.LoadHtml(content);
            // SelectNodes returns null, not an empty collection, when nothing matches; hence the
            // fallback. Only absolute http and https sources count, so relative, protocol-relative
            // and data sources stay as they are. Distinct compares exactly, so URLs that differ
            // only in case are kept apart.
            return (document.DocumentNode.SelectNodes("//img[@src]") ?? Enumerable.Empty<HtmlNode>())
                .Select(n => n.GetAttributeValue("src", string.Empty))
                .Where(src => src.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || src.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// 下载正文中的站外图片；uploadProviderKey 为空时用 “{模型名}ContentImage”
        /// </summary>
        public void DownFiles<T>(T model, string uploadProviderKey = null, NameValueCollection nameValueCollection = null)
        {
            // Uses no pause and does not ignore errors. A failed download throws only after every
            // URL has been tried and the successful replacements are already written to the model.
            DownImage(model, uploadProviderKey, 0, nameValueCollection, false);
        }

        /// <summary>
        /// 下载正文中的站外图片，每次下载间隔 intervalTime 毫秒；ignoreError 为 false 时下载失败抛出异常
        /// </summary>
        public void DownImage<T>(T model, string uploadProviderKey, int intervalTime, NameValueCollection uploadRuleKeys, bool ignoreError)
        {
            var content = GetContent(model);
            var urls = GetOutsideImageUrls(content);
            if (urls.Count == 0)
            {
                return;
            }
            // The default key uses the name of the generic argument T, not of the runtime type:
            // for T Article the key is "ArticleContentImage".
            var message = DownImageVideoFile(model, uploadProviderKey ?? typeof(T).Name + "ContentImage", urls, intervalTime, uploadRuleKeys);
            if (!ignoreError && !string.IsNullOrEmpty(message))
            {
                throw new InvalidOperationException(message);
            }
        }

        /// <summary>
        /// 下载 files 中的地址（键为正文中的占位，值为文件地址），把正文中的占位换为本地地址；返回失败的说明
        /// </summary>
        public string DownImageVideoFile<T>(T model, string uploadProviderKey, Dictionary<string, string> files, NameValueCollection uploadRuleKeys)
        {
            var content = GetContent(model) ?? string.Empty;
            var message = string.Empty;
            foreach (var file in files)
            {
                // Keys are the texts replaced in the content and values are the addresses
                // downloaded, so a placeholder can differ from its source. A failed download
                // leaves its key in the content. There is no pause between downloads here.
                var result = downloadProvider.DownloadImage(file.Value, uploadProviderKey, uploadRuleKeys);
                if (result.IsSuccess)
                {
                    content = content.Replace(file.Key, result.Path);
                }
                else
                {
                    // Each failure adds one line ending in CRLF. An empty result means every
                    // download succeeded.
                    message += "下载 " + file.Value + " 失败：" + result.Message + "\r\n";
                }
            }
            SetContent(model, content);
            return message;
        }

        /// <summary>
        /// 下载 urls 中的地址，把正文中的地址换为本地地址，每次下载间隔 intervalTime 毫秒；返回失败的说明
        /// </summary>
        public string DownImageVideoFile<T>(T model, string uploadProviderKey, List<string> urls, int intervalTime, NameValueCollection uploadRuleKeys)
        {
            // Distinct before ToDictionary avoids a duplicate-key exception. Each URL maps to
            // itself, serving both as the download address and as the text to replace.
            var files = urls.Distinct().ToDictionary(u => u, u => u);
            var content = GetContent(model) ?? string.Empty;
            var message = string.Empty;
            foreach (var url in files.Keys)
            {
                var result = downloadProvider.DownloadImage(url, uploadProviderKey, uploadRuleKeys);
                if (result.IsSuccess)
                {
                    // Replace changes every occurrence, so an image used several times is
                    // downloaded once and all its references switch to the local path.
                    content = content.Replace(url, result.Path);
                }
                else
                {
                    message += "下载 " + url + " 失败：" + result.Message + "\r\n";
                }
                if (intervalTime > 0)
                {
                    // Blocks the calling thread after every download, the last one included: 5
                    // URLs with intervalTime 1000 add about 5 seconds.
                    Thread.Sleep(intervalTime);
                }
            }
            SetContent(model, content);
            return message;
        }
    }
}
