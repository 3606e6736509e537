/*
 * Imports an article's embedded media and featured image into site storage, and supports
 * related-content cleanup, import history, comment checks and static page refresh for the article
 * API. UploadContent pulls resource references out of the article body with a caller-supplied
 * pattern and resolves each against the import setting's FileHost. It sizes each file over HTTP or
 * from disk and classifies it as image, video or attachment, first by extension and then by
 * Content-Disposition or leading bytes. It then either rewrites the body and hands the URLs to
 * uEditorDownHelper in "web" mode, or copies each file through LocalCopy in "local" mode. Errors
 * are collected as text rather than thrown, and the hex helpers at the end back the leading-byte
 * detection.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;


using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.IPLimit;
using System.Web;
using Microsoft.AspNetCore.Hosting;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.ViewModel;
using Microsoft.Extensions.DependencyInjection;
using System.Text.Json;
using System.Dynamic;
using Microsoft.Extensions.Caching.Memory;
using AutoMapper;
using DradeZo.Foundation;
using System.Net.Http.Headers;
using System.ComponentModel.DataAnnotations;
using DradeZo.Modules.DepartmentManage.Services;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using System.Net.Http;

namespace DradeZo.Modules.ContentManage.Api
{
    public partial class ArticleController : BaseContentController<Article, ArticleLogic, ArticleHistory, ArticleHistoryLogic>
    {
        /// <summary>
        /// 上传内容中的图片
        /// </summary>
        /// <param name="article">文章</param>
        /// <param name="setting">导入设置</param>
        /// <param name="siteId">站点ID</param>
        /// <param name="regex">图片匹配模式</param>
        /// <param name="articleContentImageExtensions">文章内容允许上传的图片类型</param>
        /// <param name="articleContentVideoExtensions">文章内容允许上传的视频类型</param>
        /// <param name="articleContentFileExtensions">文章内容允许上传的附件类型</param>
        /// <param name="articleContentImageSize">文章内容允许上传的图片大小</param>
        /// <param name="articleContentVideoSize">文章内容允许上传的视频大小</param>
        /// <param name="articleContentFileSize">文章内容允许上传的附件大小</param>
        /// <param name="message">上传结果字符串</param>
        /// <returns></returns>
        private string UploadContent(Article article, ImportSettingViewModel setting, int siteId, string regex,
             string[] articleContentImageExtensions, string[] articleContentVideoExtensions, string[] articleContentFileExtensions,
             long articleContentImageSize, long articleContentVideoSize, long articleContentFileSize, ref string message)
        {
            // The same error text goes into two places: fileMassage is returned and holds only
            // this article's errors, while message is a ref string the caller can keep appending
            // to across several articles.
            var fileMassage = string.Empty;
            // A missing site makes site.SiteId throw here, before either try block, so that
            // exception reaches the caller instead of being added to the messages.
            var site = siteLogic.GetEntity(s => s.SiteId == siteId);
            // Passed unchanged to LocalCopy and DownImageVideoFile so that copied files are placed
            // under this site's id and identifier.
            NameValueCollection folderInfo = new NameValueCollection
            {
                { "SiteId",site.SiteId.ToString()},
                { "SiteIdentifier",site.Identifier}
            };

            try
            {
                if (!string.IsNullOrEmpty(article.Content))
                {
                    // The whole text of each match is kept, so quotes captured by the pattern stay
                    // in it until they are stripped below.
                    var matches = Regex.Matches(article.Content, regex, RegexOptions.IgnoreCase);
                    List<string> contentPhotoList = new List<string>();
                    foreach (Match match in matches)
                    {
                        contentPhotoList.Add(match.ToString());
                    }

                    // Duplicates are dropped so each reference is sized and copied once;
                    // string.Replace later rewrites every occurrence of it anyway.
                    var list = contentPhotoList.Distinct().ToList();

                    // Keyed by the resolved URL; the value holds the sniffed file type, or is
                    // empty when the extension alone decided the category.
                    Dictionary<string, string> imageDic = new Dictionary<string, string>();
                    Dictionary<string, string> videoDic = new Dictionary<string, string>();
                    Dictionary<string, string> fileDic = new Dictionary<string, string>();

                    foreach (var h in list)
                    {
                        string hFile = string.Empty;
                        // Quotes are stripped so that both the extension parsing and the later
                        // Replace work on the bare path.
                        string h1 = h.Replace("\"", string.Empty).Replace("'", string.Empty);
                        if (!h1.Contains("?"))
                        {
                            // Takes the text after the last dot, so "/up/a.JPG" gives "JPG"; with
                            // no dot, LastIndexOf returns -1 and the whole string is kept. The
                            // array Contains checks below compare case-sensitively.
                            hFile = h1.Substring(h1.LastIndexOf('.') + 1, h1.Length - h1.LastIndexOf('.') - 1);//获取文件类型
                        }
                        else
                        {
                            // Captures the dot-free run between a dot and the question mark, so
                            // "/up/a.png?v=2" gives "png".
                            var regStr = @"(?<=\.)((?!\.).)*(?=\?)";//带?识别符的url
                            hFile = Regex.Match(h1, regStr, RegexOptions.IgnoreCase).Value;
                        }

                        string h1FileType = string.Empty;

                        string getUrl = string.Empty;

                        //http开头且不含文件主机地址的资源，不进行下载
                        if (!CheckUrl(h1))
                        {
                            // Absolute http/https URLs, "#" and base64 data images are skipped
                            // unless their text contains the file host.
                            if (h1.IndexOf(setting.FileHost) < 0)
                            {
                                continue;
                            }
                        }

                        // Relative paths get the host prepended, so "/up/a.png" becomes FileHost +
                        // "/up/a.png"; text that already contains the host is used as is.
                        getUrl = h1.IndexOf(setting.FileHost) >= 0 ? h1 : setting.FileHost + h1;
                        try
                        {
                            //获取网络文件大小
                            bool isDown = false;
                            long fileSize = 0;
                            // The "https" test is redundant, because any string starting with
                            // "https" also starts with "http".
                            var isHttp = getUrl.StartsWith("http") || getUrl.StartsWith("https");
                            HttpResponseMessage response = null;
                            if (isHttp)
                            {
                                // The GET is run synchronously through .Result, and its response
                                // is kept so that the headers and body can be used for type
                                // detection below.
                                var client = httpClientFactory.CreateClient();

                                //创建请求消息
                                var request = new HttpRequestMessage(HttpMethod.Get, getUrl);

                                //发送请求消息，并获取响应消息
                                response = client.GetAsync(getUrl).Result;
                                // A missing Content-Length counts as 0, which passes every size
                                // limit.
                                fileSize = response.Content.Headers.ContentLength ?? 0;
                            }
                            else
                            {
                                var f = new FileInfo(getUrl);
                                // A local path must resolve inside the FileHost directory and
                                // exist; otherwise it is logged as a wrong path and skipped
                                // without reading the disk.
                                if (IsInFileHost(getUrl, setting.FileHost) && f.Exists)
                                    fileSize = f.Length;
                                else
                                {
                                    fileMassage += $" \r\n错误路径：{getUrl}";
                                    message += $" \r\n错误路径：{getUrl}";
                                    continue;
                                }
                            }

                            // Categories are tried in the order image, video, attachment, and the
                            // first match wins. An oversized file still sets h1FileType but leaves
                            // isDown false, so it is not queued.
                            if (articleContentImageExtensions.Contains(hFile))
                            {
                                h1FileType = "Image";
                                if (fileSize <= articleContentImageSize)
                                {
                                    imageDic.Add(getUrl, string.Empty);
                                    isDown = true;
                                }
                            }
                            else if (articleContentVideoExtensions.Contains(hFile))
                            {
                                h1FileType = "Video";
                                if (fileSize <= articleContentVideoSize)
                                {
                                    videoDic.Add(getUrl, string.Empty);
                                    isDown = true;
                                }
                            }
                            else if (articleContentFileExtensions.Contains(hFile))
                            {
                                h1FileType = "File";
                                if (fileSize <= articleContentFileSize)
                                {
                                    fileDic.Add(getUrl, string.Empty);
                                    isDown = true;
                                }
                            }
                            else
                            {
                                // The extension matched no allowed list, so the type is taken from
                                // the Content-Disposition filename, or from the file's first bytes
                                // when that header gives nothing.
                                var getType = string.Empty;
                                if (isHttp)
                                {
                                    if (response != null)
                                    {
                                        getType = GetFileTypeByContentDisposition(response);
                                        if (string.IsNullOrEmpty(getType))
                                        {
                                            // The sniffed stream is the body of the response
                                            // already fetched above, so no second request is made.
                                            var stream = response.Content.ReadAsStreamAsync().Result;
                                            getType = GetFileTypeByStream(stream);
                                        }
                                    }

                                }
                                else
                                {
                                    // The file's existence and location were checked above, so
                                    // opening it here reads only a path under FileHost.
                                    using (FileStream fs = new FileStream(getUrl, FileMode.Open))
                                    {
                                        getType = GetFileTypeByStream(fs);
                                    }
                                }

                                // The same three-way choice as above, but driven by the detected
                                // type; that type is stored as the dictionary value so the
                                // downloader knows what it received.
                                if (articleContentImageExtensions.Contains(getType))
                                {
                                    h1FileType = "Image";
                                    if (fileSize <= articleContentImageSize)
                                    {
                                        imageDic.Add(getUrl, getType);
                                        isDown = true;
                                    }
                                }
                                else if (articleContentVideoExtensions.Contains(getType))
                                {
                                    h1FileType = "Video";
                                    if (fileSize <= articleContentVideoSize)
                                    {
                                        videoDic.Add(getUrl, getType);
                                        isDown = true;
                                    }
                                }
                                else if (articleContentFileExtensions.Contains(getType))
                                {
                                    h1FileType = "File";
                                    if (fileSize <= articleContentFileSize)
                                    {
                                        fileDic.Add(getUrl, getType);
                                        isDown = true;
                                    }
                                }
                            }
                            // In local mode, anything not accepted (unknown type or over the
                            // limit) is left untouched. In web mode the loop carries on, so the
                            // body link is still rewritten.
                            if (setting.FileType.ToLower() == "local" && !isDown)
                            {
                                continue;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure on one reference, including Dictionary.Add throwing when
                            // two references resolve to the same URL, is recorded and the loop
                            // moves to the next reference.
                            fileMassage += $" \r\n错误路径：{getUrl}" + "\r\n" + ex.Message + "\r\n";
                            message += $" \r\n错误路径：{getUrl}" + "\r\n" + ex.Message + "\r\n";
                            continue;
                        }
                        // Only relative references are rewritten. Absolute URLs under the host are
                        // left in the body as they are, though in web mode they still sit in the
                        // download dictionaries.
                        if (CheckUrl(h1))
                        {
                            //如果是web替换内容中的img url
                            if (setting.FileType.ToLower() == "web")
                            {
                                // Points the body at the full host URL; the actual fetching of the
                                // queued URLs happens in one batch after the loop.
                                article.Content = article.Content.Replace(h1, getUrl);
                            }
                            else
                            {
                                var downErrorTips = string.Empty;
                                // LocalCopy returns the updated body, presumably with h1 swapped
                                // for the copied file's location, and reports its own failures
                                // through downErrorTips rather than by throwing.
                                article.Content = LocalCopy(getUrl, "ArticleContent" + h1FileType, folderInfo, h1FileType.ToLower(), hFile, ImportContent, ref downErrorTips, article.Content, h1);
                                if (!string.IsNullOrEmpty(downErrorTips))
                                {
                                    fileMassage += $"上传文章 {article.Title} 内容url时出错: {downErrorTips}" + "\r\n";
                                    message += $"上传文章 {article.Title} 内容url时出错: {downErrorTips}" + "\r\n";
                                }
                            }
                        }
                    }

                    // Web mode downloads in batches, one call per non-empty category, with each
                    // category mapped to its own folder key; the text each call returns is added
                    // to the messages.
                    if (setting.FileType.ToLower() == "web")
                    {
                        if (imageDic.Any())
                        {
                            var result = uEditorDownHelper.DownImageVideoFile(article, "ArticleContentImage", imageDic, folderInfo);
                            fileMassage += result;
                            message += result;
                        }

                        if (videoDic.Any())
                        {
                            var result = uEditorDownHelper.DownImageVideoFile(article, "ArticleContentVideo", videoDic, folderInfo);
                            fileMassage += result;
                            message += result;
                        }

                        if (fileDic.Any())
                        {
                            var result = uEditorDownHelper.DownImageVideoFile(article, "ArticleContentFile", fileDic, folderInfo);
                            fileMassage += result;
                            message += result;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This outer catch keeps a failure in the body stage from stopping the featured
                // image stage below.
                fileMassage += $" 上传文章 {article.Title} 内容url时出错: {ex.Message}" + "\r\n";
                message += $" 上传文章 {article.Title} 内容url时出错: {ex.Message}" + "\r\n";
            }

            try
            {
                if (!string.IsNullOrEmpty(article.FeaturedImage))
                {

                    // The featured image follows the same host rules as body links, except that
                    // URLs off the host are always downloaded directly.
                    var h = article.FeaturedImage;
                    // Relative paths and paths containing the host are resolved through FileHost;
                    // everything else goes to DownloadFeaturedImage.
                    if (CheckUrl(h) || h.IndexOf(setting.FileHost) >= 0)
                    {
                        h = h.IndexOf(setting.FileHost) >= 0 ? h : setting.FileHost + h;

                        // Same last-dot rule as for body links, so ".../cover.png" gives "png". A
                        // query string is not removed here.
                        var tag = h.Substring(h.LastIndexOf('.') + 1, h.Length - h.LastIndexOf('.') - 1);//获取图片 类型
                        // In web mode the prefixed h is never written back, so the featured image
                        // keeps its original value.
                        if (setting.FileType.ToLower() == "local")
                        {
                            var fileTips = string.Empty;
                            // Non-http paths must fall inside the FileHost directory, the same
                            // containment check used for body files.
                            if (!h.StartsWith("http") && !IsInFileHost(h, setting.FileHost))
                            {
                                fileTips = $"错误路径：{h}";
                            }
                            else
                            {
                                // The empty content and original-text arguments make LocalCopy
                                // return the new image location rather than a rewritten body.
                                article.FeaturedImage = LocalCopy(h, "ArticleContentImage", folderInfo, "image", tag, "FeaturedImage", ref fileTips, "", "");
                            }
                            if (!string.IsNullOrEmpty(fileTips))
                            {
                                fileMassage += $" 上传文章 {article.Title} 文章图片url时出错: {fileTips}" + "\r\n";
                                message += $" 上传文章 {article.Title} 文章图片url时出错: {fileTips}" + "\r\n";
                            }
                        }
                    }
                    else
                    {
                        // Absolute URLs off the host, "#" and base64 values reach this branch.
                        article.FeaturedImage = DownloadFeaturedImage(h, folderInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                fileMassage += $" 上传文章 {article.Title} 文章图片url时出错: {ex.Message}" + "\r\n";
                message += $" 上传文章 {article.Title} 文章图片url时出错: {ex.Message}" + "\r\n";
            }


            // Failures are reported only as text; the article itself was changed in place through
            // its Content and FeaturedImage properties.
            return fileMassage;
        }
        /// <summary>
        /// 检查本地文件路径是否位于文件主机目录内
        /// </summary>
        private bool IsInFileHost(string path, string fileHost)
        {
            // An empty host is treated as the current working directory. Both paths are made
            // absolute, so ".." segments are resolved before the prefix test.
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(fileHost) ? "." : fileHost);
            // The trailing separator stops a sibling folder from matching: with a host of
            // "/data/host", "/data/host2/a.png" fails because the base becomes "/data/host/".
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            var fullPath = Path.GetFullPath(path);
            // The comparison ignores case, so paths that differ only in letter case count as
            // inside.
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 检查图片路径是否符合导入要求
        /// </summary>
        private bool CheckUrl(string url)
        {
            // Returns true only for relative or local paths: "/up/a.png" gives true, while
            // "https:..." or "#" gives false, as does anything matching Base64ImgReg.
            if (!url.StartsWith("http:") && !url.StartsWith("https:") && url != "#" && !Regex.IsMatch(url, Base64ImgReg))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 清除相关内容所改变的关联信息数量
        /// </summary>
        /// <param name="contentId"></param>
        /// <param name="moldId"></param>
        private void CleanRelationCount(int contentId, int moldId)
        {
            var relatedContentRelationLogic = this.relatedContentRelationLogic;
            // First removes the relations in which this content is the source.
            this.relatedContentRelationLogic.BatchDelete(n => n.ContentId == contentId && n.MoldId == moldId);
            // ToList materialises the reverse relations before the delete on the next line; the
            // recount loop needs them after they are gone from storage.
            var models = relatedContentRelationLogic.GetMany(n => n.RelateMoldId.Value == moldId && n.RelateContentId.Value == contentId).ToList();
            relatedContentRelationLogic.BatchDelete(n => n.RelateMoldId.Value == moldId && n.RelateContentId.Value == contentId);
            foreach (var items in models)
            {
                // Counts what the other content still has left after the deletes, and that count
                // becomes its corrected reverse relation count.
                var count = relatedContentRelationLogic.Count(n => n.MoldId == items.MoldId && n.ContentId == items.ContentId);//重新计算相关数量
                ModifyReverseListRelationCount(items, count);
            }
        }

        /// <summary>
        /// 修正反向相关数量
        /// </summary>
        /// <param name="model"></param>
        /// <param name="relationCount"></param>
        private void ModifyReverseListRelationCount(RelatedContentRelation model, int relationCount)
        {
            // Delegates to the shared content logic helper; this wrapper adds no logic of its own.
            this.baseContentLogicHelper.ModifyReverseListRelationCount(model, relationCount);
        }

        /// <summary>
        /// 导入记录
        /// </summary>
        /// <param name="articleImportHistoryLogic"></param>
        /// <param name="contentId"></param>
        /// <param name="failMessage"></param>
        /// <param name="operationType"></param>
        /// <param name="operationResult"></param>
        /// <param name="title"></param>
        /// <param name="siteId"></param>
        private void AddArticleImportHistory(ArticleImportHistory articleImportHistory, ArticleImportHistoryLogic articleImportHistoryLogic, int contentId, string failMessage, OperationType operationType, ImportStatus operationResult, string title = "", int siteId = 0)
        {
            // Fills in the entity the caller passes and then saves it. Title defaults to empty and
            // SiteId to 0 when they are not supplied.
            articleImportHistory.OperationType = operationType;
            articleImportHistory.OperationResult = operationResult;
            articleImportHistory.FailMessage = failMessage;
            articleImportHistory.ContentId = contentId;
            // Stamped with local server time, not UTC.
            articleImportHistory.OperationTime = DateTime.Now;
            articleImportHistory.Title = title;
            articleImportHistory.SiteId = siteId;
            articleImportHistoryLogic.Add(articleImportHistory);
        }

        /// <summary>
        /// 验证当前评论对象的合法性
        /// </summary>
        /// <param name="articleComment">评论对象</param>
        /// <param name="siteId">请求操作的站点Id</param>
        /// <returns></returns>
        private WebApiCheckResult CheckArticleComment(ArticleComment articleComment, int siteId)
        {
            // The checks run in a fixed order and the first failure is returned: the null comment,
            // then the site id, article existence, comment switches and status, node site, and
            // finally the posting interval.
            if (articleComment == null)
            {
                return new WebApiCheckResult(false, WebApiStatusCode.ParameterRequired);
            }

            WebApiCheckResult result = ContentApiValidationHelper.CheckSiteId(siteId);
            if (!result.Result)
                return result;

            //获取文章
            Article article = this.articleService.GetEntity(articleComment.SourceId);
            // A missing article is reported as comments not enabled, rather than as a not-found
            // code.
            if (article == null)
            {
                return new WebApiCheckResult(false, WebApiStatusCode.NoEnableComment);
            }
            //根据站点ID读取对应的配置
            var config = siteContentManageConfigService.GetEntity(pi => pi.SiteId == siteId);
            //获取是否启用评论配置（站点内容管理的配置中的评论设置）
            bool enableComment = config == null ? false : config.EnabledComment;

            //获取栏目
            Node node = this.nodeService.GetEntity(article.NodeId.Value);

            //判断是否允许评论
            if (!enableComment || !article.EnabledComment || !node.EnabledComment || article.Status != Status.Approve)
            {
                // Commenting needs all of these: the site config switch (treated as off when there
                // is no config row), the article switch, the node switch, and an approved article.
                // Article.NodeId.Value throws when the node id is null.
                return new WebApiCheckResult(false, WebApiStatusCode.NoEnableComment);
            }

            // A site id in the request that differs from the node's site is rejected, even when
            // every comment switch is on.
            if (node.SiteId != siteId)
            {
                return new WebApiCheckResult(false, WebApiStatusCode.请求操作的站点Id与栏目本身的Id不一致);
            }

            var service = articleCommentService;
            //判断评论提交时间和距离上次评论时间小于5秒
            var onlineComment = service.GetAll().Where(pi => pi.SourceId == articleComment.SourceId && pi.IpAddress == articleComment.IpAddress).OrderByDescending(pi => pi.CommentId).FirstOrDefault();
            // The most recent comment, meaning the one with the highest CommentId, from the same
            // IP on the same article blocks a new one for 5 seconds. For example, a comment 3
            // seconds later is rejected, and one 6 seconds later is allowed.
            if (onlineComment != null && (DateTime.Now - onlineComment.CreateTime).TotalSeconds <= 5)
            {
                return new WebApiCheckResult(false, WebApiStatusCode.评论内容发布间隔时间过短);
            }

            return WebApiCheckResult.GetOkResult();
        }

        /// <summary>
        /// Sorts the updated articles' nodes into two groups and refreshes each group differently;
        /// a null or empty list does nothing.
        /// </summary>
        private void UpdateStaticHtml(List<Article> updateArticles, string creator, string action)
        {
            if (updateArticles != null && updateArticles.Any())
            {
                // Node ids are not de-duplicated, so one node can be looked up and added several
                // times; the later Distinct on SiteId keeps the site loops from repeating.
                var nodeIds = updateArticles.Select(x => x.NodeId).ToList();

                List<Node> dynamicNodes = new List<Node>();
                List<Node> staticNodes = new List<Node>();

                #region 分类

                // The node and site lookups are assumed to succeed, since node.IPLimit and
                // site.IPLimit are read without a null check.
                foreach (var nodeId in nodeIds)
                {
                    var node = this.nodeLogic.GetEntity(x => x.NodeId == nodeId);
                    IPLimitViewModel modal = new IPLimitViewModel();
                    if (!string.IsNullOrEmpty(node.IPLimit))
                    {
                        modal = IPHelper.DeserializeIPLimit<IPLimitViewModel>(node.IPLimit);
                    }
                    var site = siteLogic.GetEntity(x => x.SiteId == node.SiteId);

                    IPLimitViewModel svm = new IPLimitViewModel();
                    if (!string.IsNullOrEmpty(site.IPLimit))
                    {
                        svm = IPHelper.DeserializeIPLimit<IPLimitViewModel>(site.IPLimit);
                    }


                    // A site or node counts as restricted when its IPLimit text is non-empty or
                    // its parsed type is 启用. Nodes on static-generation sites need both the site
                    // and the node restricted to be treated as dynamic; static sites without that
                    // fall into neither list.
                    if (site.IsStaticHtmlGeneration && (!string.IsNullOrEmpty(site.IPLimit) || svm.IPLimitType == IPLimitType.启用) && (!string.IsNullOrEmpty(node.IPLimit) || modal.IPLimitType == IPLimitType.启用))
                    {
                        dynamicNodes.Add(node);
                    }
                    else if (!site.IsStaticHtmlGeneration)
                    {
                        // Nodes whose site does not generate static HTML go here, and only their
                        // cache is cleared.
                        staticNodes.Add(node);
                    }


                }

                #endregion

                #region 删除动态化的页面
                if (dynamicNodes != null && dynamicNodes.Any())
                {
                    // Work is done once per site, and the articles are matched by BelongSiteId
                    // rather than by node.
                    var dynamicSites = dynamicNodes.Select(x => x.SiteId).Distinct().ToList();
                    foreach (var siteId in dynamicSites)
                    {
                        var articleIds = updateArticles.Where(x => x.BelongSiteId == siteId).Select(x => x.ContentId).ToList();
                        // Removes the generated pages of these articles, with the action text and
                        // a {MoldName} placeholder as the operation label.
                        staticHtmlContentHelper.BatchDelete<Article>(siteId, creator, articleIds, action + "{MoldName}", true);

                        var nids = dynamicNodes.Where(x => x.SiteId == siteId).Select(x => x.NodeId).ToList();
                        // Queues these nodes for regeneration under the same site after their
                        // article pages were deleted.
                        staticHtmlNodeHelper.BatchAdd(siteId, nids, creator, "数据" + action + "操作");
                    }
                }
                #endregion

                #region 删除静态化的页面
                if (staticNodes != null && staticNodes.Any())
                {
                    // Sites that do not generate static HTML only need the cached content dropped.
                    var staticSites = staticNodes.Select(x => x.SiteId).Distinct().ToList();
                    foreach (var siteId in staticSites)
                    {
                        var articleIds = updateArticles.Where(x => x.BelongSiteId == siteId).Select(x => x.ContentId).ToList();

                        //清除缓存
                        baseContentLogicHelper.DeleteContentCache<Article>(articleIds);

                    }
                }
                #endregion

            }

        }
        /// <summary>
        /// 通过网络文件请求头获取文件类型
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private string GetFileTypeByContentDisposition(HttpResponseMessage response)
        {
            string imgType = string.Empty;

            string contentDispositionHeader = null;
            // Only the first Content-Disposition value is used, and a response with no content or
            // headers yields an empty string.
            if (response.Content?.Headers != null && response.Content.Headers.TryGetValues("Content-Disposition", out var headerValues))
            {
                contentDispositionHeader = headerValues?.FirstOrDefault();
            }
            if (!string.IsNullOrEmpty(contentDispositionHeader))
            {
                // Takes the text after the last dot in lower case, so "attachment; filename=a.PDF"
                // gives "pdf"; a header with no dot comes back whole in lower case.
                imgType = contentDispositionHeader.Split('.').LastOrDefault()?.ToLower();
            }
            return imgType;
        }

        /// <summary>
        /// 通过文件流获取文件类型
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private string GetFileTypeByStream(Stream stream)
        {
            string fileType = string.Empty;
            // Only the first four bytes are read. A null stream or a short read leaves the
            // remaining bytes at zero.
            byte[] fileByte = new byte[4];
            if (stream != null)
            {
                try
                {
                    // The UTF-8 text of those bytes, trimmed of '%' and lowercased, is a fallback
                    // type that stays in place when the hex lookup finds no match.
                    stream.Read(fileByte, 0, fileByte.Length);
                    //得到文件扩展名
                    fileType = System.Text.Encoding.UTF8.GetString(fileByte)?.Trim('%')?.ToLower();
                }
                catch (System.IO.IOException)
                {
                    return string.Empty;
                }

            }
            //读取文件的前几个字节来判断文件类型
            var fileCode = GetFileHeader(fileByte);

            // The table is rebuilt on every call. The code being looked up is 8 hex characters,
            // one pair for each of the four bytes read.
            var fileClass = VerifyFileExtensionNameByHex();
            // A hex match overrides the text fallback; the second test repeats the ContainsKey
            // check.
            if (fileClass.ContainsKey(fileCode) || fileClass.Keys.ToList().IndexOf(fileCode) >= 0)
            {
                fileType = fileClass[fileCode].ToLower();//验证东西
            }
            // May be empty, or raw decoded text that matches no allowed extension, in which case
            // the caller queues nothing.
            return fileType;
        }
        /// <summary>
        /// 读取文件的字节
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        private string GetFileHeader(byte[] b)
        {
            // Returns uppercase hex with two digits per byte; for four bytes that is an
            // 8-character key.
            return BytesToHexString(b);
        }

        /// <summary>
        /// 将字节数组转换成16进制的字符串 
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        private string BytesToHexString(byte[] src)
        {
            StringBuilder stringBuilder = new StringBuilder();
            // A null or empty array returns null, and Dictionary.ContainsKey throws on a null key.
            if (src == null || src.Length <= 0)
            {
                return null;
            }
            string v;
            for (int i = 0; i < src.Length; i++)
            {
                // Convert.ToString with base 16 gives lowercase digits without padding, so the
                // result is uppercased and a single digit gets a leading zero: the bytes {0x0A,
                // 0xFF} give "0AFF".
                v = Convert.ToString(src[i] & 0xFF, 16).ToUpper();
                if (v.Length < 2)
                {
                    stringBuilder.Append(0);
                }
                stringBuilder.Append(v);
            }
            var hexText = BitConverter.ToString(src, 0, src.Length);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// 验证文件类型  
        /// </summary>
        /// <returns></returns>
        private IDictionary<string, string> VerifyFileExtensionNameByHex()
        {
            // Keys are uppercase hex of leading file bytes and values are lowercase extensions.
            // Dictionary.Add throws on a repeated key, so every key must be unique even though
            // several keys map to the same extension.
            Dictionary<string, string> fileExtensionCode = new Dictionary<string, string>();

            fileExtensionCode.Add("FFD8FFE0", "jpg");
            fileExtensionCode.Add("89504E47", "png");
            fileExtensionCode.Add("47494638", "gif");
            fileExtensionCode.Add("49492A00", "tif");
            fileExtensionCode.Add("424D", "bmp");
            fileExtensionCode.Add("38425053", "psd");
            fileExtensionCode.Add("41433130", "dwg");
            fileExtensionCode.Add("252150532D41646F6265", "ps");
            fileExtensionCode.Add("D0CF11E0", "doc");
            fileExtensionCode.Add("0D0A0D0A", "txt");
            fileExtensionCode.Add("0D0A2D2D", "txt");
            fileExtensionCode.Add("0D0AB4B4", "txt");
            fileExtensionCode.Add("B4B4BDA8", "txt");
            fileExtensionCode.Add("73646673", "txt");
            fileExtensionCode.Add("32323232", "txt");
            fileExtensionCode.Add("0D0A09B4", "txt");
            fileExtensionCode.Add("3132330D", "txt");
            fileExtensionCode.Add("7B5C727466", "rtf");
            fileExtensionCode.Add("255044462D312E", "pdf");
            fileExtensionCode.Add("3026B275", "wma");
            fileExtensionCode.Add("57415645", "wav");
            fileExtensionCode.Add("41564920", "avi");
            fileExtensionCode.Add("4D546864", "mid");
            fileExtensionCode.Add("2E524D46", "rm");
            fileExtensionCode.Add("000001BA", "mpg");
            fileExtensionCode.Add("000001B3", "mpg");
            fileExtensionCode.Add("6D6F6F76", "mov");
            fileExtensionCode.Add("3026B2758E66CF11", "asf");
            fileExtensionCode.Add("52617221", "rar");
            fileExtensionCode.Add("1F8B08", "gz");
            fileExtensionCode.Add("504B0304", "zip");
            fileExtensionCode.Add("3C3F786D6C", "xml");
            fileExtensionCode.Add("68746D6C3E", "html");
            fileExtensionCode.Add("7061636B", "java");
            fileExtensionCode.Add("3C254020", "jsp");
            fileExtensionCode.Add("4D5A9000", "exe");
            fileExtensionCode.Add("44656C69766572792D646174653A", "eml");
            fileExtensionCode.Add("5374616E64617264204A", "mdb");
            fileExtensionCode.Add("46726F6D", "mht");
            fileExtensionCode.Add("4D494D45", "mhtml");

            return fileExtensionCode;
        }

    }
}
