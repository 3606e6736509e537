/*
 * Downloads a file over HTTP and saves it through the upload pipeline. The response body is
 * wrapped as an in-memory upload file, and UploadFileLogic, built with the upload key's context
 * and the before/after upload providers, applies the key's rules and stores the file. The result
 * carries a "$/"-prefixed relative path. Errors are logged and returned as a failed result rather
 * than thrown.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net.Http;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Upload;
using Microsoft.Extensions.Logging;

namespace DradeZo.Foundation.Down
{
    /// <summary>
    /// 用 HTTP 下载文件，按上传键的设置检查并保存到上传目录
    /// </summary>
    public class HttpDownloadProvider : IDownloadProvider, IInjectedService
    {
        private readonly IHttpClientFactory httpClientFactory;
        private readonly IUploadProviderFactory uploadProviderFactory;
        private readonly IBeforeUploadProvider beforeUploadProvider;
        private readonly IAfterUploadProvider afterUploadProvider;
        private readonly ILogger<UploadFileLogic> logger;

        public HttpDownloadProvider(IHttpClientFactory httpClientFactory, IUploadProviderFactory uploadProviderFactory, IBeforeUploadProvider beforeUploadProvider, IAfterUploadProvider afterUploadProvider, ILogger<UploadFileLogic> logger)
        {
            this.httpClientFactory = httpClientFactory;
            this.uploadProviderFactory = uploadProviderFactory;
            this.beforeUploadProvider = beforeUploadProvider;
            this.afterUploadProvider = afterUploadProvider;
            this.logger = logger;
        }

        /// <summary>
        /// With no file name given, the name is taken from the URL path.
        /// </summary>
        public DownloadResult DownloadImage(string url, string uploadProviderKey, NameValueCollection uploadRuleKeys = null)
        {
            return Download(url, uploadProviderKey, uploadRuleKeys, null);
        }

        public DownloadResult DownLoadFileForDataCenter(string url, string uploadProviderKey, NameValueCollection uploadRuleKeys, string fileName)
        {
            return Download(url, uploadProviderKey, uploadRuleKeys, fileName);
        }

        private DownloadResult Download(string url, string uploadProviderKey, NameValueCollection uploadRuleKeys, string fileName)
        {
            // Empty or relative URLs fail before any request is made.
            if (string.IsNullOrWhiteSpace(url) || !Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                return new DownloadResult { IsSuccess = false, Message = "地址无效：" + url };
            }
            try
            {
                var client = httpClientFactory.CreateClient();
                // The async call is blocked on here, and the whole body is read into memory; the
                // response is disposed when the try block ends.
                using var response = client.GetAsync(uri).GetAwaiter().GetResult();
                // A non-success status throws HttpRequestException, which the catch turns into a
                // failed result.
                response.EnsureSuccessStatusCode();
                var bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                // LocalPath excludes the query string, so a path ending in /img/a.png?x=1 gives
                // a.png. ContentType is null when the response has no content-type header.
                var file = new PowerHttpFile
                {
                    FileName = string.IsNullOrEmpty(fileName) ? Path.GetFileName(uri.LocalPath) : fileName,
                    ContentLength = bytes.LongLength,
                    ContentType = response.Content.Headers.ContentType?.MediaType,
                    InputStream = new MemoryStream(bytes)
                };
                var context = new UploadFileContext(uploadProviderFactory, uploadProviderKey, uploadRuleKeys, false);
                var logic = new UploadFileLogic(context, new RemoteDownloadFileProcessor(file, context, null, null, null), beforeUploadProvider, afterUploadProvider, logger);
                var saved = logic.Upload(file);
                // The "$/" prefix marks the path as relative to the upload directory.
                return new DownloadResult { IsSuccess = true, Path = "$/" + saved.RelativePath };
            }
            catch (Exception ex)
            {
                // Every exception, including one from the upload checks, is logged and turned into
                // a failure carrying its message.
                logger.AddFileLog(ex, "下载失败：" + url);
                return new DownloadResult { IsSuccess = false, Message = ex.Message };
            }
        }
    }
}
