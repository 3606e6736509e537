/*
 * Saves one scraped page as a public-information record, working from a dictionary of field values
 * keyed by lowercase property name. Create is the main path. It first refuses to overwrite
 * approved content, then fills the entity by reflection and stamps fields taken from the node and
 * site. Next UploadContent makes relative links in the HTML body absolute and passes qualifying
 * image, video and file URLs to the download helper. Create then inserts the record with a history
 * entry, or updates it, and may reformat the identifier, queue an index instruction and push
 * released content. GetModelFieldNames builds the field table that collection rules are configured
 * against, and its lowercase keys are the ones Create looks up.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ModelBinding.Metadata;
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
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Collections.Specialized;
using ContentModels = DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 采集 PublicInformation 内容的数据提供者
    /// </summary>
    public class PublicInformationDataCollectionProvider : IDataCollectionModelProvider, IInjectedService
    {
        /// <summary>
        /// base64 图片正则
        /// </summary>
        public const string Base64ImgReg = @"^data:";
        /// <summary>
        /// 图片src或超链接href
        /// </summary>
        public const string ImgReg = @"<img[^>]*\s+src=([""'])?(?<src>[^'""]+)\1[^>]*>";
        /// <summary>
        /// Matches the value after a src= or href= attribute by lookbehind, so each match includes
        /// its surrounding quote characters, which UploadContent strips before use; the named group
        /// src holds the bare value.
        /// </summary>
        public const string RegexUrl = @"(?<=\s+src=|\s+href=)([""'])?(?<src>[^'""]+)\1";

        /// <summary>
        /// 节点逻辑
        /// </summary>
        private readonly NodeLogic nodeLogic;
        /// <summary>
        /// 站点逻辑
        /// </summary>
        private readonly SiteLogic siteLogic;
        /// <summary>
        /// 信息公开逻辑
        /// </summary>
        private readonly PublicInformationLogic publicInformationLogic;
        /// <summary>
        /// 模型扩展字段逻辑
        /// </summary>
        private readonly ContentExtendFieldLogic contentExtendFieldLogic;
        /// <summary>
        /// 信息公开逻辑
        /// </summary>
        private readonly BaseContentLogic<ContentModels.PublicInformation> baseContentLogicPublicInformation;
        private readonly UEditorDownHelper uEditorDownHelper;
        /// <summary>
        /// Built once in the constructor, so every Create call on this instance queues index work
        /// through the same provider.
        /// </summary>
        private readonly DradeZo.Infrastructure.FulltextSearch.IndexManage.IIndexInstructionProvider indexInstructionProvider;
        /// <summary>
        /// 日志
        /// </summary>
        private readonly ILogger<PublicInformationDataCollectionProvider> logger;
        /// <summary>
        /// 节点采集关联逻辑
        /// </summary>
        private readonly NodeCollectRelationLogic nodeCollectRelationLogic;
        /// <summary>
        /// 历史记录逻辑
        /// </summary>
        private readonly PublicInformationHistoryLogic publicInformationHistoryLogic;
        /// <summary>
        /// Used only by BatchAdd, which hands static-page generation for collected records to it.
        /// </summary>
        private readonly StaticHtmlContentHelper staticHtmlContentHelper;
        /// <summary>
        /// Supplies the clients that CheckUrlSize uses to probe remote file sizes.
        /// </summary>
        private readonly IHttpClientFactory httpClientFactory;

        /// <summary >
        /// 初始数据
        /// </summary >
        public PublicInformationDataCollectionProvider(
            NodeLogic nodeLogic,
            SiteLogic siteLogic,
            PublicInformationLogic publicInformationLogic,
            ContentExtendFieldLogic contentExtendFieldLogic,
            BaseContentLogic<ContentModels.PublicInformation> baseContentLogicPublicInformation,
            UEditorDownHelper uEditorDownHelper,
            DradeZo.Infrastructure.FulltextSearch.IndexManage.IIndexInstructionProviderFactory indexInstructionProviderFactory,
            ILogger<PublicInformationDataCollectionProvider> logger,
            NodeCollectRelationLogic nodeCollectRelationLogic,
            PublicInformationHistoryLogic publicInformationHistoryLogic,
            StaticHtmlContentHelper staticHtmlContentHelper,
            IHttpClientFactory httpClientFactory)
        {
            this.nodeLogic = nodeLogic;
            this.publicInformationLogic = publicInformationLogic;
            this.siteLogic = siteLogic;
            this.contentExtendFieldLogic = contentExtendFieldLogic;
            this.baseContentLogicPublicInformation = baseContentLogicPublicInformation;
            this.uEditorDownHelper = uEditorDownHelper;
            // The factory is used only here; the provider it returns is kept for the lifetime of
            // this service.
            this.indexInstructionProvider = indexInstructionProviderFactory.CreateProvider();
            this.logger = logger;
            this.nodeCollectRelationLogic = nodeCollectRelationLogic;
            this.publicInformationHistoryLogic = publicInformationHistoryLogic;
            this.staticHtmlContentHelper = staticHtmlContentHelper;
            this.httpClientFactory = httpClientFactory;
        }

        /// <summary>
        /// 节点类型
        /// </summary>
        public string DataCollectionModelProviderName => "PublicInformation";
        /// <summary>
        /// 名称
        /// </summary>
        public string DataCollectionModelProviderDisplayName => "信息公开";

        /// <summary>
        /// 增加一条记录
        /// </summary>
        /// <param name="isFirstImageUsed">采集文章是否将正文第一张图片用的缩略图</param>
        /// <param name="isDownLoadImage">内容下载图片</param>
        /// <param name="isDownLoadFile">内容下载文件</param>
        /// <param name="imageIntervalTime">图片下载间隔时间</param>
        /// <param name="isUpdateAll">是否更新全部 0不更新 1全部更新</param>
        public int Create(Dictionary<string, string> dictionary, string nodeName, int nodeId, string currentAdministratorName
            , string url
            , int? contentId, bool isApproved, bool isFirstImageUsed, bool isDownLoadImage, bool isDownLoadFile, int imageIntervalTime, out string errorMessage, bool isUpdateAll = false)
        {
            // UploadContent appends to this message; any text it holds after that call is logged,
            // but the save still goes ahead.
            errorMessage = string.Empty;
            // The block applies only when isUpdateAll is false and a positive id is passed; an
            // existing record whose Status compares at or above Approve is left untouched and 0 is
            // returned. A null contentId skips the check because of the contentId > 0 test.
            if (!isUpdateAll && contentId > 0 && contentId != null)
            {
                var exsitEntity = this.publicInformationLogic.GetEntityAsNoTracking((int)contentId);
                if (exsitEntity != null && exsitEntity.Status >= Status.Approve)
                {
                    errorMessage = "此条内容是审核通过状态，当更新采集设置为只更新尚未审核通过的文章时，不会被更新采集。";
                    return 0;
                }
            }
            var node = this.nodeLogic.GetEntity(nodeId);
            // A missing node returns 0 with errorMessage still empty, unlike the approved-content
            // case above.
            if (node == null)
            {
                return 0;
            }
            PublicInformation model = new PublicInformation();
            if (contentId == null)
            {
                model = new PublicInformation();
            }
            else
            {
                // A tracked entity is loaded here, unlike the no-tracking read above, because this
                // instance is modified and saved through Update.
                model = this.publicInformationLogic.GetEntity((int)contentId);
            }
            // If an id is given but no record exists, the code falls back to a new entity and
            // clears contentId, so the insert branch below runs instead of an update.
            if (model == null)
            {
                model = new PublicInformation();
                contentId = null;
            }

            // A dictionary key must equal the property name lowercased; the key itself is not
            // lowercased, so "Title" would match nothing. Empty values are skipped, so on update
            // the stored value is kept.
            PropertyInfo[] pis = model.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (KeyValuePair<string, string> keyValue in dictionary)
            {
                foreach (PropertyInfo pi in pis)
                {
                    if (keyValue.Key == pi.Name.ToLower())
                    {
                        if (!string.IsNullOrEmpty(keyValue.Value))
                        {
                            object value;
                            if (pi.PropertyType == typeof(DateTime))
                            {
                                var time = DateTime.Now;
                                // When parsing fails, the out parameter is still overwritten with
                                // the year-1 default rather than left at now; for example, "n/a"
                                // ends up as 0001-01-01, which the checks further down then
                                // replace for Date, PublishTime and UpdateTime.
                                DateTime.TryParse(keyValue.Value, out time);
                                value = time;
                                pi.SetValue(model, value, null);
                            }
                            else
                            {
                                // Non-DateTime properties, nullable dates included, go through the
                                // type converter, and a value the converter rejects throws out of
                                // Create.
                                value = this.ToType(pi.PropertyType, keyValue.Value);
                                pi.SetValue(model, value, null);
                            }
                        }
                    }
                }
            }

            // When isApproved is false the status is not touched, so an update keeps the stored
            // status and a new record keeps the entity default.
            if (isApproved)
            {
                model.Status = Status.Approve;
            }
            // These assignments come after the dictionary mapping, so they override any scraped
            // value for the same properties.
            model.Inputter = currentAdministratorName;
            model.NodeId = nodeId;
            model.SourceSiteId = null;
            model.BelongSiteId = node.SiteId;
            model.MetadataDate = System.DateTime.Now;
            model.CreateTime = System.DateTime.Now;
            model.SourceType = SourceType.DataCollection;
            model.DepartmentId = node.DepartmentId;
            var content = string.Empty;
            // The counts come from the parsed HTML: WordQuantity is the character length of the
            // text, and MultimediaQuantity adds video and embed elements together.
            if (dictionary.TryGetValue("content", out content))
            {
                content = dictionary["content"];
                model.WordQuantity = NSoup.NSoupClient.Parse(content).Text().Length;
                model.PhotoQuantity = NSoup.NSoupClient.Parse(content).Select("img").Count;
                model.MultimediaQuantity = NSoup.NSoupClient.Parse(content).Select("video").Count;
                model.MultimediaQuantity += NSoup.NSoupClient.Parse(content).Select("embed").Count;
                model.AudioQuantity = NSoup.NSoupClient.Parse(content).Select("audio").Count;
            }
            // The comparison value is the year-1 default, which a property holds when no value or
            // an unparsable one was supplied; such dates become the current time.
            if (model.Date == DateTime.Parse("0001/1/1 0:00:00"))
            {
                model.Date = DateTime.Now;
            }
            if (model.EffectDate == null || model.EffectDate == DateTime.Parse("0001/1/1 0:00:00"))
            {
                model.EffectDate = DateTime.Now;
            }
            if (model.PublishTime == DateTime.Parse("0001/1/1 0:00:00"))
            {
                model.PublishTime = DateTime.Now;
            }
            if (model.UpdateTime == DateTime.Parse("0001/1/1 0:00:00"))
            {
                model.UpdateTime = DateTime.Now;
            }
            //有采集页面的文章处理
            UploadContent(model, url, node.SiteId, RegexUrl, imageIntervalTime, isDownLoadImage, isDownLoadFile, ref errorMessage);
            if (!string.IsNullOrEmpty(errorMessage))
            {
                // The new Exception only carries the message into the file log; nothing was thrown
                // at this point.
                logger.AddFileLog(new Exception(), "采集下载内容错误: " + errorMessage);
            }


            // Extension fields come from the node's mold and are bound from the same dictionary,
            // whose extension keys use the ExtendContentObject_ prefix produced by
            // GetModelFieldNameList.
            var extendContentExtendFields = this.contentExtendFieldLogic.GetMany(x => x.MoldId == node.MoldId);
            model.ExtendContent = ExtendContentBinder.ExtendContentBind(extendContentExtendFields, dictionary);

            // The identifier is set before AddByCollection so that it is saved with the new row.
            // The history entry's SourceId is read from model.ContentId after the add, and its
            // Details JSON is built by hand with a fixed loopback address.
            if (contentId == null)
            {
                var site = this.siteLogic.GetEntity(x => x.SiteId == node.SiteId);
                this.publicInformationLogic.SetPublicInformationIdentifier(model, node, site);
                this.publicInformationLogic.AddByCollection(model, false);
                ContentModels.PublicInformationHistory publicInformationHistory = new ContentModels.PublicInformationHistory()
                {
                    SourceId = model.ContentId,
                    Details = "{\"NewData\":{\"CreateTime\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "\"},\"OldData\":{\"CreateTime\":\"null\"}}",
                    UserName = currentAdministratorName,
                    IpAddress = "127.0.0.1",
                    SubmitTime = System.DateTime.Now,
                };
                this.publicInformationHistoryLogic.Add(publicInformationHistory);
            }
            else
            {
                // The id is assigned again because the dictionary could have set ContentId through
                // reflection; this keeps the update pointed at the requested record.
                model.ContentId = (int)contentId;
                this.publicInformationLogic.Update(model);
            }

            // When the identifier rule is enabled and configured, the identifier is formatted
            // again, and only the Identifier column of this row is written back.
            if (DynamicSettingModelProperty.IdentifierRuleValue() && !string.IsNullOrEmpty(ContentManageConfig.Instance.IdentifierRule))
            {
                
                baseContentLogicPublicInformation.FormatIdentifier(model, node, this.siteLogic.GetEntity(Convert.ToInt32(model.BelongSiteId)), true);
                this.publicInformationLogic.BatchUpdate(m => m.ContentId.Equals(model.ContentId), m => new ContentModels.PublicInformation { Identifier = model.Identifier });
            }


            if (model.Status == Status.Approve)
            {
                // The instruction name joins the provider name with a suffix, giving
                // "PublicInformationIndexContentProvider", and is keyed by the saved ContentId.
                this.indexInstructionProvider.AddUpdateInstruction(this.DataCollectionModelProviderName + "IndexContentProvider", model.ContentId);
            }

            // The push needs both the caller's approval request and the model's own approved
            // check; without a site context the administrator id falls back to 0 and the name to
            // null.
            if (isApproved && model.IsApprove())
            {
                this.nodeCollectRelationLogic.AutoPushContentOnContentReleased(model, null,
                    SiteContext.Current?.Admin?.AdministratorInfo?.AdministratorId ?? 0,
                    SiteContext.Current?.Admin?.AdministratorInfo?.AdministratorName);
            }

            // Returns the new or updated id; 0 from the early returns above means nothing was
            // saved.
            return model.ContentId;
        }


        /// <summary>
        /// 采集数据转模型
        /// </summary>
        public void CheckCollectDataToModel(Dictionary<string, string> dictionary)
        {
            // Performs the same reflection mapping as Create on a throwaway model and then
            // discards it; the only visible effect is that a value a property's converter rejects
            // throws here.
            PublicInformation model = new PublicInformation();

            PropertyInfo[] pis = model.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (KeyValuePair<string, string> keyValue in dictionary)
            {
                foreach (PropertyInfo pi in pis)
                {
                    if (keyValue.Key == pi.Name.ToLower())
                    {
                        if (!string.IsNullOrEmpty(keyValue.Value))
                        {
                            object value;
                            if (pi.PropertyType == typeof(DateTime))
                            {
                                var time = DateTime.Now;
                                DateTime.TryParse(keyValue.Value, out time);
                                value = time;
                                pi.SetValue(model, value, null);
                            }
                            else
                            {
                                value = this.ToType(pi.PropertyType, keyValue.Value);
                                pi.SetValue(model, value, null);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 获取带标记的采集内容
        /// </summary>
        /// <param name="isLinkType">文章类型，默认是0（内容页文章），1，直接转向的链接文章</param>
        /// <returns>带标记的采集内容集合</returns>
        public Dictionary<string, Dictionary<string, string>> GetModelFieldNames(bool isLinkType, int categoryId)
        {
            // A fresh model is always passed, so the null guard in GetModelFieldNameList never
            // triggers from this call.
            return GetModelFieldNameList(new PublicInformation(), isLinkType, categoryId);
        }


        /// <summary>
        /// 取模型名
        /// </summary>
        public string GetModelName(int nodeId)
        {
            // There is no null check, so an unknown node id throws here.
            return this.nodeLogic.GetEntity(nodeId).NodeName;
        }
        /// <summary>
        /// 直接调用该函数返回MoldId的值
        /// </summary>
        /// <param name="modelId">节点Id</param>
        public int GetModelId(int modelId)
        {
            // .Value throws when the node has no mold; IsAvailableCategory tests that case without
            // throwing.
            return this.nodeLogic.GetEntity(modelId).MoldId.Value;
        }
        /// <summary>
        /// 检验分类模型是否可用
        /// </summary>
        public bool IsAvailableCategory(int modelId)
        {
            var entity = nodeLogic.GetEntity(modelId);
            // True only when the node exists and is bound to a mold.
            if (entity == null || entity.MoldId == null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 检验模型是否关闭
        /// </summary>
        public bool IsAvailableNodeId(int modelId)
        {
            var node = this.nodeLogic.GetEntity(modelId);
            // A node that is archived or closed is rejected; an unknown id throws here rather than
            // returning false.
            if (node.Archived || node.NodeStatus == NodeStatus.Close)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 更新文章的 RouteUrl
        /// </summary>
        public void UpdateRouteUrl(List<int> contentIds)
        {
            // The early return also keeps FirstOrDefault below from returning null when the list
            // is empty.
            if (!contentIds.Any())
            {
                return;
            }

            var logic = this.publicInformationLogic;

            var contents = logic.GetMany(x => contentIds.Contains(x.ContentId)).ToList();

            // The node is taken from the first matched record, and route URLs for every record are
            // then computed with that node. If none of the ids match a record, FirstOrDefault
            // yields null and this line throws.
            var node = this.nodeLogic.GetEntity(x => x.NodeId == contents.FirstOrDefault().NodeId.Value);

            if (node != null)
            {
                logic.UpdateContentRouteUrl(node.NodeId, contents);
            }
        }

        public void BatchAdd(int siteId, string creator, List<int> ids, string taskName)
        {
            // Passes the PublicInformation type so the static helper builds pages for this content
            // type.
            this.staticHtmlContentHelper.BatchAdd<ContentModels.PublicInformation>(siteId,creator, ids, taskName);
        }

        #region Helper

        /// <summary>
        /// 取PropertyMetadata
        /// </summary>
        protected static ModelMetadata GetPropertyMetadata(Type type, string propertyName)
        {
            // Metadata is looked up without a container instance, by type and property name only;
            // its DisplayName supplies the field labels.
            return ModelMetadataProviders.Current.GetMetadataForProperty(null, type, propertyName);
        }

        /// <summary>
        /// 采集获取字段名表
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> GetModelFieldNameList<TModel>(TModel model, bool isLinkType, int categoryId)
        {
            if (model == null)
            {
                return null;
            }

            // A property is offered only when its type converts from string and it has no
            // NotMapped attribute; Contains uses attribute equality, so it matches any NotMapped
            // instance.
            var notMapped = new NotMappedAttribute();
            // The listed type is always PublicInformation; the model argument is used only for the
            // null check.
            var type = typeof(PublicInformation);
            System.Collections.Generic.List<PropertyDescriptor> props = TypeDescriptor.GetProperties(type).Cast<PropertyDescriptor>()
                .Where(p => TypeDescriptor.GetConverter(p.PropertyType).CanConvertFrom(typeof(System.String)) && !p.Attributes.Contains(notMapped)).ToList();
            if (props.Count <= 0)
            {
                return null;
            }

            var vds = new Dictionary<string, Dictionary<string, string>>();

            var includeCollectFields = IncludeCollectFields(isLinkType);

            foreach (var pd in props)
            {
                var propertyMetadata = GetPropertyMetadata(type, pd.Name);
                // Date and EffectDate are always offered in addition to the listed fields. Title,
                // content, date and effectdate are marked required, and only content allows HTML,
                // paging and filtering of a tags.
                if (includeCollectFields.Contains(pd.Name, StringComparer.OrdinalIgnoreCase) ||
                    pd.Name.ToLower() == "date" || pd.Name.ToLower() == "effectdate")
                {
                    //判断默认必填项
                    var required = "false";
                    if (pd.Name.ToLower() == "title" || pd.Name.ToLower() == "content" ||
                        pd.Name.ToLower() == "date" || pd.Name.ToLower() == "effectdate")
                    {
                        required = "true";
                    }
                    var allowhtmlcode = "false";
                    var allowpaging = "false";
                    var allowfilteratags = "false";

                    if (pd.Name.ToLower() == "content")
                    {
                        allowhtmlcode = "true";
                        allowpaging = "true";
                        allowfilteratags = "true";
                    }
                    var vd = new Dictionary<string, string>
                    {
                        {"allowpaging", allowpaging},
                        {"allowhtmlcode", allowhtmlcode},
                        {"required", required},
                        {"displayname", propertyMetadata.DisplayName},
                        {"allowfilteratags", allowfilteratags},
                    };

                    // Keys are lowercased to match the lookup in Create; property names are
                    // unique, so Add cannot collide here.
                    vds.Add(pd.Name.ToLower(), vd);
                }
            }

            // categoryId is used as a node id, and an unknown id throws when node.MoldId is read.
            // Extension keys keep their original case after the ExtendContentObject_ prefix.
            if (categoryId > 0)
            {
                //扩展字段附加
                var node = this.nodeLogic.GetEntity(categoryId);
                var extendContents = this.contentExtendFieldLogic.GetMany(x => x.MoldId == node.MoldId);
                foreach (var extendField in extendContents)
                {
                    var extendFieldVd = new Dictionary<string, string>
                    {
                        {"required", extendField.IsRequired.ToString().ToLower()},
                        {"displayname", extendField.ExtendFieldDisplayName},
                        {"allowfilteratags", "false"},
                        {"isextendfield", "true"},
                        {"allowpaging", "false"},
                        {"allowhtmlcode", "false"}
                    };

                    vds.Add("ExtendContentObject_" + extendField.ExtendFieldName, extendFieldVd);
                }
            }

            return vds;
        }

        /// <summary>
        /// 采集显示可以设置的字段   指定属性
        /// </summary>
        private List<string> IncludeCollectFields(bool isLinkType)
        {
            // Names are lowercase but are compared case-insensitively by the caller. A link-type
            // article gets linkurl in place of content, so content is then neither listed nor
            // required.
            var fields = new List<string>();
            fields.Add("title");
            fields.Add("contentsource");
            fields.Add("publishtime");
            fields.Add("subheading");
            fields.Add("titleintact");
            fields.Add("intro");
            fields.Add("author");
            fields.Add("hits");
            fields.Add("departmentid");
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

        private object ToType(Type type, string value)
        {
            // Uses the type's registered converter; for example, "12" for an int property gives
            // 12, and a string the converter cannot handle throws.
            return TypeDescriptor.GetConverter(type).ConvertFrom(value);
        }

        #endregion

        #region 内容正则采集的特殊处理

        /// <summary>
        /// 下载文章的外链内容
        /// </summary>
        private void UploadContent(PublicInformation publicInformation, string collectionUrl, int siteId, string regex, int intervalTime, bool isDownLoadImage, bool isDownLoadFile, ref string message)
        {
            //先判断是否要上传，再判断格式对不对。
            var imageArr = ContentManageConfig.Instance.PublicInformationContentImageUploadConfig.Extensions.Split(',');
            // Each list is split on commas only, so an entry matches the extracted extension only
            // if it is written without a dot, without spaces and in the same case.
            var videoArr = ContentManageConfig.Instance.PublicInformationContentVideoUploadConfig.Extensions.Split(',');
            var fileArr = ContentManageConfig.Instance.PublicInformationContentFileUploadConfig.Extensions.Split(',');

            var imageSingleLimit = ContentManageConfig.Instance.PublicInformationContentImageUploadConfig.FileSingleSizeLimit;
            var videoSingleLimit = ContentManageConfig.Instance.PublicInformationContentVideoUploadConfig.FileSingleSizeLimit;
            var fileSingleLimit = ContentManageConfig.Instance.PublicInformationContentFileUploadConfig.FileSingleSizeLimit;

            // The site id and identifier travel to the download helper in this collection.
            var site = this.siteLogic.GetEntity(s => s.SiteId == siteId);
            var nvc = new NameValueCollection {["SiteId"] = site.SiteId.ToString(), ["SiteIdentifier"] = site.Identifier};
            // Any exception, such as an invalid collectionUrl or a failed HTTP probe, ends
            // processing and is appended to message; links rewritten before the failure stay
            // rewritten.
            try
            {
                if (!string.IsNullOrEmpty(publicInformation.Content))
                {
                    // 这个是获取Conent里"url"的路径
                    MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(publicInformation.Content, regex, RegexOptions.IgnoreCase);
                    var matchedUrls = new List<string>();
                    foreach (Match mat in matches)
                    {
                        matchedUrls.Add(mat.ToString());
                    }

                    // Repeated attribute values are handled once, because the replacement below
                    // rewrites every occurrence of the same match.
                    var srcs = matchedUrls.Distinct().ToList();
                    var imageUrls = new List<string>();
                    var videoUrls = new List<string>();
                    var fileUrls = new List<string>();
                    foreach (var item in srcs)
                    {
                        var fileName = string.Empty;
                        //较长链接
                        var url = item.Replace("\"", string.Empty).Replace("'", string.Empty);
                        if (!url.Contains("?"))
                        {
                            // Takes the text after the last dot; for example, "img/a.png" gives
                            // "png". A URL with no dot yields the whole string, which is unlikely
                            // to match any extension list.
                            fileName = url.Substring(url.LastIndexOf('.') + 1, url.Length - url.LastIndexOf('.') - 1);
                        }
                        else
                        {
                            //获取最后一个 "." - "?" 之间的值
                            var regexFileName = @"(?<=\.)((?!\.).)*(?=\?)";
                            // For "/f/doc.pdf?v=1" this gives "pdf"; when nothing matches, the
                            // extension is empty.
                            fileName = Regex.Match(url, regexFileName, RegexOptions.IgnoreCase).Value;
                        }
                        // Categories are tried in order (image, then video, then file), so the
                        // first matching list decides which size limit applies. A URL enters a
                        // download list only if its size probe passes.
                        if (imageArr.Contains(fileName) & isDownLoadImage)
                        {
                            //指定url是正确的图片
                            var fullUrl = string.Empty;
                            if (CheckUrlSize(collectionUrl, url, imageSingleLimit, out fullUrl))
                            {
                                imageUrls.Add(fullUrl);
                            }
                        }
                        else if (videoArr.Contains(fileName) & isDownLoadFile)
                        {
                            var fullUrl = string.Empty;
                            if (CheckUrlSize(collectionUrl, url, videoSingleLimit, out fullUrl))
                            {
                                videoUrls.Add(fullUrl);
                            }
                        }
                        else if (fileArr.Contains(fileName) & isDownLoadFile)
                        {
                            var fullUrl = string.Empty;
                            if (CheckUrlSize(collectionUrl, url, fileSingleLimit, out fullUrl))
                            {
                                fileUrls.Add(fullUrl);
                            }
                        }

                        if (CheckUrl(url))
                        {
                            var uri = new Uri(collectionUrl);
                            var fullUrl = new Uri(uri, url).ToString();
                            publicInformation.Content = Regex.Replace(publicInformation.Content, regex, m => m.Value == item ? m.Value.Replace(url, fullUrl) : m.Value, RegexOptions.IgnoreCase);
                        }
                    }
                    // Downloads run only after every relative link in Content has been made
                    // absolute, so the full URLs collected above are the same strings that now
                    // appear in Content.
                    if (imageUrls.Any())
                    {
                        // Each helper call returns text that is appended to the running message
                        // Create checks.
                        message += this.uEditorDownHelper.DownImageVideoFile(publicInformation, "PublicInformationContentImage", imageUrls, intervalTime, nvc);
                    }
                    if (videoUrls.Any())
                    {
                        message += this.uEditorDownHelper.DownImageVideoFile(publicInformation, "PublicInformationContentVideo", videoUrls, intervalTime, nvc);
                    }
                    if (fileUrls.Any())
                    {
                        message += this.uEditorDownHelper.DownImageVideoFile(publicInformation, "PublicInformationContentFile", fileUrls, intervalTime, nvc);
                    }
                }
            }
            catch (Exception ex)
            {
                // The record's title is included so the logged message identifies which record
                // failed.
                message += " 上传信息公开 " + publicInformation.Title + " 内容url时出错: " + ex.Message;
            }
        }

        /// <summary>
        /// 检测url是否为相对链接
        /// </summary>
        private bool CheckUrl(string url)
        {
            // Relative here means the URL does not start with http: or https: (case-sensitive), is
            // not "#", and is not a data: URI; a protocol-relative "//host/x" counts as relative
            // and takes its scheme from the collection page.
            if (!url.StartsWith("http:") && !url.StartsWith("https:") && url != "#" && !Regex.IsMatch(url, Base64ImgReg))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 检测url指向的文件大小是否在限制内
        /// </summary>
        /// <param name="url">请求 。如果请求相对路径，拼接collectionUrl成完成路径</param>
        /// <param name="fileSize">允许的最大值</param>
        /// <param name="outFullUrl">远程路径完整路径</param>
        private bool CheckUrlSize(string collectionUrl, string url, long fileSize, out string outFullUrl)
        {
            var fullUrl = string.Empty;
            // Relative URLs are resolved against the collection page; other absolute schemes, such
            // as "#" or a data: URI, leave fullUrl empty.
            if (CheckUrl(url))
            {
                var uri = new Uri(collectionUrl);
                fullUrl = new Uri(uri, url).ToString();
            }
            else if (url.StartsWith("http:") || url.StartsWith("https:"))
            {
                fullUrl = url;
            }
            // Sends a full GET and blocks on the result, but reads only the Content-Length header
            // from the response.
            var httpClient = this.httpClientFactory.CreateClient();
            var hrm = new HttpRequestMessage(HttpMethod.Get, fullUrl);
            var hrp = httpClient.SendAsync(hrm).Result;
            // A missing Content-Length counts as 0 and passes any limit. The header is in bytes,
            // so a limit of 2097152 rejects a response reporting 3000000.
            var size = hrp.Content.Headers.ContentLength.GetValueOrDefault();
            if (size > fileSize)
            {
                // The full URL is returned on both outcomes; callers use it only when the check
                // passes.
                outFullUrl = fullUrl;
                return false;
            }
            outFullUrl = fullUrl;
            return true;

        }

        #endregion

    }
}
