/*
 * Holds the admin-side data for one video content item, including its id, owning site and node,
 * title and styling, video and link URLs, publish and timed-publish times, audit state, archive
 * flag and several counters. It implements IInformationCenter, has no methods and does no
 * computation. Title, BelongSiteId, VideoUrl, LinkUrl, NodeId, PublishTime and UserId use explicit
 * backing fields whose accessors pass values straight through, and the rest are auto-properties,
 * so every value reads back exactly as last assigned. Attributes on each property give labels,
 * grid column layout, filters, searches and editor kinds as metadata, and none of them run on
 * assignment.
 */
namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    using DradeZo.Foundation.Annotations;
    using DradeZo.Foundation.Html;
    using DradeZo.Modules.ContentManage.Models;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    ///  只用于后台视频的展示
    /// </summary>
    [DisplayName("信息中心视频")]
    public class InformationCenterVideoViewModel:IInformationCenter
    {
        /// <summary>
        /// Id
        /// </summary>
        [Id]
        [GridFilter]
        [ExcludeHistory]
        [GridSearch]
        public int ContentId { get; set; }

        /// <summary>
        /// Backing field for BelongSiteId; it starts as null, and the IntegerSelect attribute names
        /// 平台 as the text for its unspecified item.
        /// </summary>
        private int? _BelongSiteId;

        /// <summary>
        /// 所属站点ID
        /// </summary>
        [IntegerSelect("所属站点", UnspecifiedItemText = "平台")]
        [DynamicMetadata]
        [GridFilter(Label = "所属站点")]
        [GridColumn("所属站点", Fixed = true, Width = 100, Order = 2, CustomFormatter = "ShowSiteName")]
        public int? BelongSiteId
        {
            // Returns the field as stored; nothing supplies a default, so an item whose site was
            // never set reads as null.
            get => _BelongSiteId;
            // Accepts any int or null with no range or existence check.
            set => _BelongSiteId = value;
        }

        /// <summary>
        /// 原内容Id
        /// </summary>
        [Unmodifiable]
        [GridColumn(Hidden = true)]
        [Integer("原内容Id", ShowForEdit = false)]
        [ExcludeHistory]
        public int SourceId { get; set; }

        /// <summary>
        /// 所属专题
        /// </summary>
        [ExcludeHistory]
        [IgnoreValidation]
        [NotMapped]
        [IntegerMultipleSelect("所属专题", MultipleSelectUIType.Checkbox, ShowForEdit = false, ShowForDisplay = false)]
        public virtual ICollection<Special> Specials { get; set; }

        /// <summary>
        /// 所属站点
        /// </summary>
        [GridColumn(Hidden = true)]
        public IContent ContentData { get; set; }


        /// <summary>
        /// Backing field for Title; Required and the 300-character Text limit are attribute
        /// metadata only, so this field can still hold null or longer text.
        /// </summary>
        private string _Title;
        /// <summary>
        /// 标题
        /// </summary>
        [Required]
        [GridSearch(ConditionalOperator.ContainsText, Label = "标题")]
        [Text("标题", 300)]
        [GridColumn(Width = 300, Align = Align.Left)]
        public string Title
        {
            // Returns the stored title without trimming or conversion.
            get { return _Title; }
            // Stores the value as given; GridSearch's ContainsText matching is declared on the
            // property and is not applied here.
            set { _Title = value; }
        }

        /// <summary>
        /// 标题颜色
        /// </summary>
        [Color("标题颜色", ShowForEdit = false)]
        [ToolTip("不指定标题颜色时请留空。")]
        [GridColumn(Hidden = true)]
        public string TitleColor { get; set; }

        /// <summary>
        /// 标题样式
        /// </summary>
        [Enum("标题字形", ShowForEdit = false)]
        [GridColumn(Hidden = true)]
        public FontStyle TitleFontStyle { get; set; }

        /// <summary>
        /// Backing field for VideoUrl; the UploadFile attribute declares a 1000-character limit,
        /// but assignment through the setter enforces no length.
        /// </summary>
        private string _VideoUrl;

        /// <summary>
        /// 视频地址
        /// </summary>
        [UploadFile("视频地址", "VideoVideoUrl", "NodeId, NodeIdentifier", maxContentLength: 1000, MaxLength = 1000)]
        [DynamicMetadata]
        [GridColumn(Fixed = true, Width = 150)]
        public string VideoUrl
        {
            // Returns the stored URL unchanged.
            get { return _VideoUrl; }
            // Stores the value as given, with no URL format check.
            set { _VideoUrl = value; }
        }

        /// <summary>
        /// Backing field for LinkUrl; a {SiteUrl:...} placeholder named in the ToolTip stays in the
        /// stored string as typed, because the setter does not expand it.
        /// </summary>
        private string _LinkUrl;

        /// <summary>
        ///  外部链接地址
        /// </summary>
        [DynamicMetadata]
        [LinkUrl(Watermark = "视频链接地址")]
        [ToolTip("使用{SiteUrl:****}可链接到指定站点，* 表示站点标识符。")]
        [GridColumn(Hidden = true)]
        public string LinkUrl
        {
            // Returns the raw link text, so any site placeholder is still present.
            get { return _LinkUrl; }
            // Stores the link exactly as assigned.
            set { _LinkUrl = value; }
        }

        /// <summary>
        /// Backing field for NodeId; it is independent of the Node navigation property, so setting
        /// one never changes the other.
        /// </summary>
        private int? _NodeId;
        /// <summary>
        /// 所属节点
        /// </summary>
        [SuperordinateId(ShowForEdit = true, Modifiable = true)]
        [TreeSelect("所属节点")]
        [GridColumn(Fixed = true, Width = 100)]
        public int? NodeId
        {
            // Returns the node id, or null when none has been assigned.
            get { return _NodeId; }
            // Stores any node id without checking that a matching node exists.
            set { _NodeId = value; }
        }

        /// <summary>
        /// 所属节点
        /// </summary>
        [ExcludeHistory]
        [GridColumn("所属节点", Fixed = true, Width = 100, Order = 3, ComplexModelInclude = "NodeName,NodeId,Archived,NodeStatus,AuditProcessId")]
        public virtual Node Node { get; set; }
        /// <summary>
        /// 简介
        /// </summary>
        [GridSearch]
        [MultilineText("视频简介", 4000)]
        [GridColumn(Hidden = true)]
        public string Intro { get; set; }

        /// <summary>
        /// 关键字
        /// </summary>
        [Keywords("关键词", "Title,Intro")]
        public string Keyword { get; set; }

        /// <summary>
        /// 特色图片
        /// </summary>
        [UploadImage("视频图片", "VideoFeaturedImage", "NodeId, NodeIdentifier", true, 1000)]
        [GridColumn(Hidden = true)]
        public string FeaturedImage { get; set; }

        /// <summary>
        /// 点击数
        /// </summary>
        [Integer("点击数")]
        [GridColumn(Hidden = true)]
        public int Hits { get; set; }

        /// <summary>
        /// 优先级
        /// </summary>
        [DynamicMetadata]
        [Integer("优先级", 0, 99)]
        [ToolTip("99为最高优先级，内容会优先显示。")]
        [GridColumn(Hidden = true)]
        public int Priority { get; set; }

        /// <summary>
        /// 推送至微博
        /// </summary>
        [DynamicMetadata]
        [Boolean("是否推送到微博", ShowForEdit = false)]
        [GridColumn(Hidden = true)]
        public bool PushToWeibo { get; set; }

        /// <summary>
        ///  审核状态
        /// </summary>
        [DynamicMetadata]
        [Enum("审核状态", SelectUIType.SelectList, ShowForEdit = false)]
        [GridFilter]
        [GridColumn(Fixed = true, Width = 100)]
        public Status Status { get; set; }

        /// <summary>
        /// 报送来的站点
        /// </summary>
        [GridColumn("来源站点", Fixed = true, Width = 180, CustomFormatter = "FormatPushFrom", Order = 11)]
        [GridFilter(Label = "来源站点")]
        [Text("报送来的站点", 200, ShowForEdit = false, ShowForDisplay = false)]
        public string PushSource { get; set; }

        /// <summary>
        /// 发布状态
        /// </summary>
        [GridFilter(Label = "发布状态", FilterItems = "99:已发布;98:待发布")]
        [Text("发布状态", ShowForEdit = false, ShowForDisplay = false)]
        public string PublishedStatus { get; set; }

        /// <summary>
        /// Backing field for PublishTime; as a plain DateTime it holds DateTime.MinValue until
        /// assigned, because DefaultValue = "Now" on the attribute does not initialise the field.
        /// </summary>
        private DateTime _PublishTime;
        /// <summary>
        /// 发布时间
        /// </summary>
        [DateTime("发布时间", DefaultValue = "Now")]
        [GridFilter]
        [GridColumn(Fixed = true, Width = 150)]
        public DateTime PublishTime
        {
            // Returns the stored time with no time-zone conversion.
            get { return _PublishTime; }
            // Accepts any DateTime, including one in the future or DateTime.MinValue.
            set { _PublishTime = value; }
        }
        /// <summary>
        /// 创建时间
        /// </summary>
        [DisplayName("创建时间")]
        [ExcludeHistory]
        [GridColumn(Fixed = true, Width = 150)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 录入者昵称
        /// </summary>
        [GridSearch(Operators = ConditionalOperator.ContainsText)]
        [DisplayName("录入者")]
        [Unmodifiable]
        [ExcludeHistory]
        public string Inputter { get; set; }

        /// <summary>
        /// Backing field for UserId; it defaults to 0 until set.
        /// </summary>
        private int _UserId;
        /// <summary>
        /// 投稿人
        /// </summary>
        [Integer("投稿人", Hidden = true)]
        [Unmodifiable]
        public int UserId
        {
            // Returns the stored user id, which is 0 if it was never assigned.
            get { return _UserId; }
            // Unmodifiable is attribute metadata, so this setter still overwrites the value on
            // every assignment.
            set { _UserId = value; }
        }

        /// <summary>
        /// 投稿人
        /// </summary>
        [Text("投稿人", ShowForEdit = false, ShowForDisplay = true)]
        [NotMapped]
        [GridColumn(Hidden = true)]
        public string UserNickName { get; set; }

        /// <summary>
        /// 图片数量
        /// </summary>
        [Integer("图片数量", ShowForEdit = false, ShowForDisplay = false)]
        [GridColumn(Hidden = true)]
        public int PhotoQuantity { get; set; }

        /// <summary>
        /// 统计音频数量
        /// </summary>
        [Integer("音频数量", ShowForEdit = false, ShowForDisplay = false)]
        [GridColumn(Hidden = true)]
        public int AudioQuantity { get; set; }

        /// <summary>
        /// 统计多媒体的数量
        /// </summary>
        [Integer("多媒体数量", ShowForEdit = false, ShowForDisplay = false)]
        [GridColumn(Hidden = true)]
        public int MultimediaQuantity { get; set; }

        /// <summary>
        /// 统计文章字数
        /// </summary>
        [Integer("字数", ShowForEdit = false, ShowForDisplay = false)]
        [GridColumn(Hidden = true)]
        public int? WordQuantity { get; set; }

        /// <summary>
        /// 实际原文Id
        /// </summary>
        [Integer("原文ID", Hidden =true)]
        [GridColumn(Hidden = true)]
        public int? ActualContentId { get; set; }

        /// <summary>
        /// 声明该条目是否已经被归档
        /// </summary>
        [GridColumn(Fixed = true, Width = 100)]
        [Boolean("归档状态", TrueText = "已归档", FalseText = "未归档", ShowForEdit = false)]
        [GridFilter(FilterItems = "true:已归档;false:未归档")]
        public bool Archived { get; set; }
        /// <summary>
        /// 发文部门
        /// </summary>
        [GridColumn]
        [NotMapped]
        [Text("发文部门", ShowForDisplay = false, ShowForEdit = false)]
        public string DispatchDepartment { get; set; }
        /// <summary>
        /// 历史信息Id
        /// </summary>
        [Unmodifiable]
        [ExcludeHistory]
        [Integer("原数据库信息Id", ShowForEdit = false)]
        public int HistoryId { get; set; }

        /// <summary>
        ///  模板路径
        /// </summary>
        [DynamicMetadata]
        [ViewPath("内容页模板", ViewPathType = ViewPathType.Default)]
        public string ContentViewPath { get; set; }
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
        ///  审核步骤状态
        /// <c>0</c>没有进入审核流程，需要提交一次内容才会开启；
        /// <c>1</c>发布状态，不占用当前审核步骤；
        /// <c>2</c>正常审核步骤
        /// </summary>
        [GridColumn(Hidden = true)]
        [Integer("审核步骤状态", ShowForDisplay = false, ShowForEdit = false)]
        public int AuditProcessStepStatus { get; set; }
        /// <summary>
        /// 相关资源
        /// </summary>
        [Integer(ShowForEdit = false, ShowForDisplay = false)]
        [GridColumn(Hidden = true)]
        [ExcludeHistory]
        public int RelationCount { get; set; }
    }
}
