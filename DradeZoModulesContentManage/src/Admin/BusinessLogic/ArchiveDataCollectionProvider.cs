/*
 * Turns collected web data into Archive content records, and tells the collection tool which
 * Archive fields it can fill. Create binds a dictionary of lowercase field names onto a new or
 * existing Archive and counts words and media in the HTML. It then makes relative links in the
 * content absolute against the page URL, binds extend fields, and saves the record. After saving
 * it may format the identifier, queue a search-index instruction and auto-push to related nodes.
 * GetModelFieldNames builds the per-field options the collector shows. These come from
 * IncludeCollectFields, property metadata and the mold's extend fields.
 */
using HtmlAgilityPack;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Infrastructure.FulltextSearch;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using System.Collections.Specialized;
using System.ComponentModel;
using DradeZo.Modules.ContentManage.Admin.ViewModels;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class ArchiveDataCollectionProvider : IDataCollectionModelProvider, IInjectedService
    {
        /// <summary>
        /// Anchored at the start, so only values that begin with "data:" (inline base64 content)
        /// match.
        /// </summary>
        public const string Base64ImgReg = "^data:";
        /// <summary>
        /// The quote is captured in group 1 and \1 requires the same closing quote; the URL itself
        /// lands in the named group "src".
        /// </summary>
        public const string ImgReg = "<img[^>]*\\s+src=([\"'])?(?<src>[^'\"]+)\\1[^>]*>";
        /// <summary>
        /// The lookbehind makes each match begin just after src= or href=, so a match is the
        /// attribute value with its surrounding quotes. UploadContent strips those quotes before it
        /// uses the URL.
        /// </summary>
        public const string RegexUrl = "(?<=\\s+src=|\\s+href=)([\"'])?(?<src>[^'\"]+)\\1";
        private readonly NodeLogic nodeLogic;
        private readonly SiteLogic siteLogic;
        private readonly ArchiveLogic archiveLogic;
        private readonly ContentExtendFieldLogic contentExtendFieldLogic;
        private readonly BaseContentLogic<Archive> baseContentLogicArchive;
        private readonly UEditorDownHelper uEditorDownHelper;
        private readonly IIndexInstructionProvider indexInstructionProvider;
        private readonly ILogger<ArchiveDataCollectionProvider> logger;
        private readonly NodeCollectRelationLogic nodeCollectRelationLogic;
        private readonly ArchiveHistoryLogic archiveHistoryLogic;
        private readonly StaticHtmlContentHelper staticHtmlContentHelper;
        private readonly IHttpClientFactory httpClientFactory;

        public ArchiveDataCollectionProvider(NodeLogic nodeLogic, SiteLogic siteLogic, ArchiveLogic archiveLogic, ContentExtendFieldLogic contentExtendFieldLogic, BaseContentLogic<Archive> baseContentLogicArchive, UEditorDownHelper uEditorDownHelper, IIndexInstructionProviderFactory indexInstructionProviderFactory, ILogger<ArchiveDataCollectionProvider> logger, NodeCollectRelationLogic nodeCollectRelationLogic, ArchiveHistoryLogic archiveHistoryLogic, StaticHtmlContentHelper staticHtmlContentHelper, IHttpClientFactory httpClientFactory)
        {
            this.nodeLogic = nodeLogic;
            this.siteLogic = siteLogic;
            this.archiveLogic = archiveLogic;
            this.contentExtendFieldLogic = contentExtendFieldLogic;
            this.baseContentLogicArchive = baseContentLogicArchive;
            this.uEditorDownHelper = uEditorDownHelper;
            // A Database-backed index instruction provider is created once per instance and reused
            // by every Create call.
            this.indexInstructionProvider = indexInstructionProviderFactory.CreateProvider(IndexInstructionProviderImplementationType.Database);
            this.logger = logger;
            this.nodeCollectRelationLogic = nodeCollectRelationLogic;
            this.archiveHistoryLogic = archiveHistoryLogic;
            this.staticHtmlContentHelper = staticHtmlContentHelper;
            this.httpClientFactory = httpClientFactory;
        }

        /// <summary>
        /// Also prefixes the index provider name, giving "ArchiveIndexContentProvider" in Create.
        /// </summary>
        public string DataCollectionModelProviderName => "Archive";

        public string DataCollectionModelProviderDisplayName => "档案";

        public int Create(Dictionary<string, string> dictionary, string nodeName, int nodeId, string currentAdministratorName, string url, int? contentId, bool isApproved, bool isFirstImageUsed, bool isDownLoadImage, bool isDownLoadFile, int imageIntervalTime, out string errorMessage, bool isUpdateAll = false)
        {
            errorMessage = string.Empty;
            // This guard applies only to a positive id with isUpdateAll false. If the stored
            // record's status is numbered 98 or above, nothing is changed, 0 is returned and
            // errorMessage is set. Any other status falls through to the update path.
            if (contentId != null && contentId > 0 && !isUpdateAll)
            {
                var archive = archiveLogic.GetEntityAsNoTracking(contentId.Value);
                if (archive != null && (int)archive.Status >= 98)
                {
                    errorMessage = "此条内容是审核通过状态，当更新采集设置为只更新尚未审核通过的文章时，不会被更新采集。";
                    return 0;
                }
            }
            var node = nodeLogic.GetEntity(nodeId);
            if (node == null)
                return 0;
            var model = new Archive();

            // A contentId of 0 is not null, so it is still looked up. If no entity comes back, the
            // block below switches to creating a new record.
            if (contentId == null)
            {
                model = new Archive();
            }
            else
            {
                model = archiveLogic.GetEntity(contentId.Value);
            }
            if (model == null)
            {
                model = new Archive();
                contentId = null;
            }

            //绑定字典中的值到model
            PropertyInfo[] pInfos = model.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            // A key must equal the property name lowercased: "publishtime" sets PublishTime, while
            // "PublishTime" sets nothing. Empty values are skipped, so they leave the loaded or
            // default value in place.
            foreach (KeyValuePair<string, string> kvp in dictionary)
            {
                foreach (var p in pInfos)
                {
                    if (kvp.Key == p.Name.ToLower())
                    {
                        if (!string.IsNullOrEmpty(kvp.Value))
                        {
                            if (p.PropertyType == typeof(DateTime))
                            {
                                var parsedDate = DateTime.Now;
                                // When parsing fails, TryParse overwrites parsedDate with
                                // DateTime.MinValue, not the DateTime.Now set above. The MinValue
                                // checks further down then replace it for PublishTime and
                                // UpdateTime only.
                                DateTime.TryParse(kvp.Value, out parsedDate);
                                object value = parsedDate;
                                p.SetValue(model, value, null);
                            }
                            else
                            {
                                // For non-DateTime properties the string goes through the property
                                // type's TypeConverter, e.g. "12" becomes 12 for an int. A value
                                // the converter rejects throws out of Create uncaught.
                                object value = ToType(p.PropertyType, kvp.Value);
                                p.SetValue(model, value, null);
                            }
                        }
                    }
                }
            }

            // Only forces Approve. When isApproved is false, any status bound from the dictionary
            // above is kept.
            if (isApproved)
            {
                model.Status = Status.Approve;
            }

            // These assignments run after binding, so dictionary values for these fields are
            // overwritten by the node, the administrator and the current time.
            model.Inputter = currentAdministratorName;
            model.NodeId = nodeId;
            model.SourceSiteId = null;
            model.BelongSiteId = node.SiteId;
            model.CreateTime = DateTime.Now;
            model.SourceType = SourceType.DataCollection;
            model.DepartmentId = node.DepartmentId;


            var content = string.Empty;
            if (dictionary.TryGetValue("content", out content))
            {
                content = dictionary["content"];

                // Each count reparses the HTML. For example, "<p>Hi</p><img><video></video>" gives
                // WordQuantity 2, PhotoQuantity 1 and MultimediaQuantity 1. Embed tags add to the
                // same multimedia count as video tags.
                model.WordQuantity = NSoup.NSoupClient.Parse(content).Text().Length;
                model.PhotoQuantity = NSoup.NSoupClient.Parse(content).Select("img").Count;
                model.MultimediaQuantity = NSoup.NSoupClient.Parse(content).Select("video").Count;
                model.MultimediaQuantity += NSoup.NSoupClient.Parse(content).Select("embed").Count;
                model.AudioQuantity = NSoup.NSoupClient.Parse(content).Select("audio").Count;
            }

            if (model.PublishTime == DateTime.Parse("0001/1/1 0:00:00"))
            {
                model.PublishTime = DateTime.Now;
            }

            if (model.UpdateTime == DateTime.Parse("0001/1/1 0:00:00"))
            {
                model.UpdateTime = DateTime.Now;
            }

            // Rewrites relative URLs in model.Content before it is saved. A failure only appends
            // to errorMessage and is logged, so the record is still saved and the caller gets both
            // an id and a message.
            UploadContent(model, url, node.SiteId, RegexUrl, imageIntervalTime, isDownLoadImage, isDownLoadFile, ref errorMessage);
            if (!string.IsNullOrEmpty(errorMessage))
            {
                logger.AddFileLog(new Exception(), "采集下载内容错误: " + errorMessage);
            }

            #region 内容扩展字段

            // Extend fields are those defined for the node's mold, and their values are read from
            // the same dictionary.
            var archiveExtendFiledList = contentExtendFieldLogic.GetMany(x => x.MoldId == node.MoldId);
            model.ExtendContent = ExtendContentBinder.ExtendContentBind(archiveExtendFiledList, dictionary);

            #endregion

            if (contentId == null)
            {
                var siteModel = siteLogic.GetEntity(x => x.SiteId == node.SiteId);
                //详细页生成的URL
                archiveLogic.SetArchiveFileNumber(model);


                // The history row is built after the add because it reads model.ContentId. Its
                // Details JSON holds the new CreateTime as "yyyy-MM-dd HH:mm" and the text "null"
                // as the old value.
                archiveLogic.AddByCollection(model, false);
                var history = new ArchiveHistory()
                {
                    SourceId = model.ContentId,
                    Details = "{\"NewData\":{\"CreateTime\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "\"},\"OldData\":{\"CreateTime\":\"null\"}}",
                    UserName = currentAdministratorName,
                    IpAddress = "127.0.0.1",
                    SubmitTime = DateTime.Now
                };
                archiveHistoryLogic.Add(history);
            }
            else
            {
                // Restored before Update, because a "contentid" key in the dictionary could have
                // overwritten the loaded id during binding.
                model.ContentId = contentId.Value;
                archiveLogic.Update(model);
            }
            // Runs after the save so the model already has its ContentId. BatchUpdate then writes
            // only the Identifier column for that record.
            if (DynamicSettingModelProperty.IdentifierRuleValue() && !string.IsNullOrEmpty(BaseConfig<ContentManageConfig>.Instance.IdentifierRule))
            {
                baseContentLogicArchive.FormatIdentifier(model, node, siteLogic.GetEntity(Convert.ToInt32(model.BelongSiteId)), true);
                archiveLogic.BatchUpdate(m => m.ContentId.Equals(model.ContentId), p => new Archive { Identifier = model.Identifier });
            }

            // Checks the model's status rather than isApproved, so a status of Approve bound from
            // the dictionary also queues indexing.
            if (model.Status == Status.Approve)
            {
                indexInstructionProvider.AddUpdateInstruction(DataCollectionModelProviderName + "IndexContentProvider", model.ContentId);
            }

            //文章入库后，根据文章所属栏目，进行自动推送
            if (isApproved && model.IsApprove())
            {
                // With no admin in the current site context, id 0 and a null name are passed.
                nodeCollectRelationLogic.AutoPushContentOnContentReleased(model, null, SiteContext.Current.Admin?.AdministratorInfo?.AdministratorId ?? 0, SiteContext.Current.Admin?.AdministratorInfo?.AdministratorName);
            }
            return model.ContentId;
        }

        /// <summary>
        /// Binds with the same rules as Create, then discards the model. The only result a caller
        /// can see is whether binding throws, e.g. a value the converter rejects.
        /// </summary>
        public void CheckCollectDataToModel(Dictionary<string, string> dictionary)
        {
            //绑定字典中的值到model
            var model = new Archive();
            PropertyInfo[] pInfos = model.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (KeyValuePair<string, string> kvp in dictionary)
            {
                foreach (var p in pInfos)
                {
                    if (kvp.Key == p.Name.ToLower())
                    {
                        if (!string.IsNullOrEmpty(kvp.Value))
                        {
                            if (p.PropertyType == typeof(DateTime))
                            {
                                var parsedDate = DateTime.Now;
                                DateTime.TryParse(kvp.Value, out parsedDate);
                                object value = parsedDate;
                                p.SetValue(model, value, null);
                            }
                            else
                            {
                                object value = ToType(p.PropertyType, kvp.Value);
                                p.SetValue(model, value, null);
                            }
                        }
                    }
                }
            }
        }

        public Dictionary<string, Dictionary<string, string>> GetModelFieldNames(bool isLinkType, int categoryId)
        {
            return GetModelFieldNameList(new Archive(), isLinkType, categoryId);
        }

        public string GetModelName(int nodeId)
        {
            // The node must exist; a missing node is not handled here.
            return nodeLogic.GetEntity(nodeId).NodeName;
        }

        public int GetModelId(int modelId)
        {
            // The parameter is used as a node id, and the node must have a MoldId.
            // IsAvailableCategory checks exactly that and can be called first.
            return nodeLogic.GetEntity(modelId).MoldId.Value;
        }

        public bool IsAvailableCategory(int modelId)
        {
            var node = nodeLogic.GetEntity(modelId);
            if (node == null || !node.MoldId.HasValue)
                return false;
            return true;
        }

        public bool IsAvailableNodeId(int modelId)
        {
            var node = nodeLogic.GetEntity(modelId);
            // The node must exist. Archived nodes and closed nodes are rejected.
            if (node.Archived || node.NodeStatus == NodeStatus.Close)
                return false;
            return true;
        }

        public void UpdateRouteUrl(List<int> contentIds)
        {
            // An empty list returns before any query runs.
            if (!contentIds.Any())
            {
                return;
            }
            var model = archiveLogic.GetMany(x => contentIds.Contains(x.ContentId)).ToList();
            // All loaded archives get route URLs for the node of the first one, so the ids are
            // expected to share one node.
            var node = nodeLogic.GetEntity(x => x.NodeId == model.FirstOrDefault().NodeId.Value);
            if (node != null)
            {
                archiveLogic.UpdateContentRouteUrl(node.NodeId, model);
            }
        }

        public void BatchAdd(int siteId, string creator, List<int> ids, string taskName)
        {
            staticHtmlContentHelper.BatchAdd<Archive>(siteId, creator, ids, taskName);
        }

        protected static ModelMetadata GetPropertyMetadata(Type type, string propertyName)
        {
            // The metadata's DisplayName becomes the "displayname" entry for each field in
            // GetModelFieldNameList.
            return ModelMetadataProviders.Current.GetMetadataForProperty(null, type, propertyName);
        }

        private Dictionary<string, Dictionary<string, string>> GetModelFieldNameList<TModel>(TModel model, bool isLinkType, int categoryId)
        {
            if (model == null)
            {
                return null;
            }

            var notMapped = new NotMappedAttribute();
            // Properties are always read from Archive, whatever TModel is; the model argument is
            // only checked for null.
            Type typeOfModel = typeof(Archive);
            List<PropertyDescriptor> properies = TypeDescriptor.GetProperties(typeOfModel)
                .Cast<PropertyDescriptor>()
                .Where(p => TypeDescriptor.GetConverter(p.PropertyType).CanConvertFrom(typeof(string)) && !p.Attributes.Contains(notMapped)).ToList();
            if (properies.Count <= 0)
            {
                return null;
            }

            var dict = new Dictionary<string, Dictionary<string, string>>();
            var selectProperties = IncludeCollectFields(isLinkType);
            foreach (var propety in properies)
            {
                //如果模型的字段不要求导出,并且字段不是Title,Content,也不是时间字段,那么不要求出现在导出的数据中
                //IncludeCollectFields()方法获取到的是默认的字段
                if (!selectProperties.Contains(propety.Name, StringComparer.OrdinalIgnoreCase) &&
                    !(propety.Name.ToLower() == "date" || propety.Name.ToLower() == "effectdate"))
                {
                    continue;
                }

                var metadata = GetPropertyMetadata(typeOfModel, propety.Name);
                var required = "false";

                //提示生成的必选字段，Title,Content,Date 为必选，其他为非必选
                if ((propety.Name.ToLower() == "title" || propety.Name.ToLower() == "content" ||
                     propety.Name.ToLower() == "date" || propety.Name.ToLower() == "effectdate"))
                {
                    required = "true";
                }

                var allowHtmlcode = "false";
                var allowPaging = "false";
                var allowFilteratags = "false";
                // Only the content field allows HTML, paging and tag filtering. With isLinkType
                // true, content is left out, so no field allows them.
                if (propety.Name.ToLower() == "content")
                {
                    allowHtmlcode = "true";
                    allowPaging = "true";
                    allowFilteratags = "true";
                }

                var safeDict = new Dictionary<string, string>()
                {
                    {"allowpaging", allowPaging},//是否允许分页
                    {"allowhtmlcode", allowHtmlcode},//是否允许Html代码
                    {"required", required},//是否为必选字段
                    {"displayname", metadata.DisplayName},//字段显示名称
                    {"allowfilteratags", allowFilteratags} //允许过滤标签、增加此项属性的原因是前台在跳转到导出设置页面修改字段时  已过滤标签的值只能保存一次 导致向上或向下按钮ajax保存的 标题 简介等字段中的标签被过滤。
                };
                // Keys are the lowercased property names, the same form Create's binding loop
                // expects.
                dict.Add(propety.Name.ToLower(), safeDict);
            }

            // With categoryId 0 or below, only the fixed Archive fields are returned.
            if (categoryId > 0)
            {
                var category = nodeLogic.GetEntity(categoryId);
                var extendFiledList = contentExtendFieldLogic.GetMany(x => x.MoldId == category.MoldId);
                foreach (var extendFild in extendFiledList)
                {
                    var dic = new Dictionary<string, string>()
                    {
                        {"required", extendFild.IsRequired.ToString().ToLower()},//是否为必选字段
                        {"displayname", extendFild.ExtendFieldDisplayName},//字段显示名称
                        {"allowfilteratags", "false"}, //允许过滤标签
                        {"isextendfield", "true"}, //是否是扩展字段
                        {"allowpaging", "false"},  //是否允许分页
                        {"allowhtmlcode", "false"}//是否允许Html代码
                    };
                    // Extend field keys keep their name's casing after the prefix. Two extend
                    // fields with the same name would make Add throw.
                    dict.Add("ExtendContentObject_" + extendFild.ExtendFieldName, dic);
                }
            }

            return dict;
        }

        /// <summary>
        /// Names are lowercase and compared case-insensitively in GetModelFieldNameList. The two
        /// link-type options differ only in offering linkurl or content.
        /// </summary>
        private List<string> IncludeCollectFields(bool isLinkType)
        {
            var includeFields = new List<string>();
            includeFields.Add("title");
            includeFields.Add("contentsource");
            includeFields.Add("publishtime");
            includeFields.Add("subheading");
            includeFields.Add("titleintact");
            includeFields.Add("intro");
            includeFields.Add("author");
            includeFields.Add("hits");
            includeFields.Add("departmentid");
            if (isLinkType)
            {
                includeFields.Add("linkurl");
            }
            else
            {
                includeFields.Add("content");
            }

            return includeFields;
        }

        private object ToType(Type type, string value)
        {
            // Uses the same converter lookup as the CanConvertFrom(string) filter, so offered
            // fields are the ones binding can convert.
            return TypeDescriptor.GetConverter(type).ConvertFrom(value);
        }

        private void UploadContent(Archive archive, string collectionUrl, int siteId, string regex, int intervalTime, bool isDownLoadImage, bool isDownLoadFile, ref string message)
        {
            var site = siteLogic.GetEntity(s => s.SiteId == siteId);
            // The site id and identifier go to the download helper with every list, for building
            // storage paths.
            NameValueCollection videosPicsStorePath = new NameValueCollection();
            videosPicsStorePath["SiteId"] = site.SiteId.ToString();
            videosPicsStorePath["SiteIdentifier"] = site.Identifier;

            try
            {
                if (!string.IsNullOrEmpty(archive.Content))
                {
                    //匹配录的网页里面的url
                    var matches = Regex.Matches(archive.Content, regex, RegexOptions.IgnoreCase);
                    var matchUrlList = new List<string>();
                    foreach (Match match in matches)
                    {
                        matchUrlList.Add(match.ToString());
                    }
                    // Duplicates are removed, so each distinct quoted URL is resolved once.
                    // Regex.Replace below still rewrites every occurrence of it.
                    var imguList = matchUrlList.Distinct().ToList();

                    var imgList = new List<string>();
                    var videoList = new List<string>();
                    var fileList = new List<string>();
                    foreach (var item in imguList)
                    {
                        var downUrl = "";
                        // The match keeps its quotes because of the lookbehind in RegexUrl, so
                        // they are stripped to get the bare URL.
                        var matchUrl = item.Replace("\"", "").Replace("'", "");
                        //不包含扩展名（如?w=750 不带扩展名，判断是否歪url）
                        if (!matchUrl.Contains("?"))
                        {
                            // Takes the text after the last dot as the extension, e.g.
                            // "img/pic.jpg" gives "jpg".
                            downUrl = matchUrl.Substring(matchUrl.LastIndexOf('.') + 1, matchUrl.Length - matchUrl.LastIndexOf('.') - 1);
                        }
                        else
                        {
                            // For URLs with a query, takes the dot-free text between a dot and
                            // "?", e.g. "pic.png?w=750" gives "png".
                            string strRegEx = "(?<=\\.)((?!\\.).)*(?=\\?)";
                            downUrl = Regex.Match(matchUrl, strRegEx, RegexOptions.IgnoreCase).Value;
                        }
                        // Only relative-looking URLs are resolved. Absolute http/https links, "#"
                        // and data: URIs are left as they are.
                        if (CheckUrl(matchUrl))
                        {
                            // The collection URL must be absolute, or this throws and the catch
                            // below adds a message. Resolution follows Uri rules, so "../a.jpg"
                            // moves up one folder from the page's folder.
                            var uri = new Uri(collectionUrl);
                            var fullUrl = new Uri(uri, matchUrl).ToString();
                            // Only matches whose full text, quotes included, equals this item are
                            // rewritten, and only the URL inside the quotes is replaced.
                            archive.Content = Regex.Replace(archive.Content, regex, m => m.Value == item ? m.Value.Replace(matchUrl, fullUrl) : m.Value, RegexOptions.IgnoreCase);
                        }
                    }
                    // Each non-empty list goes to the download helper with its own storage key,
                    // and the helper's returned text is appended to message.
                    if (imgList.Any())
                    {
                        message += uEditorDownHelper.DownImageVideoFile(
                            archive, "ArchiveContentImage", imgList, intervalTime, videosPicsStorePath);
                    }
                    if (videoList.Any())
                    {
                        message += uEditorDownHelper.DownImageVideoFile(
                            archive, "ArchiveContentVideo", videoList, intervalTime, videosPicsStorePath);
                    }
                    if (fileList.Any())
                    {
                        message += uEditorDownHelper.DownImageVideoFile(
                            archive, "ArchiveContentFile", fileList, intervalTime, videosPicsStorePath);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining processing but is not rethrown. Create sees it
                // only through the appended message, which includes the archive title.
                message += " 上传档案 " + archive.Title + " 内容url时出错: " + ex.Message;
            }
        }

        private bool CheckUrl(string url)
        {
            if (!(url.StartsWith("http:") || url.StartsWith("https:")) && url != "#" && !Regex.IsMatch(url, Base64ImgReg))
            {
                return true;
            }
            return false;
        }

        private bool CheckUrlSize(string collectionUrl, string url, long fileSize, out string outFullUrl)
        {
            var fullUrl = string.Empty;
            // Relative URLs are resolved against the collection URL and absolute http/https URLs
            // are used unchanged. Other values leave fullUrl empty.
            if (CheckUrl(url))
            {
                var uri = new Uri(collectionUrl);
                fullUrl = new Uri(uri, url).ToString();
            }
            else if (url.StartsWith("http:") || url.StartsWith("https:"))
            {
                fullUrl = url;
            }
            var httpClient = httpClientFactory.CreateClient();
            var request = new HttpRequestMessage(HttpMethod.Get, fullUrl);
            // Sends a full GET and blocks on the result; only the response headers are read.
            var response = httpClient.SendAsync(request).Result;
            // A missing Content-Length counts as 0, so a response without one always passes the
            // size check.
            var responseLength = response.Content.Headers.ContentLength ?? 0;
            // For example, fileSize 1048576 with a Content-Length of 2000000 returns false.
            // outFullUrl is set to the resolved URL whether the check passes or fails.
            if (responseLength > fileSize)
            {
                outFullUrl = fullUrl;
                return false;
            }
            outFullUrl = fullUrl;
            return true;
        }
    }
}
