/*
 * Defines the stored content-management node: one entry in a site's tree of nodes, with its
 * naming, routing, templates, permissions, front-end display switches and links to its site,
 * molds, audit process, department and administrator. Nearly all of the class is properties whose
 * attributes tell the shared grid, the generated edit and display forms and the dynamic metadata
 * how each value is labelled, grouped under legends, searched, indexed or hidden. Properties
 * marked NotMapped are not stored as columns; they carry values that are set at run time, such as
 * Children, Descendant, Content, FrontUrl and the user-group purview lists. Only two members
 * compute anything. ExtendContentObject lazily creates and caches an ExtendContent, which
 * ExtendObject also returns. IsParentAndContentChangeless combines ContentChangeless with the Left
 * and Right values inherited from NestedTree.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Infrastructure.StandardData;
using DradeZo.Modules.Common.Models;
using Toolbelt.ComponentModel.DataAnnotations.Schema.V5;
using DradeZo.Modules.DataCenter.Models;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 节点
    /// </summary>
    [DynamicMetadata]
    [Grid(SortOrder = SortOrder.Ascending, QueryLevel = 1, DragSelect = false)]
    [DisplayColumn("NodeName"), DisplayName("节点")]
    [EditLayOut(LabelColumns = 3)]
    public class Node : NestedTree, IExtendContent, ISiteConstraint, IStudyNode, DradeZo.Foundation.IPLimit.IIPLimit
    {
        /// <summary>
        /// Cache behind ExtendContentObject and ExtendObject. It stays null until the first time
        /// either property is read; that read creates one ExtendContent and stores it here, so
        /// every later read of either property returns the same instance and any changes made to it
        /// persist on this node. The class has no code that copies values between this object and
        /// the ExtendContent string property, so keeping the two in step is left to callers.
        /// Assigning null here is not possible from outside, but the next read after construction
        /// always yields a fresh, empty ExtendContent.
        /// </summary>
        private ExtendContent extendContentObject;

        /// <summary>
        /// 节点Id
        /// </summary>
        [GridSearch, Id, DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int NodeId { get; set; }

        /// <summary>
        /// 站点Id
        /// </summary>
        [Description("所属站点Id"), DynamicMetadata, SuperordinateId]
        [ExcludeExport, ExcludeImport,
        IntegerSelect("所属站点Id", ShowForEdit = false)]
        public int SiteId { get; set; }

        /// <summary>
        /// 站点
        /// </summary>
        public virtual Site Site { get; set; }

        /// <summary>
        /// 所属节点
        /// </summary>
        [DynamicMetadata, Legend("基本信息"), NotMapped]
        [TreeSelect("所属节点", TemplateHint = "NodeSelect")]
        public override int? ParentId { get; set; }

        /// <summary>
        /// 节点模型
        /// </summary>
        [GridColumn("节点内容模型", Width = 80, Order = 8, Fixed = true, ComplexModelInclude = "MoldName, MoldId, MoldType", Sortable = false)]
        public virtual ContentMold Mold { get; set; }

        /// <summary>
        /// 节点模型Id
        /// </summary>
        [Description("节点模型Id"), SuperordinateId]
        [IntegerSelect("节点模型Id", ShowForEdit = false, ShowForDisplay = false)]
        public int? NodeMoldId { get; set; }

        /// <summary>
        /// 节点模型
        /// </summary>
        [ForeignKey("NodeMoldId")]
        public virtual NodeMold NodeMold { get; set; }

        /// <summary>
        /// 节点名称
        /// </summary>
        [GridExpandColumn]
        [Required]
        [IndexColumn]
        [GridColumn(CustomFormatter = "NodeNameFormatter", Width = 200, Order = 1, Sortable = false)]
        [GridSearch]
        [Text("节点名称", Width = 712, ConvertFullwidth = true)]
        public string NodeName { get; set; }

        /// <summary>
        /// 节点标识符
        /// </summary>
        [GridColumn(Width = 80, Order = 6, Fixed = true, Sortable = false)]
        [IndexColumn]
        [Required]
        [DynamicMetadata]
        [GridSearch]
        [RemoteExists(OtherProperty = "SiteId", IsValidOnReadonly = true)]
        [CharacterText("节点标识符", 40, true, Watermark = "请指定字母或数字的组合作为节点标识符", Width = 712, IdentifierSourceName = "NodeName", TemplateHint = "CharacterText", ReadOnly = true)]
        public string Identifier { get; set; }

        /// <summary>
        /// 部门
        /// </summary>
        [SimpleText("部门")]
        public virtual GlobalDepartment Department { get; set; }

        /// <summary>
        /// 模型Id
        /// </summary>
        [GridColumn("节点模型", Hidden = true)]
        [IndexColumn, DynamicMetadata,
        IntegerSelect("节点模型", ShowForDisplay = false, ShowUnspecifiedItem = false)]
        public int? MoldId { get; set; }

        /// <summary>
        /// 节点编码
        /// </summary>
        [IndexColumn]
        [Text("节点编码", ConvertFullwidth = true, TemplateHint = "NodeCodeInteger", RegexPattern = @"^-?\d+$")]
        public string NodeCode { get; set; }

        /// <summary>
        /// 节点类型
        /// </summary>
        [IndexColumn, DynamicMetadata, GridColumn(Width = 80, Order = 7, Fixed = true, Sortable = false)]
        [Enum("节点类型", SelectUIType.SearchableDropDownList, ShowForEdit = false)]
        public NodeType NodeType { get; set; }

        /// <summary>
        /// 归档状态
        /// </summary>
        [DynamicMetadata]
        [GridColumn("归档状态", Hidden = true)]
        [Unmodifiable]
        [DradeZo.Foundation.Annotations.Boolean("归档状态",ShowForEdit = false)]
        public bool Archived { get; set; }

        /// <summary>
        /// 归档时间
        /// </summary>
        [DynamicMetadata, IndexColumn,
        DateTime("归档时间", ShowForEdit = false)]
        public DateTime? ArchivedTime { get; set; }

        /// <summary>
        /// 在指定站点中访问
        /// </summary>
        [DynamicMetadata,
        LinkUrl("外部链接地址",1000, ShowForDisplay = false, ShowForEdit = false), ToolTip("使用{SiteUrl:****}可链接到指定站点，* 表示站点标识符。")]
        public string LinkUrl { get; set; }

        /// <summary>
        /// 节点图片
        /// </summary>
        [DynamicMetadata,
        UploadImage("节点图片", "NodeFeaturedImage", "NodeId, NodeIdentifier", true,1000)]
        public string FeaturedImage { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        [DynamicMetadata,
        UEditor("描述", Height = 200, MaxLength = 4000, AutoHeightEnabled = true, UploadProviderKey = "NodeDescription", EnableImageDown = true, TemplateHint = "MultimodeUEditor")]
        public string Description { get; set; }

        /// <summary>
        /// 引用的节点
        /// </summary>
        [NotMapped]
        [DynamicMetadata]
        [ToolTip("被引用节点中的内容在前台将被显示到这个节点下。")]
        [Legend("引用节点")]
        [Text("被引用的节点", ShowForEdit = false, TemplateHint = "NodeReferenceRelation", MaxLength = int.MaxValue)]
        public string NodeReferenceRelation { get; set; }

        /// <summary>
        /// 被引用的节点
        /// </summary>
        [IgnoreValidation]
        [NotMapped]
        public virtual ICollection<NodeReferenceRelation> NodeReferenceRelations { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        [IntegerAttribute("引用节点数量", ShowForEdit = true, ShowForDisplay = false, Hidden = true), IndexColumn]
        public int NodeReferenceCount { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        [IntegerAttribute("采集了此节点的节点/接口数量", ShowForEdit = true, ShowForDisplay = false, Hidden = true)]
        public int NodeCollectedByCount { get; set; }

        /// <summary>
        /// META关键词
        /// </summary>
        [DynamicMetadata,
        Tags("节点META关键词")]
        public string MetaKeywords { get; set; }

        /// <summary>
        /// META网页描述
        /// </summary>
        [DynamicMetadata,
        MultilineText("节点META网页描述")]
        public string MetaDescription { get; set; }

        /// <summary>
        /// META栏目类别
        /// </summary>
        [DynamicMetadata,
        Text("节点META栏目类别")]
        public string ColumnType { get; set; }

        /// <summary>
        /// 列表路由规则
        /// </summary>
        [DynamicMetadata]
        [Legend("节点参数")]
        [IndexColumn]
        [RoutePicker("列表页路由规则", "{'{NodeId}{?_{pageid}}':'{NodeId}{?_{pageid}}：节点Id','{Identifier}{?_{pageid}}':'{Identifier}{?_{pageid}}：节点标识符','{NestedIdentifier}{?_{pageid}}':'{NestedIdentifier}{?_{pageid}}：嵌套节点标识符'}", RegexPattern = @"^((?!(#|&|\?)).)*(\{\?){0,1}((?!(#|&|\?)).)*$", Width = 712, ReadOnly = true)]
        [ToolTip("在路由规则中不能使用#和&符号。</br>除了标识符变量以外，不能使用?符号。")]
        public string ListPageRouteRule { get; set; }

        /// <summary>
        /// 内容路由规则
        /// </summary>
        [DynamicMetadata]
        [IndexColumn]
        [RoutePicker("内容页路由规则", "{'{NodeId}/content_{id}{?_{pageid}}':'{NodeId}/content_{id}{?_{pageid}}：节点Id','{Identifier}/content_{id}{?_{pageid}}':'{Identifier}/content_{id}{?_{pageid}}：节点标识符','{NestedIdentifier}/content_{id}{?_{pageid}}':'{NestedIdentifier}/content_{id}{?_{pageid}}：嵌套节点标识符'}", RegexPattern = @"^((?!(#|&|\?)).)*(\{\?){0,1}((?!(#|&|\?)).)*$", Width = 712, ReadOnly = true)]
        [ToolTip("在路由规则中不能使用#和&符号。</br>除了标识符变量以外，不能使用?符号。")]
        public string ContentPageRouteRule { get; set; }

        /// <summary>
        /// 列表首页模板
        /// </summary>
        [DynamicMetadata,
        ViewPath("列表首页模板", ViewPathType = ViewPathType.ViewsPath, ReadOnly = true),
        ToolTip("如指定列表首页模板，则访问节点首页时使用此模板。如未指定，则访问节点首页时使用列表页模板。")]
        public string ListHomeViewPath { get; set; }

        /// <summary>
        /// 列表页模板
        /// </summary>
        [DynamicMetadata,
        IndexColumn,
        ViewPath("列表页模板", ViewPathType = ViewPathType.ViewsPath, ReadOnly = true)]
        public string ListViewPath { get; set; }

        /// <summary>
        /// 节点单页模板
        /// </summary>
        [DynamicMetadata,
        ViewPath("单页模板", ShowForDisplay = false, ShowForEdit = false, ViewPathType = ViewPathType.ViewsPath, ReadOnly = true)]
        public string SingleViewPath { get; set; }

        /// <summary>
        /// 内容页模板
        /// </summary>
        [DynamicMetadata,
        IndexColumn,
        ViewPath("内容页模板", ViewPathType = ViewPathType.ViewsPath, ReadOnly = true)]
        public string ContentViewPath { get; set; }

        /// <summary>
        /// 搜索结果页模板
        /// </summary>
        [DynamicMetadata,
        IndexColumn,
        ViewPath("搜索结果页模板", ViewPathType = ViewPathType.ViewsPath, ReadOnly = true)]
        public string SearchListViewPath { get; set; }

        #region 权限设置

        /// <summary>
        /// 审核流程
        /// </summary>
        [DynamicMetadata,
        ToolTip("修改后只对新添加、新修改的内容启用新的审核流程"),
        SuperordinateId(ShowForEdit = true, Modifiable = true),
        IntegerSelect("审核流程", UnspecifiedItemText = "默认一级审核流程")]
        public int? AuditProcessId { get; set; }

        /// <summary>
        /// 使用审核流程
        /// </summary>
        [GridColumn("使用审核流程", Hidden = true, ComplexModelInclude = "AuditProcessLevel, IsStepAudit")]
        public virtual AuditProcess AuditProcess { get; set; }

        /// <summary>
        /// 发文部门Id
        /// </summary>
        [DynamicMetadata, IndexColumn,
        ToolTip("在此节点下创建内容时的默认发文部门。"),
        TreeSelect("默认发文部门", TemplateHint = "MultipleDepartmentSelect")]
        public int? DepartmentId { get; set; }

        /// <summary>
        /// 允许用户评论
        /// </summary>
        [GridColumn("是否允许评论", Hidden = true)]
        [DynamicMetadata,
        DradeZo.Foundation.Annotations.Boolean("是否开启评论", "是", "否", DefaultValue = false, UIType = BooleanUIType.CheckBoxList),
        ToolTip("当内容管理配置的评论开关开启时<br/>该选项才会起作用！")]
        public bool EnabledComment { get; set; }

        /// <summary>
        /// 栏目下的内容默认是否开启评论
        /// </summary>
        [GridColumn("栏目下的内容是否默认开启评论", Hidden = true)]
        [ToolTip("当节点的“是否开启评论”开启时<br/>该选项才会起作用！")]
        [DradeZo.Foundation.Annotations.Boolean("栏目下的内容是否默认开启评论", "是", "否", DefaultValue = false, UIType = BooleanUIType.CheckBoxList)]
        public bool DefaultEnabledContentComment { get; set; }

        /// <summary>
        /// 启用发文部门
        /// </summary>
        [DynamicMetadata,
        DradeZo.Foundation.Annotations.Boolean("是否启用发文部门", "是", "否", DefaultValue = false, Hidden = true, UIType = BooleanUIType.CheckBoxList)]
        public bool DispatchDepartmentEnabled { get; set; }

        /// <summary>
        /// 禁止添加内容
        /// </summary>
        [DynamicMetadata]
        [GridColumn(Hidden = true)]
        [ToolTip("当此节点下有子节点时不可在此节点中添加内容。"),
        DradeZo.Foundation.Annotations.Boolean("禁止添加内容", "是", "否", UIType = BooleanUIType.CheckBoxList)]
        public bool ContentChangeless { get; set; }

        /// <summary>
        /// 敏感信息过滤
        /// </summary>
        [DynamicMetadata]
        [GridColumn(Hidden = true)]
        [DradeZo.Foundation.Annotations.Boolean("是否关闭敏感信息过滤功能", "是", "否", ShowForEdit = false, ShowForDisplay = false, UIType = BooleanUIType.CheckBoxList)]
        [ToolTip("强制关闭敏感信息过滤功能之后，内容中的敏感信息如：手机号码、身份证号码，银行卡号，护照等，将不会以*号代替。")]
        public bool IsCloseSensitiveInformationFiltering { get; set; }

        /// <summary>
        /// 权限类型
        /// </summary>
        [DynamicMetadata, IndexColumn,Legend("权限设置")]
        [GridColumn(Hidden = true), Enum("节点访问类型", SelectUIType.CheckBoxList)]
        public PurviewType PurviewType { get; set; }

        /// <summary>
        /// 投稿类型
        /// </summary>
        [DynamicMetadata, IndexColumn]
        [GridColumn(Hidden = true)]
        [Enum("会员投稿权限", SelectUIType.CheckBoxList)]
        public UserGroupContributePurviewType UserGroupContributePurviewType { get; set; }

        /// <summary>
        /// 会员投稿是否自动审核
        /// </summary>
        [DradeZo.Foundation.Annotations.Boolean("用户投稿审核方式", "用户在此节点下投稿不需要审核，自动终审通过并发布。", DefaultValue = false, ShowForEdit = false, UIType = BooleanUIType.CheckBox)]
        public bool UserContributeAutoApprove { get; set; }

        /// <summary>
        /// 报送/推送权限
        /// </summary>
        [DynamicMetadata, IndexColumn]
        [GridColumn(Hidden = true), Enum("报送/推送权限", SelectUIType.CheckBoxList), ToolTip("只有当站点的“报送/推送权限设置”选项也允许相应站点报送/推送数据到本站点时，节点的“报送/推送权限权限”设置才有效。")]
        public SendPermissionType SendPermissionType { get; set; }

        /// <summary>
        /// 指定站点
        /// </summary>
        [IgnoreValidation]
        public virtual ICollection<NodeAllowDesignatedSiteRelation> NodeAllowDesignatedSiteRelations { get; set; }


        #endregion

        #region 前台设置


        #region 节点样式选项

        /// <summary>
        /// The Legend here starts the "前台设置" group in the generated form, and the following
        /// properties belong to it until the next Legend. DefaultValue = true lives only in the
        /// attribute, for the form and metadata. The property has no initializer, so a Node created
        /// in code starts with false unless something applies that default. Contrast
        /// EnableModifyAfterAudit, whose initializer makes true the in-code default as well. The
        /// same gap between the attribute default and the CLR default holds for ShowOnPath,
        /// ShowOnMap, ShowOnParentNodeList, IsBlank and ContentOpenInNewTarget.
        /// </summary>
        [Legend("前台设置")]
        [DynamicMetadata,
        DradeZo.Foundation.Annotations.Boolean("是否在菜单上显示", "是", "否", DefaultValue = true, UIType = BooleanUIType.CheckBoxList)]
        public bool ShowOnMenu { get; set; }

        /// <summary>
        /// Number of content items per list page. The attribute gives "10", as a string, for the
        /// form only. A Node built in code starts at 0, because an int property without an
        /// initializer defaults to zero. This class sets no lower or upper bound, so zero or
        /// negative values reach whatever consumes the page size unchanged. RelatedContentCount has
        /// the same string default of "10" and the same zero CLR default.
        /// </summary>
        [DynamicMetadata, DradeZo.Foundation.Annotations.Integer("每页显示的内容数", DefaultValue = "10")]
        public int ContentPageSize { get; set; }

        /// <summary>
        /// 排序类型
        /// </summary>
        [DynamicMetadata,
        Enum("内容列表的排序方式", SelectUIType.RadioButtonList, TemplateHint = "ContentOrderType"),
        ToolTip("内容中设置的优先级会优先排序，优先级相同时按照此设置进行排序。")]
        public OrderType ContentOrderType { get; set; }
        #endregion

        #region 节点状态
        /// <summary>
        /// 节点状态
        /// </summary>
        [IndexColumn, DynamicMetadata, GridColumn("节点状态", Width = 220, Order = 9, CustomFormatter = "NodeStatusFormatter", Fixed = true, Sortable = false)]
        [DradeZo.Foundation.Annotations.Enum("节点状态", ShowForEdit = false)]
        public NodeStatus NodeStatus { get; set; } = NodeStatus.Open;

        /// <summary>
        /// 上次节点状态
        /// </summary>
        [IndexColumn,
        DradeZo.Foundation.Annotations.Enum("上次节点状态", ShowForEdit = false)]
        public NodeStatus? LastNodeStatus { get; set; }
        #endregion

        /// <summary>
        /// User-group purview entries for list access, one of three parallel NotMapped sequences
        /// typed as NodeUserGroupPurview. None of the three is stored through this property. They
        /// are separate from the mapped NodeUserGroupPurviews collection, and no code in this class
        /// moves entries between them and that collection. Skipping validation with
        /// IgnoreValidation means that null, empty or partially filled sequences are not rejected
        /// when the node is validated.
        /// </summary>
        [IgnoreValidation, NotMapped]
        public IEnumerable<NodeUserGroupPurview> NodeUserGroupListPurview { get; set; }

        /// <summary>
        /// User-group purview entries for content access. Like the list and contribute sequences,
        /// it is not mapped, not validated, and may be null. Each of the three holds its own set,
        /// and the class does not merge or deduplicate across them.
        /// </summary>
        [IgnoreValidation, NotMapped]
        public IEnumerable<NodeUserGroupPurview> NodeUserGroupContentPurview { get; set; }
        /// <summary>
        /// User-group purview entries for member contribution. This is the third of the three
        /// NotMapped sequences. Its values sit alongside the UserGroupContributePurviewType enum
        /// and the UserContributeAutoApprove flag. No code here checks these three against each
        /// other.
        /// </summary>
        [IgnoreValidation, NotMapped]
        public IEnumerable<NodeUserGroupPurview> NodeUserGroupContributePurview { get; set; }

        /// <summary>
        /// Request-only switch, because it is NotMapped, so it is never read back from storage and
        /// is false on every loaded node. Its label describes replacing the permission settings of
        /// all descendant nodes with this node's settings. The class itself does nothing with the
        /// flag. CoverDescendantNodes further down carries a similar label, is also NotMapped, and
        /// is hidden from both display and edit. The two flags are independent, and nothing here
        /// links them.
        /// </summary>
        [DynamicMetadata, DradeZo.Foundation.Annotations.Boolean("权限设置范围", "使用此节点的权限设置替换到此节点下所有子节点的权限设置"), NotMapped]
        public bool PurviewCoverDescendantNodes { get; set; }

        /// <summary>
        /// Controls whether the node shows in the front-end breadcrumb path. The attribute default
        /// of true is a form default only, so in-code instances start false. The tooltip and label
        /// are the only place the flag's meaning is stated. This class does not read it.
        /// </summary>
        [DynamicMetadata,
        ToolTip("是否在前台的节点面包屑导航处显示此节点。"),
        DradeZo.Foundation.Annotations.Boolean("在位置导航处显示", "是", "否", DefaultValue = true, UIType = BooleanUIType.CheckBoxList)]
        public bool ShowOnPath { get; set; }

        /// <summary>
        /// Controls whether the node shows in the site map, or node navigation. Like the other
        /// display switches, the attribute default is true but the CLR default is false. It is
        /// stored as an ordinary column.
        /// </summary>
        [DynamicMetadata,
        DradeZo.Foundation.Annotations.Boolean("在网站地图（节点导航）处显示", "是", "否", DefaultValue = true, UIType = BooleanUIType.CheckBoxList)]
        public bool ShowOnMap { get; set; }

        /// <summary>
        /// Controls whether the node is listed among its parent's category entries. It has the same
        /// default behaviour as the other display switches. It is independent of ShowOnMenu and
        /// ShowOnPath, so any combination of the three can be stored.
        /// </summary>
        [DynamicMetadata,
        DradeZo.Foundation.Annotations.Boolean("在父节点的分类列表处显示", "是", "否", DefaultValue = true, UIType = BooleanUIType.CheckBoxList)]
        public bool ShowOnParentNodeList { get; set; }

        /// <summary>
        /// 节点是否在新窗口打开
        /// </summary>
        [DynamicMetadata,
        DradeZo.Foundation.Annotations.Boolean("在菜单新窗口打开", "是", "否", DefaultValue = true, UIType = BooleanUIType.CheckBoxList)]
        public bool IsBlank { get; set; }

        /// <summary>
        /// 内容是否在新窗口打开
        /// </summary>
        [DynamicMetadata,
        DradeZo.Foundation.Annotations.Boolean("内容在新窗口打开", "是", "否", DefaultValue = true, UIType = BooleanUIType.CheckBoxList),
        ToolTip("此节点下的内容是否在新窗口打开。")]
        public bool ContentOpenInNewTarget { get; set; }

        /// <summary>
        /// 禁用页面输出缓存
        /// </summary>
        [DynamicMetadata,
        DradeZo.Foundation.Annotations.Boolean("禁用页面输出缓存", "是", "否", DefaultValue = false, UIType = BooleanUIType.CheckBoxList),
        ToolTip("只对此节点生效，对此节点的子节点或内容无效。")]
        public bool ForbiddenViewCache { get; set; }

        /// <summary>
        /// 禁用生成HTML
        /// </summary>
        [DynamicMetadata,
        ToolTip("只对此节点生效，对此节点的子节点或内容无效。"),
        DradeZo.Foundation.Annotations.Boolean("禁用生成HTML功能", "是", "否", DefaultValue = false, UIType = BooleanUIType.CheckBoxList)]
        public bool ForbiddenStaticHtml { get; set; }

        #endregion

        #region 栏目订阅

        /// <summary>
        /// 开启订阅
        /// </summary>
        [DynamicMetadata,
        GridColumn("开启订阅", Hidden = true),
        DradeZo.Foundation.Annotations.Boolean("开启订阅"),
        Legend("栏目订阅")]
        public bool EnableSubscribe { get; set; }
        /// <summary>
        /// 是否为默认定义节点
        /// </summary>
        [DynamicMetadata,
        GridColumn("是否为默认订阅节点", Hidden = true),
        DradeZo.Foundation.Annotations.Boolean("是否为默认订阅节点", "是", "否", DefaultValue = false, UIType = BooleanUIType.CheckBoxList)]
        public bool IsDefaultSubscribe { get; set; }

        #endregion

        #region 移动设备

        /// <summary>
        /// 是否启用手机端
        /// </summary>
        [DynamicMetadata, GridColumn("是否开启手机版", Hidden = true),
        DradeZo.Foundation.Annotations.Boolean("是否启用手机端", "是", "否", DefaultValue = false, UIType = BooleanUIType.CheckBoxList),
        Legend("移动设备")]
        public bool PhoneViewEnabled { get; set; }

        /// <summary>
        /// 是否启用平板端
        /// </summary>
        [DynamicMetadata, GridColumn("是否开启平板版", Hidden = true),
        DradeZo.Foundation.Annotations.Boolean("是否启用平板端", "是", "否", DefaultValue = false, UIType = BooleanUIType.CheckBoxList)]
        public bool PadViewEnabled { get; set; }

        #endregion

        #region 相关内容配置

        /// <summary>
        /// 此节点相关内容的显示数
        /// </summary>
        [DynamicMetadata,
        DradeZo.Foundation.Annotations.Integer("此节点相关内容的显示数", DefaultValue = "10"),
        ToolTip("仅在开启“自动补全关联内容”功能时有效。"),
        Legend("相关内容配置")]
        public int RelatedContentCount { get; set; }

        /// <summary>
        /// 是否开启自动填充相关内容
        /// </summary>
        [DynamicMetadata,
        DradeZo.Foundation.Annotations.Boolean("自动补全关联内容", "是", "否", DefaultValue = true, UIType = BooleanUIType.CheckBoxList),
        ToolTip("如果开启，当手工设置的相关内容数量达不到在“此节点相关内容的显示数”这里指定的数值时，或没有手工设置相关内容时，系统自动通过全文检索功能找到包含了在“关键词”字段中设置的关键词的相关内容，并填充到相关内容列表中，以尽量保证足额显示相关内容（但如果通过全文检索也找不到相应数量的相关内容时，则无法足额显示）。")]
        public bool EnableAutoCompleteRelatedContent { get; set; }
        #endregion

        #region 原数据库管理

        /// <summary>
        /// Holds the node's Id from the source database as text, up to 1000 characters per
        /// ColumnMaxLength, rather than as an int like NodeId, so no numeric parsing happens here.
        /// ShowForEdit = false keeps it off the edit form, and Unmodifiable marks it as not
        /// changeable after it is set. ExcludeHistory leaves it out of change history. It is stored
        /// as a column, because it has no NotMapped attribute.
        /// </summary>
        [DynamicMetadata]
        [DradeZo.Foundation.Annotations.Text("原数据库节点Id", ShowForEdit = false, ColumnMaxLength = 1000)]
        [ExcludeHistory]
        [Unmodifiable]
        public string SourceNodeId { get; set; }

        #endregion

        #region 更新预警
        /// <summary>
        /// 自动更新预警 Id
        /// </summary>
        [DynamicMetadata, Legend("更新预警规则"), SuperordinateId(ShowForEdit = true, Modifiable = true), IntegerSelect("更新预警规则", ShowUnspecifiedItem = false)]
        public int? NodeUpdateCycleId { get; set; }

        /// <summary>
        /// 自动更新预警 
        /// </summary>
        public virtual NodeUpdateCycle NodeUpdateCycle { get; set; }
        #endregion

        /// <summary>
        /// 信息分类
        /// </summary>
        [NotMapped]
        [IntegerMultipleSelect("数据中心分类", MultipleSelectUIType.CheckBoxList, ShowForEdit = false, ShowForDisplay = false, BindPropertyName = "CategoryId")]
        public virtual ICollection<Category> Categories { get; set; }

        #region 内容管理服务模块扩展字段

        /// <summary>
        /// 权限设置范围
        /// </summary>
        [NotMapped]
        [DynamicMetadata,
        DradeZo.Foundation.Annotations.Boolean("权限设置范围", "同时更改此节点下所有子节点的权限设置", ShowForDisplay = false, ShowForEdit = false)]
        public bool CoverDescendantNodes { get; set; }

        /// <summary>
        /// 栏目与权限集关联表
        /// </summary>
        [IgnoreValidation]
        public virtual ICollection<NodePermissionSetRelation> NodePermissionSetRelations { get; set; }

        /// <summary>
        /// 节点会员组权限Id
        /// </summary>
        [IgnoreValidation]
        public virtual ICollection<NodeUserGroupPurview> NodeUserGroupPurviews { get; set; }

        /// <summary>
        /// Direct child nodes, not stored as a column. ParentId is overridden as NotMapped in this
        /// class as well, so changing Children or ParentId does not by itself change any stored
        /// column of this entity. The flag for whether the node has descendants comes from the Left
        /// and Right values in IsParentAndContentChangeless, not from these collections. With Left
        /// 3 and Right 4, 3 + 1 equals 4, so the result is false. With Left 3, Right 8 and
        /// ContentChangeless true, 3 + 1 is not 8, so the result is true. If ContentChangeless is
        /// false, the result is always false.
        /// </summary>
        [NotMapped]
        public virtual ICollection<Node> Children { get; set; }

        /// <summary>
        /// 子孙节点（填好 ParentId）；与 Children 一样不映射，由 NodeService.Find 填入
        /// </summary>
        [NotMapped]
        public virtual ICollection<Node> Descendant { get; set; }

        /// <summary>
        /// 节点的内容：单页节点为其页面（<see cref="NodePage"/>），其他节点为 null；由 NodeService.Find 填入
        /// </summary>
        [NotMapped]
        public object Content { get; set; }

        #endregion

        #region IExtendContent 接口实现

        /// <summary>
        /// 扩展内容
        /// </summary>
        [ExtendContentField, ScaffoldColumn(false), ExcludeExport, Description("扩展内容")]
        public string ExtendContent { get; set; }

        /// <summary>
        /// 扩展内容
        /// </summary>
        [ScaffoldColumn(false), NotMapped]
        public object ExtendObject => ExtendContentObject;

        /// <summary>
        /// 扩展内容
        /// </summary>
        [NotMapped, ExtendContent, Legend("扩展字段")]
        public ExtendContent ExtendContentObject => extendContentObject ?? (extendContentObject = new ExtendContent());

        #endregion

        #region IPLimit

        /// <summary>
        /// IP限定
        /// </summary>
        [GridColumn(Hidden = true), Text("节点IP访问限定", Hidden = true, MaxLength = int.MaxValue)]
        public string IPLimit { get; set; }

        #endregion

        /// <summary>
        /// 节点路由Url
        /// </summary>
        [IndexColumn, Text("节点路由Url", ShowForEdit = false, ShowForDisplay = false, MaxLength = 500), Unmodifiable]
        public string NodeRouteUrl { get; set; }

        /// <summary>
        /// Subscription count, stored as an int column. It is hidden from both the display and the
        /// edit form, so the generated UI never edits it. Nothing in this class increments it or
        /// ties it to EnableSubscribe or IsDefaultSubscribe. A newly constructed node starts at 0.
        /// </summary>
        [IntegerAttribute("订阅数", ShowForEdit = false, ShowForDisplay = false)]
        public int Subscriptions { get; set; }

        /// <summary>
        /// 前台URL
        /// </summary>
        [NotMapped]
        [GridColumn("前台URL", Width = 200, Fixed = true, CustomFormatter = "AddPort", Align = Align.Center, Sortable = false)]
        [Text("前台URL", 1000, ShowForDisplay = false, ShowForEdit = false)]
        public string FrontUrl { get; set; }

        /// <summary>
        /// 当前节点父节点是否关闭
        /// </summary>
        [NotMapped]
        [GridColumn("当前节点父节点是否关闭", Hidden = true)]
        [DradeZo.Foundation.Annotations.Boolean("当前节点父节点是否关闭", ShowForDisplay = false, ShowForEdit = false)]
        public bool IsParentClose { get; set; }

        /// <summary>
        /// 节点负责人 Id
        /// </summary>
        [DradeZo.Foundation.Annotations.DynamicMetadata,
        DradeZo.Foundation.Annotations.IntegerSelect("节点负责人")]
        public int? AdministratorId { get; set; }

        /// <summary>
        /// 节点负责人
        /// </summary>
        public virtual Administrator Administrator { get; set; }

        /// <summary>
        /// 当前节点是否不可新增且是父节点
        /// </summary>
        [NotMapped]
        [GridColumn(Hidden = true)]
        [ExcludeHistory]
        [DradeZo.Foundation.Annotations.Boolean("当前节点是否不可新增且是父节点", ShowForDisplay = false, ShowForEdit = false)]
        public bool IsParentAndContentChangeless => ContentChangeless && Left + 1 != Right;

        /// <summary>
        /// 是否是学习节点
        /// </summary>
        [DynamicMetadata,
        Legend("学习节点配置", DependOnModule = "StudyRecordManage"),
        DradeZo.Foundation.Annotations.Boolean("是否是学习节点")]
        public bool IsStudyNode { get; set; }

        /// <summary>
        /// 学习节点默认完成时间
        /// </summary>
        [DynamicMetadata,
        ToolTip("达到完成学习标准的最少学习时间,单位为分钟。"),
        DradeZo.Foundation.Annotations.Integer("学习资料默认完成标准", Unit= "分钟")]
        public int? StudyNodeDefaultTime { get; set; }

        /// <summary>
        /// 是否允许已审核通过的内容编辑
        /// </summary>
        [DynamicMetadata,
        GridColumn(Hidden = true),
        ToolTip("关闭后此节点下的内容审核通过后不可修改"), 
        DradeZo.Foundation.Annotations.Boolean("是否允许修改已经审核通过的内容", "是", "否",
            DefaultValue = true, UIType = BooleanUIType.CheckBoxList)]
        public bool EnableModifyAfterAudit { get; set; } = true;

        /// <summary>
        /// 报送/抓取按钮是否启在页面中启用
        /// </summary>
        [NotMapped, DynamicMetadata, GridColumn(Hidden = true),
        ExcludeHistory,
        DradeZo.Foundation.Annotations.Boolean("“报送/推送”操作的显示控制", ShowForEdit = false, ShowForDisplay = false)]
        public bool AllowPush { get; set; } = false;
    }
}
