/*
 * Handles the article endpoints that outside clients call. Mini program users post comments that
 * are stored for review, and readers fetch random or related article lists shaped into anonymous
 * JSON objects. A site-group endpoint pulls remote files into an incoming article before the base
 * class sends it on, and a filter endpoint turns a mold's extend-field options into lowercase
 * JSON. The private helpers derive intros, with optional sensitive-information masking, download
 * featured images and copy local files to new upload paths.
 */
using HtmlAgilityPack;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Down;
using DradeZo.Foundation.IO;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Modules.DataCenter.Models;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Web;
using OkResult = Microsoft.AspNetCore.Mvc.OkResult;

namespace DradeZo.Modules.ContentManage.Api
{
    public partial class ArticleController : BaseContentController<Article, ArticleLogic, ArticleHistory, ArticleHistoryLogic>
    {
        #region 外部接口

        #region 已登录（用户验证）接口

        /// <summary>
        /// 评论
        /// </summary>
        [WeixinMiniProgramUserAuthorize, DisableValidateAntiForgeryToken]
        [HttpPost]
        public IActionResult AddComment(CommentViewModel commentViewModel)
        {
            // A null view model is rejected before the current user or any field is read.
            if (commentViewModel == null)
            {
                return JsonFailedResult(WebApiStatusCode.ServerError_130407);
            }
            var articleComment = new ArticleComment();
            // The commenter comes from the mini program context, not from the posted model, so the
            // client cannot choose the user id.
            var userId = WeixinMiniProgramContext.Current.User.UserId;

            // Whitespace-only content counts as empty and is rejected, but the stored content
            // keeps its original spacing because the untrimmed value is assigned below.
            if (string.IsNullOrEmpty(commentViewModel.Content.Trim()))
            {
                return JsonFailedResult(WebApiStatusCode.ServerError_130408);
            }

            articleComment.IpAddress = string.Empty;
            articleComment.UserId = userId;
            articleComment.CreateTime = DateTime.Now;
            articleComment.SiteId = commentViewModel.SiteId;
            // Every new comment starts in Verifying status with no replies and zero
            // recommendation, which is why the success message says it is under review.
            articleComment.Status = CommentStatus.Verifying;
            articleComment.RecommendedLevel = 0;
            articleComment.ReplyCount = 0;
            articleComment.SourceId = commentViewModel.ArticleId;
            articleComment.Content = commentViewModel.Content;

            var service = this.articleCommentService;
            // The filter rules run on the fully built entity before anything is saved, and their
            // own status code and message are passed back to the caller.
            var checkResult = CheckArticleComment(articleComment, commentViewModel.SiteId);
            if (!checkResult.Result)
            {
                return JsonFailedResult(checkResult.StatusCode, checkResult.Message);
            }

            // ReplyId picks the parent comment, and when no entity is found the new comment
            // becomes top-level.
            var communityComment = service.GetEntity(commentViewModel.ReplyId);

            // A reply must belong to the same article as its parent, so a parent from another
            // article is refused.
            if (communityComment != null && communityComment.SourceId != articleComment.SourceId)
            {
                return JsonFailedResult(WebApiStatusCode.ServerError_100101);
            }

            // ReplyIds stores the ancestor path. A top-level comment gets "/", and a reply to
            // comment 7 whose ReplyIds is "/3/" gets "/3/7/".
            articleComment.ReplyIds = communityComment == null ? "/" : $"{communityComment.ReplyIds}{communityComment.CommentId}/";


            service.Add(articleComment);
            // The save happens first, and then the file cache keyed by the article's route URL is
            // cleared for this site.
            var article = articleService.GetEntity(articleComment.SourceId);
            urlCacheKeyProvider.ClearFileCache(article.ContentRouteUrl, commentViewModel.SiteId);

            return JsonSuccessResult(msg: "评论审核中。");
        }

