/*
 * Defines the content entity stored through Entity Framework Core. Its attributes set the grid,
 * filter, search, form and history behaviour for each column, and declare single and composite
 * database indexes. The composite indexes put Status first and a site or node Id second, so
 * lookups by status within a site or node can use them. The key is not generated by the database
 * (DatabaseGeneratedOption.None), so ContentId must be assigned before the entity is inserted.
 * Several read-only, unmapped properties (PushTime, PushStatus, PushSource) and the filtered
 * TopPriorityDate getter derive their values from stored fields each time they are read. The
 * methods at the end test the review status and whether the record came from another site.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Infrastructure.ExtendMold;
using Toolbelt.ComponentModel.DataAnnotations.Schema.V5;
using DradeZo.Foundation;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Html;
using DradeZo.Foundation.IPLimit;
using DradeZo.Infrastructure;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using Microsoft.EntityFrameworkCore;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 内容
    /// </summary>
    [DisplayName("内容")]
    public class Content : BaseExtendContent, IContent, IExternalSyncStatus, IIPLimit
    {
        #region 属性

        /// <summary>
        /// 获取或设置 Id
        /// </summary>
        [Id, GridFilter, GridSearch, ExcludeHistory, Key, DatabaseGenerated(DatabaseGeneratedOption.None)]
        public new int ContentId { get; set; }

        /// <summary>
        /// 获取或设置 原内容Id
        /// </summary>
        [Integer("原内容Id", ShowForEdit = false), Unmodifiable, ExcludeHistory, IndexColumn, GridColumn("共享", Order = 5, Fixed = true, CustomFormatter = "IsSharedData", Width = 2, Hidden = true)]
        public int SourceId { get; set; }

        /// <summary>
        /// 获取或设置 所属站点Id
        /// </summary>
        [Integer("所属站点Id", Hidden = true), Unmodifiable, ExcludeHistory, IndexColumn, IndexColumn("IX_PE_ContentManage_Content_Status_BelongSiteId", 2)]
        public int? BelongSiteId { get; set; }

        /// <summary>
        /// 源站点Id
        /// </summary>
        [Integer("源站点Id", Hidden = true), Unmodifiable, IndexColumn]
        public int? SourceSiteId { get; set; }

        /// <summary>
        /// 所属节点Id。
        /// </summary>
        [Description("所属节点Id"), GridFilter(Label = "所属节点", IsTreeFilter = true), TreeSelect("所属节点", Order = 3, TemplateHint = "MultipleNodeSelect"), SuperordinateId(ShowForEdit = true, Modifiable = true), DynamicMetadata, IndexColumn("IX_PE_ContentManage_Content_Status_NodeID", 2)]
        public int? NodeId { get; set; }

        /// <summary>
        /// 第一级节点ID
        /// </summary>
        [Integer("一级节点Id", Hidden = true), DynamicMetadata, IndexColumn, IndexColumn("IX_PE_ContentManage_Content_Status_RootNodeID", 2), GridColumn(Hidden = true)]
        public int? RootNodeID { get; set; }

        /// <summary>
        /// 第二级节点ID
        /// </summary>
        [Integer("二级节点Id", Hidden = true), IndexColumn, IndexColumn("IX_PE_ContentManage_Content_Status_MasterNodeID", 2), DynamicMetadata, GridColumn(Hidden = true)]
        public int? MasterNodeID { get; set; }

        /// <summary>
        /// 发文部门门Id
        /// </summary>
        [GridFilter(Label = "发文部门", IsTreeFilter = true), TreeSelect("发文部门", TemplateHint = "MultipleDepartmentSelect"), SuperordinateId(ShowForEdit = true, Modifiable = true), DynamicMetadata]
        public int? DepartmentId { get; set; }

        /// <summary>
        /// 获取或设置 所属节点。
        /// </summary>
        [ExcludeHistory, GridColumn("所属节点", Fixed = true, Order = 2, Width = 6, ComplexModelInclude = "NodeName,NodeId,MoldId,Archived,NodeStatus,AuditProcessId,ContentChangeless,AllowPush,EnableModifyAfterAudit", ComplexModelLink = "!/ContentManage/Content/Manage?superordinateId={NodeId}", CustomFormatter = "belongNodeFormatter")]
        public virtual Node Node { get; set; }
        /// <summary>
        ///     发文部门
        /// </summary>
        [ExcludeHistory, GridColumn("发文部门",  Fixed = true, Order = 4, Sortable = false, ComplexModelInclude = "DepartmentName,DepartmentId"), ForeignKey("DepartmentId")]
        public virtual GlobalDepartment GlobalDepartment { get; set; }


        /// <summary>
        /// 发布形式
        /// </summary>
        [ComboBox("发布形式", TemplateHint = "ConfigTextSelect"), DynamicMetadata]
        public string PublicationForm { get; set; }

        /// <summary>
        /// 是否涉密
        /// </summary>
        [ComboBox("涉及秘密事项", TemplateHint = "ConfigTextSelect"), DynamicMetadata]
        public string SecretMatters { get; set; }

        /// <summary>
        ///  信息所在部门
        /// </summary>
        [Text("信息所在部门"), DynamicMetadata]
        public string Department { get; set; }

        /// <summary>
        /// 获取或设置 所属专题。
        /// </summary>
        [IntegerMultipleSelect("所属专题", MultipleSelectUIType.CheckBoxList, ShowForDisplay = false, ShowForEdit = false), NotMapped]
        [IgnoreValidation]
        [ExcludeHistory]
        public virtual ICollection<Special> Specials { get; set; }

        #region 基本信息

        /// <summary>
        /// 标题。
        /// </summary>
        [Text("标题", 300, Watermark = "标题", Order = 1, ShowForEdit = false, ConvertFullwidth = true), Legend("基本信息"), Required]
        [Business.BatchReplacementField]
        [GridSearch(ConditionalOperator.Contains), DynamicMetadata, GridColumn(Visited = true, Link = "Details", Align = Align.Left, Width = 300, Order = 3, CustomFormatter = "titleTagFormatter"), IndexColumn]
        public string Title { get; set; }

        /// <summary>
        /// 获取或设置 完整标题
        /// </summary>
        [MultilineText("完整标题", 300, Watermark = "完整标题", ShowForEdit = false, ConvertFullwidth = true)]
        [Business.BatchReplacementField]
        public string TitleIntact { get; set; }

        /// <summary>
        /// 获取或设置 副标题
        /// </summary>
        [Text("副标题", 300, Watermark = "副标题", ShowForEdit = false, ConvertFullwidth = true)]
        [Business.BatchReplacementField]
        [IndexColumn]
        public string Subheading { get; set; }

        /// <summary>
        /// 获取或设置 标题颜色
        /// </summary>	
        [ToolTip("不指定标题颜色时请留空。")]
        [Color("标题颜色", ShowForEdit = false), GridColumn(Hidden = true)]
        public string TitleColor { get; set; }

        /// <summary>
        /// 标题字形。
        /// </summary>
        [Enum("标题字形", SelectUIType.DropDownList, ShowForEdit = false), GridColumn(Hidden = true)]
        public FontStyle TitleFontStyle { get; set; }

        /// <summary>
        /// 获取或设置 URL
        /// </summary>
        [LinkUrl("内容链接地址", "ContentLinkUrlUrl", "", 1000), DynamicMetadata]
        [ToolTip("使用{SiteUrl:****}可链接到指定站点，* 表示站点标识符。")]
        [GridColumn(Hidden = true), Business.BatchReplacementField, GridSearch]
        public string LinkUrl { get; set; }

        #endregion

        /// <summary>
        /// 索引号类型
        /// </summary>
        [Enum("索引号类型", SelectUIType.RadioButtonList, ShowForDisplay = false, ShowForEdit = false), NotMapped]
        public IdentifierType IdentifierType { get; set; }

        /// <summary>
        /// 索引号
        /// </summary>
        [Text("索引号", TemplateHint = "Identifier", MaxLength = 100), GridSearch, DynamicMetadata]
        [IndexColumn]
        public string Identifier { get; set; }

        /// <summary>
        /// 获取或设置 简介
        /// </summary>
        [MultilineText("简介", 4000, Order = 2, ConvertFullwidth = true), Business.BatchReplacementField, GridSearch, DynamicMetadata]
        [PermissionField]
        public string Intro { get; set; }

        /// <summary>
        /// 获取或设置 关键词
        /// </summary>
        [Keywords("关键词", "Title,Intro")]
        [ToolTip("关键词就是前台显示“智能标签”，也用于相关内容的自动关联，系统会自动根据关键字找到相关的内容。")]
        [Business.BatchReplacementField, DynamicMetadata]
        [PermissionField]
        public string Keyword { get; set; }

        /// <summary>
        /// 获取或设置 封面图片。
        /// </summary>
        [ExcludeHistory, UploadImage("封面图片", "PhotoPhotos", "NodeId, NodeIdentifier", true, 1000), GridColumn(Hidden = true)]
        public string FeaturedImage { get; set; }

        /// <summary>
        /// 待播放时画面
        /// </summary>
        [NotMapped]
        [UploadImage("待播放时画面", "VideoFeaturedImage", "NodeId, NodeIdentifier", true, 1000, ShowForEdit = false, ShowForDisplay = false)]
        public string WaitPlayPhoto { get; set; }

        /// <summary>
        /// 获取或设置 图片集。
        /// </summary>
        [UploadMultipleImage("图片集", "PhotoPhotos", "NodeId, NodeIdentifier"), DynamicMetadata]
        public string Photos { get; set; }

        /// <summary>
        /// 获取或设置 点击数
        /// </summary>
        [Integer("点击数", Width = 168), DynamicMetadata]
        [PermissionField]
        public int Hits { get; set; }

        /// <summary>
        /// 电脑端点击数
        /// </summary>
        [Integer("电脑点击数", Hidden = true)]
        public int PcHits { get; set; }

        /// <summary>
        /// 平板端点击数
        /// </summary>
        [Integer("平板点击数", Hidden = true)]
        public int PadHits { get; set; }

        /// <summary>
        /// 手机端点击数
        /// </summary>
        [Integer("手机点击数", Hidden = true)]
        public int PhoneHits { get; set; }

        /// <summary>
        /// 微信端点击数
        /// </summary>
        [Integer("微信点击数", Hidden = true)]
        public int WeiXinHits { get; set; }

        /// <summary>
        /// 获取或设置 状态
        /// </summary>
        [Enum("审核状态", SelectUIType.RadioButtonList, ShowForEdit = false), GridColumn("状态", Hidden = true), DynamicMetadata, IndexColumn, IndexColumn("IX_PE_ContentManage_Content_Status_NodeID", 1), IndexColumn("IX_PE_ContentManage_Content_Status_RootNodeID", 1), IndexColumn("IX_PE_ContentManage_Content_Status_MasterNodeID", 1), IndexColumn("IX_PE_ContentManage_Content_Status_BelongSiteId", 1)]
        public Status Status { get; set; }

        /// <summary>
        /// 前一次状态
        /// </summary>
        [Enum("节点关闭前审核状态", SelectUIType.RadioButtonList, ShowForEdit = false), IndexColumn]
        public Status? LastStatus { get; set; }

        /// <summary>
        /// 发布状态
        /// </summary>
        [NotMapped]
        [Text("发布状态", ShowForDisplay = false, ShowForEdit = false), ExcludeHistory]
        public string PublishedStatus { get; set; }

        /// <summary>
        /// 点赞数
        /// </summary>
        [Integer("点赞数", ShowForDisplay = false, ShowForEdit = false)]
        public int Likes { get; set; }

        /// <summary>
        /// 收藏数
        /// </summary>
        [Integer("收藏数", ShowForDisplay = false, ShowForEdit = false)]
        public int Favorites { get; set; }

        /// <summary>
        /// 评论数
        /// </summary>
        [Integer("评论数", ShowForDisplay = false, ShowForEdit = false)]
        public int CommentCount { get; set; }

        /// <summary>
        /// 推送时间（报送或者推送时所在的站点的操作时间）
        /// </summary>
        [DateTime("报/推送时间", ShowForDisplay = false, ShowForEdit = false, DefaultValue = "Now"), NotMapped, GridColumn("报/推送时间", Order = 12, Fixed = true, Hidden = true, Width = 120), ExcludeHistory, IgnoreValidation]
        public DateTime PushTime
        {
            // Returns whichever of CreateTime and UpdateTime is later, and CreateTime when they
            // are equal. For example, a record created at 10:00 and updated at 12:00 reports
            // 12:00, while one never updated after creation reports its creation time. The
            // property has no setter and is NotMapped, so it is recomputed on each read and never
            // stored or written back.
            get { return CreateTime >= UpdateTime ? CreateTime : UpdateTime; }
        }

        /// <summary>
        /// 获取或设置 推送过来的状态
        /// </summary>
        [DynamicMetadata, GridColumn("稿件状态", Order = 7, CustomFormatter = "FormatPushStatus", Fixed = true, Hidden = true, Width = 100), Text("稿件状态", ShowForEdit = false, ShowForDisplay = false), ExcludeHistory, NotMapped]
        public PushStatus PushStatus
        {
            // Reports a submission status only for records that arrived from elsewhere. Every
            // other record reads as PendingAudit whatever its own Status is.
            get
            {
                // PendingAudit is the fallback. It is returned when SourceId is zero or negative,
                // when SourceType is neither Push nor Submit, and for any Status value the switch
                // below does not list.
                var pushStatus = Models.PushStatus.PendingAudit;
                // Both conditions must hold. A positive SourceId with a SourceType other than Push
                // or Submit still yields PendingAudit, and so does a Push record whose SourceId is
                // 0.
                if (this.SourceId > 0 && (this.SourceType == Models.SourceType.Push || this.SourceType == Models.SourceType.Submit))
                {
                    // Maps the record's own review status onto the narrower PushStatus set,
                    // folding several Status values into one PushStatus.
                    switch (Status)
                    {
                        // A rejection passes through unchanged.
                        case Models.Status.NotApprove:
                            pushStatus = Models.PushStatus.NotApprove;
                            break;
                        // Approve and ApproveWait fall through to the same branch, so both read as
                        // Approve.
                        case Models.Status.Approve:
                        case Models.Status.ApproveWait:
                            pushStatus = Models.PushStatus.Approve;
                            break;
                        // PendingAudit and Audit both collapse to PendingAudit, so a copy that is
                        // still being reviewed looks the same as one that has not started review.
                        case Models.Status.PendingAudit:
                        case Models.Status.Audit:
                            pushStatus = Models.PushStatus.PendingAudit;
                            break;
                        // Draft is kept as Draft. Any Status not named in this switch leaves the
                        // PendingAudit fallback in place.
                        case Models.Status.Draft:
                            pushStatus = Models.PushStatus.Draft;
                            break;
                    }
                }
                // The result is computed on each read and is not stored (NotMapped). Filtering on
                // it must happen after the entity is loaded, not in a database query.
                return pushStatus;
            }
        }

        /// <summary>
        /// 获取或设置 优先级
        /// </summary>
        [ToolTip("99为最高优先级，内容会优先显示。")]
        [Integer("优先级", 0, 99, TemplateHint = "PriorityInteger"), GridSearch, DynamicMetadata]
        [PermissionField]
        [GridFilter, GridColumn(Hidden = true), IndexColumn, IndexColumn("IX_PE_ContentManage_Content_Priority_PublishTime", 1)]
        public int Priority { get; set; }

        /// <summary>
        /// 获取或设置 优先级复位日期。
        /// </summary>
        [ToolTip("优先级复位日期过后优先级复位为0。"), DateTime("优先级复位日期", ShowForEdit = false), ExcludeHistory]
        public DateTime? TopPriorityDate
        {
            // The stored reset date is exposed only while it is still in effect. Readers see null
            // once the date has arrived or when Priority is zero or less, even though the backing
            // field still holds a value.
            get
            {
                // Starts as null. The value stays null unless every check below passes.
                DateTime? topData = null;
               
                // When nothing has been assigned, the backing field is still null and the getter
                // returns null without comparing anything.
                if (topPriorityDate != null)
                {
                    // The time of day is dropped by formatting the stored value as year-month-day
                    // and parsing it back. The comparison below is therefore by calendar date
                    // only.
                    DateTime a = DateTime.Parse(topPriorityDate?.ToString("yyyy-MM-dd"));
                    // Today's date at midnight, local time, truncated the same way so both sides
                    // compare equally.
                    DateTime b = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
                    // Both conditions are required. The reset date must be strictly after today,
                    // and Priority must be positive. A reset date of tomorrow at 08:00 compares as
                    // tomorrow against today and is returned. A reset date of today at 23:00
                    // compares equal to today and yields null. Any date with Priority 0 yields
                    // null.
                    if (Priority>0 && a > b)
                    {
                        // The original stored value is returned, including its time of day, not
                        // the truncated copy used only for the comparison.
                        topData = topPriorityDate;
                    }
                }
               
                // Null here covers three cases: no date assigned, priority not positive, or the
                // date already reached.
                return topData;
            }
            // Assigning null stores the current time instead, so the backing field is never null
            // after any assignment. Because the current time is not after today, a null assignment
            // still reads back as null through the getter.
            set => topPriorityDate = value ?? DateTime.Now;
        }

        /// <summary>
        /// Backing field for TopPriorityDate. It holds whatever was last assigned, or the time of a
        /// null assignment, and is read only by the getter above.
        /// </summary>
        private DateTime? topPriorityDate;

        /// <summary>
        /// 稿件来源
        /// </summary>
        [Enum("稿件来源", SelectUIType.RadioButtonList, ShowForDisplay = false, ShowForEdit = false), GridColumn("稿件来源", Hidden = true), ExcludeHistory]
        [GridFilter(Label = "稿件来源"), IndexColumn]
        public SourceType SourceType { get; set; }

        /// <summary>
        /// 报送过来的内容来源于哪个站点。
        /// </summary>
        [Text("报送来的站点", 200, ShowForDisplay = false, ShowForEdit = false), NotMapped, GridColumn("来源站点", Fixed = true, Order = 11, Width = 180, CustomFormatter = "FormatPushFrom", Hidden = true), ExcludeHistory, Unmodifiable]
        [GridFilter(Label = "来源站点")]
        public string PushSource
        {
            // The source-site grid column and filter are driven by this property.
            get
            {
                // Simply mirrors SourceNodeDirectory. It has no setter and is NotMapped, so the
                // value shown here changes only when SourceNodeDirectory is changed.
                return SourceNodeDirectory;
            }
        }

        /// <summary>
        /// 发送到的目标节点目录
        /// </summary>
        [Text("发送到的目标节点目录", 1000, ShowForDisplay = false, ShowForEdit = false), GridColumn("报/推送到", Order = 1, Width = 160, CustomFormatter = "FormatSubmitSite", Align = Align.Left, Hidden = true), Unmodifiable, ExcludeHistory]
        public string SentToTargetNodeDirectory { get; set; }

        /// <summary>
        /// 来源的目标节点目录
        /// </summary>
        [Text("来源的目标节点目录", 767, ShowForDisplay = false, ShowForEdit = false), GridColumn("来源", Fixed = true, Width = 260, Hidden = true), Unmodifiable, IndexColumn, ExcludeHistory]
        public string SourceNodeDirectory { get; set; }

        /// <summary>
        /// 获取或设置 报送去往的站点Id
        /// </summary>
        [Integer("目标站点ID", Hidden = true), Unmodifiable, ExcludeHistory]
        public int? SiteInterfaceTargetSiteId { get; set; }

        /// <summary>
        /// 获取或设置 报送去往的站点名称
        /// </summary>
        [Text("目标站点名称", Hidden = true), Unmodifiable, ExcludeHistory]
        public string SiteInterfaceTargetSiteName { get; set; }

        /// <summary>
        /// 获取或设置 报送去往的节点Id
        /// </summary>
        [Integer("目标节点ID", Hidden = true), Unmodifiable, ExcludeHistory]
        public int? SiteInterfaceTargetNodeId { get; set; }

        /// <summary>
        /// 获取或设置 报送去往的节点名称
        /// </summary>
        [Text("目标节点名称", Hidden = true), Unmodifiable, ExcludeHistory]
        public string SiteInterfaceTargetNodeName { get; set; }

        /// <summary>
        /// 获取或设置 报送目标站上的内容Id
        /// </summary>
        [Integer("目标平台上的内容ID", Hidden = true), Unmodifiable, ExcludeHistory]
        public int? SiteInterfaceTargetContentId { get; set; }

        /// <summary>
        /// 报送出去的外站群接口Id。
        /// </summary>
        [Integer("报送出去的外站群接口Id", Hidden = true), GridColumn(Hidden = true), Unmodifiable, ExcludeHistory]
        public int? SiteInterfaceId { get; set; }

        /// <summary>
        /// 报送过来的外站群Id
        /// </summary>
        [Integer("报送过来的外站群Id", Hidden = true), Unmodifiable, ExcludeHistory]
        public int? ExternalSiteId { get; set; }

        /// <summary>
        /// 报送过来的外站群的站点Id
        /// </summary>
        [Integer("报送过来的外站群的站点Id", Hidden = true), Unmodifiable, ExcludeHistory]
        public int? ExternalSourceSiteId { get; set; }

        /// <summary>
        /// 报送过来的外站群的节点Id
        /// </summary>
        [Integer("来源节点ID", Hidden = true), Unmodifiable, ExcludeHistory]
        public int? ExternalSourceNodeId { get; set; }

        /// <summary>
        /// 报送过来的外站群的内容Id
        /// </summary>
        [Integer("来源平台上的内容ID", Hidden = true), Unmodifiable, ExcludeHistory]
        public int? ExternalSourceContentId { get; set; }

        #region 归档

        /// <summary>
        ///  获取或设置 归档标识
        /// </summary>		 
        [Boolean("归档状态", ShowForEdit = false, FalseText = "未归档", TrueText = "已归档"), GridColumn(Hidden = true), GridFilter(FilterItems = "true:已归档;false:未归档")]
        public bool Archived { get; set; }

        /// <summary>
        /// 获取或设置 归档时间
        /// </summary>        
        [DateTime("归档时间", ShowForEdit = false), IndexColumn]
        public DateTime? ArchivedTime { get; set; }

        #endregion

        #region 时间

        /// <summary>
        /// 获取或设置 发布时间
        /// </summary>
        [DateTime("发布时间", DefaultValue = "Now", Width = 240), GridColumn(Order = 8, Fixed = true, Width = 120), DynamicMetadata, GridFilter, IndexColumn("IX_PE_ContentManage_Content_Priority_PublishTime", 2), IndexColumn]
        [IgnoreValidation]
        [PermissionField]
        public DateTime PublishTime { get; set; }

        /// <summary>
        /// 定时发布时间
        /// </summary>
        [DateTime("定时发布时间", ShowForEdit = false), IndexColumn, GridColumn(Hidden = true, Width = 120, Fixed = true)]
        public DateTime? TimedPublishTime { get; set; }

        /// <summary>
        /// 定时取消发布时间
        /// </summary>
        [DateTime("定时取消发布时间", ShowForEdit = false), IndexColumn, GridColumn(Hidden = true)]
        public DateTime? TimedApproveWaitTime { get; set; }

        /// <summary>
        /// 获取或设置 创建时间
        /// </summary>
        [ExcludeHistory, CurrentDateTime("创建时间"), DynamicMetadata, GridColumn(Order = 8, Fixed = true, Width = 120, Hidden = true), IndexColumn, Unmodifiable]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 获取或设置 更新时间
        /// </summary>
        [ExcludeHistory, CurrentDateTime("更新时间"), GridColumn("删除时间", Fixed = true, Width = 120, Hidden = true), DisableCheckCurrent, IndexColumn]
        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// 获取或设置 状态修改时间。
        /// </summary>
        [ExcludeHistory, DateTime(Hidden = true), GridColumn(Fixed = true, Width = 120, Hidden = true), DynamicMetadata, IgnoreValidation]
        public DateTime? StatusUpdateTime { get; set; }

        #endregion

        /// <summary>
        /// 录入者。
        /// </summary>
        [CurrentAdmin("录入者"), Unmodifiable, ExcludeHistory, GridSearch, GridColumn("录入者", Fixed = true, Order = 6, Width = 80, CustomFormatter = "submissionistFormatter"), IndexColumn]
        public string Inputter { get; set; }

        /// <summary>
        /// 来源
        /// </summary>
        [Text("来源", ShowForEdit = true,Width = 240), DynamicMetadata, GridColumn(Hidden = true)]
        public string CopyFrom { get; set; }

        /// <summary>
        /// 投稿人Id。
        /// </summary>
        [Integer("投稿人", Hidden = true), Unmodifiable, ExcludeHistory]
        public int UserId { get; set; }

        /// <summary>
        /// 获取或设置 投稿人
        /// </summary>
        [GridColumn(Hidden = true), Text("投稿人", ShowForEdit = false, ShowForDisplay = true), ExcludeHistory, NotMapped]
        public string UserNickName { get; set; }

        /// <summary>
        /// 投稿时间。
        /// </summary>
        [DateTime("投稿时间", ShowForDisplay = true), DynamicMetadata, ExcludeHistory]
        public DateTime? SubmissionTime { get; set; }
        /// <summary>
        /// 图片数量。
        /// </summary>
        [Integer("图片数量", ShowForEdit = false, ShowForDisplay = false), GridColumn(Hidden = true)]
        public int PhotoQuantity { get; set; }

        /// <summary>
        /// 音频数量
        /// </summary>
        [Integer("音频数量", ShowForEdit = false, ShowForDisplay = false), GridColumn(Hidden = true)]
        public int AudioQuantity { get; set; }

        /// <summary>
        /// 多媒体数量
        /// </summary>
        [Integer("多媒体数量", ShowForEdit = false, ShowForDisplay = false), GridColumn(Hidden = true)]
        public int MultimediaQuantity { get; set; }

        /// <summary>
        /// 字数。
        /// </summary>
        [Integer("字数", ShowForEdit = false, ShowForDisplay = false), GridColumn(Hidden = true), IndexColumn]
        public int? WordQuantity { get; set; }

        /// <summary>
        /// 获取或设置 内容页模板。
        /// </summary>
        [ViewPath("内容页模板"), DynamicMetadata, IndexColumn]
        [PermissionField]
        public string ContentViewPath { get; set; }

        /// <summary>
        /// 获取或设置 稿费额
        /// </summary>	
        [Money("稿费金额", DefaultValue = "0", Unit = "元", ShowForEdit = false, Width = 182, ShowForDisplay = false), Column(TypeName = "decimal(18,2)")]
        public decimal Remuneration { get; set; }

        /// <summary>
        /// 获取或设置 稿费状态
        /// </summary>	
        [Enum("稿费状态", SelectUIType.DropDownList, DefaultValue = RemunerationStatus.WithoutPay, ShowForEdit = false, ShowForDisplay = false)]
        public RemunerationStatus RemunerationStatus { get; set; }

        /// <summary>
        /// 自动同步
        /// </summary>
        [Boolean("自动同步", ShowForDisplay = false, ShowForEdit = false)]
        public bool AutoSync { get; set; }

        /// <summary>
        /// IP访问限定
        /// </summary>
        [Text("节点IP访问限定", MaxLength = int.MaxValue, Hidden = true)]
        public string IPLimit { get; set; }

        /// <summary>
        /// 获取或设置 原文Id。
        /// </summary>
        [Integer("原文ID", Hidden = true), GridColumn(Hidden = true), IndexColumn]
        public int? ActualContentId { get; set; }

        /// <summary>
        /// 关联数
        /// </summary>
        [ExcludeHistory, GridColumn(Hidden = true)]
        [Integer(ShowForDisplay = false, Hidden = true)]
        public int RelationCount { get; set; }


        /// <summary>
        /// 引用内容。
        /// </summary>
        [IgnoreValidation, NotMapped, GridColumn("实内容模型", ComplexModelInclude = "Archived,Node,NodeStatus,NodeId", Hidden = true), ExcludeHistory]
        public IContent ActualContent { get; set; }

        /// <summary>
        /// 实内容是否可编辑
        /// </summary>
        [IgnoreValidation, NotMapped, Boolean(ShowForDisplay = false, ShowForEdit = false), GridColumn(Hidden = true), ExcludeHistory]
        public bool? IsEditableActualContent { get; set; }

        /// <summary>
        /// 获取或设置 推送节点ID列表
        /// </summary>
        [NotMapped, ExcludeHistory]
        public List<int> VirtualNodeIds { get; set; }

        /// <summary>
        /// 审核步骤状态
        /// </summary>
        [Integer("审核步骤状态", ShowForDisplay = false, ShowForEdit = false), GridColumn(Hidden = true)]
        public int AuditProcessStepStatus { get; set; }

        /// <summary>
        /// 是否退回
        /// </summary>
        [Boolean("是否退回重审", ShowForDisplay = false, ShowForEdit = false), GridColumn(Hidden = true)]
        public bool IsNotApprove { get; set; }

        /// <summary>
        /// 多级审核状态
        /// </summary>
        [Text("多级审核状态", ShowForDisplay = false, ShowForEdit = false), NotMapped]
        public string AuditProcessStepStatusDisplayText { get; set; }

        /// <summary>
        /// 退稿意见
        /// </summary>
        [Text("退稿意见", ShowForDisplay = false, ShowForEdit = false), NotMapped, ExcludeHistory]
        public string NotApproveOpinion { get; set; }

        /// <summary>
        /// 是否推送到微博
        /// </summary>
        [Boolean("是否推送到微博", Hidden = true), DynamicMetadata, ExcludeHistory, GridColumn(Hidden = true), GridFilter(Label = "推送到微博", FilterItems = "true:已推送;false:未推送")]
        public bool PushToWeibo { get; set; }

        /// <summary>
        /// 是否推送
        /// </summary>
        [Boolean("已推送到下级站点", ShowForDisplay = false, Hidden = true), GridColumn(Hidden = true), ExcludeHistory]
        public bool? IsPushed { get; set; }

        /// <summary>
        /// 是否报送
        /// </summary>
        [Boolean("已报送到上级站点", ShowForDisplay = false, Hidden = true), GridColumn(Hidden = true), ExcludeHistory]
        public bool? IsSubmited { get; set; }

        /// <summary>
        /// 内容路由Url
        /// </summary>
        [Text("内容路由Url", MaxLength = 500, ShowForEdit = false, ShowForDisplay = false), IndexColumn, Unmodifiable, ExcludeHistory]
        public string ContentRouteUrl { get; set; }

        /// <summary>
        /// 提交人
        /// </summary>
        [Text(ShowForEdit = false, ShowForDisplay = false), ExcludeHistory, NotMapped]
        public string SubmittingPerson { get; set; }

        /// <summary>
        /// 内容被采用情况
        /// </summary>
        [Complex("内容被采用情况", TemplateHint = "ContentCollectionTrack", ShowForDisplay = false, ShowForEdit = false), NotMapped]
        public List<ContentCollectionTrackViewModel> ContentCollectionTrackList { get; set; }


        /// <summary>
        /// 获取或设置 用于和流程步骤退回意见表左关联
        /// </summary>
        [Complex("内容退审意见集合", TemplateHint = "ContentAuditProcessNotApproveOpinion", ShowForDisplay = false, ShowForEdit = false), NotMapped, DynamicMetadata]
        public List<ContentAuditProcessNotApproveOpinionViewModel> ContentAuditProcessNotApproveOpinionList { get; set; }

        /// <summary>
        /// 退稿意见集合
        /// </summary>
        [Complex("内容退稿意见集合", TemplateHint = "ContentNotApproveOpinion", ShowForDisplay = false, ShowForEdit = false), NotMapped, DynamicMetadata]
        public List<ContentNotApproveOpinionViewModel> ContentNotApproveOpinionList { get; set; }

        /// <summary>
        /// 第三方系统同步状态。
        /// </summary>
        [Enum("第三方系统同步状态", ShowForEdit = false), ToolTip("标记数据记录同步是否成功。"), DynamicMetadata]
        public ExternalSyncStatus ExternalSyncStatus { get; set; }

        /// <summary>
        /// 是否强制关闭敏感信息过滤功能
        /// </summary>
        [Boolean("是否强制关闭敏感信息过滤功能", UIType = BooleanUIType.CheckBox, ShowForDisplay =false, Hidden = true), ToolTip("强制关闭敏感信息过滤功能之后，简介中的敏感信息如：手机号码、身份证号码，银行卡号，护照等，将不会以*号代替。"), GridColumn(Hidden = true)]
        public bool IsCloseSensitiveInformationFiltering { get; set; }

        /// <summary>
        /// 源内容和目标内容的内容模型
        /// </summary>
        [Enum("源内容的内容模型", Hidden = true), ExcludeExport]
        public MoldType? SourceMoldType { get; set; }

        /// <summary>
        /// 源内容和目标内容的内容模型
        /// </summary>
        [Enum("源内容的内容模型", Hidden = true), ExcludeHistory, ExcludeExport]
        public MoldType? TargetMoldType { get; set; }

        /// <summary>
        /// 报送状态
        /// </summary>
        [Enum("报送状态", ShowForEdit = false, ShowForDisplay = false), GridColumn(Hidden = true)]
        public PushState? PushState { get; set; }

        #endregion

        #region 方法

        /// <summary>
        /// 内容是否应该在前台显示
        /// </summary>
        public bool ShowOnFront()
        {
            // True only when Status is Approve. ApproveWait, Audit, Draft and every other status
            // are kept off the front end. The test currently matches IsApprove exactly.
            return Status == Status.Approve;
        }

        /// <summary>
        /// 内容是否是审核状态
        /// </summary>
        public bool IsApprove()
        {
            // Same single test as ShowOnFront. Other statuses, including ApproveWait, return
            // false.
            return Status == Status.Approve;
        }

        /// <summary>
        /// 内容是否来源于其它站点发送过来的
        /// </summary>
        public bool IsPushFromOtherSite(int currentSiteId)
        {
            // All three Ids must be positive, and the owning site must differ from currentSiteId.
            // A null BelongSiteId or SourceSiteId makes its comparison false, so the method
            // returns false. Example: SourceId 15, BelongSiteId 2 and SourceSiteId 1 give true for
            // currentSiteId 3 but false for currentSiteId 2. SourceSiteId is checked only for
            // being positive and is never compared with currentSiteId.
            return SourceId > 0 && BelongSiteId > 0 && SourceSiteId > 0 && BelongSiteId != currentSiteId;
        }

        /// <summary>
        /// 扩展字段
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ContentExtendField> GetExtendFields()
        {
            // Returns a new, empty list on each call. Callers get no extend fields from this
            // entity and may add to the result without changing the entity or later results.
            return new List<ContentExtendField>();
        }
        #endregion
    }
}
