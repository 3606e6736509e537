/*
 * Describes an information-center article as a plain property bag that implements
 * IInformationCenter and has no methods. All of its behaviour is metadata in attributes: labels,
 * grid column order and width, filter and search flags, editor widgets, history exclusion and the
 * mapping hints from the standard DataAnnotations namespaces. Most body-related fields carry
 * ShowForEdit = false, including Title, Content, LinkUrl and the title styling. The core identity
 * and ownership fields (ContentId, BelongSiteId, NodeId) match InformationCenterContentViewModel
 * closely.
 */
namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    using Foundation.Annotations;
    using Foundation.Html;
    using Modules.ContentManage.Models;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// 信息中心文章
    /// </summary>
    [DisplayName("信息中心文章")]
    public class InformationCenterArticleViewModel : IInformationCenter
    {
        #region IDefineTable

        /// <summary>
        /// ContentId is the identity of the record. It can be filtered and searched in the grid,
        /// but it is left out of change history.
        /// </summary>
        [ExcludeHistory, GridFilter, GridSearch, Id]
        public int ContentId { get; set; }

        /// <summary>
        /// SourceId cannot be modified after creation and is hidden from editing. Its grid column
        /// is hidden and rendered through the IsSharedData formatter.
        /// </summary>
        [Unmodifiable, ExcludeHistory, GridColumn("共享", CustomFormatter = "IsSharedData", Order = 6, Width = 2, Fixed = true, Hidden = true), Integer("原内容Id", ShowForEdit = false)]
        public int SourceId { get; set; }

        /// <summary>
        /// BelongSiteId is nullable, and its select offers an unspecified item labelled 平台
        /// alongside the concrete site choices.
        /// </summary>
        [IntegerSelect("所属站点", UnspecifiedItemText = "平台"), GridFilter(Label = "所属站点"), DynamicMetadata, GridColumn("所属站点", Order = 2, Width = 100, Fixed = true, CustomFormatter = "ShowSiteName")]
        public int? BelongSiteId { get; set; }

        /// <summary>
        /// NodeId is nullable and is marked as the superordinate id, editable and modifiable, with
        /// a tree-style grid filter. The Legend attribute carrying 详细信息 is attached here.
        /// </summary>
        [SuperordinateId(ShowForEdit = true, Modifiable = true)]
        [GridFilter(Label = "所属节点", IsTreeFilter = true)]
        [Legend("详细信息")]
        [TreeSelect("所属节点")]
        public int? NodeId { get; set; }

        /// <summary>
        /// Node is the navigation counterpart of NodeId. Its grid column asks for five node members
        /// through ComplexModelInclude: NodeName, NodeId, Archived, NodeStatus and AuditProcessId.
        /// </summary>
        [GridColumn("所属节点", Order = 3, Width = 100, Fixed = true, ComplexModelInclude = "NodeName,NodeId,Archived,NodeStatus,AuditProcessId")]
        [ExcludeHistory]
        public virtual Node Node { get; set; }
      
        /// <summary>
        /// ContentData is the only data property here with no attribute at all.
        /// </summary>
        public virtual IContent ContentData { get; set; }

        /// <summary>
        /// Specials is NotMapped, so Entity Framework does not persist it through this type. It is
        /// hidden in both edit and display.
        /// </summary>
        [ExcludeHistory, IgnoreValidation, System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [IntegerMultipleSelect("所属专题", MultipleSelectUIType.CheckBox, ShowForEdit =false, ShowForDisplay=false)]
        public virtual ICollection<Special> Specials { get; set; }

        /// <summary>
        /// Title is Required, although its editor has ShowForEdit = false. The grid gives it a
        /// 500-wide left-aligned column that links to Details.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required, GridSearch, GridColumn(Width = 500, Align = Align.Left, Visited = true, Link="Details", CustomFormatter="titleTagFormatter", Order = 4), Text("标题", 300, Watermark = "标题", ShowForEdit = false)]
        public string Title { get; set; }

        [ToolTip("不指定标题颜色时请留空。"),
        Foundation.Annotations.Color("标题颜色", ShowForEdit = false),
        GridColumn(Hidden = true)]
        public string TitleColor { get; set; }
        [Foundation.Annotations.Enum("标题字形", SelectUIType.CheckBox, ShowForEdit = false),
         GridColumn(Hidden = true)]
        public FontStyle TitleFontStyle { get; set; }
        /// <summary>
        /// Content is searchable and edited through UEditor, with a height of 300, automatic
        /// height, image download enabled and the ArticleContent upload key.
        /// </summary>
        [GridSearch, DynamicMetadata, UEditor("内容", ShowForEdit = false, EnableImageDown = true, AutoHeightEnabled = true, Height = 300, UploadProviderKey = "ArticleContent")]
        public string Content { get; set; }

        [GridColumn(Hidden = true), DynamicMetadata, ToolTip("使用{SiteUrl:****}可链接到指定站点，* 表示站点标识符。"), LinkUrl(Watermark = "文章链接地址", ShowForEdit = false)]
        public string LinkUrl { get; set; }

        [GridSearch, MultilineText("", 4000)]
        public string Intro { get; set; }

        /// <summary>
        /// The Keywords attribute names Title and Content as its source fields. The content view
        /// model uses Title and Intro instead.
        /// </summary>
        [Keywords("关键词", "Title,Content")]
        public string Keyword { get; set; }

        [Text("作者", 100)]
        public string Author { get; set; }

        [Text("来源", 100)]
        public string CopyFrom { get; set; }

        /// <summary>
        /// FeaturedImage uploads under the ArticleFeaturedImage key and passes NodeId and
        /// NodeIdentifier as context. It caps the width at 1000 and also accepts a URL.
        /// </summary>
        [GridColumn(Hidden = true)]
        [UploadImage("首页图片", "ArticleFeaturedImage", "NodeId, NodeIdentifier",maxWidth:1000, isAllowUrl:true)]
        public string FeaturedImage { get; set; }
        [GridColumn("点击数", Order = 9, Width = 80, Align = Align.Center, Fixed = true), Integer("点击数")]
        public int Hits { get; set; }

        /// <summary>
        /// Priority is limited to the range 0 to 99.
        /// </summary>
        [GridColumn(Hidden = true), DynamicMetadata, ToolTip("99为最高优先级，内容会优先显示。"), Integer("优先级", 0, 99)]
        public int Priority { get; set; }

        [GridColumn(Hidden = true), DynamicMetadata, Boolean("是否推送到微博", ShowForEdit = false)]
        public bool PushToWeibo { get; set; }
        [DynamicMetadata, GridFilter, GridColumn("状态", Width = 100, CustomFormatter = "statusIconFormatter", Fixed = true, Order = 7), Foundation.Annotations.Enum("审核状态", SelectUIType.IconList, ShowForEdit = false)]
        public Status Status { get; set; }

        [GridFilter(Label = "来源站点"), GridColumn("来源站点", Width = 180, CustomFormatter = "FormatPushFrom", Fixed = true, Hidden = true, Order = 11), Text("报送来的站点", 200, ShowForEdit = false, ShowForDisplay = false)]
        public string PushSource { get; set; }

        [GridColumn(Hidden = true), Integer("审核步骤状态", ShowForDisplay = false, ShowForEdit = false)]
        public int AuditProcessStepStatus { get; set; }

        /// <summary>
        /// PublishedStatus is a string, so its filter items map the codes 99 and 98 as text.
        /// </summary>
        [GridFilter(Label = "发布状态", FilterItems = "99:已发布;98:待发布"), Text("发布状态", ShowForEdit = false, ShowForDisplay = false)]
        public string PublishedStatus { get; set; }

        /// <summary>
        /// PublishTime uses the default value Now when no time is given.
        /// </summary>
        [GridColumn(Order = 8, Width = 120, Fixed = true), GridFilter, DateTime("发布时间", DefaultValue = "Now")]
        public DateTime PublishTime { get; set; }
        [IgnoreValidation, GridColumn(Hidden = true, Label = "标记", Sortable = false)]
        public virtual ICollection<ArticleTagRelation> Tags { get; set; }

        [ExcludeHistory]
        [System.ComponentModel.DisplayName("创建时间"), GridColumn("创建时间", Width = 120, Fixed = true, Order = 8)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Inputter cannot be modified and is left out of history. Grid search on it offers only
        /// the Equal operator.
        /// </summary>
        [Unmodifiable, ExcludeHistory]
        [System.ComponentModel.DisplayName("录入者"), GridSearch(Operators = ConditionalOperator.Equal)]
        [GridColumn("录入者", CustomFormatter = "submissionistFormatter", Width = 80, Fixed = true)]
        public string Inputter { get; set; }

        /// <summary>
        /// UserId cannot be modified, and its Integer editor is hidden.
        /// </summary>
        [Unmodifiable, Integer("投稿人", Hidden = true)]
        public int UserId { get; set; }

        /// <summary>
        /// UserNickName is NotMapped and appears only in display, never in edit.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [Text("投稿人", ShowForEdit = false, ShowForDisplay = true),
        GridColumn(Hidden = true)]
        public string UserNickName { get; set; }
        [GridColumn(Hidden = true), Integer("图片数量", ShowForEdit = false, ShowForDisplay = false)]
        public int PhotoQuantity { get; set; }

        [GridColumn(Hidden = true), Integer("音频数量", ShowForEdit = false, ShowForDisplay = false)]
        public int AudioQuantity { get; set; }

        [GridColumn(Hidden = true), Integer("多媒体数量", ShowForEdit = false, ShowForDisplay = false)]
        public int MultimediaQuantity { get; set; }
        [GridColumn("字数", Width = 60, Align = Align.Center, Fixed = true, CustomFormatter = "ShowWordQuantity", Order = 10), Integer("字数", ShowForEdit = false, ShowForDisplay = false)]
        public int? WordQuantity { get; set; }

        [Integer("原文ID", Hidden = true), GridColumn(Hidden = true)]
        public int? ActualContentId { get; set; }
        /// <summary>
        /// Archived filters on the literal strings true and false. It displays as 已归档 or 未归档.
        /// </summary>
        [GridColumn(Hidden = true), GridFilter(FilterItems = "true:已归档;false:未归档"), Boolean("归档状态", ShowForEdit = false, TrueText = "已归档", FalseText = "未归档")]
        public bool Archived { get; set; }

        /// <summary>
        /// DispatchDepartment is NotMapped and is unsortable in the grid.
        /// </summary>
        [GridColumn("发文部门", Sortable = false, Order = 5, Width = 100, Fixed = true), Text("发文部门", ShowForDisplay = false, ShowForEdit = false), System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string DispatchDepartment { get; set; }

        /// <summary>
        /// HistoryId cannot be modified, is excluded from history and is not editable.
        /// </summary>
        [Unmodifiable, Integer("原数据库信息Id", ShowForEdit = false), ExcludeHistory]
        public int HistoryId { get; set; }
        [DynamicMetadata, ViewPath("内容页模板", ViewPathType = ViewPathType.ContentView)]
        public string ContentViewPath { get; set; }

        [GridColumn(Hidden = true), DateTime("定时发布时间", ShowForEdit = false)]
        public DateTime? TimedPublishTime { get; set; }
        [GridColumn(Hidden = true), DateTime("定时取消发布时间", ShowForEdit = false)]
        public DateTime? TimedApproveWaitTime { get; set; }

        /// <summary>
        /// RelationCount is hidden from the grid, edit and display, and is excluded from history.
        /// </summary>
        [ExcludeHistory, GridColumn(Hidden = true), Integer(ShowForEdit = false, ShowForDisplay = false)]
        public int RelationCount { get; set; }
        #endregion
    }
}
