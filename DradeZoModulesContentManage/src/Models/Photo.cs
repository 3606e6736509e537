/*
 * Defines the photo-gallery content entity. Its properties carry attributes that drive database
 * indexes, admin grid columns, edit forms and history tracking. A few members compute values
 * instead of storing them: PushStatus derives a push state from SourceId, SourceType and Status,
 * and TopPriorityDate hides a reset date that is no longer in the future. PhotosList and
 * PhotosListAsync both lazily turn the JSON string in Photos into a list of PhotoParameters with
 * rewritten URLs, and they share one cached list. Whichever of the two is read first decides the
 * URL form that both later return. Assigning Photos directly after either has been read does not
 * rebuild that cache.
 */
using Newtonsoft.Json;
using DradeZo.Foundation;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Html;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Utilities;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Infrastructure.Tag;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Toolbelt.ComponentModel.DataAnnotations.Schema.V5;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 图片
    /// </summary>
    [DisplayName("图片")]
    public class Photo : BaseExtendContent, IContent, IExternalSyncStatus,
        IContentTag<Photo, PhotoTag, PhotoTagRelation>, IIPLimit
    {
        #region	内容字段属性

        /// <summary>
        /// Cache shared by PhotosList and PhotosListAsync. Null means the list has not been built
        /// yet, or was cleared through the PhotosList setter. Once it is non-null, neither getter
        /// reads Photos again.
        /// </summary>
        private IList<PhotoParameters> photosList;
        /// <summary>
        /// Raw priority reset date behind TopPriorityDate. The setter replaces null with the
        /// current time, so after any assignment this field holds a value. The getter decides
        /// whether that value is shown.
        /// </summary>
        private DateTime? topPriorityDate;

        /// <summary>
        /// 内容Id
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None), Key]
        [GridSearch, GridFilter, Id, ExcludeHistory]
        public int ContentId { get; set; }

        /// <summary>
        /// 原内容Id
        /// </summary>
        [IndexColumn, Unmodifiable, ExcludeHistory, GridColumn(Hidden = true), Integer("原内容Id", ShowForEdit = false)]
        public int SourceId { get; set; }

        /// <summary>
        /// 所属站点Id
        /// </summary>
        [IndexColumn, IndexColumn("IX_PE_ContentManage_Photo_Status_BelongSiteId", 2), Unmodifiable, ExcludeHistory, Integer("所属站点Id", Hidden = true)]
        public int? BelongSiteId { get; set; }
        /// <summary>
        /// 源站点Id
        /// </summary>
        [IndexColumn, Unmodifiable, GridColumn(Hidden = true), Integer("源站点Id", Hidden = true)]
        public int? SourceSiteId { get; set; }

        /// <summary>
        /// 所属专题
        /// </summary>
        [ExcludeHistory, NotMapped, IgnoreValidation]
        [IntegerMultipleSelect("所属专题", MultipleSelectUIType.Grid, ShowForEdit = false, ShowForDisplay = false)]
        public virtual ICollection<Special> Specials { get; set; }

        /// <summary>
        /// 图集名称
        /// </summary>
        [IndexColumn, Required, BatchReplacementField]
        [Legend("基本信息")]
        [GridSearch(ConditionalOperator.StartWith | ConditionalOperator.Contains | ConditionalOperator.NotEqual | ConditionalOperator.NotContains)]
        [GridColumn(Width = 300, Align = Align.Left, CustomFormatter = "titleFormatter")]
        [Text("图集名称", 300, Watermark = "图集名称", ConvertFullwidth = true, ShowForEdit = false)]
        public string Title { get; set; }

        /// <summary>
        /// 图集完整名称
        /// </summary>
        [BatchReplacementField]
        [MultilineText("图集完整名称", 300, Watermark = "图集完整名称", ConvertFullwidth = true, ShowForEdit = false)]
        public string TitleIntact { get; set; }

        /// <summary>
        /// 图集副名称
        /// </summary>
        [IndexColumn]
        [BatchReplacementField]
        [Text("图集副名称", 300, Watermark = "图集副名称", ConvertFullwidth = true, ShowForEdit = false)]
        public string Subheading { get; set; }

        /// <summary>
        ///  标题颜色值
        /// </summary>
        [Color("标题颜色", ShowForEdit = false)]
        [ToolTip("不指定标题颜色时请留空。")]
        [GridColumn(Hidden = true)]
        public string TitleColor { get; set; }

        /// <summary>
        /// 标题字形值。
        /// </summary>
        [Enum("标题字形", SelectUIType.CheckBoxList, ShowForEdit = false)]
        [GridColumn(Hidden = true)]
        public FontStyle TitleFontStyle { get; set; }

        /// <summary>
        /// 封面图片地址
        /// </summary>
        [ExcludeHistory]
        [GridColumn(Hidden = true)]
        [UploadImage("封面图片", "PhotoPhotos", "NodeId, NodeIdentifier", ShowForEdit = false)]
        public string FeaturedImage { get; set; }

        /// <summary>
        /// 相册
        /// </summary>
        [DynamicMetadata]
        [UploadMultipleImage("图片集", "PhotoPhotos", "NodeId, NodeIdentifier", ShowForEdit = false)]
        public string Photos { get; set; }

        /// <summary>
        /// 待播放时画面
        /// </summary>
        [NotMapped]
        [UploadImage("待播放时画面", "VideoFeaturedImage", "NodeId, NodeIdentifier", ShowForDisplay = false, ShowForEdit = false)]
        public string WaitPlayPhoto { get; set; }

        /// <summary>
        /// 图片链接地址
        /// </summary>
        [DynamicMetadata, GridSearch, GridColumn(Hidden = true), BatchReplacementField]
        [LinkUrl("图片链接地址", "PhotoLinkUrlUrl", Watermark = "图片链接地址")]
        [ToolTip("使用{SiteUrl:****}可链接到指定站点，* 表示站点标识符。</br>如果是外部地址，那必须输入完整地址包括Http://或者Https://")]
        public string LinkUrl { get; set; }

        #endregion    

        #region 内容基本属性

        /// <summary>
        /// 内容所在节点Id
        /// </summary>
        [GridColumn, GridFilter(Label = "所属节点", IsTreeFilter = true)]
        [SuperordinateId(ShowForEdit = true, Modifiable = true)]
        [TreeSelect("所属节点", TemplateHint = "MultipleNodeSelect")]
        [IndexColumn("IX_PE_ContentManage_Photo_Status_NodeID", 2)]
        [Legend("详细信息", IsOpen = true)]
        [DynamicMetadata]
        public int? NodeId { get; set; }

        /// <summary>一级节点Id</summary>
        [IndexColumn]
        [IndexColumn("IX_PE_ContentManage_Photo_Status_RootNodeID", 2)]
        [Integer("一级节点Id", Hidden = true)]
        [GridColumn(Hidden = true)]
        [DynamicMetadata]
        public int? RootNodeID { get; set; }

        /// <summary>二级节点Id</summary>
        [IndexColumn]
        [IndexColumn("IX_PE_ContentManage_Photo_Status_MasterNodeID", 2)]
        [Integer("二级节点Id", Hidden = true)]
        [GridColumn(Hidden = true)]
        [DynamicMetadata]
        public int? MasterNodeID { get; set; }

        /// <summary>发文部门</summary>
        [GridFilter(Label = "发文部门", IsTreeFilter = true)]
        [SuperordinateId(ShowForEdit = true, Modifiable = true)]
        [TreeSelect("发文部门", TemplateHint = "MultipleDepartmentSelect")]
        [DynamicMetadata]
        public int? DepartmentId { get; set; }

        /// <summary>
        /// 内容所在节点模型
        /// </summary>
        [ExcludeHistory]
        [GridColumn("所属节点", ComplexModelInclude = "NodeName,NodeId,Archived,NodeStatus,AuditProcessId,ContentChangeless,AllowPush,EnableModifyAfterAudit",
            ComplexModelLink = "!/ContentManage/Photo/Manage?superordinateId={NodeId}", Order = 3)]
        public virtual Node Node { get; set; }

        /// <summary>发布形式</summary>
        [DynamicMetadata]
        [ComboBox("发布形式", TemplateHint = "ConfigTextSelect")]
        public string PublicationForm { get; set; }

        /// <summary>涉及秘密事项</summary>
        [DynamicMetadata]
        [ComboBox("涉及秘密事项", TemplateHint = "ConfigTextSelect")]
        public string SecretMatters { get; set; }

        /// <summary>信息所在部门</summary>
        [DynamicMetadata]
        [Text("信息所在部门")]
        public string Department { get; set; }


        /// <summary>发文部门模型</summary>
        [ExcludeHistory]
        [GridColumn("发文部门", ComplexModelInclude = "DepartmentName,DepartmentId", Sortable = false, Fixed = true)]
        [ForeignKey("DepartmentId")]
        public virtual GlobalDepartment GlobalDepartment { get; set; }

        /// <summary>索引号类型</summary>
        [NotMapped]
        [Enum("索引号类型", SelectUIType.RadioButtonList, ShowForEdit = false, ShowForDisplay = false)]
        public IdentifierType IdentifierType { get; set; }

        /// <summary>
        /// 索引号
        /// </summary>
        [IndexColumn]
        [GridSearch]
        [DynamicMetadata]
        [Text("索引号", MaxLength = 100, TemplateHint = "Identifier")]
        public string Identifier { get; set; }

        /// <summary>
        /// 简介
        /// </summary>
        [BatchReplacementField]
        [UEditor("图片集简介", ToolBar = ToolBar.IntegrationOfReleaseTool, Height = 200)]
        [GridSearch]
        [DynamicMetadata]
        [PermissionField]
        public string Intro { get; set; }

        /// <summary>
        /// 关键词
        /// </summary>
        [BatchReplacementField]
        [Keywords("关键词", "Title,Intro")]
        [ToolTip("关键词就是前台显示“智能标签”，也用于相关图片的自动关联，系统会自动根据关键字找到相关的图片。")]
        [DynamicMetadata]
        [PermissionField]
        public string Keyword { get; set; }

        /// <summary>
        /// 作者
        /// </summary>
        [BatchReplacementField]
        [IndexColumn]
        [GridSearch]
        [Text("作者", 100, Width = 240)]
        [DynamicMetadata]
        [PermissionField]
        public string Author { get; set; }

        /// <summary>
        /// 信息来源
        /// </summary>
        [BatchReplacementField]
        [IndexColumn]
        [GridSearch]
        [ComboBox("图片来源", ShowForEdit = false, Width = 240)]
        [DynamicMetadata]
        [PermissionField]
        public string CopyFrom { get; set; }

        /// <summary>
        /// 点击数
        /// </summary>
        [Integer("点击数", Width = 168), GridColumn]
        [DynamicMetadata]
        [PermissionField]
        public int Hits { get; set; }

        /// <summary>
        /// 电脑端点击数
        /// </summary>
        [Integer("电脑点击数", Hidden = true)]
        public int PcHits { get; set; }

        /// <summary>
        /// 平板点击数
        /// </summary>
        [Integer("平板点击数", Hidden = true)]
        public int PadHits { get; set; }

        /// <summary>
        /// 手机点击数
        /// </summary>
        [Integer("手机点击数", Hidden = true)]
        public int PhoneHits { get; set; }

        /// <summary>
        /// 微信点击数
        /// </summary>
        [Integer("微信点击数", Hidden = true)]
        public int WeiXinHits { get; set; }

        /// <summary>
        /// 稿件状态
        /// </summary>
        [IndexColumn]
        [IndexColumn("IX_PE_ContentManage_Photo_Status_NodeID", 1)]
        [IndexColumn("IX_PE_ContentManage_Photo_Status_RootNodeID", 1)]
        [IndexColumn("IX_PE_ContentManage_Photo_Status_MasterNodeID", 1)]
        [IndexColumn("IX_PE_ContentManage_Photo_Status_BelongSiteId", 1)]
        [Enum("审核状态", SelectUIType.RadioButtonList, ShowForEdit = false), GridColumn]
        [DynamicMetadata]
        public Status Status { get; set; }

        /// <summary>
        /// 节点被关闭前的稿件状态
        /// </summary>
        [IndexColumn]
        [Enum("节点关闭前审核状态", SelectUIType.RadioButtonList, ShowForEdit = false)]
        public Status? LastStatus { get; set; }

        /// <summary>
        /// 发布状态
        /// </summary>
        [ExcludeHistory]
        [NotMapped]
        [Text("发布状态", ShowForEdit = false, ShowForDisplay = false)]
        public string PublishedStatus { get; set; }

        /// <summary>
        /// 稿件状态
        /// </summary>
        [ExcludeHistory]
        [NotMapped]
        [Text("稿件状态", ShowForEdit = false, ShowForDisplay = false)]
        [GridColumn("稿件状态", Hidden = true)]
        public PushStatus PushStatus
        {
            // Only content copied in from elsewhere is mapped from Status. That means SourceId
            // above zero and SourceType Push or Submit. Every other item reports PendingAudit
            // whatever its Status is, for example locally created content with SourceId 0.
            get
            {
                // Default result, kept both for items outside the push/submit case and for Status
                // values the switch does not map.
                PushStatus pushStatus = PushStatus.PendingAudit;

                // Both checks must hold. A Push item with SourceId 0 still falls back to
                // PendingAudit.
                if (SourceId > 0 && (SourceType == SourceType.Push ||
                                     SourceType == SourceType.Submit))
                {
                    // Maps each content Status onto the narrower PushStatus set shown in the
                    // grid's 稿件状态 column.
                    switch (Status)
                    {
                        // A rejected copy is reported as rejected to the pushing side as well.
                        case Status.NotApprove:
                            // Direct one-to-one mapping.
                            pushStatus = PushStatus.NotApprove;
                            break;
                        // Pending and in-audit share one case label, so both look the same from
                        // the push view.
                        case Status.PendingAudit:
                        // Status.Audit falls into the same branch as PendingAudit.
                        case Status.Audit:
                            // Assigns the value the variable already holds; it makes the mapping
                            // explicit for these two statuses.
                            pushStatus = PushStatus.PendingAudit;
                            break;
                        // Drafts keep their own push state.
                        case Status.Draft:
                            // Direct one-to-one mapping.
                            pushStatus = PushStatus.Draft;
                            break;
                        // Any Status not named above is judged by its underlying integer value
                        // instead of by enum member.
                        default:
                            // The cast exposes the stored numeric value of the enum so it can be
                            // compared against raw numbers.
                            var statusValue = (int)Status;
                            // Only the raw values 98 and 99 produce Approve. Any other unlisted
                            // value leaves the PendingAudit default. A status whose integer is 99
                            // gives Approve, while one whose integer is 97 gives PendingAudit.
                            if (statusValue == 98 || statusValue == 99)
                            {
                                // Approve is reachable only through this numeric check, not
                                // through a named case.
                                pushStatus = PushStatus.Approve;
                            }
                            // Unmatched values leave pushStatus unchanged.
                            break;
                    }
                }
                // Computed on every read and never stored, so it always reflects the current
                // SourceId, SourceType and Status.
                return pushStatus;
            }
        }

        /// <summary>
        /// 优先级(为级较高时，文章会优先显示。)
        /// </summary>
        [IndexColumn, IndexColumn("IX_PE_ContentManage_Photo_Priority_PublishTime", 1)]
        [GridSearch, GridFilter, GridColumn(Hidden = true), DynamicMetadata]
        [Integer("优先级", 0, 99, TemplateHint = "PriorityInteger")]
        [ToolTip("99为最高优先级，内容会优先显示。")]
        [PermissionField]
        public int Priority { get; set; }

        /// <summary>
        /// 优先级复位日期
        /// </summary>
        [ExcludeHistory]
        [DateTime("优先级复位日期", ShowForEdit = false)]
        [ToolTip("优先级复位日期过后优先级复位为0。")]
        public DateTime? TopPriorityDate
        {
            // Returns the stored reset date only while it is still meaningful: Priority must be
            // positive and the date must fall on a later calendar day than today. Otherwise the
            // result is null, which the UI treats as no reset date.
            get
            {
                // Null unless both conditions below hold.
                DateTime? returnVal = null;

                // The field can only be null before any assignment, because the setter turns null
                // into the current time.
                if (topPriorityDate != null)
                {
                    // Formatting to year-month-day and parsing back drops the time of day, so only
                    // calendar days are compared.
                    var topPriorityDateYMD = Convert.ToDateTime(topPriorityDate?.ToString("yyyy-MM-dd"));
                    // Today's date is truncated the same way, using local time from DateTime.Now.
                    var nowDateYMD = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                    // The comparison is strict, so a reset date of today already counts as
                    // expired. With Priority 5 and a stored date of tomorrow 08:00, the date is
                    // returned. The same date with Priority 0 returns null, and so does any time
                    // later today.
                    if (Priority > 0 && topPriorityDateYMD > nowDateYMD)
                    {
                        // The untruncated original value is returned, keeping its time of day.
                        returnVal = topPriorityDate;
                    }
                }

                // Null when Priority is zero or negative, when the day has passed or is today, or
                // when nothing was ever stored.
                return returnVal;
            }
            // Assigning null stores the current time. Because today is not later than today, the
            // getter then reports null, so clearing the date in practice reads back as no date.
            set => topPriorityDate = value ?? DateTime.Now;
        }

        /// <summary>
        /// 稿件来源类型
        /// </summary>
        [IndexColumn]
        [ExcludeHistory]
        [GridFilter(Label = "稿件来源"), GridColumn("稿件来源", Hidden = true)]
        [Enum("稿件来源", SelectUIType.RadioButtonList, ShowForDisplay = false, ShowForEdit = false)]
        public SourceType SourceType { get; set; }

        /// <summary>
        /// 报送或推送的站点
        /// </summary>
        [ExcludeHistory]
        [NotMapped]
        [GridFilter(Label = "来源站点"), GridColumn("来源站点", Order = 11, Width = 180, Fixed = true, CustomFormatter = "FormatPushFrom")]
        [Text("报送来的站点", 200, ShowForEdit = false, ShowForDisplay = false)]
        public string PushSource => SourceNodeDirectory;

        /// <summary>
        /// 报推送时间
        /// </summary>
        [IgnoreValidation]
        [ExcludeHistory]
        [GridColumn("报/推送时间", Order = 12, Width = 120, Fixed = true, Hidden = true)]
        [DateTime("报/推送时间", DefaultValue = "Now", ShowForEdit = false, ShowForDisplay = false)]
        [NotMapped]
        public DateTime PushTime => CreateTime >= UpdateTime ? CreateTime : UpdateTime;

        /// <summary>
        /// 发送到的目标节点目录
        /// </summary>
        [ExcludeHistory, Unmodifiable]
        [GridColumn("报/推送到", Order = 1, Width = 160, Align = Align.Left, CustomFormatter = "FormatSubmitSite", Hidden = true)]
        [Text("发送到的目标节点目录", 1000, ShowForEdit = false, ShowForDisplay = false)]
        public string SentToTargetNodeDirectory { get; set; }

        /// <summary>
        /// 来源的目标节点目录
        /// </summary>
        [IndexColumn]
        [ExcludeHistory, Unmodifiable]
        [GridColumn("来源", Width = 260, Fixed = true, Hidden = true)]
        [Text("来源的目标节点目录", 767, ShowForEdit = false, ShowForDisplay = false)]
        public string SourceNodeDirectory { get; set; }

        /// <summary>
        /// 报送出去的外站群接口目标站点Id
        /// </summary>
        [ExcludeHistory, Unmodifiable]
        [Integer("目标站点ID", Hidden = true)]
        public int? SiteInterfaceTargetSiteId { get; set; }

        /// <summary>
        /// 报送出去的外站群接口目标站点名称
        /// </summary>
        [ExcludeHistory, Unmodifiable]
        [Text("目标站点名称", Hidden = true)]
        public string SiteInterfaceTargetSiteName { get; set; }

        /// <summary>
        /// 报送出去的外站群接口目标节点Id
        /// </summary>
        [ExcludeHistory, Unmodifiable]
        [Integer("目标节点ID", Hidden = true)]
        public int? SiteInterfaceTargetNodeId { get; set; }

        /// <summary>
        /// 报送出去的外站群接口目标节点名称
        /// </summary>
        [ExcludeHistory, Unmodifiable]
        [Text("目标节点名称", Hidden = true)]
        public string SiteInterfaceTargetNodeName { get; set; }

        /// <summary>
        /// 报送出去的外站群接口目标节点内容ID
        /// </summary>
        [ExcludeHistory, Unmodifiable]
        [Integer("目标平台上的内容ID", Hidden = true)]
        public int? SiteInterfaceTargetContentId { get; set; }

        /// <summary>
        /// 报送出去的外站群接口Id
        /// </summary>
        [ExcludeHistory, Unmodifiable]
        [GridColumn(Hidden = true)]
        [Integer("报送出去的外站群接口Id", Hidden = true)]
        public int? SiteInterfaceId { get; set; }

        /// <summary>
        /// 报送过来的外站群Id
        /// </summary>
        [ExcludeHistory, Unmodifiable]
        [Integer("报送过来的外站群Id", Hidden = true)]
        public int? ExternalSiteId { get; set; }

        /// <summary>
        /// 报送过来的外站群的站点Id
        /// </summary>
        [ExcludeHistory, Unmodifiable]
        [Integer("报送过来的外站群的站点Id", Hidden = true)]
        public int? ExternalSourceSiteId { get; set; }

        /// <summary>
        /// 报推送过来的来源节点Id
        /// </summary>
        [ExcludeHistory, Unmodifiable]
        [Integer("来源节点ID", Hidden = true)]
        public int? ExternalSourceNodeId { get; set; }

        /// <summary>
        /// 报送过来的外站群的站点内容Id
        /// </summary>
        [ExcludeHistory, Unmodifiable]
        [Integer("来源平台上的内容ID", Hidden = true)]
        public int? ExternalSourceContentId { get; set; }

        /// <summary>
        /// 内容归档状态
        /// </summary>
        [GridColumn(Hidden = true)]
        [GridFilter(FilterItems = "true:已归档;false:未归档")]
        [Boolean("归档状态", ShowForEdit = false, TrueText = "已归档", FalseText = "未归档")]
        public bool Archived { get; set; }

        /// <summary>
        /// 内容归档时间
        /// </summary>
        [IndexColumn]
        [DateTime("归档时间", ShowForEdit = false)]
        public DateTime? ArchivedTime { get; set; }

        /// <summary>
        /// 内容发布时间
        /// </summary>
        [IgnoreValidation]
        [PermissionField]
        [GridColumn, GridFilter, IndexColumn]
        [IndexColumn("IX_PE_ContentManage_Photo_Priority_PublishTime", 2)]
        [DynamicMetadata]
        [DateTime("发布时间", Width = 240, DefaultValue = "Now")]
        public DateTime PublishTime { get; set; }

        /// <summary>
        /// 内容标记
        /// </summary>        
        [ExcludeHistory, GridFilter(Label = "标记"), IgnoreValidation]
        [GridColumn(Sortable = false, Formatter = PredefinedFormatter.NameLink)]
        public virtual ICollection<PhotoTagRelation> Tags { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [IndexColumn, Unmodifiable, ExcludeHistory]
        [GridColumn(Hidden = true)]
        [DynamicMetadata]
        [CurrentDateTime("创建时间")]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        [IndexColumn]
        [ExcludeHistory]
        [DisableCheckCurrent]
        [GridColumn("删除时间", Hidden = true, Order = 8), CurrentDateTime("更新时间")]
        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// 稿件状态改变的时间
        /// </summary>
        [DynamicMetadata]
        [ExcludeHistory]
        [IgnoreValidation]
        [DateTime("稿件状态改变的时间", ShowForEdit = false)]
        public DateTime? StatusUpdateTime { get; set; }

        /// <summary>
        /// 录入者(新增内容)
        /// </summary>
        [IndexColumn]
        [GridSearch]
        [ExcludeHistory, Unmodifiable]
        [CurrentAdmin("录入者"), GridColumn("录入者")]
        public string Inputter { get; set; }

        /// <summary>
        /// 投稿者ID
        /// </summary>
        [ExcludeHistory, Unmodifiable]
        [Integer("投稿人", Hidden = true)]
        public int UserId { get; set; }

        /// <summary>
        /// 投稿人昵称
        /// </summary>
        [NotMapped]
        [ExcludeHistory]
        [GridColumn(Hidden = true)]
        [Text("投稿人", ShowForEdit = false, ShowForDisplay = true)]
        public string UserNickName { get; set; }

        /// <summary>
        /// 投稿时间
        /// </summary>
        [ExcludeHistory]
        [DateTime("投稿时间", ShowForDisplay = true)]
        [DynamicMetadata]
        public DateTime? SubmissionTime { get; set; }

        /// <summary>
        /// 图片数量
        /// </summary>
        [GridColumn(Hidden = true)]
        [Integer("图片数量", ShowForEdit = false, ShowForDisplay = false)]
        public int PhotoQuantity { get; set; }

        /// <summary>
        /// 音频数量
        /// </summary>
        [GridColumn(Hidden = true)]
        [Integer("音频数量", ShowForEdit = false, ShowForDisplay = false)]
        public int AudioQuantity { get; set; }

        /// <summary>
        /// 多媒体数量
        /// </summary>
        [GridColumn(Hidden = true)]
        [Integer("多媒体数量", ShowForEdit = false, ShowForDisplay = false)]
        public int MultimediaQuantity { get; set; }

        /// <summary>
        /// 字数
        /// </summary>
        [GridColumn(Hidden = true)]
        [IndexColumn]
        [Integer("字数", ShowForEdit = false, ShowForDisplay = false)]
        public int? WordQuantity { get; set; }

        /// <summary>
        /// 原数据Id
        /// </summary>
        [DynamicMetadata]
        [Unmodifiable, ExcludeHistory]
        [Integer("原数据库信息Id", ShowForEdit = false)]
        public int HistoryId { get; set; }

        /// <summary>
        /// 稿件的内容模型
        /// </summary>
        [IndexColumn]
        [DynamicMetadata]
        [ViewPath("内容页模板")]
        [PermissionField]
        public string ContentViewPath { get; set; }

        /// <summary>
        /// 稿费
        /// </summary>
        [Column(TypeName = "decimal(18,2)")]
        [Money("稿费金额", DefaultValue = "0", Unit = "元", Width = 182, ShowForEdit = false, ShowForDisplay = false)]
        public decimal Remuneration { get; set; }

        /// <summary>
        /// 稿费状态
        /// </summary>
        [Enum("稿费状态", SelectUIType.CheckBoxList, DefaultValue = 0, ShowForEdit = false, ShowForDisplay = false)]
        public RemunerationStatus RemunerationStatus { get; set; }

        /// <summary>
        /// 自动同步
        /// </summary>
        [Boolean("自动同步", ShowForEdit = false, ShowForDisplay = false)]
        public bool AutoSync { get; set; }

        /// <summary>
        /// 实际文章Id
        /// </summary>
        [IndexColumn]
        [GridColumn]
        [Integer("原文ID", Hidden = true)]
        public int? ActualContentId { get; set; }

        /// <summary>
        /// 实体内容模型的实体
        /// </summary>
        [ExcludeHistory, IgnoreValidation, NotMapped]
        [GridColumn("实内容模型", ComplexModelInclude = "Archived,Node,NodeStatus,NodeId", Hidden = true)]
        public IContent ActualContent { get; set; }

        /// <summary>
        /// 是否可以编辑内容
        /// </summary>
        [GridColumn, NotMapped, ExcludeHistory, IgnoreValidation]
        [Boolean(ShowForEdit = false, ShowForDisplay = false)]
        public bool? IsEditableActualContent
        {
            // Not persisted, so it starts out null on every loaded instance. It only carries a
            // value that code sets while handling the current request.
            get; set;
        }

        /// <summary>
        /// 当前管理员所能访问的虚节点的Id
        /// </summary>
        [NotMapped, ExcludeHistory]
        public List<int> VirtualNodeIds { get; set; }

        /// <summary>提交人</summary>
        [NotMapped, ExcludeHistory]
        [Text(ShowForDisplay = false, ShowForEdit = false)]
        public string SubmittingPerson { get; set; }

        /// <summary>
        /// 图片集
        /// </summary>
        [ExcludeHistory, NotMapped]
        [GridColumn(ComplexModelInclude = "PhotoUrl,Intro")]
        [DisplayName("图片集")]
        public IList<PhotoParameters> PhotosList
        {
            // Builds the list from Photos on the first read and caches it in photosList. Later
            // reads return the same instance.
            get
            {
                // If Photos is null or empty and nothing is cached, the getter returns null, not
                // an empty list. The cache check also stops later edits to Photos from being
                // picked up.
                if (!string.IsNullOrEmpty(Photos) && photosList == null)
                {
                    // The cache is assigned before deserializing. If the JSON cannot be parsed and
                    // the call throws, later reads find this empty list and do not try again.
                    photosList = new List<PhotoParameters>();
                    // Photos is expected to hold a JSON array of PhotoParameters objects, the same
                    // shape the setter writes.
                    var photoList = JsonConvert.DeserializeObject<List<PhotoParameters>>(Photos);
                    // Each item has its URL rewritten before being added, so the cached list never
                    // holds the raw stored URLs.
                    foreach (var photo in photoList)
                    {
                        // PathHelper is looked up from the current request's service provider for
                        // each item. With no current HTTP context, or no registered PathHelper,
                        // the lookup yields null.
                        var contentUrl = Foundation.Compatible.HttpContextTemp.Current?.RequestServices.GetService(typeof(PathHelper)) as PathHelper;
                        // Without a PathHelper, the item keeps the URL exactly as stored in
                        // Photos.
                        if(contentUrl != null)
                        {
                            // The rewritten URL replaces the original on the deserialized object
                            // itself, so the value read from Photos is not kept anywhere in the
                            // list.
                            photo.PhotoUrl = contentUrl.GetContentUrl(photo.PhotoUrl);
                        }                        
             
                        // Items are kept in the same order as in the JSON array.
                        photosList.Add(photo);
                    }
                }
                // Returns the shared cache. It may have been filled earlier by PhotosListAsync, in
                // which case its URLs come from GetContentUrlAsync instead.
                return photosList;
            }
            // Keeps the cache and the Photos column in step. Assigning a list updates both, and
            // assigning null clears both.
            set
            {
                // The given list becomes the cache directly, so later changes the caller makes to
                // that list are visible through both getters.
                photosList = value;
                // Serializes the list exactly as given. A list that came from the getter is
                // written back with its already rewritten URLs. Null sets Photos to null, and the
                // getters then return null.
                Photos = photosList != null ? JsonConvert.SerializeObject(photosList) : null;
            }
        }

        /// <summary>
        /// 图片集完整路径(带域名 前提是启用远程存储或 图片是保存的完整路径)
        /// </summary>
        [ExcludeHistory, NotMapped]
        public IList<PhotoParameters> PhotosListFullUrl { get; set; }

        /// <summary>
        /// 图片集(加域名)
        /// </summary>
        [ExcludeHistory, NotMapped]
        public IList<PhotoParameters> PhotosListAsync
        {
            // Same lazy build as PhotosList, but URLs go through the static
            // PathHelper.GetContentUrlAsync. That call needs no request services and its result is
            // assigned directly as a string.
            get
            {
                // The guard checks the same photosList field as PhotosList. If that getter ran
                // first, this returns the list it built, with its URLs, and the reverse also
                // holds.
                if (!string.IsNullOrEmpty(Photos) && photosList == null)
                {
                    // As in PhotosList, the empty cache is set before parsing, so a parse failure
                    // leaves an empty list that is not rebuilt.
                    photosList = new List<PhotoParameters>();
                    // Reads the same JSON array of PhotoParameters from Photos.
                    var photoList = JsonConvert.DeserializeObject<List<PhotoParameters>>(Photos);
                    // The rewrite is applied to every item, with no null check, because no service
                    // lookup is involved.
                    foreach (var photo in photoList)
                    {
                        // The returned value overwrites the stored URL on the deserialized item.
                        photo.PhotoUrl = PathHelper.GetContentUrlAsync(photo.PhotoUrl);

                        // Order follows the JSON array.
                        photosList.Add(photo);
                    }
                }
                // This property has no setter. Changing the list or Photos must go through
                // PhotosList or Photos.
                return photosList;
            }
        }

        /// <summary>
        /// 节点IP访问限定
        /// </summary>
        [Text("节点IP访问限定", MaxLength = int.MaxValue, Hidden = true)]
        public string IPLimit { get; set; }

        /// <summary>
        /// 审核步骤状态
        /// </summary>
        [Integer("审核步骤状态", ShowForEdit = false, ShowForDisplay = false)]
        [GridColumn(Hidden = true)]
        public int AuditProcessStepStatus { get; set; }

        /// <summary>
        /// 是否退回重审状态
        /// </summary>
        [GridColumn(Hidden = true)]
        [Boolean("是否退回重审", ShowForEdit = false, ShowForDisplay = false)]
        public bool IsNotApprove { get; set; }

        /// <summary>
        /// 步骤状态的名称
        /// </summary>
        [NotMapped]
        [Text("多级审核状态", ShowForEdit = false, ShowForDisplay = false)]
        public string AuditProcessStepStatusDisplayText { get; set; }

        /// <summary>
        /// 退稿意见
        /// </summary>
        [NotMapped]
        [ExcludeHistory]
        [Text("退稿意见", ShowForEdit = false, ShowForDisplay = false)]
        public string NotApproveOpinion { get; set; }

        /// <summary>
        /// 被关联次数
        /// </summary>
        [ExcludeHistory]
        [GridColumn(Hidden = true)]
        [Integer(ShowForDisplay = false, Hidden = true)]
        public int RelationCount { get; set; }

        /// <summary>
        /// 是否推送到微博
        /// </summary>
        [DynamicMetadata]
        [ExcludeHistory]
        [GridColumn(Hidden = true)]
        [GridFilter(Label = "推送到微博", FilterItems = "true:已推送;false:未推送")]
        [Boolean("是否推送到微博", Hidden = true)]
        public bool PushToWeibo { get; set; }

        /// <summary>
        /// 已推送到下级站点
        /// </summary>
        [ExcludeHistory]
        [GridColumn(Hidden = true)]
        [Boolean("已推送到下级站点", Hidden = true, ShowForDisplay = false)]
        public bool? IsPushed { get; set; }

        /// <summary>
        /// 已报送到上级站点
        /// </summary>
        [ExcludeHistory]
        [GridColumn(Hidden = true)]
        [Boolean("已报送到上级站点", Hidden = true, ShowForDisplay = false)]
        public bool? IsSubmited { get; set; }

        /// <summary>
        /// 内容路由Url
        /// </summary>
        [IndexColumn]
        [Unmodifiable, ExcludeHistory]
        [Text("内容路由Url", MaxLength = 500, ShowForEdit = false, ShowForDisplay = false)]
        public string ContentRouteUrl { get; set; }

        /// <summary>点赞数</summary>
        [Integer("点赞数", ShowForEdit = false, ShowForDisplay = false)]
        public int Likes { get; set; }

        /// <summary>收藏数</summary>
        [Integer("收藏数", ShowForEdit = false, ShowForDisplay = false)]
        public int Favorites { get; set; }

        /// <summary>评论数</summary>
        [Integer("评论数", ShowForEdit = false, ShowForDisplay = false)]
        public int CommentCount { get; set; }

        /// <summary>
        /// 稿件被采用情况
        /// </summary>
        [NotMapped]
        [Complex("内容被采用情况", TemplateHint = "ContentCollectionTrack", ShowForEdit = false, ShowForDisplay = false)]
        public List<ContentCollectionTrackViewModel> ContentCollectionTrackList { get; set; }

        /// <summary>
        /// 稿件退审意见集合
        /// </summary>
        [NotMapped]
        [DynamicMetadata]
        [Complex("内容退审意见集合", TemplateHint = "ContentAuditProcessNotApproveOpinion", ShowForEdit = false, ShowForDisplay = false)]
        public List<ContentAuditProcessNotApproveOpinionViewModel> ContentAuditProcessNotApproveOpinionList { get; set; }

        /// <summary>
        /// 稿件退稿意见集合
        /// </summary>
        [NotMapped]
        [Complex("内容退稿意见集合", TemplateHint = "ContentNotApproveOpinion", ShowForEdit = false, ShowForDisplay = false)]
        public List<ContentNotApproveOpinionViewModel> ContentNotApproveOpinionList { get; set; }

        /// <summary>
        /// 定时发布时间
        /// </summary>
        [IndexColumn]
        [GridColumn(Hidden = true)]
        [DateTime("定时发布时间", ShowForEdit = false)]
        public DateTime? TimedPublishTime { get; set; }

        /// <summary>
        /// 定时取消发布时间
        /// </summary>
        [IndexColumn]
        [GridColumn(Hidden = true)]
        [DateTime("定时取消发布时间", ShowForEdit = false)]
        public DateTime? TimedApproveWaitTime { get; set; }

        /// <summary>
        /// 第三方系统数据同步状态
        /// </summary>
        [DynamicMetadata]
        [Enum("第三方系统同步状态", ShowForEdit = false)]
        [ToolTip("标记数据记录同步是否成功。")]
        public ExternalSyncStatus ExternalSyncStatus { get; set; }

        /// <summary>  
        /// 是否强制关闭敏感信息
        /// </summary>
        [Boolean("是否强制关闭敏感信息过滤功能"
            , UIType = BooleanUIType.IndependentCheckbox
            , ShowForDisplay = false
            , Hidden = true)
        , ToolTip("强制关闭敏感信息过滤功能之后，简介中的敏感信息如：手机号码、身份证号码，银行卡号，护照等，将不会以*号代替。")
        , GridColumn(Hidden = true)]
        public bool IsCloseSensitiveInformationFiltering { get; set; }

        /// <summary>
        /// 源内容的内容模型
        /// </summary>
        [Enum("源内容的内容模型", Hidden = true)]
        [ExcludeExportAttribute]
        public MoldType? SourceMoldType { get; set; }

        /// <summary>
        /// 当前节点的内容模型
        /// </summary>
        [Enum("源内容的内容模型", Hidden = true)]
        [ExcludeHistory]
        [ExcludeExportAttribute]
        public MoldType? TargetMoldType { get; set; }

        /// <summary>
        /// 报送/推送状态
        /// </summary>
        [Enum("报送状态", ShowForEdit = false, ShowForDisplay = false)]
        [GridColumn(Hidden = true)]
        public PushState? PushState { get; set; }


        #endregion


        /// <summary>
        /// 稿件当前状态是否能否显示在前台
        /// </summary>
        public bool ShowOnFront()
        {
            // True only for Status.Approve, so pending, draft and rejected content stays off the
            // front end. The test is identical to IsApprove, so changing one without the other
            // makes them disagree.
            return Status == Status.Approve;
        }

        /// <summary>
        /// 稿件是否是审核发布状态
        /// </summary>
        public bool IsApprove()
        {
            // Same single-status test as ShowOnFront. Any Status other than Approve returns false.
            return Status == Status.Approve;
        }

        /// <summary>
        /// 是否报送过来的，且不能存在目标站点Id是当前站点的情况
        /// </summary>
        public bool IsPushFromOtherSite(int currentSiteId)
        {
            // All four conditions must hold. BelongSiteId and SourceSiteId are nullable, and a
            // lifted comparison with null is false, so a missing site id gives false. For example,
            // SourceId 12, BelongSiteId 3, SourceSiteId 5 and currentSiteId 4 give true, while
            // currentSiteId 3 gives false.
            return SourceId > 0 &&
                   BelongSiteId > 0 &&
                   SourceSiteId > 0 &&
                   BelongSiteId != currentSiteId;
        }
    }
}
