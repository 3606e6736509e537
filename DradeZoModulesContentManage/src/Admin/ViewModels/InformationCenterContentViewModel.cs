/*
 * Describes an information-center content item as an IInformationCenter property bag whose
 * attributes drive grid, filter, search and editor behaviour. Unlike the article view model, it
 * has no Content body, and its Title is editable and searched with Equal. Its keywords come from
 * Title and Intro. The only method, GetExtendFields, always returns a new empty list.
 */
namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    using Foundation.Annotations;
    using Foundation.Html;
    using Modules.ContentManage.Models;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// 信息中心内容
    /// </summary>
    [DisplayName("信息中心内容")]
    public class InformationCenterContentViewModel : IInformationCenter
    {
        #region IDefineTable

        /// <summary>
        /// ContentId is the identity of the record. It can be filtered and searched, but it is left
        /// out of history.
        /// </summary>
        [GridFilter, GridSearch, Id, ExcludeHistory]
        public int ContentId { get; set; }
        [IntegerSelect("所属站点", UnspecifiedItemText = "平台"), GridFilter(Label = "所属站点"), DynamicMetadata, GridColumn("所属站点", Order = 2, Width = 100, Fixed = true, CustomFormatter = "ShowSiteName")]
        public int? BelongSiteId { get; set; }
        /// <summary>
        /// NodeId is nullable and is marked as an editable superordinate id with a tree-style
        /// filter.
        /// </summary>
        [Description("所属节点Id"), GridFilter(Label = "所属节点", IsTreeFilter = true), SuperordinateId(ShowForEdit = true, Modifiable = true)]
        [TreeSelect("所属节点")]
        public int? NodeId { get; set; }

        [GridColumn("所属节点", Order = 3, Width = 100, Fixed = true, ComplexModelInclude = "NodeName,NodeId,Archived,NodeStatus,AuditProcessId")]
        [ExcludeHistory]
        public virtual Node Node { get; set; }

        /// <summary>
        /// Specials is NotMapped, so Entity Framework does not persist it through this type. It is
        /// hidden in edit and display.
        /// </summary>
        [NotMapped, ExcludeHistory, IgnoreValidation]
        [IntegerMultipleSelect("所属专题", MultipleSelectUIType.CheckBox, ShowForEdit =false, ShowForDisplay = false)]
        public virtual ICollection<Special> Specials { get; set; }

        /// <summary>
        /// ContentData carries no attributes and, unlike in the article view model, is not virtual.
        /// </summary>
        public IContent ContentData { get; set; }

        /// <summary>
        /// Title is Required and opens the 基本信息 legend. Grid search on it is limited to the Equal
        /// operator.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required, Legend("基本信息"), GridSearch(ConditionalOperator.Equal), GridColumn(Width = 300, Align = Align.Left, Visited = true, Link = "Details", CustomFormatter = "titleTagFormatter", Order = 4), Text("标题", 300)]
        public string Title { get; set; }

        [ToolTip("不指定标题颜色时请留空。")]
        [Foundation.Annotations.Color("标题颜色", ShowForEdit = false), GridColumn(Hidden = true)]
        public string TitleColor { get; set; }
        [Foundation.Annotations.Enum("标题字形", SelectUIType.CheckBox, ShowForEdit = false), GridColumn(Hidden = true)]
        public FontStyle TitleFontStyle { get; set; }
        /// <summary>
        /// LinkUrl stays editable here, and its tooltip describes the {SiteUrl:****} placeholder.
        /// </summary>
        [GridColumn(Hidden = true), DynamicMetadata, LinkUrl(Watermark = "内容链接地址"), ToolTip("使用{SiteUrl:****}可链接到指定站点，* 表示站点标识符。")]
        public string LinkUrl { get; set; }

        [GridSearch, MultilineText("", 4000)]
        public string Intro { get; set; }

        /// <summary>
        /// DispatchDepartment is NotMapped and is unsortable in the grid.
        /// </summary>
        [NotMapped, GridColumn("发文部门", Sortable = false, Order = 4, Width = 100, Fixed = true), Text("发文部门", ShowForDisplay = false, ShowForEdit = false)]
        public string DispatchDepartment { get; set; }

        /// <summary>
        /// SourceId cannot be modified and is excluded from history. Its grid column uses the
        /// IsSharedData formatter.
        /// </summary>
        [Unmodifiable, ExcludeHistory, GridColumn("共享", CustomFormatter = "IsSharedData", Order = 5, Width = 20, Fixed = true), Integer("原内容Id", ShowForEdit = false)]
        public int SourceId { get; set; }

        /// <summary>
        /// The Keywords attribute draws on Title and Intro, because this type has no Content field.
        /// </summary>
        [Keywords("关键词", "Title,Intro")]
        public string Keyword { get; set; }
        /// <summary>
        /// FeaturedImage is a plain text field rather than an upload editor.
        /// </summary>
        [GridColumn(Hidden = true), Text("首页图片")]
        public string FeaturedImage { get; set; }
        [Integer("点击数")]
        public int Hits { get; set; }

        /// <summary>
        /// Priority is limited to the range 0 to 99.
        /// </summary>
        [GridColumn(Hidden = true), DynamicMetadata, ToolTip("99为最高优先级，内容会优先显示。"), Integer("优先级", 0, 99)]
        public int Priority { get; set; }

        [GridColumn(Hidden = true), DynamicMetadata, Boolean("是否推送到微博", ShowForEdit = false)]
        public bool PushToWeibo { get; set; }
        [DynamicMetadata, GridFilter, GridColumn("状态", Width = 120, CustomFormatter = "statusIconFormatter", Fixed = true, Order = 9), Foundation.Annotations.Enum("审核状态", SelectUIType.IconList, ShowForEdit = false)]
        public Status Status { get; set; }
        [GridFilter(Label = "来源站点"), GridColumn("来源站点", Width = 180, CustomFormatter = "FormatPushFrom", Fixed = true, Hidden = true, Order = 11), Text("报送来的站点", 200, ShowForEdit = false, ShowForDisplay = false)]
        public string PushSource { get; set; }

        [GridColumn(Hidden = true), Integer("审核步骤状态", ShowForDisplay = false, ShowForEdit = false)]
        public int AuditProcessStepStatus { get; set; }

        /// <summary>
        /// PublishedStatus is a string, so its filter codes 99 and 98 are matched as text.
        /// </summary>
        [GridFilter(Label = "发布状态", FilterItems = "99:已发布;98:待发布"), Text("发布状态", ShowForEdit = false, ShowForDisplay = false)]
        public string PublishedStatus { get; set; }

        /// <summary>
        /// PublishTime defaults to Now, and its Order is set on the DateTime editor rather than on
        /// the grid column.
        /// </summary>
        [GridColumn(Fixed = true, Width = 100), GridFilter, DateTime("发布时间", DefaultValue = "Now", Order = 8)]
        public DateTime PublishTime { get; set; }

        [ExcludeHistory, Unmodifiable, System.ComponentModel.DisplayName("创建时间"), GridColumn(Fixed = true, Width = 100)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Inputter cannot be modified and is left out of history. Search on it uses only Equal.
        /// </summary>
        [GridSearch(Operators = ConditionalOperator.Equal), Unmodifiable, ExcludeHistory, System.ComponentModel.DisplayName("录入者"), GridColumn("录入者", CustomFormatter = "submissionistFormatter", Order = 6, Fixed = true, Width = 100)]
        public string Inputter { get; set; }

        [Unmodifiable, Integer("投稿人", Hidden = true)]
        public int UserId { get; set; }

        /// <summary>
        /// UserNickName is NotMapped and appears only in display.
        /// </summary>
        [NotMapped]
        [Text("投稿人", ShowForEdit = false, ShowForDisplay = true), GridColumn(Hidden = true)]
        public string UserNickName { get; set; }
        [GridColumn(Hidden = true), Integer("图片数量", ShowForEdit = false, ShowForDisplay = false)]
        public int PhotoQuantity { get; set; }

        [GridColumn(Hidden = true), Integer("音频数量", ShowForEdit = false, ShowForDisplay = false)]
        public int AudioQuantity { get; set; }

        [GridColumn(Hidden = true), Integer("多媒体数量", ShowForEdit = false, ShowForDisplay = false)]
        public int MultimediaQuantity { get; set; }

        [GridColumn(Hidden = true), Integer("字数", ShowForEdit = false, ShowForDisplay = false)]
        public int? WordQuantity { get; set; }
        [Integer("原文ID", Hidden = true), GridColumn(Hidden = true)]
        public int? ActualContentId { get; set; }
        /// <summary>
        /// Archived filters on the strings true and false. It shows as 已归档 or 未归档.
        /// </summary>
        [GridColumn(Hidden = true), GridFilter(FilterItems = "true:已归档;false:未归档"), Boolean("归档状态", ShowForEdit = false, TrueText = "已归档", FalseText = "未归档")]
        public bool Archived { get; set; }
        [DynamicMetadata, ViewPath("内容页模板")]
        public string ContentViewPath { get; set; }

        [GridColumn(Hidden = true),DateTime("定时发布时间", ShowForEdit =false)]
        public DateTime? TimedPublishTime { get; set; }
        [GridColumn(Hidden = true), DateTime("定时取消发布时间", ShowForEdit = false)]
        public DateTime? TimedApproveWaitTime { get; set; }

        /// <summary>
        /// RelationCount is hidden from the grid, edit and display, and is excluded from history.
        /// </summary>
        [ExcludeHistory, GridColumn(Hidden = true),Integer(ShowForEdit = false, ShowForDisplay = false)]
        public int RelationCount { get; set; }
        #endregion
        

        /// <summary>
        /// GetExtendFields builds a new empty list on every call, so it never returns null and
        /// never yields any fields. A caller that adds items to the result affects only its own
        /// copy.
        /// </summary>
        public IEnumerable<ContentExtendField> GetExtendFields()
        {
            return new List<ContentExtendField>();
        }
        
    }
}
