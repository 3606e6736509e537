/*
 * Describes a shared article as a BaseExtendContent that implements IViewContent; most members are
 * auto-properties whose behaviour comes only from their attributes. The one piece of logic is
 * PhotosList, which shares state with ArticleRelatedPhotos through the private photosList cache.
 * On first read it parses the JSON in ArticleRelatedPhotos into PhotoParameters, rewrites each
 * PhotoUrl through a PathHelper taken from the current request's services, and keeps the result.
 * Its setter works the other way and serializes the list back into ArticleRelatedPhotos. Once the
 * cache is built, assigning ArticleRelatedPhotos directly does not refresh it; only assigning
 * PhotosList updates both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Utilities;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.DataCenter.Models;
using Newtonsoft.Json;
using DradeZo.Modules.Common.Models;
using DradeZo.Foundation.Web;
using System.ComponentModel;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// <c>共享文章视图模型</c>
    /// </summary>
    [DisplayName("共享文章")]
    public class ShareArticleViewModel : BaseExtendContent, IViewContent
    {
        #region 实现IViewConent接口成员

        /// <summary>
        ///  ContentId
        /// </summary>
        [GridSearch]
        [GridColumn]
        [Id]
        public int ContentId { get; set; }


        /// <summary>
        /// SiteId
        /// </summary>
        [Unmodifiable]
        [GridFilter(Label = "来源站点")]
        [IntegerSelect("来源站点", ShowForDisplay = false, TemplateHint = "ExternalSite")]
        public int SiteId { get; set; }

        /// <summary>
        /// 站点
        /// </summary>
        [GridColumn(ComplexModelInclude = "SiteName,SiteId", Sortable = false, CustomFormatter = "externalSiteId")]
        [SimpleText("来源站点")]
        public virtual Site Site { get; set; }


        /// <summary>
        /// 源数据Id
        /// </summary>
        [Integer("源Id", Hidden = true)]
        public int SourceId { get; set; }

        /// <summary>
        /// 共享数据
        /// </summary>
        public virtual SharedData SharedData { get; set; }

        /// <summary>
        /// 文章数据
        /// </summary>
        public virtual ContentManage.Models.IContent ContentData { get; set; }
        #endregion

        #region ShareContent成员

        /// <summary>
        /// 标题
        /// </summary>
        [Required]
        [GridSearch]
        [GridColumn(Width = 300, Align = DradeZo.Foundation.Annotations.Align.Left, Link = "Details", Visited = true, Sortable = false)]
        [Text("标题", 250)]
        public string Title { get; set; }

        /// <summary>
        /// 自定义内容
        /// </summary>
        [DynamicMetadata]
        [UEditor("内容", Height = 300, AutoHeightEnabled = true, EnableImageDown = true, UploadProviderKey = "ArticleContent")]
        public string Content { get; set; }

        /// <summary>
        /// 链接地址
        /// </summary>
        [DynamicMetadata]
        [ToolTip("使用{SiteUrl:****}可链接到指定站点，* 表示站点标识符。")]
        [LinkUrl(Watermark = "文章链接地址")]
        [GridColumn(Hidden = true)]
        public string LinkUrl { get; set; }

        /// <summary>
        /// 引言
        /// </summary>
        [GridSearch]
        [MultilineText("", 4000)]
        public string Intro { get; set; }

        /// <summary>
        /// 相关图片地址
        /// </summary>
        [DynamicMetadata]
        [UploadMultipleImage("相关图片", "ArticleRelatedPhotos", "NodeId, NodeIdentifier")]
        public string ArticleRelatedPhotos { get; set; }

        /// <summary>
        /// 关键词
        /// </summary>
        [Keywords("关键词", "Title,Content")]
        public string Keyword { get; set; }

        /// <summary>
        /// 作者
        /// </summary>
        [DynamicMetadata]
        [Text("作者", 100)]
        public string Author { get; set; }

        /// <summary>
        /// 文章来源
        /// </summary>
        [DynamicMetadata]
        [Text("来源", 100)]
        public string CopyFrom { get; set; }

        /// <summary>
        /// 首页图片
        /// </summary>
        [UploadImage("首页图片", "ArticleFeaturedImage", "NodeId, NodeIdentifier", true, 1000)]
        public string FeaturedImage { get; set; }

        /// <summary>
        /// 点击量
        /// </summary>
        [Integer("点击数")]
        public int Hits { get; set; }

        /// <summary>
        /// 优先级
        /// </summary>
        [ToolTip("99为最高优先级，内容会优先显示。")]
        [Integer("优先级", 0, 99)]
        public int Priority { get; set; }

        /// <summary>
        /// 发布时间
        /// </summary>
        [DateTime("发布时间", DefaultValue = "Now")]
        public DateTime PublishTime { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [Unmodifiable]
        [CurrentDateTime("创建时间")]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 录入者
        /// </summary>
        [Unmodifiable]
        [GridSearch]
        [CurrentAdmin("录入者")]
        public string Inputter { get; set; }

        #endregion

        #region 自动同步系统添加

        /// <summary>
        /// 自动同步
        /// </summary>
        [Boolean("自动同步", ShowForDisplay = false, ShowForEdit = false)]
        public bool AutoSync { get; set; }

        /// <summary>
        /// Backing cache for PhotosList, where null means not yet built. The getter fills it once
        /// from ArticleRelatedPhotos, and the setter replaces it outright.
        /// </summary>
        private IList<PhotoParameters> photosList;
        #endregion



        #region  实体没有、持久层没有映射的属性

        /// <summary>
        /// 审核状态
        /// </summary>
        [GridColumn(Sortable = false)]
        [Enum( "审核状态",ShowForEdit = false)]
        public AuditStatus AuditStatus { get; set; }

        /// <summary>
        /// 字数
        /// </summary>
        [GridColumn(CustomFormatter = "ShowWordQuantity", Fixed = true, Width = 100, Sortable = false)]
        [Integer("字数",ShowForEdit = false,ShowForDisplay = false)]
        public int? WordQuantity { get; set; }

        /// <summary>
        /// 下级站群ID
        /// </summary>
        [GridColumn(Hidden = true)]
        [Integer("下级站群Id", Hidden = true)]
        public int? ExternalSiteId { get; set; }

        /// <summary>
        /// 是否是下级站群
        /// </summary>
        [Boolean("是否下级站群", Hidden = true)]
        public bool IsExternalSite { get; set; }

        /// <summary>
        /// 同步时间
        /// </summary>
        [GridColumn]
        [CurrentDateTime("同步时间"),DisableCheckCurrent]
        public DateTime? SyncTime { get; set; }

        /// <summary>
        /// 是否已采用
        /// </summary>
        [DynamicMetadata]
        [GridColumn(CustomFormatter = "IsAlreadyCollection", Sortable = false)]
        [Boolean("已采用")]
        public bool AlreadyCollection { get; set; }

        /// <summary>
        /// Shares the label 报送记录 between DisplayName and Text, and ShowForEdit is false; no member
        /// of this class reads or sets it.
        /// </summary>
        [DisplayName("报送记录")]
        [Text("报送记录", ShowForEdit = false)]
        public string SubmittingPerson { get; set; }

        /// <summary>
        /// 是否显示失效内容
        /// </summary>
        [GridFilter(Label = "失效内容", FilterItems = "Expired:已失效;Unexpired:未失效")]
        [GridColumn(CustomFormatter = "IsShowExpiryDataCollection", Sortable = false)]
        [SimpleText("失效内容", ShowForDisplay = false, ShowForEdit = false)]
        public string ShowExpiryData { get; set; }
        #endregion

        /// <summary>
        /// NotMapped keeps this list out of the persistence mapping, so the stored form of the
        /// photos is only the ArticleRelatedPhotos JSON string.
        /// </summary>
        [ExcludeHistory]
        [NotMapped]
        [DisplayName("图片集")]
        public IList<PhotoParameters> PhotosList
        {
            // Builds the list lazily on the first read that finds JSON, then returns that same
            // instance on every later read.
            get
            {
                // Returns early in two cases: there is no JSON, or a list is already cached.
                // Example: on a fresh object with ArticleRelatedPhotos null, this returns null
                // rather than an empty list; after the setter was given an empty list, it returns
                // that empty list.
                if (string.IsNullOrEmpty(ArticleRelatedPhotos) || photosList != null)
                {
                    return photosList;
                }

                // The cache is assigned before parsing, so if DeserializeObject throws, later
                // reads find a non-null empty list and do not parse again.
                photosList = new List<PhotoParameters>();
                // Expects ArticleRelatedPhotos to hold a JSON array of PhotoParameters objects,
                // the same shape the setter writes.
                var list = JsonConvert.DeserializeObject<List<PhotoParameters>>(ArticleRelatedPhotos);
                foreach (var photoParameter in list)
                {
                    // PathHelper is resolved for each item from
                    // HttpContextTemp.Current.RequestServices, so this getter depends on a current
                    // request context being available when it runs.
                    var pathHelper = HttpContextTemp.Current.RequestServices.GetService(typeof(PathHelper)) as PathHelper;
                    // Overwrites the stored PhotoUrl on the deserialized object, so the cached
                    // list holds converted URLs rather than the raw values from the JSON.
                    photoParameter.PhotoUrl = pathHelper.GetContentUrl(photoParameter.PhotoUrl, null, true, null);
                    photosList.Add(photoParameter);
                }

                return photosList;
            }
            // Keeps the cache and the JSON string together: the assigned list becomes the cache
            // and is also serialized into ArticleRelatedPhotos.
            set
            {
                photosList = value;
                // A null or empty list sets ArticleRelatedPhotos to null rather than storing an
                // empty array. Example: two photos are stored as a two-element JSON array, while
                // an empty list stores null and stays cached as empty. A list taken from the
                // getter and assigned back is written out with URLs already passed through
                // GetContentUrl.
                ArticleRelatedPhotos = (photosList == null || photosList.Count <= 0) ? null : JsonConvert.SerializeObject(photosList);
            }
        }
    }
}
