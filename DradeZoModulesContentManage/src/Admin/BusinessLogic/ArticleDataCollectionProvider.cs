/*
 * Converts a dictionary of scraped field values into an Article, saves it, and describes which
 * Article fields a collection task may fill. Create maps each dictionary key onto the public
 * Article property whose lowercased name equals it. It then counts words and media in the content
 * HTML and calls UploadContent, which rewrites relative src/href values to absolute URLs and
 * downloads images, videos and attachments within the configured size limits. Optionally it picks
 * a large enough first image as the featured image. After that it binds extend fields, adds or
 * updates the row, records history on add, reformats the identifier, queues a search index
 * instruction and pushes approved content to related nodes. GetModelFieldNames builds the field
 * descriptors, keyed by lowercased property name, that the same dictionary keys are expected to
 * match.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Http.Features;
using NSoup;
using NSoup.Select;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Provider;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using Microsoft.Extensions.Logging;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    ///     文章数据采集提供程序
    /// </summary>
    public class ArticleDataCollectionProvider : IDataCollectionModelProvider, IInjectedService
    {
        /// <summary>
        /// 判断src中是否有base64编码
        /// </summary>
        public const string Base64ImgReg = "^data:";
        /// <summary>
        /// Captures the src of an img tag in group "src"; the backreference makes the closing quote
        /// repeat the opening one, so only a quoted value matches.
        /// </summary>
        public const string ImgReg = "<img[^>]*\\s+src=([\"'])?(?<src>[^'\"]+)\\1[^>]*>";
        /// <summary>
        /// The lookbehind needs whitespace plus src= or href= before the value, so a match holds
        /// only the value with its quotes. For instance, src="img/a.png" yields "img/a.png" with
        /// the quotes included, which is why UploadContent strips quotes before using it.
        /// </summary>
        public const string RegexUrl = @"(?<=\s+src=|\s+href=)([""'])?(?<src>[^'""]+)\1";

        private readonly NodeLogic _nodeLogic;
        private readonly SiteLogic _siteLogic;
        private readonly ArticleLogic _articleLogic;
        private readonly ContentExtendFieldLogic _contentExtendFieldLogic;
        private readonly UEditorDownHelper _uEditorDownHelper;
        private readonly IIndexInstructionProvider indexInstructionProvider;
        private readonly ILogger<ArticleDataCollectionProvider> _logger;
        private readonly NodeCollectRelationLogic _nodeCollectRelationLogic;
        private readonly ArticleHistoryLogic _articleHistoryLogic;
        private readonly IImageUtilitiesBuilderFactory _imageUtilitiesBuilderFactory;
        private readonly StaticHtmlContentHelper _staticHtmlContentHelper;
        private readonly IHttpClientFactory _httpClientFactory;

        public ArticleDataCollectionProvider(
            NodeLogic nodeLogic,
            SiteLogic siteLogic,
            ArticleLogic articleLogic,
            ContentExtendFieldLogic contentExtendFieldLogic,
            UEditorDownHelper uEditorDownHelper,
            IIndexInstructionProviderFactory indexInstructionProviderFactory,
            ILogger<ArticleDataCollectionProvider> logger,
            NodeCollectRelationLogic nodeCollectRelationLogic,
            ArticleHistoryLogic articleHistoryLogic,
            IImageUtilitiesBuilderFactory imageUtilitiesBuilderFactory,
            StaticHtmlContentHelper staticHtmlContentHelper
            , IHttpClientFactory httpClientFactory)
        {
            _nodeLogic = nodeLogic;
            _siteLogic = siteLogic;
            _articleLogic = articleLogic;
            _contentExtendFieldLogic = contentExtendFieldLogic;
            _uEditorDownHelper = uEditorDownHelper;
            // The Database implementation is requested, so approved articles are queued as index
            // instructions rather than indexed inline.
            indexInstructionProvider = indexInstructionProviderFactory.CreateProvider(IndexInstructionProviderImplementationType.Database);
            _logger = logger;
            _nodeCollectRelationLogic = nodeCollectRelationLogic;
            _articleHistoryLogic = articleHistoryLogic;
            _imageUtilitiesBuilderFactory = imageUtilitiesBuilderFactory;
            _staticHtmlContentHelper = staticHtmlContentHelper;
            _httpClientFactory = httpClientFactory;
        }

        /// <summary>
        /// Also forms the index provider name "ArticleIndexContentProvider" used when queueing
        /// index updates in Create.
        /// </summary>
        public string DataCollectionModelProviderName => "Article";

        public string DataCollectionModelProviderDisplayName => "文章";

        /// <summary>
        ///     创建模型
        /// </summary>
        /// <param name="dictionary">采集字段字典</param>
        /// <param name="nodeName">模块名称</param>
        /// <param name="nodeId">模块Id</param>
        /// <param name="currentAdministratorName">当前管理员名称</param>
        /// <param name="url">采集URL</param>
        /// <param name="contentId">编辑的文章id</param>
        /// <param name="isApproved">采集完成之后直接审核文章</param>
        /// <param name="isFirstImageUsed">自动设置文章第一张图片为缩略图是否启用</param>
        /// <param name="isDownLoadImage">是否下载图片到本地</param>
        /// <param name="isDownLoadFile">是否下载附件到本地</param>
        /// <param name="imageIntervalTime">图片下载时间隔时间，按秒计算</param>
        /// <param name="errorMessage">错误信息</param>
        /// <returns>模型Id</returns>
        public int Create(Dictionary<string, string> dictionary, string nodeName, int nodeId,
            string currentAdministratorName, string url, int? contentId, bool isApproved, bool isFirstImageUsed, bool isDownLoadImage, bool isDownLoadFile, int imageIntervalTime, out string errorMessage,bool isUpdateAll=false)
        {
            // Starts empty; a non-empty value after UploadContent means some download or URL step
            // failed, yet saving still proceeds.
            errorMessage = string.Empty;

            // With isUpdateAll false, an edit of an article already at Approve status or above is
            // refused: the method returns 0 and sets the message. With isUpdateAll true, this
            // check is skipped entirely.
            if (contentId.HasValue && contentId.Value > 0&&isUpdateAll==false)
            {
                var cont = _articleLogic.GetEntityAsNoTracking(contentId.Value);

                if (cont != null && cont.Status >= Status.Approve)
                {
                    errorMessage = "此条内容是审核通过状态，当更新采集设置为只更新尚未审核通过的文章时，不会被更新采集。";
                    return 0;
                }
            }

            // An unknown node also returns 0, but with errorMessage left empty, unlike the
            // refused-update case above.
            var node = _nodeLogic.GetEntity(nodeId);
            if (node == null)
            {
                return 0;
            }

            // A fresh Article is built even when updating, so any property not supplied by the
            // dictionary keeps its default value in the object passed to Update.
            var model = new Article();
            PropertyInfo[] propertyInfos = model.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

            // A key matches only when it equals the property name in lowercase. For example,
            // "publishtime" fills PublishTime, but "PublishTime" matches nothing. Empty values are
            // skipped, so those properties keep their defaults.
            foreach (var item in dictionary)
            {
                foreach (var pi in propertyInfos)
                {
                    if (item.Key == pi.Name.ToLower())
                    {
                        if (!string.IsNullOrEmpty(item.Value))
                        {
                            if (pi.PropertyType == typeof(DateTime))
                            {
                                DateTime time;
                                // If parsing fails, TryParse sets time to DateTime.MinValue. The
                                // PublishTime and UpdateTime checks further down then replace that
                                // value with the current time.
                                DateTime.TryParse(item.Value, out time);
                                object value = time;
                                pi.SetValue(model, value, null);
                            }
                            else
                            {
                                // ToType throws when the string cannot be converted to the
                                // property type; nothing in Create catches that.
                                object value = ToType(pi.PropertyType, item.Value);
                                pi.SetValue(model, value, null);
                            }
                        }
                    }
                }
            }

            // Only a true isApproved forces Approve here; otherwise the status is whatever the
            // dictionary set, or the default.
            if (isApproved)
            {
                model.Status = Status.Approve;
            }
            // These assignments come after the mapping loop, so collected values can never
            // override the inputter, node, site, source type or creation time.
            model.Inputter = currentAdministratorName;
            model.NodeId = nodeId;
            model.SourceSiteId = null;
            model.BelongSiteId = node.SiteId;
            model.SourceType = SourceType.DataCollection;
            model.CreateTime = DateTime.Now;

            var sc = string.Empty;
            if (dictionary.TryGetValue("content", out sc))
            {
                sc = dictionary["content"];
                // Counts run on the HTML as collected, before UploadContent rewrites it.
                // WordQuantity is the character length of the text with tags stripped.
                // MultimediaQuantity adds video and embed elements together.
                model.WordQuantity = NSoupClient.Parse(sc).Text().Length;

                model.PhotoQuantity = NSoupClient.Parse(sc).Select("img")
                    .Count;
                model.MultimediaQuantity = NSoupClient.Parse(sc).Select("video")
                    .Count;
                model.MultimediaQuantity += NSoupClient.Parse(sc).Select("embed")
                    .Count;
                model.AudioQuantity = NSoupClient.Parse(sc).Select("audio")
                    .Count;
            }
            // The literal parses to the earliest DateTime, which is the value of an unset or
            // failed-to-parse date.
            if (model.PublishTime == DateTime.Parse("0001/1/1 0:00:00"))
            {
                model.PublishTime = DateTime.Now;
            }
            if (model.UpdateTime == DateTime.Parse("0001/1/1 0:00:00"))
            {
                model.UpdateTime = DateTime.Now;
            }
            // Passes RegexUrl so that every quoted src and href value in the content is examined.
            UploadContent(model, url, node.SiteId, RegexUrl, imageIntervalTime, isDownLoadImage, isDownLoadFile,
                ref errorMessage);
            if (!string.IsNullOrEmpty(errorMessage))
            {
                _logger.AddFileLog(new Exception(), "采集下载内容错误: " + errorMessage);
            }

            // The first img match in the content is considered only after UploadContent has run,
            // so its src may already point at a downloaded local copy.
            if (!string.IsNullOrEmpty(model.Content) & isFirstImageUsed)
            {
                var mc = Regex.Matches(model.Content, ImgReg, RegexOptions.IgnoreCase);
                if (mc.Count > 0)
                {
                    string localImagePath = string.Empty;

                    var cutimg = mc[0].Groups["src"].Value;
                    var loimgpath = PathHelper.UploadVirtualPath;

                    var ph = ServerHelper.HostingMapPath(loimgpath);
                    // A src starting with "$" is treated as relative to the upload root. For
                    // example, "$/img/a.jpg" becomes the mapped upload path followed by
                    // "/img/a.jpg".
                    if (cutimg.StartsWith("$"))
                    {
                        localImagePath = ph + cutimg.Replace("$", string.Empty);

                    }
                    else
                    {
                        var uploadRoot = GlobalUploadConfig.Instance?.UploadDirectory;
                        // When the configured upload directory name appears as a path segment of
                        // the src, that name is removed and empty segments are dropped before the
                        // rest is joined to the mapped upload path.
                        if (cutimg.Split('/').IndexOf(uploadRoot) >= 0)
                        {
                            var path = cutimg.Replace(uploadRoot, string.Empty);

                            path = string.Join('/', path.Split('/').Where(x => !string.IsNullOrWhiteSpace(x))).TrimEnd('/');
                            localImagePath = ph + (ph.EndsWith('/') ? path.TrimStart('/') : path);
                        }
                        else
                        {
                            // Any other src is appended to the mapped upload path with exactly one
                            // slash between them.
                            localImagePath = ph + "/" + cutimg.TrimStart('/');
                        }
                    }
                    // GetFullPath resolves ".." segments first, so the file is opened only if it
                    // resolves inside the upload directory and actually exists.
                    if (IsPathWithinDirectory(ph, localImagePath) && File.Exists(localImagePath))
                    {
                        using (var fs = new FileStream(localImagePath, FileMode.Open, FileAccess.Read))
                        {
                            var imageUtilities = _imageUtilitiesBuilderFactory.GetImageToolProvider();


                            var (width, height, size) = imageUtilities.GetImageSizeInfo(fs);
                            // Both dimensions must be at least 100. FeaturedImage stores the src
                            // exactly as written in the content, not the local file path.
                            if (width >= 100 && height >= 100)
                            {
                                model.FeaturedImage = cutimg;

                            }
                        }
                    }
                }
            }

            //扩展字段

            var efs = _contentExtendFieldLogic.GetMany(x => x.MoldId == node.MoldId);
            // Extend fields are looked up by the node's mold, and their values are read from the
            // same collected dictionary.
            model.ExtendContent = ExtendContentBinder.ExtendContentBind(efs, dictionary);

            // Only a null contentId adds a new article; any supplied value, including 0, takes the
            // update branch with that id.
            if (!contentId.HasValue)


            {
                // The history record is built after this add so that it reads model.ContentId
                // afterwards. History is written only on add, not on update.
                _articleLogic.AddByCollection(model);

                //记录文章历史操作此处在数据采集创建添加跟修改记录，原因：添加跟修改走采集代码操作，不走文章添加和修改执行后事件，代码模块不是弱关联
                var articleHistory = new ArticleHistory
                {
                    SourceId = model.ContentId,
                    Details =
                        "{\"NewData\":{\"CreateTime\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") +
                        "\"},\"OldData\":{\"CreateTime\":\"null\"}}",
                    UserName = currentAdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };
                _articleHistoryLogic.Add(articleHistory);
            }
            else
            {
                // The id is copied onto the freshly built model so that Update targets the
                // existing row.
                model.ContentId = contentId.Value;
                _articleLogic.Update(model);
            }

            //判断是否需要反向标识
            if (DynamicSettingModelProperty.IdentifierRuleValue() && !string.IsNullOrEmpty(ContentManageConfig.Instance.IdentifierRule))
            {
                // The identifier is formatted against the node and the article's site. BatchUpdate
                // then writes back only the Identifier column for this ContentId.
                _articleLogic.FormatIdentifier(model, node, _siteLogic.GetEntity(Convert.ToInt32(model.BelongSiteId)), true);
                _articleLogic.BatchUpdate(m => m.ContentId.Equals(model.ContentId), m => new Article { Identifier = model.Identifier });
            }

            // This check applies whenever the final status is Approve, including a status that
            // came from the dictionary without isApproved.
            if (model.Status == Status.Approve)
            {
                //加入搜索索引队列，稍后队列更新索引
                indexInstructionProvider.AddUpdateInstruction(DataCollectionModelProviderName + "IndexContentProvider", model.ContentId);
            }

            // Pushing needs both the isApproved flag and IsApprove(). The admin id and name fall
            // back to 0 and null when there is no current request context.
            if (isApproved && model.IsApprove())
            {
                //文章状态是已审核状态，自动推送文章到采集的节点
                int currentAdministratorId = SiteContext.Current.Context == null ? 0 : SiteContext.Current.Admin?.AdministratorInfo?.AdministratorId ?? 0;
                string currentAdministratorName2 = SiteContext.Current.Context == null ? null : SiteContext.Current.Admin?.AdministratorInfo?.AdministratorName;
                _nodeCollectRelationLogic.AutoPushContentOnContentReleased(model, null,
                    currentAdministratorId, currentAdministratorName2);
            }

            // This is 0 only from the early returns; otherwise it is the id of the added or
            // updated article.
            return model.ContentId;
        }

        /// <summary>
        ///     校验采集数据到模型
        /// </summary>
        /// <param name="dictionary">采集字段字典</param>
        public void CheckCollectDataToModel(Dictionary<string, string> dictionary)
        {
            // Runs the same key-to-property mapping as Create on a throwaway Article, so
            // conversion failures surface as exceptions without anything being saved.
            var model = new Article();
            PropertyInfo[] propertyInfos = model.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

            foreach (var item in dictionary)
            {
                foreach (var pi in propertyInfos)
                {
                    if (item.Key == pi.Name.ToLower())
                    {
                        if (!string.IsNullOrEmpty(item.Value))
                        {
                            if (pi.PropertyType == typeof(DateTime))
                            {
                                var parsedDate = DateTime.Now;
                                // The DateTime.Now initial value is always overwritten, because an
                                // out argument is assigned even when parsing fails; failure gives
                                // DateTime.MinValue.
                                DateTime.TryParse(item.Value, out parsedDate);
                                object value = parsedDate;
                                pi.SetValue(model, value, null);
                            }
                            else
                            {
                                object value = ToType(pi.PropertyType, item.Value);
                                pi.SetValue(model, value, null);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     获取模型的属性名称
        /// </summary>
        /// <param name="isLinkType">是否是链接文章</param>
        /// <returns>模型的属性名称列表</returns>
        public Dictionary<string, Dictionary<string, string>> GetModelFieldNames(bool isLinkType, int categoryId)
        {
            // The Article instance is only null-checked downstream; the properties are read from
            // typeof(Article) regardless of what is passed.
            return GetModelFieldNameList(new Article(), isLinkType, categoryId);
        }

        /// <summary>
        /// 获取文章模块名
        /// </summary>
        /// <param name="nodeId">模块节点Id</param>
        /// <returns>模块名</returns>
        public string GetModelName(int nodeId)
        {
            // There is no null check, so a missing node throws here.
            return _nodeLogic.GetEntity(nodeId).NodeName;
        }

        /// <summary>
        /// 获取模块存储的模型Id
        /// </summary>
        /// <param name="modelId">节点Id</param>
        /// <returns>模型Id</returns>
        public int GetModelId(int modelId)
        {
            // MoldId.Value throws when the node has no mold; IsAvailableCategory checks exactly
            // that condition.
            return _nodeLogic.GetEntity(modelId).MoldId.Value;
        }

        public bool IsAvailableCategory(int modelId)
        {
            var node = _nodeLogic.GetEntity(modelId);
            if (node == null || !node.MoldId.HasValue)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false for archived or closed nodes. The node is dereferenced without a null
        /// check.
        /// </summary>
        public bool IsAvailableNodeId(int modelId)
        {
            var node = _nodeLogic.GetEntity(modelId);
            if (node.Archived || node.NodeStatus == NodeStatus.Close)
            {
                return false;
            }
            return true;
        }

        public void UpdateRouteUrl(List<int> contentIds)
        {
            // An empty id list returns before any query is made.
            if (!contentIds.Any())
            {
                return;
            }

            var articleLogic = _articleLogic;
            var articles = _articleLogic.GetMany(x => contentIds.Contains(x.ContentId)).ToList();

            // The node of the first loaded article is used for the whole list, so all ids are
            // expected to share one node.
            var node = _nodeLogic.GetEntity(x => x.NodeId == articles.FirstOrDefault().NodeId.Value);

            //解决修改节点对应的模型类型返回为null
            if (node != null)
            {
                articleLogic.UpdateContentRouteUrl(node.NodeId, articles);
            }
        }
        public void BatchAdd(int siteId, string creator, List<int> ids, string taskName)
        {
            // Hands the ids to the static HTML helper, typed as Article, under the given task
            // name.
            _staticHtmlContentHelper.BatchAdd<Article>(siteId, creator, ids, taskName);
        }

        /// <summary>
        ///     反射的方法来得到模型的属性
        /// </summary>
        /// <param name="model">模型实体类</param>
        /// <param name="isLinkType">是否是链接文章</param>
        /// <returns>模型属性列表</returns>
        private Dictionary<string, Dictionary<string, string>> GetModelFieldNameList<TModel>(TModel model, bool isLinkType, int categoryId)
        {
            if (model == null)
            {
                return null;
            }

            // A default NotMappedAttribute instance is used for the Contains check, so any
            // property marked with that attribute is excluded.
            var notMapped = new NotMappedAttribute();

            var tableType = typeof(Article);
            // Keeps only properties whose type converter accepts a string, which are the same ones
            // ToType can later fill from collected text.
            var propertyList = TypeDescriptor.GetProperties(tableType).Cast<PropertyDescriptor>()
                .Where(p => TypeDescriptor.GetConverter(p.PropertyType).CanConvertFrom(typeof(string)) && !p.Attributes.Contains(notMapped)).ToList();
            if (propertyList.Count <= 0)
            {
                return null;
            }
            var dic = new Dictionary<string, Dictionary<string, string>>();

            // The whitelist comparison ignores case, but the dictionary keys are lowercased so
            // that they match the lookup rule in Create.
            var fileds = IncludeCollectFields(isLinkType);

            foreach (var propertyDescriptor in propertyList)
            {
                ModelMetadata propertyMetadata = GetPropertyMetadata(tableType, propertyDescriptor.Name);

                if (fileds.Contains(propertyDescriptor.Name, StringComparer.OrdinalIgnoreCase))
                {
                    // Only title and content are required. Content alone also allows HTML, paging
                    // marks and filtering of a tags, so a link-type article, which has no content
                    // field, requires only the title.
                    var allowCheck = "false";
                    if (propertyDescriptor.Name.ToLower() == "title" || propertyDescriptor.Name.ToLower() == "content")
                    {
                        allowCheck = "true";
                    }

                    //是否允许html代码填写
                    var allowhtml = "false";

                    //是否允许分页标记填写
                    var allowpaging = "false";

                    var allowfilteratags = "false";

                    if (propertyDescriptor.Name.ToLower() == "content")
                    {
                        allowhtml = "true";
                        allowpaging = "true";
                        allowfilteratags = "true";
                    }

                    // Every flag is stored as the string "true" or "false", not as a bool.
                    var innerDic = new Dictionary<string, string>
                        {
                            { "allowpaging", allowpaging }, 
                            { "allowhtmlcode", allowhtml },
                            { "required", allowCheck }, 
                            { "displayname", propertyMetadata.DisplayName }, 
                            { "allowfilteratags", allowfilteratags }, 
                            {"isextendfield", "false"}
                        };

                    dic.Add(propertyDescriptor.Name.ToLower(), innerDic);
                }
            }

            //扩展字段
            if (categoryId > 0)
            {
                var cnode = _nodeLogic.GetEntity(categoryId);

                // Extend fields come from the category node's mold. Their keys keep the
                // "ExtendContentObject_" prefix and the field name's original case.
                var efs = _contentExtendFieldLogic.GetMany(x => x.MoldId == cnode.MoldId);
                foreach (var ef in efs)
                {
                    var innerDic = new Dictionary<string, string>
                        {
                            { "required", ef.IsRequired.ToString().ToLower() }, 
                            { "displayname", ef.ExtendFieldDisplayName }, 
                            { "allowfilteratags", "false" }, 
                            {"isextendfield", "true"},
                            { "allowpaging", "false" }, 
                            { "allowhtmlcode", "false" }
                        };

                    // Add throws if two extend fields of the mold share the same name.
                    dic.Add("ExtendContentObject_" + ef.ExtendFieldName, innerDic);
                }
            }

            return dic;

        }

        protected static ModelMetadata GetPropertyMetadata(Type type, string propertyName)
        {
            // Its DisplayName becomes the "displayname" entry shown for each mapped property.
            return ModelMetadataProviders.Current.GetMetadataForProperty(null, type, propertyName);
        }

        /// <summary>
        ///     包含的字段列表
        /// </summary>
        /// <returns>字段列表</returns>
        private List<string> IncludeCollectFields(bool isLinkType)
        {
            // Eight fields are always offered. A link article adds linkurl instead of content, so
            // the two are never offered together.
            var fields = new List<string>();
            fields.Add("title");
            fields.Add("copyfrom");
            fields.Add("publishtime");
            fields.Add("subheading");
            fields.Add("titleintact");
            fields.Add("intro");
            fields.Add("author");
            fields.Add("hits");

            if (isLinkType)
            {
                fields.Add("linkurl");
            }
            else
            {
                fields.Add("content");
            }

            return fields;
        }

        /// <summary>
        ///     采集的字段类型需要转换到实体类型
        /// </summary>
        /// <param name="type">实体类的类型</param>
        /// <param name="value">采集的值</param>
        /// <returns>可以设置到实体类里的属性类型</returns>
        private object ToType(Type type, string value)
        {
            // The type's TypeDescriptor converter does the parsing; text it cannot convert, such
            // as "abc" for an int, makes ConvertFrom throw.
            return TypeDescriptor.GetConverter(type)
                .ConvertFrom(value);
        }

        /// <summary>
        ///     保存
        /// </summary>
        /// <param name="article">文章模型</param>
        /// <param name="collectionUrl">文章采集的url</param>
        /// <param name="siteId">站点id</param>
        /// <param name="regex">从内容抽取图片、视频、附件的正则表达式</param>
        /// <param name="intervalTime">图片下载时间隔时间，按秒计算</param>
        /// <param name="isDownLoadImage">是否下载图片到本地</param>
        /// <param name="isDownLoadFile">是否下载附件到本地</param>
        /// <param name="message">保存异常消息</param>
        private void UploadContent(Article article, string collectionUrl, int siteId, string regex, int intervalTime,
            bool isDownLoadImage, bool isDownLoadFile, ref string message)
        {
            // The extension lists are lowercased and split on commas; they are compared later
            // against the lowercased suffix of each URL.
            var imageSuffix = ContentManageConfig.Instance.ArticleContentImageUploadConfig.Extensions.ToLower()
                .Split(',');
            var viedoSuffix = ContentManageConfig.Instance.ArticleContentVideoUploadConfig.Extensions.ToLower()
                .Split(',');
            var fileSuffix = ContentManageConfig.Instance.ArticleContentFileUploadConfig.Extensions.ToLower()
                .Split(',');

            long imageSizeLimit = ContentManageConfig.Instance.ArticleContentImageUploadConfig.FileSingleSizeLimit;
            long videoSizeLimit = ContentManageConfig.Instance.ArticleContentVideoUploadConfig.FileSingleSizeLimit;
            long fileSizeLimit = ContentManageConfig.Instance.ArticleContentFileUploadConfig.FileSingleSizeLimit;

            var site = _siteLogic.GetEntity(s => s.SiteId == siteId);
            // Site id and identifier are forwarded to every download call as parameters.
            var parameter = new NameValueCollection
            {
                {"SiteId", site.SiteId.ToString()},
                {"SiteIdentifier", site.Identifier}
            };
            try
            {
                if (!string.IsNullOrEmpty(article.Content))
                {
                    var matches = Regex.Matches(article.Content, regex, RegexOptions.IgnoreCase);
                    var list = new List<string>();
                    foreach (Match match in matches)
                    {
                        list.Add(match.ToString());
                    }

                    // Each match text still carries its quotes; Distinct drops repeated references
                    // so each URL is checked and fetched only once.
                    var urls = list.Distinct().ToList();

                    var imageFiles = new List<string>();
                    var viedoFiles = new List<string>();
                    var attachFiles = new List<string>();

                    foreach (var url in urls)
                    {
                        var suffix = string.Empty;
                        var cleanedUrl = url.Replace("\"", string.Empty).Replace("'", string.Empty);
                        if (!cleanedUrl.Contains("?"))
                        {
                            // Without a query string, the suffix is the text after the last dot,
                            // for example "img/a.PNG" gives "PNG". A URL with no dot gives
                            // LastIndexOf -1, so Substring(0, length) returns the whole URL as the
                            // suffix.
                            suffix = cleanedUrl.Substring(cleanedUrl.LastIndexOf('.') + 1, cleanedUrl.Length - cleanedUrl.LastIndexOf('.') - 1);
                        }
                        else
                        {
                            // With a query string, the suffix is the run of characters after a dot
                            // and before the "?" that contains no further dot. For example,
                            // "a.jpg?w=1" gives "jpg".
                            const string pattern = @"(?<=\.)((?!\.).)*(?=\?)";
                            suffix = Regex.Match(cleanedUrl, pattern, RegexOptions.IgnoreCase).Value;
                        }

                        suffix = suffix.ToLower();

                        // The categories are tried in order image, video, file, and the first
                        // matching list wins. Each candidate also costs one HTTP GET in
                        // CheckUrlSize before it is queued for download.
                        if (imageSuffix.Contains(suffix) & isDownLoadImage)
                        {
                            var fullUrl = string.Empty;
                            if (CheckUrlSize(collectionUrl, cleanedUrl, imageSizeLimit, out fullUrl))
                            {
                                imageFiles.Add(fullUrl);
                            }
                        }
                        else if (viedoSuffix.Contains(suffix) & isDownLoadFile)
                        {
                            var fullUrl = string.Empty;
                            if (CheckUrlSize(collectionUrl, cleanedUrl, videoSizeLimit, out fullUrl))
                            {
                                viedoFiles.Add(fullUrl);
                            }
                        }
                        else if (fileSuffix.Contains(suffix) & isDownLoadFile)
                        {
                            var fullUrl = string.Empty;
                            if (CheckUrlSize(collectionUrl, cleanedUrl, fileSizeLimit, out fullUrl))
                            {
                                attachFiles.Add(fullUrl);
                            }
                        }

                        // Relative values are rewritten to absolute URLs against the collection
                        // page, whatever the download flags. The replacement touches only matches
                        // whose text equals this exact quoted url.
                        if (CheckUrl(cleanedUrl))
                        {
                            var uri = new Uri(collectionUrl);
                            var absoluteUrl = new Uri(uri, cleanedUrl).ToString();
                            article.Content = Regex.Replace(article.Content, regex, m => m.Value == url ? m.Value.Replace(cleanedUrl, absoluteUrl) : m.Value, RegexOptions.IgnoreCase);
                            //部分url没有下载到需要替换url，此处为了更新采集的连接路径为全路径
                        }
                    }

                    // Images, videos and attachments are downloaded per upload configuration, and
                    // each result message is appended to the shared message.
                    if (imageFiles.Any())
                    {
                        message += _uEditorDownHelper.DownImageVideoFile(article, "ArticleContentImage", imageFiles,
                            intervalTime, parameter);
                    }
                    if (viedoFiles.Any())
                    {
                        message += _uEditorDownHelper.DownImageVideoFile(article, "ArticleContentVideo", viedoFiles,
                            intervalTime, parameter);
                    }
                    if (attachFiles.Any())
                    {
                        message += _uEditorDownHelper.DownImageVideoFile(article, "ArticleContentFile", attachFiles,
                            intervalTime, parameter);
                    }
                }
            }
            catch (Exception ex)
            {
                message += " 上传文章 " + article.Title + " 内容url时出错: " + ex.Message;
            }
        }

        private static bool IsPathWithinDirectory(string baseDirectory, string path)
        {
            // A trailing separator is added to the base path so that a sibling directory sharing
            // the prefix, such as "uploads2" next to "uploads", is not accepted. The comparison
            // ignores case.
            var baseFull = Path.GetFullPath(baseDirectory)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var full = Path.GetFullPath(path);
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        private bool CheckUrl(string url)
        {
            // Returns true only for relative references: not http or https, not "#", and not a
            // data: URI as detected by Base64ImgReg.
            if (!url.StartsWith("http:") && !url.StartsWith("https:") &&
                url != "#" && !Regex.IsMatch(url, Base64ImgReg))
            {
                return true;
            }

            return false;
        }

        private bool CheckUrlSize(string collectionUrl, string url, long fileSize, out string outFullUrl)
        {
            var fullUrl = string.Empty;
            if (CheckUrl(url))
            {
                var uri = new Uri(collectionUrl);
                // A relative URL is resolved against the collection page, and an absolute http(s)
                // URL is used as is; in all other cases fullUrl stays empty.
                fullUrl = new Uri(uri, url).ToString();
            }
            else if (url.StartsWith("http:") || url.StartsWith("https:"))
            {
                fullUrl = url;
            }
            var httpClient = _httpClientFactory.CreateClient();
            var httpRequest = new HttpRequestMessage(HttpMethod.Get, fullUrl);
            // The request is blocked on synchronously. A missing Content-Length counts as 0, so
            // such a file always passes the size limit.
            var response = httpClient.SendAsync(httpRequest).Result;
            var contentLength = response.Content.Headers.ContentLength ?? 0;

            if (contentLength > fileSize)
            {
                outFullUrl = fullUrl;
                return false;
            }
            // The resolved URL is output whether or not the size passes; only the return value
            // decides whether it is queued.
            outFullUrl = fullUrl;
            return true;
        }
    }
}
