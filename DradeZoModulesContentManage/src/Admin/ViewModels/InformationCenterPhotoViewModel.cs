/*
 * Describes an information-center photo gallery record for the admin module, with attributes on
 * each property that drive the data grid's columns, filters and search, and the edit and display
 * forms. The gallery images are stored as one JSON string in Photos. PhotosList and
 * PhotosListAsync both parse that string lazily into the shared photosList field, turning each
 * stored photo path into a URL on the way. Whichever getter runs first fills the cache, and the
 * other then returns that same list unchanged. Assigning PhotosList replaces the cache and writes
 * the list back to Photos as JSON.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Html;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 信息中心图片
    /// </summary>
    /// <remarks>
    /// 此类型表示一个信息中心图片。
    /// </remarks>
    [DisplayName("信息中心图片")]
    public class InformationCenterPhotoViewModel : BaseExtendContent, IInformationCenter
    {
        /// <summary>
        /// Key of the record: it is marked as the Id, can be used for grid filtering and search,
        /// and is kept out of the change history.
        /// </summary>
        [ExcludeHistory]
        [Id]
        [GridFilter]
        [GridSearch]
        public int ContentId { get; set; }

        /// <summary>
        /// A null value means no site, which the select shows with the unspecified-item text (the
        /// platform label). The grid renders the value through the ShowSiteName client formatter.
        /// </summary>
        [IntegerSelect("所属站点", UnspecifiedItemText = "平台")]
        [GridColumn("所属站点", Order = 2, Fixed = true, Width = 100, CustomFormatter = "ShowSiteName")]
        [GridFilter(Label = "所属站点")]
        [DynamicMetadata]
        public int? BelongSiteId { get; set; }

        /// <summary>
        /// 信息中心原内容Id
        /// </summary>
        [Unmodifiable]
        [ExcludeHistory]
        [GridColumn(Hidden = true)]
        [Integer("原内容Id", ShowForEdit = false)]
        public int SourceId { get; set; }


        /// <summary>
        /// Not mapped to storage and hidden on both the edit and display forms, with validation
        /// skipped, so topic membership is held here only in memory.
        /// </summary>
        [ExcludeHistory]
        [IgnoreValidation]
        [NotMapped]
        [IntegerMultipleSelect("所属专题", MultipleSelectUIType.CheckBoxLinkage, ShowForEdit = false, ShowForDisplay = false)]
        public virtual ICollection<Special> Specials { get; set; }

        /// <summary>
        /// 新闻内容。
        /// </summary>
        [GridColumn(Hidden = true)]
        public virtual IContent ContentData { get; set; }

        #region 基本信息

        /// <summary>
        /// 图片集标题。
        /// </summary>
        [Required]
        [Legend("基本信息")]
        [GridSearch(ConditionalOperator.Like)]
        [GridColumn(Width = 300, Align = Align.left)]
        [Text("标题", 300)]
        public string Title { get; set; }

        /// <summary>
        /// 标题颜色。
        /// </summary>
        [ToolTip("不指定标题颜色时请留空。")]
        [Color("标题颜色", ShowForEdit = false)]
        [GridColumn(Hidden = true)]
        public string TitleColor { get; set; }

        /// <summary>
        /// 标题字型，0正常 1加粗 2斜体 4下划线 3为加粗+斜体 5为加粗+下划线 6为斜体+下划线 7为加粗+斜体+下划线。
        /// </summary>
        [Enum("标题字形", SelectUIType.CheckBoxList, ShowForEdit = false)]
        [GridColumn(Hidden = true)]
        public FontStyle TitleFontStyle { get; set; }

        /// <summary>
        /// 首页图片。
        /// </summary>
        [GridColumn(Hidden = true)]
        [Text("首页图片")]
        public string FeaturedImage { get; set; }

        /// <summary>
        /// 图片集图片列表。
        /// </summary>
        [DynamicMetadata]
        [UploadMultipleImage("图片集", "PhotoPhotos", "NodeId, NodeIdentifier")]
        public string Photos { get; set; }

        /// <summary>
        /// 链接地址。
        /// </summary>
        [GridColumn(Hidden = true)]
        [ToolTip("使用{SiteUrl:****}可链接到指定站点，* 表示站点标识符。")]
        [LinkUrl(Watermark = "图片链接地址")]
        [DynamicMetadata]
        public string LinkUrl { get; set; }

        #endregion

        #region 详细信息

        /// <summary>
        /// 节点Id。
        /// </summary>
        [GridColumn(Fixed = true, Width = 100)]
        [SuperordinateId(ShowForEdit = true, Modifiable = true)]
        [Legend("详细信息", IsOpen = true)]
        [TreeSelect("所属节点")]
        public int? NodeId { get; set; }

        /// <summary>
        /// 节点。
        /// </summary>
        [ExcludeHistory]
        [GridColumn("所属节点", Order = 3, Fixed = true, Width = 100, ComplexModelInclude = "NodeName,NodeId,Archived,NodeStatus,AuditProcessId")]
        public virtual Node Node { get; set; }

        /// <summary>
        /// 图片集简介。
        /// </summary>
        [GridSearch]
        [MultilineText("图片集简介", 4000)]
        public string Intro { get; set; }

        /// <summary>
        /// 关键词。
        /// </summary>
        [Keywords("关键词", "Title,Intro")]
        public string Keyword { get; set; }

        /// <summary>
        /// 图片作者。
        /// </summary>
        [Text("作者", 100)]
        public string Author { get; set; }

        /// <summary>
        /// 图片来源。
        /// </summary>
        [Text("图片来源", 100)]
        public string CopyFrom { get; set; }

        /// <summary>
        /// 输入点击次数。
        /// </summary>
        [GridColumn(Hidden = true)]
        [Integer("点击数")]
        public int Hits { get; set; }

        /// <summary>
        /// 内容优先级。
        /// </summary>
        [GridColumn(Hidden = true)]
        [DynamicMetadata]
        [ToolTip("99为最高优先级，内容会优先显示。")]
        [Integer("优先级", 0, 99)]
        public int Priority { get; set; }

        /// <summary>
        /// 是否推送到微博。
        /// </summary>
        [GridColumn(Hidden = true)]
        [DynamicMetadata]
        [Boolean("是否推送到微博", ShowForEdit = false)]
        public bool PushToWeibo { get; set; }

        /// <summary>
        /// 状态。
        /// </summary>
        [GridColumn("状态", Fixed = true, Width = 100)]
        [GridFilter]
        [DynamicMetadata]
        [Enum("审核状态", SelectUIType.EnhancedDropDownList, ShowForEdit = false)]
        public Status Status { get; set; }

        /// <summary>
        /// 发布状态。
        /// </summary>
        [GridFilter(Label = "发布状态", FilterItems = "99:已发布;98:待发布")]
        [Text("发布状态", ShowForEdit = false, ShowForDisplay = false)]
        public string PublishedStatus { get; set; }

        /// <summary>
        /// 报送人所在站点ID
        /// </summary>
        [GridFilter(Label = "来源站点")]
        [GridColumn("来源站点", Width = 180, CustomFormatter = "FormatPushFrom", Fixed = true, Order = 11)]
        [Text("报送来的站点", 200, ShowForEdit = false, ShowForDisplay = false)]
        public string PushSource { get; set; }

        /// <summary>
        /// 发布时间。设置为超过当前时间的时间时可用于实现定时发布功能。
        /// </summary>
        [GridColumn(Fixed = true, Width = 150)]
        [DateTime("发布时间", DefaultValue = "Now")]
        [GridFilter]
        public DateTime PublishTime { get; set; }

        /// <summary>
        /// 创建时间。
        /// </summary>
        [ExcludeHistory]
        [GridColumn(Fixed = true, Width = 150)]
        [DisplayName("创建时间")]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 录入者。
        /// </summary>
        [ExcludeHistory]
        [GridSearch(Operators = ConditionalOperator.Like)]
        [DisplayName("录入者")]
        public string Inputter { get; set; }

        /// <summary>
        /// 投稿人Id.
        /// </summary>
        [Unmodifiable]
        [Integer("投稿人", Hidden = true)]
        public int UserId { get; set; }

        /// <summary>
        /// 投稿人昵称.
        /// </summary>
        [NotMapped]
        [GridColumn(Hidden = true)]
        [Text("投稿人", ShowForEdit = false,ShowForDisplay =  true)]
        public string UserNickName { get; set; }

        /// <summary>
        /// 图片数量。
        /// </summary>
        [GridColumn(Hidden = true)]
        [Integer("图片数量", ShowForEdit = false, ShowForDisplay = false)]
        public int PhotoQuantity { get; set; }

        /// <summary>
        /// 音频数量。
        /// </summary>
        [GridColumn(Hidden = true)]
        [Integer("音频数量", ShowForEdit = false, ShowForDisplay = false)]
        public int AudioQuantity { get; set; }

        /// <summary>
        /// 多媒体数量。
        /// </summary>
        [GridColumn(Hidden = true)]
        [Integer("多媒体数量", ShowForEdit = false, ShowForDisplay = false)]
        public int MultimediaQuantity { get; set; }

        /// <summary>
        /// 字数。
        /// </summary>
        [GridColumn(Hidden = true)]
        [Integer("字数", ShowForEdit = false, ShowForDisplay = false)]
        public int? WordQuantity { get; set; }

        /// <summary>
        /// 原文ID。
        /// </summary>
        [Integer("原文ID", Hidden = true)]
        [GridColumn(Hidden = true)]
        public int? ActualContentId { get; set; }

        /// <summary>
        /// 是否归档。
        /// </summary>
        [GridColumn(Fixed = true, Width = 100)]
        [GridFilter(FilterItems = "true:已归档;false:未归档")]
        [Boolean("归档状态", TrueText = "已归档", FalseText = "未归档", ShowForEdit = false)]
        public bool Archived { get; set; }

        /// <summary>
        /// 发文部门. 
        /// </summary>
        [NotMapped]
        [GridColumn]
        [Text("发文部门", ShowForDisplay = false, ShowForEdit = false)]
        public string DispatchDepartment { get; set; }

        /// <summary>
        /// 数据库信息Id
        /// </summary>
        [Unmodifiable]
        [ExcludeHistory]
        [Integer("原数据库信息Id", ShowForEdit = false)]
        public int HistoryId { get; set; }

        /// <summary>
        /// 内容页模板。
        /// </summary>
        [ViewPath("内容页模板", ViewPathType = ViewPathType.Id)]
        [DynamicMetadata]
        public string ContentViewPath { get; set; }
        #endregion

        #region 扩展接口

        /// <summary>
        /// Shared cache for both list getters. It stays null until Photos is parsed or the setter
        /// assigns a list.
        /// </summary>
        private IList<PhotoParameters> photosList;

        /// <summary>
        /// Grid-only projection of Photos. It is not mapped and is excluded from history, and the
        /// column receives only the PhotoUrl and Intro of each item.
        /// </summary>
        [ExcludeHistory]
        [NotMapped]
        [GridColumn(Fixed = true, Width = 150, ComplexModelInclude = "PhotoUrl,Intro")]
        [DisplayName("图片集")]
        public IList<PhotoParameters> PhotosList
        {
            // Parsing happens at most once per instance. After photosList is filled, later direct
            // changes to Photos are not seen by this getter until the setter replaces the list.
            get
            {
                // A null or empty Photos string leaves the cache null, so the getter returns null
                // rather than an empty list.
                if (!String.IsNullOrEmpty(Photos) && photosList == null)
                {
                    // The list is created before parsing, so an empty JSON array still leaves a
                    // non-null empty cache and parsing is not repeated.
                    photosList = new List<PhotoParameters>();
                    // Photos is expected to hold a JSON array of PhotoParameters objects. For
                    // example, a two-element array yields two items, and each one is converted and
                    // appended below.
                    List<PhotoParameters> photosListResult = JsonConvert.DeserializeObject<List<PhotoParameters>>(Photos);
                    foreach (PhotoParameters item in photosListResult)
                    {
                        // The PathHelper is resolved from the current request's service provider
                        // on every iteration, so this getter needs an active HTTP context. The as
                        // cast gives null when the service is not registered.
                        var pathHelper = HttpContextTemp.Current.RequestServices.GetService(typeof(PathHelper)) as PathHelper;
                        // The item is modified in place, so the cached list holds the converted
                        // URL rather than the path stored in the JSON.
                        item.PhotoUrl = pathHelper.GetContentUrl(item.PhotoUrl, null, true);
                        photosList.Add(item);
                    }
                }
                // Returns the cached list, which may have been filled earlier by PhotosListAsync
                // or by the setter.
                return photosList;
            }
            set
            {
                // The assigned list becomes the cache as it is, with no URL conversion.
                photosList = value;
                // Keeps Photos in step with the list. A null list sets Photos to null; otherwise
                // the items are serialized with whatever PhotoUrl values they hold at that moment.
                Photos = photosList != null ? JsonConvert.SerializeObject(photosList) : null;
            }
        }

        /// <summary>
        /// 异步获取饱含图片地址的图片集实体类。
        /// </summary>
        [NotMapped]
        public IList<PhotoParameters> PhotosListAsync
        {
            // Uses the same lazy parse as PhotosList and shares the photosList cache. It converts
            // each path through the static PathHelper.GetContentUrlAsync and needs no service
            // lookup from the request.
            get
            {
                // If PhotosList has already filled the cache, this check fails and the list built
                // by that getter is returned with no further conversion.
                if (!String.IsNullOrEmpty(Photos) && photosList == null)
                {
                    photosList = new List<PhotoParameters>();
                    List<PhotoParameters> photosListResult = JsonConvert.DeserializeObject<List<PhotoParameters>>(Photos);
                    foreach (PhotoParameters item in photosListResult)
                    {
                        // Only the photo path is passed here, and the result replaces PhotoUrl on
                        // the item held in the cached list.
                        item.PhotoUrl = PathHelper.GetContentUrlAsync(item.PhotoUrl);
                        photosList.Add(item);
                    }
                }
                // Returns null when Photos is empty and nothing was cached. There is no setter, so
                // writes go through PhotosList.
                return photosList;
            }
        }

        /// <summary>
        /// The tag collection is shown in the grid through a custom formatter, is not sortable, and
        /// is skipped during validation.
        /// </summary>
        [IgnoreValidation]

        [GridColumn(Formatter = PredefinedFormatter.Custom, Sortable = false, Fixed = true, Width = 100)]
        public virtual ICollection<PhotoTag> Tags { get; set; }

        /// <summary>
        /// 定时发布时间
        /// </summary>
        [GridColumn(Hidden = true)]
        [DateTime("定时发布时间", ShowForEdit = false)]
        public DateTime? TimedPublishTime { get; set; }

        /// <summary>
        /// 定时取消发布时间
        /// </summary>
        [GridColumn(Hidden = true)]
        [DateTime("定时取消发布时间", ShowForEdit = false)]
        public DateTime? TimedApproveWaitTime { get; set; }


        /// <summary>
        /// 审核步骤状态
        /// <see cref="AuditProcessStepStatus"/>
        /// </summary>
        [GridColumn(Hidden = true)]
        [Integer("审核步骤状态", ShowForDisplay = false, ShowForEdit = false)]
        public int AuditProcessStepStatus { get; set; }

        /// <summary>
        /// 文章链接推送数量。
        /// </summary>
        [ExcludeHistory]
        [GridColumn(Hidden = true)]
        [Integer(ShowForEdit = false, ShowForDisplay = false)]
        public int RelationCount { get; set; }
        #endregion
    }
}