        /// <summary>
        /// 检查评论过滤规则
        /// </summary>
        [DisableValidateAntiForgeryToken]
        public IActionResult CheckComment(ArticleComment articleComment, int siteId)
        {
            // Runs the same rule check as AddComment without saving anything, so the content can
            // be tested before posting.
            var checkResult = CheckArticleComment(articleComment, siteId);
            if (!checkResult.Result)
            {
                return JsonFailedResult(checkResult.StatusCode, checkResult.Message);
            }

            return JsonSuccessResult(true, string.Empty);
        }

        #endregion

        #region 未登录接口

        /// <summary>
        /// 获取随机文章列表
        /// </summary>
        /// <param name="count"></param>
        /// <remarks>
        /// 规则：先取最近3天内的文章（注意考虑手动设置发布时间情况）->再取其他文章
        /// </remarks>
        [HttpGet, WeixinMiniProgramUserAuthorize, DisableValidateAntiForgeryToken]
        public override IActionResult GetRandomArticleList(int count)
        {
            // A zero or negative count is refused.
            if (!(count > 0))
            {
                return JsonFailedResult(WebApiStatusCode.ServerError_100202);
            }

            var userId = WeixinMiniProgramContext.Current.User.UserId;
            var userNodeSubscribeService = this.UserNodeSubscribeService;
            // The identifiers of the user's subscribed nodes are joined with commas, for example
            // "a,b", to form the node filter for the candidate pool.
            var nodeIds = userNodeSubscribeService.GetUserSubscribeList(userId).Select(x => x.Node.Identifier);
            var nodeIdsStr = string.Join(",", nodeIds);
            var articleService = this.articleContentBaseService;
            var articleList =
                articleService.WeiXinGetList(nodeIdsStr, 10, true, false, "PublishTime desc").ToList();
            var dayArticles = new List<Article>();
            var otherArticles = new List<Article>();
            var now = DateTime.Now;
            foreach (var article in articleList)
            {
                // An article counts as recent when now is no later than its publish time plus
                // three days. One published two days ago is recent, one published four days ago is
                // not, and a publish time set in the future also counts as recent.
                if (now <= article.PublishTime.AddDays(3))
                {
                    dayArticles.Add(article);
                }
                else
                {
                    otherArticles.Add(article);
                }
            }

            //已取出数量 >= count
            if (dayArticles.Count() >= count)
            {
                // With enough recent articles, they are shuffled by ordering on fresh GUIDs and
                // only count of them are returned, so older articles never appear.
                var items =
                    dayArticles.OrderBy(r => Guid.NewGuid()).Take(count).Select(r => new
                    {
                        r.ContentId,
                        r.NodeId,
                        NodeFeaturedImage = r.Node.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(r.Node.FeaturedImage)), //节点首图
                        r.Title,
                        r.Node.NodeName,
                        r.Node.MoldId,
                        r.LinkUrl,
                        Intro = ContentIntro(r, 100, "..."),
                        FeaturedImage = r.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(r.FeaturedImage)),
                        r.Hits,
                        r.PublishTime,
                        ExtendContent = r.ExtendContent == string.Empty ? new JObject() : ConverJson(r.ExtendContent)
                    }).ToList();
                return JsonSuccessResult(items);
            }
            //已取出数量<count
            else
            {
                // Otherwise every recent article is kept in pool order and topped up with randomly
                // chosen older ones. For example, count 5 with 2 recent articles adds 3 older
                // ones, and the list comes back shorter when too few older articles exist.
                var remainingCount = count - dayArticles.Count();
                foreach (var article in otherArticles.OrderBy(r => Guid.NewGuid()).Take(remainingCount).ToList())
                {
                    dayArticles.Add(article);
                }
                // Uses the same projection as the recent-only branch: images become absolute URLs
                // when present, the intro goes through ContentIntro at 100 characters with "...",
                // and an empty ExtendContent becomes an empty JSON object.
                var items =
                    dayArticles.Select(r => new
                    {
                        r.ContentId,
                        r.NodeId,
                        NodeFeaturedImage = r.Node.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(r.Node.FeaturedImage)), //节点首图
                        r.Title,
                        r.Node.NodeName,
                        r.Node.MoldId,
                        LinkUrl = r.LinkUrl,
                        Intro = ContentIntro(r, 100, "..."),
                        FeaturedImage = r.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(r.FeaturedImage)),
                        r.Hits,
                        r.PublishTime,
                        ExtendContent = r.ExtendContent == string.Empty ? new JObject() : ConverJson(r.ExtendContent)
                    }).ToList();
                return JsonSuccessResult(items);
            }
        }

        /// <summary>
        /// 获得与指定节点id集合相关的内容列表
        /// </summary>
        /// <param name="generalIds">通常形式Id集合 1,2,3,4</param>
        [HttpGet, ApiDataCache, DisableValidateAntiForgeryToken]
        public IActionResult GetRelatedContentByGeneralIds(string generalIds)
        {
            // The comma-separated id string, such as "1,2,3,4", is validated before any query
            // runs.
            var checkResult = ContentApiValidationHelper.CheckGeneralIds(generalIds);
            if (!checkResult.Result)
            {
                return JsonFailedResult(checkResult.StatusCode, checkResult.Message);
            }

            var articles = GetRelatedContentListByGeneralIds(generalIds);

            // Content loses leading whitespace and a leading "&nbsp;", and its upload paths are
            // rewritten.
            var items = articles.Select(r => new
            {
                r.ContentId,
                r.NodeId,
                NodeIdentifier = r.Node.Identifier,
                r.Title,
                r.Node.NodeName,
                r.Hits,
                r.PublishTime,
                Content = PathHelper.ReplaceUploadPath(r.Content.TrimStart().TrimStarString("&nbsp;", string.Empty), true),
                FeaturedImage = r.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(r.FeaturedImage)),
                Type = r.Node.MoldId,
                r.Identifier
            }).ToList();

            return JsonSuccessResult(items);
        }

        #endregion

        #region 内容采集

        /// <summary>
        /// 向外站群批量报送内容
        /// </summary>
        [WebApiAuthorize, DisableValidateAntiForgeryToken, HttpPost]
        public override OkResult SendToExternalSiteContents(Article model, [FromQuery]int siteInterfaceId, [FromQuery]string contentIdNodeIdsStr)
        {
            #region 合法性判断

            // Each validation failure here is only written to the file log and answered with a
            // plain Ok, so the caller cannot tell it apart from success, and nothing is forwarded.
            if (!(siteInterfaceId > 0))
            {
                logger.AddFileLog("自动同步外站群的更改失败,报送出去的外站群接口Id无效！\r\n siteInterfaceId:" + siteInterfaceId);
                return Ok();
            }

            if (model == null)
            {
                logger.AddFileLog("自动同步外站群的更改失败,数据实体为空！\r\n model:null");
                return Ok();
            }

            // The content-to-node mapping string must pass the JSON check before any files are
            // touched.
            var contentIdNodeIdsStrResult = ContentApiValidationHelper.CheckContentIdNodeIdsJson(contentIdNodeIdsStr);
            if (!contentIdNodeIdsStrResult.Result)
            {
                logger.AddFileLog("自动同步外站群的更改失败,内容Id无效！\r\n contentIdNodeIdsStr:" +
                                                contentIdNodeIdsStr);
                return Ok();
            }

            #endregion

            // The model goes to DownFiles with the "SiteGroupData" key before its photo list is
            // rebuilt.
            uEditorDownHelper.DownFiles(model, "SiteGroupData");

            // The photo list is replaced by a new list and refilled, with each photo's URL swapped
            // for the result of DownloadFile. A null list leaves the new list empty.
            var currentPics = model.ArticleRelatedPhotosListFullUrl;
            model.ArticleRelatedPhotosListFullUrl = new List<PhotoParameters>();

            if (currentPics != null)
            {
                foreach (var photoParameters in currentPics)
                {
                    photoParameters.PhotoUrl = DownloadFile(photoParameters.PhotoUrl);

                    model.ArticleRelatedPhotosListFullUrl.Add(photoParameters);
                }
            }

            // An empty photo list serializes to "[]", which is stored as null instead, so an
            // article without photos has no photo JSON at all.
            model.ArticleRelatedPhotos = JsonConvert.SerializeObject(model.ArticleRelatedPhotosListFullUrl);

            if (model.ArticleRelatedPhotos == "[]")
            {
                model.ArticleRelatedPhotos = null;
            }

            // The base implementation does the actual send, using the model with its rewritten
            // file paths.
            return base.SendToExternalSiteContents(model,siteInterfaceId,contentIdNodeIdsStr);
        }

        #endregion

        #region 高级筛选外部接口

        /// <summary>
        /// 获取筛选条件
        /// </summary>
        /// <param name="extendName"></param>
        /// <param name="moldid"></param>
        /// <returns></returns>
        [HttpGet]
        public JObject GetScreenCondition(string extendName, int moldid)
        {
            //前端传来需要的前端名称
            var deserializekeys = extendName.Split('|');
            //遍历后端需要条件列表，拿到前端对应的数据
            var arrayList = new ArrayList();
            // The result carries one entry for each requested extend field that the mold defines.
            // A moldid of zero or less, or an unknown mold, leaves Val empty.
            var json = new ExtendDataViewModel();
            json.Title = "高级选项";
            json.Val = new List<ValListInfoViewModel>();
            //获取带有自定义字段的模型，装填前端搜索条件
            if (moldid > 0)
            {
                var contentMold = contentMoldService.GetEntity(moldid);
                if (contentMold != null)
                {
                    // Entries follow the mold's field order. The requested names come from
                    // extendName split on '|', such as "color|size", and a name requested twice
                    // gives two entries.
                    foreach (var field in contentMold.ExtendFields)
                    {
                        foreach (var info in deserializekeys)
                        {
                            //遍历视图传来的需要的内容
                            if (field.ExtendFieldName == info)
                            {
                                var valListInfo = new ValListInfoViewModel();
                                var vluesInfos = new VluesInfosViewModel { ValCode = new ArrayList(), Val = new ArrayList() };
                                vluesInfos.Title = field.ExtendFieldDisplayName;
                                vluesInfos.TitleCode = field.ExtendFieldName;
                                //解析出键值对，并批量对键值对赋值
                                var dic = articleService.GetItemsOptions(field.Setting);
                                foreach (var dicInfo in dic)
                                {
                                    vluesInfos.ValCode.Add(dicInfo.Key);
                                    vluesInfos.Val.Add(dicInfo.Value);
                                }

                                // Every field entry is marked multiselect, whatever its kind.
                                valListInfo.Multiselect = true;
                                valListInfo.Value = vluesInfos;
                                json.Val.Add(valListInfo);
                            }
                        }
                    }
                }
            }

            // The object is wrapped under "advancecondition" and the whole JSON text is
            // lowercased, which changes property names and also option labels and codes, before it
            // is parsed back into a JObject.
            var jsondata = ("{\"advancecondition\": " + JsonConvert.SerializeObject(json) + "}").ToLower();

            return (JObject)JsonConvert.DeserializeObject(jsondata);
        }

        #endregion

        #endregion

        #region 辅助方法

        /// <summary>
        /// Matches articles whose FeaturedImage string has at least one character.
        /// </summary>
        protected override Expression<Func<Article, bool>> GetFeaturedImage()
        {
            return x => x.FeaturedImage.Length > 0;
        }

        protected override Expression<Func<Article, bool>> GetConditionByTagNames(int siteId, List<string> tagNames)
        {
            // A null or empty tag list yields null instead of an expression.
            Expression<Func<Article, bool>> tagnamesWhere = null;

            if (tagNames != null && tagNames.Any())
            {
                // An article matches when at least one of its tags belongs to the given site and
                // has one of the listed names.
                tagnamesWhere = x => x.Tags.Any(t => t.Tag.SiteId == siteId && tagNames.Contains(t.Tag.TagName));
            }

            return tagnamesWhere;
        }

        /// <summary>
        /// An intro is built from the content only when the stored Intro is empty and the content
        /// is present. Otherwise the stored Intro is used as it is.
        /// </summary>
        private string Intro(Article article)
        {
            if (string.IsNullOrEmpty(article.Intro) && !string.IsNullOrEmpty(article.Content))
            {
                var doc = new HtmlDocument();
                doc.LoadHtml(article.Content);
                var text = doc.DocumentNode.InnerText;
                if (!string.IsNullOrEmpty(text))
                {
                    // The XPath "//p" finds paragraphs anywhere in the document, and the first
                    // one's text becomes the intro. Without any paragraph, the stripped content is
                    // cut to 100 characters.
                    var list = doc.DocumentNode.SelectNodes("//p");
                    if (list != null && list.Count > 0)
                    {
                        text = list[0].InnerText;
                    }
                    else
                    {
                        text = article.Content.RemoveHtml();

                        text = text?.CutText(100).ToString();
                    }
                }

                // Masking applies only when the global setting is on and neither the article nor
                // its node has opted out, which needs the node to be loaded.
                if (SecurityConfig.Instance.SensitiveInformationFiltering)
                {
                    var node = nodeLogic.GetEntity(article.NodeId.Value);
                    if (!article.IsCloseSensitiveInformationFiltering &&
                        !node.IsCloseSensitiveInformationFiltering)
                    {
                        text = text.MaskingSensitiveInformation();
                    }
                }

                return text.TrimStart().TrimStarString("&nbsp;", string.Empty);
            }

            // In this path the stored Intro itself is masked and written back onto the article
            // entity.
            if (SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                var node = nodeLogic.GetEntity(article.NodeId.Value);
                if (!article.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                {
                    article.Intro = article.Intro.MaskingSensitiveInformation();
                }
            }

            // An empty intro is returned as null, so callers can fall back to the content.
            if (String.IsNullOrEmpty(article.Intro))
            {
                return null;
            }

            return article.Intro.TrimStart().TrimStarString("&nbsp;", string.Empty);
        }

        private string ContentIntro(Article article, int length, string substitute = "")
        {
            // Writes the derived intro back onto the article, so the entity passed in is changed
            // as a side effect of building the projection.
            article.Intro = Intro(article);
            var text = article.Intro;
            if (string.IsNullOrEmpty(text))
            {
                if (!string.IsNullOrEmpty(article.Content))
                {
                    text = article.Content;
                    // HTML entities are decoded before tags are removed when falling back to the
                    // full content.
                    text = HttpUtility.HtmlDecode(text);
                    text = text.RemoveHtml();
                }
            }

            // Masking can run a second time here on text that Intro already masked.
            if (SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                var node = nodeLogic.GetEntity(article.NodeId.Value);
                if (!article.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                {
                    text = text.MaskingSensitiveInformation();
                }
            }

            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            // Leading whitespace and a leading "&nbsp;" are removed, then tags, and the text is
            // cut to length. With 100 and "...", longer text is cut and given the substitute.
            return text.TrimStart().TrimStarString("&nbsp;", string.Empty).RemoveHtml().CutText(length, substitute: substitute).ToString();
        }

        private string DownloadFeaturedImage(string featuredImage, NameValueCollection uploadRuleKeys)
        {
            if (!string.IsNullOrEmpty(featuredImage))
            {
                try
                {
                    if (featuredImage.ToLower().IndexOf("http://", StringComparison.Ordinal) == 0 || featuredImage.ToLower().IndexOf("https://", StringComparison.Ordinal) == 0)
                    {
                        var downImage = DownloadImage(featuredImage, uploadRuleKeys);
                        if (downImage.IsSuccess)
                        {
                            return downImage.Path;
                        }

                        if (featuredImage.IndexOf('?') > -1)
                        {
                            downImage = DownloadImage(featuredImage.Split('?')[0], uploadRuleKeys);
                            if (downImage.IsSuccess)
                            {
                                return downImage.Path;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
            return featuredImage;
        }

        /// <summary>
        /// Downloads through the download provider under the "ArticleFeaturedImage" key, and any
        /// exception reaches the caller.
        /// </summary>
        private DownloadResult DownloadImage(string url, NameValueCollection uploadRuleKeys)
        {
            var image = new DownloadResult() { IsSuccess = false };
            try
            {
                image = this.downloadProvider.DownloadImage(url, "ArticleFeaturedImage", uploadRuleKeys);
            }
            catch (Exception)
            {
                throw;
            }
            return image;
        }

        /// <summary>
        /// Copies an existing local file into the upload directory under a newly generated path. It
        /// returns either the new featured-image path or the field content with its links
        /// rewritten, depending on fieldName.
        /// </summary>
        private string LocalCopy(string fullUrl, string uploadProviderKey, NameValueCollection uploadRuleKeys, string fileType, string suffix,
            string fieldName, ref string message, string fieldContent = "", string url = "")
        {
            string resultUrl = string.Empty;
            // Forward slashes become backslashes before the existence check on the source file.
            fullUrl = fullUrl.Replace("/", "\\");
            if (FileWrapper.Exists(fullUrl))
            {
                var fileName = PathWrapper.GetFileName(fullUrl);

                #region 计算新的文件名,防止重名

                // The fake file, with ContentLength 1 and a content type such as "image/jpg", is
                // used only to ask the upload logic for a target path. Nothing is uploaded through
                // it.
                var httpFile = new PowerHttpFile
                {
                    FileName = fileName,
                    ContentLength = 1,
                    ContentType = fileType + "/" + suffix
                };

                var fileContext = new UploadFileContext(uploadProviderFactory, uploadProviderKey, uploadRuleKeys, false);
                var imageUtilitiesBuilderFactory = HttpContext.RequestServices.GetService(typeof(IImageUtilitiesBuilderFactory)) as IImageUtilitiesBuilderFactory;
                var tmpUploadFileLogic = new UploadFileLogic(fileContext, new RemoteDownloadFileProcessor(httpFile, fileContext, watermarkProvider,
                    imageUtilitiesBuilderFactory, watermarkLogic), beforeUploadProvider, afterUploadProvider, uploadFileLogicLogger);
                var fullFilePathResult = tmpUploadFileLogic.GetFileFullPath(httpFile);
                var savePath = StaticPathHelper.GetRootPhysicalPath() + GlobalUploadConfig.Instance.UploadDirectory + "\\" +
                               fullFilePathResult.RelativePath;
                savePath = savePath.Replace("\\", "/");
                // Paths are generated again until one is free, which relies on GetFileFullPath
                // returning a different name on each call.
                while (FileWrapper.Exists(savePath))
                {
                    fullFilePathResult = tmpUploadFileLogic.GetFileFullPath(httpFile);
                    savePath = StaticPathHelper.GetRootPhysicalPath() + GlobalUploadConfig.Instance.UploadDirectory + "\\" +
                               fullFilePathResult.RelativePath;
                    savePath = savePath.Replace("\\", "/");
                }

                // The target directory is the save path with the file name removed, and it is
                // created when missing.
                var nopath = savePath.Replace(fullFilePathResult.FileName, string.Empty);
                if (!Directory.Exists(nopath))
                {
                    Directory.CreateDirectory(nopath);
                }

                #endregion

                System.IO.File.Copy(fullUrl, savePath);


                // A featured image gets a "$/"-prefixed relative path with forward slashes.
                if (fieldName == "FeaturedImage")
                {
                    resultUrl = ("$/" + fullFilePathResult.RelativePath).Replace("\\", "/");
                }

                // For imported content, the old URL in the field is replaced by the new upload
                // href, and the old file name by the new one. Any other fieldName leaves the
                // result empty after the copy.
                if (fieldName == ImportContent)
                {
                    var newImgHref = ("/" + GlobalUploadConfig.Instance.UploadDirectory + "\\" + fullFilePathResult.RelativePath).Replace("\\",
                        "/");
                    resultUrl = fieldContent.Replace(url, newImgHref).Replace(fileName, fullFilePathResult.FileName);
                }
            }
            else
            {
                // When the source file is missing, nothing is copied, the message records the
                // path, and the field content is returned unchanged.
                message = "\r\n错误的路径导致无法拷贝：" + fullUrl + "\r\n";
                resultUrl = fieldContent;
            }

            return resultUrl;
        }
        #endregion
    }
}
