/*
 * Defines the public information content record. Most properties are persisted columns carrying
 * Entity Framework key, validation, index and column-type attributes, plus UI metadata attributes;
 * properties marked NotMapped hold values only on the in-memory instance. Several IndexColumn
 * attributes share a name with orders 1 and 2, so Status leads composite indexes whose second
 * column is RootNodeID, NodeId, MasterNodeID or BelongSiteId, and Priority leads one with
 * PublishTime. A few members compute values instead of storing them: PushTime, PushStatus,
 * PushSource and the filtered TopPriorityDate getter. ShowOnFront, IsApprove and
 * IsPushFromOtherSite answer yes/no from Status and the site and source ids, and none of these
 * getters or methods change state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;
using DradeZo.Foundation;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Html;
using DradeZo.Foundation.IPLimit;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using Toolbelt.ComponentModel.DataAnnotations.Schema.V5;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 政府公开信息
    /// </summary>
    [DisplayName("公开信息")]
    public class PublicInformation : BaseExtendContent,IContent, IExternalSyncStatus, IIPLimit
    {
        /// <summary>
        /// 内容Id
        /// </summary>
        [ExcludeHistory, Key, DatabaseGenerated(DatabaseGeneratedOption.None),GridFilter, GridSearch,Id]
        public int ContentId { get; set; }

        /// <summary>
        /// 原内容Id，重新Id
        /// </summary>
        [Unmodifiable][IndexColumn][ExcludeHistory][Integer("原内容Id", ShowForEdit = false, ShowForDisplay = false), GridColumn(Hidden = true)]
        public int SourceId { get; set; }

        /// <summary>
        ///     所属站点Id空为主站
        /// </summary>
        [IndexColumn, IndexColumn("IX_PE_ContentManage_PublicInformation_Status_BelongSiteId", 2)]
        [Integer("所属站点Id", Hidden = true)]
        public int? BelongSiteId { get; set; }

        /// <summary>
        /// 源站点Id 内容第一次添加到dc的站
        /// </summary>
        [Unmodifiable][Integer("源站点Id", Hidden = true), IndexColumn]
        public int? SourceSiteId { get; set; }

        /// <summary>
        /// Title has no summary of its own. Required is the DataAnnotations rule, which by default
        /// rejects a null, empty or whitespace-only value when the model is validated. The Text
        /// attribute declares a 300-character limit. Title and Content are also the two fields
        /// named in the Keywords attribute on Keyword further down. So renaming or removing this
        /// property means updating that string too, because the reference is by name and the
        /// compiler will not catch it.
        /// </summary>
        [GridSearch]
        [Required]
        [GridColumn(Link = "Details", Align = Align.Left, Visited = true, Order = 3, CustomFormatter = "titleTagFormatter")]
        [Text("标题", MaxLength = 300, Watermark = "标题", ShowForEdit = false, ConvertFullwidth = true)]
        [ExternalLinkClearField(false), BatchReplacementField][IndexColumn]
        [DynamicMetadata]
        public string Title { get; set; }

        /// <summary>
        /// 副标题
        /// </summary>
        [Text("副标题", 300, Watermark = "副标题", ShowForEdit = false, ConvertFullwidth = true)]
        [ExternalLinkClearField(false), BatchReplacementField]
        public string Subheading { get; set; }

        /// <summary>
        /// 完整标题
        /// </summary>
        [Text("完整标题", 300, Watermark = "完整标题", ShowForEdit = false, ConvertFullwidth = true)]
        [ExternalLinkClearField(false), BatchReplacementField][IndexColumn]
        public string TitleIntact { get; set; }

        /// <summary>
        /// 正文
        /// </summary>
        [GridSearch]
        [UEditor("详细内容", ToolBar = ToolBar.Standard, EnableImageDown = true,
            AutoHeightEnabled = true, UploadProviderKey = "PublicInformationContent", ShowForEdit = false)]
        [ExternalLinkClearField(true), BatchReplacementField]
        [DynamicMetadata]
        public string Content { get; set; }
        
        /// <summary>
        /// 相对部门Id
        /// </summary>
        [ExcludeHistory]
        [GridColumn("发文部门", ComplexModelInclude = "DepartmentName,DepartmentId", Fixed = true, Order = 4, Sortable = false)]
        [ForeignKey("DepartmentId")]
        public virtual GlobalDepartment GlobalDepartment { get; set; }

        /// <summary>
        /// 内容状态
        /// </summary>
        [Enum("审核状态", SelectUIType.DropDownList, ShowForEdit = false)]
        [IndexColumn, IndexColumn("IX_PE_ContentManage_PublicInformation_Status_RootNodeID", 1), IndexColumn("IX_PE_ContentManage_PublicInformation_Status_NodeID", 1), IndexColumn("IX_PE_ContentManage_PublicInformation_Status_MasterNodeID", 1), IndexColumn("IX_PE_ContentManage_PublicInformation_Status_BelongSiteId", 1)]
        [GridColumn("状态", Width = 100, CustomFormatter = "statusIconFormatter", Fixed = true)]
        [DynamicMetadata]
        public Status Status { get; set; }
        
        /// <summary>
        /// 步骤开启前的状态
        /// </summary>
        [Enum("节点关闭前审核状态", SelectUIType.DropDownList, ShowForEdit = false), IndexColumn]
        public Status? LastStatus { get; set; }

        /// <summary>
        /// 发布状态
        /// </summary>
        [ExcludeHistory]
        [Text("发布状态", ShowForEdit = false, ShowForDisplay = false), NotMapped]
        public string PublishedStatus { get; set; }
        
        /// <summary>
        /// 是否已归档
        /// </summary>
        [GridFilter(FilterItems = "true:已归档;false:未归档"), GridColumn(Hidden = true)]
        [Boolean("归档状态", ShowForEdit = false, TrueText = "已归档", FalseText = "未归档")]
        public bool Archived { get; set; }

        /// <summary>
        /// 发布时间
        /// </summary>
        [IndexColumn("IX_PE_ContentManage_PublicInformation_Priority_PublishTime", 2), IndexColumn]
        [DynamicMetadata, PermissionField, GridFilter, GridColumn(Order = 8, Fixed = true, Width = 120)]
        [DateTime("发布时间", DefaultValue = "Now", Width = 240), IgnoreValidation]
        public DateTime PublishTime { get; set; }

        /// <summary>
        /// 优先级
        /// </summary>
        [DynamicMetadata, GridFilter(Label = "优先级"), Integer("优先级", 0, 99, TemplateHint = "PriorityInteger")]
        [IndexColumn, IndexColumn("IX_PE_ContentManage_PublicInformation_Priority_PublishTime", 1), ToolTip("99为最高优先级，内容会优先显示。"), GridColumn(Hidden = true)]
        public int Priority { get; set; }

        /// <summary>
        /// 文章归档时间
        /// </summary>
        [DateTime("归档时间", ShowForEdit = false), IndexColumn]
        public DateTime? ArchivedTime { get; set; }

        /// <summary>
        /// 主题体裁Id
        /// </summary>
        [DynamicMetadata]
        [GridFilter, IndexColumn]
        [IntegerSelect("体裁", UnspecifiedItemText = "请选择", ShowForDisplay = false)]
        public int? ThemeCategoryId { get; set; }

        /// <summary>
        /// 主题体裁
        /// </summary>
        [SimpleText("体裁"), ExcludeHistory]
        [JsonIgnore]
        public virtual ThemeCategory ThemeCategory { get; set; }

        /// <summary>
        /// 服务对象
        /// </summary>
        [DynamicMetadata]
        [GridFilter, IndexColumn]
        [TreeSelect("服务对象")]
        public int? CustomerCategoryId { get; set; }

        /// <summary>
        /// 服务对象
        /// </summary>
        [SimpleText("服务对象"), ExcludeHistory]
        [JsonIgnore]
        public virtual CustomerCategory CustomerCategory { get; set; }
        
        /// <summary>
        /// 组配分类
        /// </summary>
        [DynamicMetadata]
        [GridFilter, IndexColumn]
        [TreeSelect("组配分类")]
        public int? GroupCategoryId { get; set; }

        /// <summary>
        /// 组配分类
        /// </summary>
        [SimpleText("组配分类"), ExcludeHistory]
        [JsonIgnore]
        public virtual GroupCategory GroupCategory { get; set; }
        
        /// <summary>
        /// 索引号类型
        /// </summary>
        [Enum("索引号类型", SelectUIType.DropDownList, ShowForEdit = false, ShowForDisplay = false),NotMapped]
        public IdentifierType IdentifierType { get; set; }

        /// <summary>
        /// 索引号
        /// </summary>
        [DynamicMetadata]
        [Text("索引号", MaxLength = 100, TemplateHint = "Identifier")]
        [GridSearch][IndexColumn]
        [BatchReplacementField]
        [GridColumn(Width = 200, Fixed = true, Order = 4, Hidden = true)]
        public string Identifier { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [ExcludeHistory]
        [Unmodifiable]
        [CurrentDateTime("创建时间"), IndexColumn]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        [DisableCheckCurrent]
        [ExcludeHistory]
        [CurrentDateTime("更新时间"), IndexColumn]
        [GridColumn("删除时间", Order = 8, Hidden = true, Fixed = true, Width = 120)]
        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// 生成日期
        /// </summary>
        [ToolTip("指政府公开信息形成的时间。其中，对于公文类信息，特指该信息的发文时间。")]
        [IndexColumn]
        [ExcludeHistory]
        [Required]
        [GridColumn(Order = 6,Hidden = true)]
        [DateTime("生成日期", DefaultValue = "Now")]
        public DateTime Date { get; set; }
        
        /// <summary>
        /// 生效日期
        /// </summary>
        [ToolTip("公开信息开始生效的日期。")]
        [IndexColumn]
        [Required]
        [DateTime("生效日期", DefaultValue = "Now")]
        public DateTime? EffectDate { get; set; }

        /// <summary>
        /// 失效日期
        /// </summary>
        [ToolTip("对于已废止的公文类信息，应及时标注废止时间。")]
        [CompareWith("EffectDate", ValidationCompareOperator.GreaterThanEqual, ValidationDataType.Date, false)]
        [DateTime("废止日期")]
        [IndexColumn]
        public DateTime? AbolitionDate { get; set; }

        /// <summary>
        /// 发布机构
        /// </summary>
        [ExternalLinkClearField(false), BatchReplacementField]
        [DynamicMetadata, Tags("发布机构")]
        public string Publisher { get; set; }
        
        /// <summary>
        /// 文号
        /// </summary>
        [ExternalLinkClearField(false), BatchReplacementField]
        [Text("文号")]
        [GridSearch, IndexColumn]
        public string DocumentNumber { get; set; }
        
        /// <summary>
        /// 信息格式
        /// </summary>
        [Enum("信息格式", SelectUIType.DropDownList)]
        public Format Format { get; set; }
        
        /// <summary>
        /// 语种
        /// </summary>
        [Enum("语种", SelectUIType.DropDownList)]
        public Languages Language { get; set; }

        /// <summary>
        /// 录入人Id
        /// </summary>
        [Unmodifiable]
        [ExcludeHistory, CurrentAdmin("录入者", ShowForEdit = false)]
        [GridSearch][IndexColumn]
        public string Inputter { get; set; }
        
        /// <summary>
        /// 原数据库信息Id
        /// </summary>
        [DynamicMetadata]
        [Integer("原数据库信息Id", ShowForEdit = false)]
        [ExcludeHistory, Unmodifiable]
        public int HistoryId { get; set; }

        /// <summary>
        /// 著录日期
        /// </summary>
        [ToolTip("指政府公开信息的元数据在目录系统中生成或更新的时间。用于元数据内部管理，不需要向公众公开。")]
        [ExcludeHistory]
        [DisableCheckCurrent]
        [CurrentDateTime("著录日期"), IndexColumn]
        public DateTime MetadataDate { get; set; }

        /// <summary>
        /// 是否自动同步
        /// </summary>
        [Boolean("自动同步", Hidden = true) ]
        public bool AutoSync { get; set; }

        /// <summary>
        /// 报送过来的站点
        /// </summary>
        [Integer("报送过来的外站群Id", Hidden = true), IndexColumn]
        public int? ExternalSiteId { get; set; }
        
        /// <summary>
        /// 下级站点
        /// </summary>
        [Boolean("下级站群Id", Hidden = true)]
        public bool IsExternalSite { get; set; }
        
        /// <summary>
        /// 投稿人
        /// </summary>
        [Text(ShowForEdit = false, ShowForDisplay = false), NotMapped, ExcludeHistory]
        public string SubmittingPerson { get; set; }

        /// <summary>
        /// 公开信息路由Url
        /// </summary>
        [ExcludeHistory, Unmodifiable] [Text("公开信息路由Url",MaxLength = 500, ShowForEdit = false, ShowForDisplay = false), IndexColumn]
        public string PublicInformationRouteUrl { get; set; }

        /// <summary>
        /// NotMapped keeps this list out of the database, so it has no column and is not loaded
        /// with the record. Being a reference-typed auto property with no initializer, it is null
        /// on every new instance until some code assigns it. Anything reading it must handle null
        /// rather than assume an empty list.
        /// </summary>
        [Complex("公开信息被采用情况", TemplateHint = "PublicInformationCollectionTrack", ShowForEdit = false, ShowForDisplay = false), NotMapped]
        public List<PublicInformationCollectionTrackViewModel> PublicInformationCollectionTrackList { get; set; }
        
        /// <summary>
        /// 作者
        /// </summary>
        [DynamicMetadata]
        [Text("作者", Width = 240)]
        [ExternalLinkClearField(false), BatchReplacementField]
        public string Author { get; set; }
        
        /// <summary>
        /// 来源
        /// </summary>
        [DynamicMetadata]
        [Text("来源")]
        [ExternalLinkClearField(false), BatchReplacementField]
        public string ContentSource { get; set; }
        
        /// <summary>
        /// 链接
        /// </summary>
        [GridSearch]
        [DynamicMetadata]
        [ExternalLinkClearField(false), BatchReplacementField]
        [LinkUrl("信息公开链接地址", "PublicInformationLinkUrlUrl", "", 1000, ShowForEdit = false,
            Watermark = "信息公开链接地址")]
        public string LinkUrl { get; set; }
        
        /// <summary>
        /// ActualContentId is a stored, indexed nullable int. The ActualContent property below is
        /// an IContent marked NotMapped, and no ForeignKey ties the two together. As a result,
        /// Entity Framework never fills ActualContent from this id; the id persists on its own and
        /// the object has to be assigned separately.
        /// </summary>
        [Integer("原文ID", Hidden = true), GridColumn(Hidden = true), IndexColumn]
        public int? ActualContentId { get; set; }

        /// <summary>
        /// 实内容模型
        /// </summary>
        [ExcludeHistory, NotMapped, IgnoreValidation]
        [GridColumn("实内容模型", ComplexModelInclude = "Archived,Node,NodeStatus,NodeId", Hidden = true)]
        public IContent ActualContent { get; set; }

        /// <summary>
        /// This nullable bool is NotMapped and has no initializer, so it holds null on a fresh or
        /// freshly loaded instance. Null is a third state alongside true and false. Code testing it
        /// with a plain if must convert or compare explicitly, for example IsEditableActualContent
        /// == true, which treats null as not editable.
        /// </summary>
        [ExcludeHistory, NotMapped]
        [GridColumn(Hidden = true)]
        [Boolean(ShowForEdit = false, ShowForDisplay = false), IgnoreValidation]
        public bool? IsEditableActualContent { get; set; }

        /// <summary>
        /// 节点列表
        /// </summary>
        [NotMapped, ExcludeHistory]
        public List<int> VirtualNodeIds { get; set; }

        /// <summary>
        /// 节点Id
        /// </summary>
        [IndexColumn("IX_PE_ContentManage_PublicInformation_Status_NodeID", 2)]
        [Legend("详细信息", IsOpen = false)]
        [DynamicMetadata]
        [Description("所属节点Id")]
        [GridFilter(IsTreeFilter = true, Label = "所属节点")]
        [TreeSelect("所属节点", TemplateHint = "MultipleNodeSelect", Order = 3)]
        [SuperordinateId(ShowForEdit = true, Modifiable = true)]
        public int? NodeId { get; set; }

        /// <summary>
        /// 一级节点Id
        /// </summary>
        [DynamicMetadata, Integer("一级节点Id", Hidden = true), IndexColumn, IndexColumn("IX_PE_ContentManage_PublicInformation_Status_RootNodeID", 2), GridColumn(Hidden = true)]
        public int? RootNodeID { get; set; }

        /// <summary>
        /// 二级节点Id
        /// </summary>
        [DynamicMetadata, Integer("二级节点Id", Hidden = true), IndexColumn, IndexColumn("IX_PE_ContentManage_PublicInformation_Status_MasterNodeID", 2), GridColumn(Hidden = true)]
        public int? MasterNodeID { get; set; }

        /// <summary>
        /// 节点
        /// </summary>
        [ExcludeHistory]
        [GridColumn("所属节点", ComplexModelInclude = "NodeName,NodeId,MoldId,Archived,NodeStatus,AuditProcessId,ContentChangeless,AllowPush,EnableModifyAfterAudit", Width = 6, ComplexModelLink = "!/ContentManage/PublicInformation/Manage?superordinateId={NodeId}", CustomFormatter = "belongNodeFormatter", Order = 1,Fixed = true)]
        public virtual Node Node { get; set; }
        
        /// <summary>
        /// 发布形式
        /// </summary>
        [ComboBox("发布形式", TemplateHint = "ConfigTextSelect"),DynamicMetadata]
        public string PublicationForm { get; set; }
        
        /// <summary>
        /// 涉及秘密事项
        /// </summary>
        [ComboBox("涉及秘密事项", TemplateHint = "ConfigTextSelect"),DynamicMetadata]
        public string SecretMatters { get; set; }
        
        /// <summary>
        /// 信息所在部门
        /// </summary>
        [Text("信息所在部门"), DynamicMetadata]
        public string Department { get; set; }
        
        /// <summary>
        /// 发文部门
        /// </summary>
        [DynamicMetadata]
        [GridFilter(IsTreeFilter = true, Label = "发文部门")]
        [TreeSelect("发文部门", TemplateHint = "MultipleDepartmentSelect", Order = 3, RequiredFlag = true)]
        [SuperordinateId(ShowForEdit = true, Modifiable = true)]
        public int? DepartmentId { get; set; }

        /// <summary>
        /// 报送出去的外站群接口Id
        /// </summary>
        [Unmodifiable]
        [ExcludeHistory]
        [Integer("报送出去的外站群接口Id", ShowForDisplay = false, ShowForEdit = false), GridColumn(Hidden = true), IndexColumn]
        public int? SiteInterfaceId { get; set; }

        /// <summary>
        /// 报送过来的外站群的站点Id
        /// </summary>
        [Unmodifiable]
        [ExcludeHistory]
        [Integer("报送过来的外站群的站点Id", ShowForDisplay = false, ShowForEdit = false), IndexColumn]
        public int? ExternalSourceSiteId { get; set; }

        /// <summary>
        /// 稿件来源  添加、报送、引用、推送
        /// </summary>
        [ExcludeHistory]
        [GridFilter(Label = "稿件来源"),IndexColumn]
        [GridColumn("稿件来源",Hidden = true)]
        [Enum("稿件来源", SelectUIType.DropDownList, ShowForDisplay = false, ShowForEdit = false)]
        public SourceType SourceType { get; set; }

        /// <summary>
        /// 所属专题
        /// </summary>
        [ExcludeHistory]
        [IntegerMultipleSelect("所属专题", MultipleSelectUIType.CheckBox, ShowForDisplay = false, ShowForEdit = false)]
        [NotMapped, IgnoreValidation]
        public virtual ICollection<Special> Specials { get; set; }
        
        /// <summary>
        /// 标题颜色
        /// </summary>
        [Color("标题颜色", ShowForEdit = false)]
        [GridColumn(Hidden = true)]
        [ToolTip("不指定标题颜色时请留空。")]
        public string TitleColor { get; set; }

        /// <summary>
        /// 标题字形
        /// </summary>
        [Enum("标题字形", SelectUIType.CheckBox, ShowForEdit = false)]
        [GridColumn(Hidden = true)]
        public FontStyle TitleFontStyle { get; set; }

        /// <summary>
        /// 简介
        /// </summary>
        [DynamicMetadata]
        [ExternalLinkClearField(false), BatchReplacementField]
        [GridSearch]
        [MultilineText("简介", 4000, ConvertFullwidth = true)]
        [PermissionField]
        public string Intro { get; set; }

        /// <summary>
        /// 关键词
        /// </summary>
        [ExternalLinkClearField(false), BatchReplacementField]
        [ToolTip("关键词就是前台显示“智能标签”，也用于相关内容的自动关联，系统会自动根据关键字找到相关的内容。")]
        [Keywords("关键词", "Title,Content")]
        [PermissionField]
        [DynamicMetadata, IndexColumn]
        public string Keyword { get; set; }

        /// <summary>
        /// 封面图片
        /// </summary>
        [ExternalLinkClearField(false), GridColumn(Hidden = true)]
        [UploadImage("封面图片", "PhotoPhotos", "NodeId, NodeIdentifier", true, 767), IndexColumn, ExcludeHistory]
        public string FeaturedImage { get; set; }

        /// <summary>
        /// 点击数
        /// </summary>
        [DynamicMetadata]
        [Integer("点击数", Width = 168)]
        [PermissionField]
        public int Hits { get; set; }

        /// <summary>
        /// 电脑点击数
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
        /// 节点访问限定
        /// </summary>
        [Text("节点IP访问限定", MaxLength = 2147483647, Hidden = true)]
        public string IPLimit { get; set; }
        
        /// <summary>
        /// 报送/推送时间
        /// </summary>
        [NotMapped, IgnoreValidation, ExcludeHistory]
        [DateTime("报/推送时间", DefaultValue = "Now", ShowForDisplay = false, ShowForEdit = false), GridColumn("报/推送时间", Order = 12, Hidden = true, Fixed = true, Width = 120)]
        public DateTime PushTime
        {
            // PushTime has no setter and no backing field, so it is recomputed on every read from
            // the two stored timestamps. NotMapped keeps it out of the table, which means it
            // cannot be used in a database-side query or sort unless the expression is rewritten
            // against CreateTime and UpdateTime.
            get
            {
                // Returns the later of the two times. Example: created at 09:00 and updated at
                // 10:30 gives 10:30. If UpdateTime is earlier than CreateTime, CreateTime wins.
                // When they are equal, CreateTime is returned, which is the same value anyway.
                return CreateTime < UpdateTime ? UpdateTime : CreateTime;
            }
        }

        /// <summary>
        /// 报送/推送状态
        /// </summary>
        [DynamicMetadata, NotMapped, ExcludeHistory]
        [Text("稿件状态", ShowForDisplay = false, ShowForEdit = false), GridColumn("稿件状态", Order = 7, Hidden = true, Fixed = true, Width = 100, CustomFormatter = "FormatPushStatus")]
        public PushStatus PushStatus
        {
            // PushStatus is derived entirely from SourceId, SourceType and Status on each read. It
            // has no setter, so assigning a push status has to be done by changing those
            // underlying fields.
            get
            {
                // PendingAudit is the fallback. It is returned for every record that fails the
                // test below and for any Status value the switch does not name.
                var result = PushStatus.PendingAudit;
                // Only records with a positive SourceId whose SourceType is Push or Submit get a
                // status-based result. Example: a locally added record with SourceId 0 and Status
                // Approve still reports PendingAudit. A record with SourceId 7, SourceType Push
                // and Status Approve reports Approve.
                if (SourceId > 0 && (SourceType == SourceType.Push || SourceType == SourceType.Submit))
                {
                    // The switch has no default branch. A Status value not listed in these cases
                    // leaves result at PendingAudit, so adding a new Status member without adding
                    // a case here makes such records read as pending.
                    switch (Status)
                    {
                        // Approve and ApproveWait both collapse to PushStatus.Approve. The push
                        // view therefore cannot tell them apart, whereas ShowOnFront and IsApprove
                        // below accept only Approve.
                        case Status.Approve:
                        case Status.ApproveWait:
                            result = PushStatus.Approve;
                            break;
                        // A rejected record maps directly to PushStatus.NotApprove.
                        case Status.NotApprove:
                            result = PushStatus.NotApprove;
                            break;
                        // PendingAudit and Audit both map to PushStatus.PendingAudit. This is the
                        // same value as the fallback, so these cases only make the mapping
                        // explicit.
                        case Status.PendingAudit:
                        case Status.Audit:
                            result = PushStatus.PendingAudit;
                            break;
                        // Draft is the only other Status carried through unchanged, as
                        // PushStatus.Draft.
                        case Status.Draft:
                            result = PushStatus.Draft;
                            break;
                    }
                }
                // result still holds PendingAudit here whenever the outer condition was false or
                // the switch matched no case.
                return result;
            }
        }
        
        /// <summary>
        /// 报送/推送进过来的站点
        /// </summary>
        [ExcludeHistory, Unmodifiable]
        [Text("报送来的站点", 200, ShowForDisplay = false, ShowForEdit = false), GridColumn("来源站点", Width = 180, Order = 11, Hidden = true, Fixed = true, CustomFormatter = "FormatPushFrom")]
        [NotMapped]
        [GridFilter(Label = "来源站点")]
        public string PushSource
        {
            // PushSource is a read-only mirror of SourceNodeDirectory with no storage of its own.
            // Whatever that field holds, null included, is what the grid column and filter
            // declared here receive.
            get { return SourceNodeDirectory; }
        }
        
        /// <summary>
        /// 是否推送到微博
        /// </summary>
        [ExcludeHistory]
        [Boolean("是否推送到微博", Hidden = true), DynamicMetadata]
        [GridFilter(Label = "推送到", FilterItems = "true:已推送;false:未推送"), GridColumn(Hidden = true)]
        public bool PushToWeibo { get; set; }

        /// <summary>
        /// 是否已推送到下级站点
        /// </summary>
        [ExcludeHistory]
        [Boolean("已推送到下级站点", ShowForDisplay = false, Hidden = true), GridColumn(Hidden = true)]
        public bool? IsPushed { get; set; }

        /// <summary>
        /// 是否已报送到上级站点
        /// </summary>
        [ExcludeHistory]
        [Boolean("已报送到上级站点", ShowForDisplay = false, Hidden = true), GridColumn(Hidden = true)]
        public bool? IsSubmited { get; set; }

        /// <summary>
        /// 关联数目
        /// </summary>
        [ExcludeHistory, GridColumn(Hidden = true), Integer(ShowForDisplay = false, Hidden = true)]
        public int RelationCount { get; set; }

        /// <summary>
        /// 内容状态最后操作时间
        /// </summary>
        [IgnoreValidation]
        [DynamicMetadata]
        [DateTime(Hidden = true), IndexColumn]
        [ExcludeHistory, GridColumn(Width = 120, Fixed = true, Hidden = true)]
        public DateTime? StatusUpdateTime { get; set; }

        /// <summary>
        /// Raw stored value for TopPriorityDate. The public getter filters it, so reading the
        /// property can return null even while this field holds a date. The setter never leaves the
        /// field null.
        /// </summary>
        private DateTime? topPriorityDate;

        /// <summary>
        /// 优先级复位日期
        /// </summary>
        [DateTime("优先级复位日期", ShowForEdit = false)]
        [ToolTip("优先级复位日期过后优先级复位为0。")]
        [ExcludeHistory]
        public DateTime? TopPriorityDate
        {
            // Returns the stored reset date only while it is still meaningful: Priority must be
            // above zero and the stored date must fall on a later calendar day than today.
            // Otherwise the getter returns null, even though the field keeps its value.
            get
            {
                // Starts as null, so every path that skips the assignment below reports no reset
                // date.
                DateTime? result = null;
                // A null field goes straight to the null result. In practice the field is null
                // only before any set, since the setter substitutes the current time for null.
                if (topPriorityDate != null)
                {
                    // Formatting with yyyy-MM-dd and parsing back drops the time of day, leaving
                    // midnight of the stored date. The comparison therefore works on whole days:
                    // 08:00 tomorrow and 23:00 tomorrow both become tomorrow at midnight.
                    var ds = Convert.ToDateTime(topPriorityDate?.ToString("yyyy-MM-dd"));
                    // The same truncation is applied to the current time, so both sides of the
                    // comparison sit at midnight.
                    var dss = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                    // The comparison is strictly greater, so a reset date that falls on today no
                    // longer counts. Example: with Priority 5, a stored date tomorrow at 08:00
                    // passes, while a stored date of today at 23:59 fails and the getter returns
                    // null. A Priority of 0 fails regardless of the date.
                    if (Priority > 0 && ds > dss)
                    {
                        // Returns the original stored value with its time of day, not the
                        // truncated ds used only for the comparison.
                        result = topPriorityDate;
                    }
                }

                // Null here means no active reset date, either because none is stored, Priority is
                // 0, or the date is not after today.
                return result;
            }
            // The setter stores the value as given, except that null is replaced by the current
            // time.
            set
        {
                // Assigning null stores DateTime.Now. That date's day is today, or earlier once
                // midnight has passed, so it never passes the strictly-later check. Reading the
                // property after assigning null therefore returns null, though the field itself is
                // no longer null.
                topPriorityDate = value ?? DateTime.Now;
            }
        }
    
        /// <summary>
        /// 待播放时画面
        /// </summary>
        [UploadImage("待播放时画面", "VideoFeaturedImage", "NodeId, NodeIdentifier",
            true, 1000, ShowForEdit = false, ShowForDisplay = false), NotMapped]
        public string WaitPlayPhoto { get; set; }

        /// <summary>
        /// 图片数量
        /// </summary>
        [Integer("图片数量", ShowForDisplay = false, ShowForEdit = false), GridColumn(Hidden = true)]
        public int PhotoQuantity { get; set; }

        /// <summary>
        /// 音频数量
        /// </summary>
        [Integer("音频数量", ShowForDisplay = false, ShowForEdit = false), GridColumn(Hidden = true)]
        public int AudioQuantity { get; set; }

        /// <summary>
        /// 多媒体数量
        /// </summary>
        [Integer("多媒体数量", ShowForDisplay = false, ShowForEdit = false), GridColumn(Hidden = true)]
        public int MultimediaQuantity { get; set; }

        /// <summary>
        /// 字数
        /// </summary>
        [IndexColumn]
        [Integer("字数", ShowForDisplay = false, ShowForEdit = false)]
        public int? WordQuantity { get; set; }

        /// <summary>
        /// 内容页模板
        /// </summary>
        [DynamicMetadata]
        [ViewPath("内容页模板"), IndexColumn]
        [PermissionField]
        public string ContentViewPath { get; set; }

        /// <summary>
        /// 稿费金额
        /// </summary>
        [Money("稿费金额", Unit = "元", DefaultValue = "0", ShowForDisplay = false, ShowForEdit = false, Width = 182)]
        [Column(TypeName = "decimal(18,2)")]
        public decimal Remuneration { get; set; }

        /// <summary>
        /// 稿费状态
        /// </summary>
        [Enum("稿费状态", SelectUIType.CheckBox, DefaultValue = 0, ShowForDisplay = false, ShowForEdit = false)]
        public RemunerationStatus RemunerationStatus { get; set; }

        /// <summary>
        /// 审核步骤状态 0 正常 -1 退稿 
        /// </summary>
        [Integer("审核步骤状态", ShowForDisplay = false, ShowForEdit = false), IndexColumn]
        [GridColumn(Hidden = true)]
        public int AuditProcessStepStatus { get; set; }

        /// <summary>
        /// 是否退回重审
        /// </summary>
        [Boolean("是否退回重审", ShowForDisplay = false, ShowForEdit = false),GridColumn(Hidden = true)]
        public bool IsNotApprove{ get; set; }

        /// <summary>
        /// 审核步骤状态
        /// </summary>
        [Text("多级审核状态", ShowForDisplay = false, ShowForEdit = false), NotMapped]
        public string AuditProcessStepStatusDisplayText { get; set; }

        /// <summary>
        /// 内容路由Url
        /// </summary>
        [ExcludeHistory, Unmodifiable] [Text("内容路由Url", MaxLength = 500, ShowForEdit = false, ShowForDisplay = false), IndexColumn]
        public string ContentRouteUrl { get; set; }
        /// <summary>
        /// 退稿意见
        /// </summary>
        [NotMapped, ExcludeHistory]
        [Text("退稿意见", ShowForDisplay = false, ShowForEdit = false)]
        public string NotApproveOpinion { get; set; }

        /// <summary>
        /// 内容被采用情况
        /// </summary>
        [Complex("内容被采用情况", TemplateHint = "ContentCollectionTrack", ShowForEdit = false, ShowForDisplay = false),NotMapped]
        public List<ContentCollectionTrackViewModel> ContentCollectionTrackList { get; set; }

        /// <summary>
        /// 内容退审意见集合
        /// </summary>
        [Complex("内容退审意见集合", TemplateHint = "ContentAuditProcessNotApproveOpinion", ShowForDisplay = false, ShowForEdit = false),NotMapped]
        [DynamicMetadata]
        public List<ContentAuditProcessNotApproveOpinionViewModel> ContentAuditProcessNotApproveOpinionList { get; set; }
        
        /// <summary>
        /// 内容退稿意见集合
        /// </summary>
        [NotMapped][DynamicMetadata]
        [Complex("内容退稿意见集合", TemplateHint = "ContentNotApproveOpinion", ShowForEdit = false, ShowForDisplay = false)]
        public List<ContentNotApproveOpinionViewModel> ContentNotApproveOpinionList { get; set; }

        /// <summary>
        /// 投稿人
        /// </summary>
        [ExcludeHistory, Unmodifiable]
        [Integer("投稿人", Hidden = true), IndexColumn]
        public int UserId { get; set; }

        /// <summary>
        /// UserNickName is NotMapped, so only the integer UserId above is persisted. This text
        /// exists only on the in-memory instance and is null unless assigned after loading, even
        /// though its Text attribute sets ShowForDisplay to true.
        /// </summary>
        [ExcludeHistory, NotMapped, GridColumn(Hidden = true)]
        [Text("投稿人", ShowForDisplay = true, ShowForEdit = false)]
        public string UserNickName { get; set; }

        /// <summary>
        /// 投稿时间
        /// </summary>
        [ExcludeHistory]
        [DynamicMetadata, DateTime("投稿时间", ShowForDisplay = true), IndexColumn]
        public DateTime? SubmissionTime { get; set; }
        /// <summary>
        /// 定时发布时间
        /// </summary>
        [DateTime("定时发布时间", ShowForEdit = false), GridColumn(Width = 120, Fixed = true, Hidden = true), IndexColumn]
        public DateTime? TimedPublishTime { get; set; }

        /// <summary>
        /// 定时取消发布时间
        /// </summary>
        [DateTime("定时取消发布时间", ShowForEdit = false), GridColumn(Hidden = true), IndexColumn]
        public DateTime? TimedApproveWaitTime { get; set; }

        /// <summary>
        /// 报送出去站点名称和目录
        /// </summary>
        [ExcludeHistory, Unmodifiable]
        [Text("发送到的目标节点目录", 1000, ShowForDisplay = false, ShowForEdit = false), GridColumn("报/推送到", Order = 1, Hidden = true, Width = 160, CustomFormatter = "FormatSubmitSite", Align = Align.Left)]
        public string SentToTargetNodeDirectory { get; set; }

        /// <summary>
        /// 报送来的站点的名称和目录
        /// </summary>
        [ExcludeHistory, Unmodifiable]
        [Text("来源的目标节点目录", 767, ShowForDisplay = false, ShowForEdit = false), GridColumn("来源", Width = 260, Fixed = true, Hidden = true), IndexColumn]
        public string SourceNodeDirectory { get; set; }

        /// <summary>
        /// 目标站点ID
        /// </summary>
        [Integer("目标站点ID", Hidden = true), ExcludeHistory, Unmodifiable]
        [IndexColumn]
        public int? SiteInterfaceTargetSiteId { get; set; }
        /// <summary>
        /// 目标站点名称
        /// </summary>
        [Text("目标站点名称", Hidden = true), ExcludeHistory, Unmodifiable]
        public string SiteInterfaceTargetSiteName { get; set; }

        /// <summary>
        /// 目标节点ID
        /// </summary>
        [Integer("目标节点ID", Hidden = true), ExcludeHistory, Unmodifiable]
        [IndexColumn]
        public int? SiteInterfaceTargetNodeId { get; set; }
        /// <summary>
        /// 目标节点名称
        /// </summary>
        [Text("目标节点名称", Hidden = true), ExcludeHistory, Unmodifiable]
        public string SiteInterfaceTargetNodeName { get; set; }

        /// <summary>
        /// 目标平台上的内容ID
        /// </summary>
        [Integer("目标平台上的内容ID", Hidden = true), ExcludeHistory, Unmodifiable]
        public int? SiteInterfaceTargetContentId { get; set; }

        /// <summary>
        /// 来源节点ID
        /// </summary>
        [Integer("来源节点ID", Hidden = true), ExcludeHistory, Unmodifiable]
        public int? ExternalSourceNodeId { get; set; }

        /// <summary>
        /// 来源平台上的内容ID
        /// </summary>
        [Integer("来源平台上的内容ID", Hidden = true), ExcludeHistory, Unmodifiable]
        public int? ExternalSourceContentId { get; set; }

        /// <summary>
        /// 点赞数
        /// </summary>
        [Integer("点赞数", Hidden = true, ShowForEdit = false, ShowForDisplay = false),NotMapped]
        public int Likes { get; set; }

        /// <summary>
        /// 收藏数
        /// </summary>
        [Integer("收藏数", Hidden = true, ShowForEdit = false, ShowForDisplay = false),NotMapped]
        public int Favorites { get; set; }

        /// <summary>
        /// 评论数
        /// </summary>
        [Integer("评论数", Hidden = true, ShowForEdit = false, ShowForDisplay = false),NotMapped]
        public int CommentCount { get; set; }

        /// <summary>
        /// 第三方系统同步状态
        /// </summary>
        [Enum("第三方系统同步状态", ShowForEdit = false),DynamicMetadata]
        [ToolTip("标记数据记录同步是否成功。")]
        public ExternalSyncStatus ExternalSyncStatus { get; set; }

        /// <summary>
        /// 过滤敏感字符标识符
        /// </summary>
        [ToolTip("强制关闭敏感信息过滤功能之后，内容中的敏感信息如：手机号码、身份证号码，银行卡号，护照等，" +
                 "将不会以*号代替。")]
        [Boolean("是否强制关闭敏感信息过滤功能", Hidden = true, ShowForDisplay = false, UIType = BooleanUIType.CheckBox)]
        [GridColumn(Hidden = true)]
        public bool IsCloseSensitiveInformationFiltering { get; set; }
        
        /// <summary>
        /// 源内容的内容模型
        /// </summary>
        [ExcludeExport]
        [Enum("源内容的内容模型", Hidden = true)]
        public MoldType? SourceMoldType { get; set; }
        /// <summary>
        /// 目标内容的内容模型
        /// </summary>
        [ExcludeExport,ExcludeHistory]
        [Enum("源内容的内容模型", Hidden = true)]
        public MoldType? TargetMoldType { get; set; }
        /// <summary>
        /// 报送状态
        /// </summary>
        [Enum("报送状态", ShowForDisplay = false, ShowForEdit = false),GridColumn(Hidden = true)]
        public PushState? PushState { get; set; }
        /// <summary>
        /// True only for Status.Approve. Unlike the PushStatus getter, ApproveWait returns false
        /// here, as does every other status.
        /// </summary>
        public bool ShowOnFront()
        {
            return Status == Status.Approve;
        }
        /// <summary>
        /// Applies the same single test as ShowOnFront, equality with Status.Approve, and reads no
        /// other field. The two currently give identical answers for every record.
        /// </summary>
        public bool IsApprove()
        {
            return Status == Status.Approve;
        }
        /// <summary>
        /// Reports whether the record arrived from another site, relative to the caller's
        /// currentSiteId. It requires a positive SourceId, positive BelongSiteId and SourceSiteId,
        /// and a BelongSiteId that differs from currentSiteId.
        /// </summary>
        public bool IsPushFromOtherSite(int currentSiteId)
        {
            // BelongSiteId and SourceSiteId are nullable, so a comparison like BelongSiteId > 0 is
            // false when the value is null, which makes the whole result false. SourceSiteId is
            // only checked for being positive, never compared with currentSiteId. Example:
            // SourceId 12, BelongSiteId 3, SourceSiteId 1 and currentSiteId 5 give true; the same
            // record with currentSiteId 3 gives false.
            return SourceId > 0 && BelongSiteId > 0 && SourceSiteId > 0 && BelongSiteId != currentSiteId;
        }
        /// <summary>
        /// 是否是公开信息
        /// </summary>
        [Boolean("是否是公开信息", Hidden = true, ShowForEdit = false, ShowForDisplay = false), NotMapped]
        [GridColumn("是否是公开信息",Hidden = true)]
        public bool IsPublicInformation { get; set; } = true;
    }
}
