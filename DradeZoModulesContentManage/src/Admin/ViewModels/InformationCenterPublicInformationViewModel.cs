/*
 * Describes one public-information content record for the admin side of the content-management
 * module and implements IInformationCenter. Each property's attributes drive grid columns,
 * filters, search, edit and display forms, history exclusion and schema mapping; NotMapped members
 * are left out of the mapped columns under the data-annotations schema attribute. Most members are
 * plain auto-properties, and only two carry logic. PushStatus is read-only and recomputed on every
 * read from SourceId, SourceType and Status. TopPriorityDate keeps its raw value in a private
 * field and exposes it only while Priority is positive and the stored day lies after today.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{

    /// <summary>
    /// 信息中心公开信息
    /// </summary>
    [DisplayName("信息中心公开信息")]
    public class InformationCenterPublicInformationViewModel : IInformationCenter
    {
        /// <summary>
        /// Raw value behind TopPriorityDate, stored exactly as the setter leaves it, so a null
        /// input has already been replaced by the current time. The public getter never hands this
        /// field out without first checking Priority and the calendar day. Code inside the class
        /// that needs the unfiltered date must read this field; callers outside only ever see the
        /// filtered result.
        /// </summary>
        private DateTime? topPriorityDate;

        /// <summary>
        /// 内容Id
        /// </summary>
        [ExcludeHistory]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [GridSearch]
        [GridFilter]
        [Id]
        public int ContentId { get; set; }

        /// <summary>
        /// 原内容Id
        /// </summary>
        [Unmodifiable]
        [ExcludeHistory]
        [GridColumn(Hidden = true)]
        [Integer("原内容Id", ShowForDisplay = false, ShowForEdit = false)]
        public int SourceId { get; set; }

        /// <summary>
        /// 所属站点
        /// </summary>
        [IntegerSelect("所属站点", UnspecifiedItemText = "平台")]
        [GridFilter(Label = "所属站点")][GridColumn("所属站点",Order = 2,Width = 100,Fixed = true,CustomFormatter = "ShowSiteName")]
        [DynamicMetadata]public int? BelongSiteId { get; set; }

        /// <summary>
        /// 源站点Id
        /// </summary>
        [Integer("源站点Id", ShowForDisplay = false, ShowForEdit =false)]
        public int? SourceSiteId { get; set; }


        /// <summary>
        /// 标题
        /// </summary>
        [GridSearch][GridColumn(Link ="Details", Order=3,Align= Align.Left, Visited = true, CustomFormatter = "titleTagFormatter")]
        [Required]
        [Text("标题", Watermark = "标题", MaxLength = 300, ShowForEdit = false,ConvertFullwidth = true)]
        public string Title { get; set; }

        /// <summary>
        /// 副标题
        /// </summary>
        [Text("副标题", 300, Watermark = "副标题", ShowForEdit = false,ConvertFullwidth = true)]
        public string Subheading { get; set; }

        /// <summary>
        /// 完整标题
        /// </summary>
        [Text("完整标题", 300, Watermark = "完整标题", ShowForEdit = false,ConvertFullwidth = true)]
        public string TitleIntact { get; set; }

        /// <summary>
        /// 详细内容
        /// </summary>
        [UEditor("详细内容", ToolBar = ToolBar.UEditorDefault, EnableImageDown = true, AutoHeightEnabled = true, UploadProviderKey = "PublicInformationContent", ShowForEdit = false)]
        [GridSearch]
        [DynamicMetadata]
        public string Content { get; set; }

        /// <summary>
        /// 发布状态。
        /// </summary>
        [ExcludeHistory]
        [GridFilter(Label = "发布状态",FilterItems = "99:已发布;98:待发布")]
        [NotMapped]
        [Text("发布状态",ShowForEdit = false,ShowForDisplay = false)]
        public string PublishedStatus { get; set; }

        /// <summary>
        /// 体裁Id
        /// </summary>
        [GridFilter]
        [IntegerSelect("体裁",ShowForDisplay =false, UnspecifiedItemText = "请选择")]
        public int? ThemeCategoryId { get; set; }

        /// <summary>
        /// 题材
        /// </summary>
        [ExcludeHistory]
        [SimpleText("体裁")]
        public virtual ThemeCategory ThemeCategory { get; set; }

        /// <summary>
        /// 服务对象Id
        /// </summary>
        [GridFilter]
        [TreeSelect("服务对象")]
        public int? CustomerCategoryId { get; set; }

        /// <summary>
        /// 服务对象
        /// </summary>
        [ExcludeHistory]
        [SimpleText("服务对象")]
        public virtual CustomerCategory CustomerCategory { get; set; }

        /// <summary>
        /// 组配分类Id
        /// </summary>
        [GridFilter]
        [TreeSelect("组配分类")]
        public int? GroupCategoryId { get; set; }

        /// <summary>
        /// 组配分类
        /// </summary>
        [ExcludeHistory]
        [SimpleText("组配分类")]
        public virtual GroupCategory GroupCategory { get; set; }

        /// <summary>
        /// 索引号
        /// </summary>
        [GridSearch]
        [Text("索引号", MaxLength = 100, TemplateHint = "Identifier")]
        [DynamicMetadata]
        public string Identifier { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [ExcludeHistory]
        [DisplayName("创建时间")]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        [ExcludeHistory]
        [DisplayName("更新时间")]
        public DateTime UpdateTime { get; set; }


        /// <summary>
        /// 生成日期
        /// </summary>
        [ExcludeHistory]
        [ToolTip("指政府公开信息形成的时间。其中，对于公文类信息，特指该信息的发文时间。")]
        [GridColumn(Order = 6,Hidden = true)]
        [DateTime("生成日期", DefaultValue = "Now")]
        [Required]
        public DateTime Date { get; set; }

        /// <summary>
        /// 生效日期
        /// </summary>
        [ToolTip("公开信息开始生效的日期。")]
        [Required][DateTime("生效日期", DefaultValue = "Now")]
        public DateTime? EffectDate { get; set; }

        /// <summary>
        /// 废止日期
        /// </summary>
        [ToolTip("对于已废止的公文类信息，应及时标注废止时间。")]
        [CompareWith("EffectDate", ValidationCompareOperator.GreaterThanEqual)]
        [DateTime("废止日期")]
        public DateTime? AbolitionDate { get; set; }

        /// <summary>
        /// 发布机构
        /// </summary>
        [Tags("发布机构")]
        public string Publisher { get; set; }


        /// <summary>
        /// 文号
        /// </summary>
        [GridSearch]
        [Text("文号")]
        public string DocumentNumber { get; set; }


        /// <summary>
        /// 信息格式
        /// </summary>
        [Enum("信息格式", SelectUIType.FontAwesomeStackedRadioBox)]
        public Format Format { get; set; }

        /// <summary>
        /// 语种
        /// </summary>
        [Enum("语种", SelectUIType.FontAwesomeStackedRadioBox)]
        public Languages Language { get; set; }

        /// <summary>
        /// 优先级
        /// </summary>
        [ToolTip("99为最高优先级，内容会优先显示。")]
        [GridColumn(Hidden =true)]
        [Integer("优先级", 0, 99)]
        public int Priority { get; set; }



        /// <summary>
        /// 录入者
        /// </summary>
        [Unmodifiable]
        [GridSearch]
        [CurrentAdmin("录入者", ShowForEdit = false)]
        [ExcludeHistory]
        public string Inputter { get; set; }

        /// <summary>
        /// 原数据库信息Id
        /// </summary>
        [Unmodifiable]
        [ExcludeHistory]
        [Integer("原数据库信息Id", ShowForEdit = false, ShowForDisplay = false)]
        public int HistoryId { get; set; }

        /// <summary>
        /// 著录日期
        /// </summary>
        [ExcludeHistory]
        [ToolTip("指政府公开信息的元数据在目录系统中生成或更新的时间。用于元数据内部管理，不需要向公众公开。")]
        [DisplayName("著录日期")]
        public DateTime MetadataDate { get; set; }

        /// <summary>
        /// 自动同步
        /// </summary>
        [Boolean("自动同步", ShowForDisplay = false, ShowForEdit = false)]
        public bool AutoSync { get; set; }

        /// <summary>
        /// 报送过来的外站群Id
        /// </summary>
        [Integer("报送过来的外站群Id", ShowForDisplay = false, ShowForEdit =false)]
        public int? ExternalSiteId { get; set; }

        /// <summary>
        /// 下级站群Id
        /// </summary>
        [Boolean("下级站群Id",Hidden = true)]
        public bool IsExternalSite { get; set; }

        /// <summary>
        /// 投稿人
        /// </summary>
        [NotMapped]
        [ExcludeHistory]
        [Text(ShowForDisplay = false, ShowForEdit = false)]
        public string SubmittingPerson { get; set; }

        /// <summary>
        /// 路由链接。
        /// </summary>
        [Unmodifiable][ExcludeHistory]
        [Text("公开信息路由Url", ShowForEdit = false, ShowForDisplay = false, MaxLength = 500)]
        public string PublicInformationRouteUrl { get; set; }

        /// <summary>
        /// 公开信息被采用情况。
        /// </summary>
        [Complex("公开信息被采用情况", ShowForEdit = false, ShowForDisplay = false, TemplateHint = "PublicInformationCollectionTrack")]
        [NotMapped]
        public List<PublicInformationCollectionTrackViewModel> PublicInformationCollectionTrackList { get; set; }

        /// <summary>
        /// 作者
        /// </summary>
        [Text("作者")]
        public string Author { get; set; }


        /// <summary>
        /// 来源
        /// </summary>
        [Text("来源")]
        public string ContentSource { get; set; }

        /// <summary>
        /// 链接地址
        /// </summary>
        [DynamicMetadata]
        [LinkUrl("链接地址", ShowForEdit = false, Watermark = "信息公开链接地址", MaxLength = 1000)]
        public string LinkUrl { get; set; }

        /// <summary>
        /// 原文ID
        /// <remarks>保存内容归档存储中的原内容对应的ID</remarks>
        /// </summary>
        [Integer("原文ID", Hidden = true)]
        [GridColumn(Hidden =true)]
        public int? ActualContentId { get; set; }

        /// <summary>
        /// 实内容模型
        /// </summary>
        [NotMapped]
        [ExcludeHistory]
        [IgnoreValidation]
        [GridColumn("实内容模型",
            ComplexModelInclude =
                "Archived,Node,NodeStatus,NodeId", Hidden = true)]
        public IContent ActualContent { get; set; }

        /// <summary>
        /// 可编辑实内容？
        /// </summary>
        [NotMapped]
        [ExcludeHistory]
        [IgnoreValidation]
        [GridColumn(Hidden = true)]
        [Boolean(ShowForDisplay = false, ShowForEdit = false)]
        public bool? IsEditableActualContent { get; set; }

        /// <summary>
        /// 所投递的全部节点的Id集合。
        /// </summary>
        [NotMapped]
        [ExcludeHistory]
        public List<int> VirtualNodeIds { get; set; }

        /// <summary>
        /// This Legend attribute binds to the next member declaration, NodeId, even though blank
        /// lines and a doc comment sit between them. It is therefore applied to NodeId, with IsOpen
        /// = false, alongside NodeId's own attributes. Moving or deleting NodeId would attach the
        /// legend to whatever property comes next.
        /// </summary>
        [Legend("详细信息", IsOpen = false)]


        /// <summary>
        /// 所属节点Id。
        /// </summary>
        [DynamicMetadata]
        [Description("所属节点Id")]
        [GridFilter(Label = "所属节点", IsTreeFilter = true)]
        [SuperordinateId(ShowForEdit = true, Modifiable = true)]
        [TreeSelect("所属节点", TemplateHint = "MultipleNodeSelect", Order = 3)]
        public int? NodeId { get; set; }

        /// <summary>
        /// 所属节点。
        /// </summary>
        [GridColumn("所属节点",ComplexModelInclude = "NodeName,NodeId,MoldId,Archived,NodeStatus,AuditProcessId,ContentChangeless,AllowPush",Order = 2,Width = 6,Fixed = true)]
        [ExcludeHistory]
        public virtual Node Node { get; set; }


        /// <summary>
        /// 发布形式
        /// </summary>
        [DynamicMetadata]
        [ComboBox("发布形式",TemplateHint = "ConfigTextSelect")]
        public string PublicationForm { get; set; }

        /// <summary>
        /// 涉及秘密事项
        /// </summary>
        [DynamicMetadata]
        [ComboBox("涉及秘密事项", TemplateHint = "ConfigTextSelect")]
        public string SecretMatters { get; set; }
        /// <summary>
        /// Free-text department name, kept as a plain string beside DepartmentId below, which holds
        /// the department chosen through the tree selector. Nothing in this class derives one from
        /// the other, so each must be set on its own. DispatchDepartment near the end is a third,
        /// unmapped department text that appears as a grid column.
        /// </summary>
        [DynamicMetadata]
        [Text("信息所在部门")]
        public string Department { get; set; }


        /// <summary>
        /// 发布部门Id。
        /// </summary>
        [DynamicMetadata]
        [GridFilter]
        [SuperordinateId(ShowForEdit = true, Modifiable = true)]
        [TreeSelect("发文部门", TemplateHint = "MultipleDepartmentSelect", Order = 3)]
        public int? DepartmentId { get; set; }


        /// <summary>
        /// 报送出去的外站群接口Id
        /// </summary>
        [Unmodifiable][ExcludeHistory]
        [Integer("报送出去的外站群接口Id", ShowForDisplay = false, ShowForEdit = false)]
        public int? SiteInterfaceId { get; set; }

        /// <summary>
        /// 报送过来的外站群的站点Id(该站点在报送该字段值的目标站点中的Id)
        /// </summary>
        [Unmodifiable][ExcludeHistory]
        [Integer("报送过来的外站群的站点Id", ShowForDisplay = false, ShowForEdit = false)]
        public int? ExternalSourceSiteId { get; set; }

        /// <summary>
        /// 稿件来源
        /// </summary>
        [Unmodifiable]
        [ExcludeHistory]
        [DefaultValue(null)]
        [GridColumn("稿件来源", Hidden = true)]
        [GridFilter(Label = "稿件来源", FilterItems = "1:上级推送;0:下级报送;-1:本站稿件")]
        [Enum("稿件来源", SelectUIType.FontAwesomeStackedRadioBox, ShowForDisplay = false, ShowForEdit = false)]
        public SourceType SourceType { get; set; }

        /// <summary>
        /// 所属专题
        /// </summary>
        [ExcludeHistory]
        [IntegerMultipleSelect("所属专题", MultipleSelectUIType.FontAwesomeStackedRadioBox, ShowForEdit = false,ShowForDisplay = false)]
        [IgnoreValidation]
        [NotMapped]
        public virtual ICollection<Special> Specials { get; set; }

        /// <summary>
        /// 标题颜色
        /// </summary>
        [ToolTip("不指定标题颜色时请留空。")]
        [GridColumn(Hidden = true)]
        [Color("标题颜色",ShowForEdit = false)]
        public string TitleColor { get; set; }

        /// <summary>
        /// 标题字形
        /// </summary>
        [GridColumn(Hidden = true)]
        [Enum("标题字形",SelectUIType.CheckBox, ShowForEdit = false)]
        public Foundation.Html.FontStyle TitleFontStyle { get; set; }

        /// <summary>
        /// 简介
        /// </summary>
        [DynamicMetadata]
        [GridSearch]
        [PermissionField]
        [MultilineText("简介", 4000, ConvertFullwidth = true)]
        public string Intro { get; set; }

        /// <summary>
        /// 关键词
        /// </summary>
        [PermissionField]
        [DynamicMetadata]
        [Keywords("关键词", "Title,Intro")]
        [ToolTip("关键词就是前台显示“智能标签”，也用于相关内容的自动关联，系统会自动根据关键字找到相关的内容。")]
        public string Keyword { get; set; }

        /// <summary>
        /// 封面图片
        /// <remarks>存储相对于NodeFiles的相对路径。请勿直接修改该属性的值。</remarks>
        /// </summary>
        [NotMapped]
        [ExcludeHistory]
        [GridColumn(Hidden = true)]
        [Text("封面图片", ShowForDisplay = false, ShowForEdit = false)]
        public string FeaturedImage { get; set; }

        /// <summary>
        /// 点击数
        /// <remarks>该属性值不需要用户添加与编辑。</remarks>
        /// </summary>
        [DynamicMetadata]
        [Integer("点击数")]
        [PermissionField]
        public int Hits { get; set; }

        /// <summary>
        /// 节点IP访问限定
        /// </summary>
        [Text("节点IP访问限定", MaxLength = int.MaxValue,Hidden = true)]
        public string IPLimit { get; set; }


        /// <summary>
        /// 状态。
        /// </summary>
        [GridColumn("状态", CustomFormatter = "statusIconFormatter", Width = 100, Fixed = true)]
        [GridFilter]
        [DynamicMetadata]
        [Enum("审核状态", SelectUIType.FontAwesomeStackedRadioBox, ShowForEdit = false)]
        public Status Status { get; set; }

        /// <summary>
        /// 稿件状态
        /// </summary>
        [NotMapped]
        [DynamicMetadata]
        [ExcludeHistory]
        [GridColumn("稿件状态",
            CustomFormatter = "FormatPushStatus", Width = 100, Fixed = true, Hidden = true,Order = 7)]
        [Text("稿件状态",  ShowForEdit = false, ShowForDisplay = false)]
        public PushStatus PushStatus
        {
            // Computed on every read from SourceId, SourceType and Status. There is no setter, so
            // PushStatus cannot be assigned, and NotMapped keeps it out of the stored columns. It
            // therefore always follows the current values of those three properties, and for
            // submitted or pushed content a change to Status alone is enough to change it.
            get
            {
                // Default result. It is returned unchanged whenever the guard below fails, and
                // also for any Status value the switch does not name. PendingAudit is thus also
                // the answer for content whose SourceType is neither Submit nor Push. Example:
                // SourceId = 0 and Status = Draft give PendingAudit, not Draft.
                var pushStatus = PushStatus.PendingAudit;
                // Both conditions are required: a positive SourceId, and a SourceType of Submit or
                // Push. A SourceId of zero or less, or any other SourceType, skips the mapping
                // entirely. Example: SourceId = 17 with SourceType = Push enters the switch, while
                // SourceId = 17 with any other SourceType stays PendingAudit.
                if (SourceId > 0 && (SourceType == SourceType.Submit || SourceType == SourceType.Push))
                {
                    // Maps the workflow Status onto the smaller PushStatus set. Several Status
                    // values collapse into one PushStatus, so the exact Status cannot be recovered
                    // from the result.
                    switch (Status)
                    {
                        // A rejected item shows as rejected in the push view: Status.NotApprove
                        // maps straight to PushStatus.NotApprove.
                        case Status.NotApprove:
                            pushStatus = PushStatus.NotApprove;
                            break;
                        // Both audit states here show as PendingAudit, the same value as the
                        // default. A reader of PushStatus therefore cannot tell them apart from
                        // content that never entered the switch.
                        case Status.PendingAudit:
                        case Status.Audit:
                            pushStatus = PushStatus.PendingAudit;
                            break;
                        // Draft keeps its own value, so a submitted or pushed item that is still a
                        // draft can be told apart from one awaiting audit.
                        case Status.Draft:
                            pushStatus = PushStatus.Draft;
                            break;
                        // ApproveWait and Approve both map to Approve, matching the inline note
                        // that either counts as published. Example: SourceId = 12, SourceType =
                        // Submit and Status = ApproveWait give PushStatus.Approve.
                        case Status.ApproveWait:
                        case Status.Approve:
                            //则为发布
                            pushStatus = PushStatus.Approve;
                            break;
                    }
                }
                // Single exit point. Every path through the guard and the switch ends here with
                // either the default or the mapped value.
                return pushStatus;
            }
        }

        /// <summary>
        /// 来源
        /// </summary>
        [NotMapped]
        [ExcludeHistory]
        [Unmodifiable]
        [GridFilter(Label = "来源站点")]
        [GridColumn("来源站点",
             CustomFormatter = "FormatPushFrom", Width = 180, Fixed = true, Hidden = true, Order = 11)]
        [Text("报送来的站点", 200, ShowForEdit = false, ShowForDisplay = false)]
        public string PushSource { get; set; }

        /// <summary>
        /// 是否推送到微博
        /// </summary>
        [ExcludeHistory]
        [GridColumn(Hidden = true)]
        [DynamicMetadata]
        [GridFilter(Label = "推送到微博", FilterItems = "true:已推送;false:未推送")]
        [Boolean("是否推送到微博", Hidden = true)]
        public bool PushToWeibo { get; set; }

        /// <summary>
        /// 已推送到下级站点
        /// </summary>
        [ExcludeHistory]
        [GridColumn(Hidden = true)]
        [Boolean("已推送到下级站点", ShowForDisplay = false,Hidden = true)]
        public bool? IsPushed { get; set; }

        /// <summary>
        /// 已报送到上级站点
        /// </summary>
        [ExcludeHistory]
        [GridColumn(Hidden = true)]
        [Boolean("已报送到上级站点", ShowForDisplay = false,Hidden = true)]
        public bool? IsSubmited { get; set; }

        /// <summary>
        /// 相关专题关联记录数。
        /// </summary>
        [ExcludeHistory]
        [GridColumn(Hidden = true)]
        [Integer(ShowForDisplay = false,Hidden = true)]
        public int RelationCount { get; set; }

        /// <summary>
        /// 归档状态。
        /// </summary>
        [GridColumn(Hidden = true)]
        [GridFilter(FilterItems = "true:已归档;false:未归档")]
        [Boolean("归档状态", ShowForEdit = false,TrueText = "已归档",FalseText = "未归档")]
        public bool Archived { get; set; }

        /// <summary>
        /// 归档时间
        /// </summary>
        [DateTime("归档时间", ShowForEdit = false)]
        public DateTime? ArchivedTime { get; set; }

        /// <summary>
        /// 发布时间
        /// </summary>
        [IgnoreValidation]
        [DynamicMetadata]
        [PermissionField]
        [GridFilter]
        [GridColumn(Order = 8,Fixed = true,Width = 120)]
        [DateTime("发布时间", DefaultValue = "Now")]
        public DateTime PublishTime { get; set; }

        /// <summary>
        /// 发布状态更新时间
        /// </summary>
        [IgnoreValidation]
        [DynamicMetadata]
        [ExcludeHistory]
        [GridColumn(Width = 120, Fixed = true, Hidden = true)]
        [DateTime(Hidden = true)]
        public DateTime? StatusUpdateTime { get; set; }

        /// <summary>
        /// 优先级复位日期
        /// </summary>
        [ToolTip("优先级复位日期过后优先级复位为0。")]
        [ExcludeHistory]
        [DateTime("优先级复位日期", ShowForEdit = false)]
        public DateTime? TopPriorityDate
        {
            // Hides the stored date unless two conditions hold together: Priority is above zero,
            // and the stored calendar day is strictly after today. Once either condition fails,
            // the getter reports null, although the backing field is not cleared. Priority's
            // tooltip says priority resets to 0 after the reset date, but this getter only hides
            // the date and never changes Priority itself.
            get
            {
                // The result starts as null and is replaced only inside the nested checks below,
                // so every failed condition falls through to null.
                DateTime? topPriorityDate = null;
                // Without a stored value there is nothing to compare. This check also means the
                // null-conditional call on the next line always finds a value.
                if (this.topPriorityDate.HasValue)
                {
                    // Formats the stored value as year-month-day text and parses it back, which
                    // drops the time of day so the comparison is by calendar day only. Example: a
                    // stored value of tomorrow at 08:30 becomes tomorrow at midnight.
                    var date = Convert.ToDateTime(this.topPriorityDate?.ToString("yyyy-MM-dd"));
                    // Today's date is truncated the same way, so both sides of the comparison sit
                    // at midnight. A difference of a few hours within one day cannot change the
                    // result.
                    var now = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                    // The comparison is strictly greater, so a stored day equal to today already
                    // yields null. Example: Priority 5 with a stored value of today at 23:00 gives
                    // date equal to now, so null. Priority 5 with tomorrow gives the value.
                    // Priority 0 with any day gives null.
                    if (Priority > 0 && date > now)
                    {
                        // Returns the original stored value, time of day included, not the
                        // truncated date used for the comparison.
                        topPriorityDate =  this.topPriorityDate;
                    }
                }
                return topPriorityDate;
            }
            // A null assignment is stored as the current time rather than as null. Traced through
            // the getter, that value truncates to today, which is not after today, so reading the
            // property right after setting null returns null. On later days the stored day lies in
            // the past and the getter still returns null, so it reads the same as if null had been
            // kept.
            set => this.topPriorityDate = value ?? DateTime.Now;
        }

        /// <summary>
        /// 待播放时画面
        /// </summary>
        [NotMapped]
        [UploadImage("待播放时画面", "VideoFeaturedImage", "NodeId, NodeIdentifier", true,1000, ShowForDisplay = false, ShowForEdit = false)]
        public string WaitPlayPhoto { get; set; }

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
        [Integer("字数", ShowForEdit = false, ShowForDisplay = false)]
        public int? WordQuantity { get; set; }


        /// <summary>
        /// 内容页模板
        /// </summary>
        [DynamicMetadata]
        [ViewPath("内容页模板")]
        [PermissionField]
        public string ContentViewPath { get; set; }


        /// <summary>
        /// 审核步骤状态
        /// </summary>
        [GridColumn(Hidden = true)]
        [Integer("审核步骤状态", ShowForDisplay = false, ShowForEdit = false)]
        public int AuditProcessStepStatus { get; set; }

        /// <summary>
        /// 是否退回重审
        /// </summary>
        [GridColumn(Hidden = true)]
        [Boolean("是否退回重审", ShowForDisplay = false, ShowForEdit = false)]
        public bool IsNotApprove { get; set; }

        /// <summary>
        /// 多级审核状态
        /// </summary>
        [NotMapped]
        [Text("多级审核状态", ShowForDisplay = false, ShowForEdit = false)]
        public string AuditProcessStepStatusDisplayText { get; set; }

        /// <summary>
        /// 路由链接。
        /// </summary>
        [Unmodifiable][ExcludeHistory]
        [Text("内容路由Url", ShowForEdit = false, ShowForDisplay = false, MaxLength = 500)]
        public string ContentRouteUrl { get; set; }

        /// <summary>
        /// 退稿意见
        /// </summary>
        [NotMapped]
        [ExcludeHistory]
        [Text("退稿意见", ShowForDisplay = false, ShowForEdit = false)]
        public string NotApproveOpinion { get; set; }

        /// <summary>
        /// 内容被采用情况。
        /// </summary>
        [Complex("内容被采用情况",ShowForEdit = false,ShowForDisplay = false,TemplateHint = "ContentCollectionTrack")]
        [NotMapped]
        public List<ContentCollectionTrackViewModel> ContentCollectionTrackList { get; set; }

        /// <summary>
        /// 内容审核过程中的退稿意见集合
        /// </summary>
        [NotMapped]
        [Complex("内容退审意见集合", ShowForEdit = false, ShowForDisplay = false, TemplateHint = "ContentAuditProcessNotApproveOpinion")]
        [DynamicMetadata]
        public List<ContentAuditProcessNotApproveOpinionViewModel> ContentAuditProcessNotApproveOpinionList { get; set; }

        /// <summary>
        /// 内容发布过程中的退稿意见集合
        /// </summary>
        [DynamicMetadata]
        [NotMapped]
        [Complex("内容退稿意见集合", ShowForEdit = false, ShowForDisplay = false, TemplateHint = "ContentNotApproveOpinion")]
        public List<ContentNotApproveOpinionViewModel> ContentNotApproveOpinionList { get; set; }

        /// <summary>
        /// 投稿人Id。
        /// </summary>
        [Unmodifiable]
        [Integer("投稿人", Hidden = true)]
        public int UserId { get; set; }

        /// <summary>
        /// 投稿人。
        /// </summary>
        [NotMapped]
        [GridColumn(Hidden = true)]
        [Text("投稿人", ShowForEdit = false, ShowForDisplay = true)]
        public string UserNickName { get; set; }

        /// <summary>
        /// 投稿时间
        /// </summary>
        [DynamicMetadata]
        [DateTime("投稿时间", ShowForDisplay = true)]
        public DateTime? SubmissionTime { get; set; }


        /// <summary>
        /// 定时发布时间
        /// </summary>
        [GridColumn(Hidden = true, Width = 120, Fixed = true)]
        [DateTime("定时发布时间", ShowForEdit = false)]
        public DateTime? TimedPublishTime { get; set; }

        /// <summary>
        /// 定时取消发布时间
        /// </summary>
        [GridColumn(Hidden = true)]
        [DateTime("定时取消发布时间", ShowForEdit = false)]
        public DateTime? TimedApproveWaitTime { get; set; }

        /// <summary>
        /// 发送到的目标节点目录
        /// </summary>
        [ExcludeHistory][Unmodifiable]
        [GridColumn("报/推送到", CustomFormatter = "FormatSubmitSite", Width = 160, Hidden = true, Order = 1,
            Align = Align.Left)]
        [Text("发送到的目标节点目录", ShowForDisplay = false, ShowForEdit = false)]
        public string SentToTargetNodeDirectory { get; set; }

        /// <summary>
        /// 来源的目标节点目录
        /// </summary>
        [ExcludeHistory]
        [Unmodifiable]
        [GridColumn("来源", Width = 260, Fixed = true, Hidden = true)]
        [Text("来源的目标节点目录", ShowForDisplay = false, ShowForEdit = false)]
        public string SourceNodeDirectory { get; set; }

        /// <summary>
        /// 目标站点ID
        /// </summary>
        [Unmodifiable]
        [ExcludeHistory]
        [Integer("目标站点ID", ShowForDisplay = false, ShowForEdit = false)]
        public int? SiteInterfaceTargetSiteId { get; set; }

        /// <summary>
        /// 目标站点名称
        /// </summary>
        [Unmodifiable]
        [ExcludeHistory]
        [Text("目标站点名称", ShowForDisplay = false, ShowForEdit = false)]
        public string SiteInterfaceTargetSiteName { get; set; }

        /// <summary>
        /// 目标节点ID
        /// </summary>
        [Unmodifiable]
        [ExcludeHistory]
        [Integer("目标节点ID", ShowForDisplay = false, ShowForEdit = false)]
        public int? SiteInterfaceTargetNodeId { get; set; }

        /// <summary>
        /// 目标节点名称
        /// </summary>
        [Unmodifiable]
        [ExcludeHistory]
        [Text("目标节点名称", ShowForDisplay = false, ShowForEdit = false)]
        public string SiteInterfaceTargetNodeName { get; set; }

        /// <summary>
        /// 目标平台上的内容ID
        /// </summary>
        [Unmodifiable]
        [ExcludeHistory]
        [Integer("目标平台上的内容ID", ShowForDisplay = false, ShowForEdit = false)]
        public int? SiteInterfaceTargetContentId { get; set; }

        /// <summary>
        /// 来源节点ID
        /// </summary>
        [Unmodifiable]
        [ExcludeHistory]
        [Integer("来源节点ID", ShowForDisplay = false, ShowForEdit = false)]
        public int? ExternalSourceNodeId { get; set; }

        /// <summary>
        /// 来源平台上的内容ID
        /// </summary>
        [Unmodifiable]
        [ExcludeHistory]
        [Integer("来源平台上的内容ID", ShowForDisplay = false, ShowForEdit = false)]
        public int? ExternalSourceContentId { get; set; }

        /// <summary>
        /// 点赞数
        /// </summary>
        [NotMapped]
        [Integer("点赞数", Hidden = true, ShowForDisplay = false, ShowForEdit = false)]
        public int Likes { get; set; }

        /// <summary>
        /// 收藏数
        /// </summary>
        [NotMapped]
        [Integer("收藏数", Hidden = true, ShowForDisplay = false, ShowForEdit = false)]
        public int Favorites { get; set; }

        /// <summary>
        /// 评论数
        /// </summary>
        [NotMapped]
        [Integer("评论数", Hidden = true, ShowForDisplay = false, ShowForEdit = false)]
        public int CommentCount { get; set; }

        /// <summary>
        /// 发文部门
        /// </summary>
        [NotMapped]
        [GridColumn("发文部门",Sortable = false,Order = 5,Width = 100,Fixed  = true)]
        [Text("发文部门", ShowForDisplay = false, ShowForEdit = false)]
        public string DispatchDepartment { get; set; }

        /// <summary>
        /// 信息模型。
        /// </summary>
        public virtual IContent ContentData { get; set; }
    }
}
