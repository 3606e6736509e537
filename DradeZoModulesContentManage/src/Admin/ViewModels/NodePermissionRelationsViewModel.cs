namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{

    using DradeZo.Foundation.Annotations;
    using DradeZo.Foundation.Html;
    using DradeZo.Foundation.Web;
    using DradeZo.Modules.Common.Models;
    using DradeZo.Modules.ContentManage.Models;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// 通过用户角色和用户组角色配置节点权限
    /// </summary>
    public class NodePermissionRelationsViewModel
    {
        /// <summary>
        /// Id
        /// </summary>
        public int[] AdministratorIds { get; set; }

        /// <summary>
        /// 用户组Id
        /// </summary>
        public int[] AdministratorGroupIds { get; set; }

        /// <summary>
        /// 节点时权限类型
        /// </summary>
        [Boolean("配置方式",
                TrueText = "追加：保留原来的节点角色配置，追加新配置的管理员", FalseText = "替换：新配置的管理员将替换原来的节点角色配置",
                UIType = BooleanUIType.RadioList, DefaultValue = true)]
        public bool Append { get; set; }

        /// <summary>
        ///关联节点集合
        /// </summary>
        [GridExpandColumn]
        public List<NodePermissionSetAllRelation> NodePermissionSetAllRelations { get; set; }

        /// <summary>
        /// 节点角色管理员
        /// </summary>
        [GridExpandColumn]
        public List<NodePermissionSetRelation> NodePermissionSetRelations { get; set; }
    }

    /// <summary>
    /// 节点角色管理员
    /// </summary>
    [DisplayName("节点角色管理员")]
    public class NodePermissionSetManagerViewModel
    {
        /// <summary>
        /// 管理员节点关联属性
        /// </summary>
        [IgnoreValidation]
        public virtual ICollection<NodePermissionSetRelation> NodePermissionSetRelations { get; set; }
    }

    /// <summary>
    /// 节点权限视图
    /// </summary>
    public class NodePermissionViewModel
    {
        /// <summary>
        /// 管理员Id
        /// </summary>
        public int? AdministratorId { get; set; }

        /// <summary>
        /// 用户组Id
        /// </summary>
        public int? AdministratorGroupId { get; set; }

        /// <summary>
        /// 关联节点集合
        /// </summary>
        [GridExpandColumn]
        public List<NodePermissionSetAllRelation> NodePermissionSetAllRelations { get; set; }

        /// <summary>
        /// 节点角色管理员
        /// </summary>
        [GridExpandColumn]
        public List<NodePermissionSetRelation> NodePermissionSetRelations { get; set; }

        /// <summary>
        /// 站点Id
        /// </summary>
        public int SiteId { get; set; }
    }

    /// <summary>
    /// 节点关联站点
    /// </summary>
    public class NodePermissionSetAllRelationViewModel
    {
        /// <summary>
        /// 站点Id
        /// </summary>
        [SuperordinateId]
        public int SiteId { get; set; }

        /// <summary>
        /// 站点名称
        /// </summary>
        [IntegerSelect("关联站点",ShowForEdit =false,ShowForDisplay =false)]
        public virtual Site Site { get; set; }

        /// <summary>
        /// 管理员节点关联属性
        /// </summary>
        [IgnoreValidation]
        public virtual ICollection<NodePermissionSetAllRelation> NodePermissionSetAllRelations { get; set; }
    }

    /// <summary>
    /// 节点关联管理员及用户组权限
    /// </summary>
    public class NodePermissionSetRelationViewModel
    {
        /// <summary>
        /// 节点Id
        /// </summary>
        [SuperordinateId]
        public int NodeId { get; set; }

        /// <summary>
        /// 关联节点
        /// </summary>
        [IntegerSelect("关联节点", ShowForEdit = false, ShowForDisplay = false)]
        public virtual Node Node { get; set; }

        /// <summary>
        /// 是否覆盖子节点的权限设置
        /// </summary>
        [Boolean("权限设置范围", "使用此节点的权限设置替换此节点下所有子节点的权限设置")]
        public bool CoverDescendantNodes { get; set; }

        /// <summary>
        /// 配置方式
        /// </summary>
        [Boolean("配置方式",
                TrueText = "追加：保留原来的节点角色配置，追加新配置的管理员", FalseText = "替换：新配置的管理员将替换原来的节点角色配置",
                UIType = BooleanUIType.RadioList, DefaultValue = true)]
        public bool Append { get; set; }

        /// <summary>
        /// 管理员节点关联属性
        /// </summary>
        [IgnoreValidation]
        public virtual ICollection<NodePermissionSetRelation> NodePermissionSetRelations { get; set; }

        /// <summary>
        /// 节点访问权限
        /// </summary>
        [Enum("节点访问权限", SelectUIType.CheckboxList)]
        public PurviewType PurviewType { get; set; }

        /// <summary>
        /// 节点投稿权限
        /// </summary>
        [Enum("节点投稿权限", SelectUIType.CheckboxList)]
        public UserGroupContributePurviewType UserGroupContributePurviewType { get; set; }

        /// <summary>
        /// 用户投稿是否自动审核通过
        /// </summary>
        [Boolean("用户投稿审核方式", "用户在此节点下投稿不需要审核，自动终审通过并发布。", ShowForEdit = false, UIType = BooleanUIType.Checkbox)]
        public bool UserContributeAutoApprove { get; set; }

        /// <summary>
        /// 用户组浏览列表权限
        /// </summary>
        public IEnumerable<NodeUserGroupPurview> NodeUserGroupListPurview { get; set; }

        /// <summary>
        /// 用户组浏览内容权限
        /// </summary>
        public IEnumerable<NodeUserGroupPurview> NodeUserGroupContentPurview { get; set; }

        /// <summary>
        /// 用户组投稿权限
        /// </summary>
        public IEnumerable<NodeUserGroupPurview> NodeUserGroupContributePurview { get; set; }

        /// <summary>
        /// 是否更改子节点的权限设置
        /// </summary>
        [Boolean("权限设置范围", "更改此节点下所有子节点的权限设置")]
        public bool PurviewCoverDescendantNodes { get; set; }

        /// <summary>
        /// 权限配置方式
        /// </summary>
        [Boolean("配置方式")]
        public bool PurviewAppend { get; set; }
    }

    /// <summary>
    /// 节点权限视图模型
    /// </summary>
    [Grid(ExpandLevel = 1)]
    [DisplayColumn("NodeName")]
    [DisplayName("节点权限")]
    public class NodePermissionSetViewModel : NestedTree
    {
        /// <summary>
        /// 节点Id
        /// </summary>
        [Id]
        [GridColumn(Sortable = false)]
        public int NodeId { get; set; }

        /// <summary>
        /// 所属站点Id
        /// </summary>
        [SuperordinateId]
        [Description("所属站点Id")]
        public int SiteId { get; set; }

        /// <summary>
        /// 站点属性
        /// </summary>
        public virtual Site Site { get; set; }

        /// <summary>
        /// 节点名称
        /// </summary>
        [TreeSelect("所属节点")]
        [GridColumn("节点名称", Hidden = true)]
        public override int? ParentId { get; set; }

        /// <summary>
        ///  节点名称
        /// </summary>
        [GridExpandColumn]
        [GridColumn("节点名称", Width = 250, CustomFormatter = "NodeNameFormatter")]
        public string NodeName { get; set; }
        /// <summary>
        /// 节点访问权限
        /// </summary>
        [GridColumn(Hidden = true)]
        public PurviewType PurviewType { get; set; }

        /// <summary>
        /// 节点类型
        /// </summary>
        [GridColumn(Hidden = true)]
        public NodeType NodeType { get; set; }
        /// <summary>
        /// 节点所属内容模型Id
        /// </summary>
        [GridColumn("节点模型", Hidden = true)]
        public int? MoldId { get; set; }

        /// <summary>
        /// 节点所属内容模型属性
        /// </summary>
        [GridColumn("节点内容模型", Hidden = true,
            ComplexModelInclude =
                "MoldName, MoldId, MoldType")]
        public virtual ContentMold Mold { get; set; }

        /// <summary>
        /// 归档节点
        /// </summary>
        [GridColumn("归档状态",Hidden = true)]
        public bool Archived { get; set; }

        /// <summary>
        /// 节点状态
        /// </summary>
        [GridColumn("节点状态", Hidden = true)]
        public NodeStatus NodeStatus { get; set; } = NodeStatus.Open;
    }

    /// <summary>
    /// 节点权限视图
    /// </summary>
    public class NodePurviewViewModel
    {
        /// <summary>
        /// 节点Id
        /// </summary>
        public int NodeId { get; set; }

        /// <summary>
        /// 查看权限
        /// </summary>
        public bool Details { get; set; }

        /// <summary>
        /// 从回收站还原的权限
        /// </summary>
        public bool Recycle { get; set; }

        /// <summary>
        /// 编辑权限
        /// </summary>
        public bool Edit { get; set; }

        /// <summary>
        /// 删除权限
        /// </summary>
        public bool Delete { get; set; }

        /// <summary>
        /// 审核权限
        /// </summary>
        public bool Audit { get; set; }

        /// <summary>
        /// 去标记权限
        /// </summary>
        public bool SetTag { get; set; }

        /// <summary>
        /// 历史纪录权限
        /// </summary>
        public bool History { get; set; }

        /// <summary>
        /// 设置审核流程权限
        /// </summary>
        public bool AuditProcess { get; set; }
        /// <summary>
        ///  权限管理员是否隶属于当前审核步骤的步骤管理组中，或者为超管
        /// </summary>
        public bool IsStepAudit { get; set; }
        /// <summary>
        /// 当前权限管理员所在的审核步骤
        /// </summary>
        public int? Level { get; set; }
        /// <summary>
        ///  权限管理员所在的步骤Id(审核中角色ID)，在不同节点隶属于不同的审核管理组
        /// </summary>
        public List<int> AuditProcessSteps { get; set; }
    }

    /// <summary>
    /// 节点访问量统计数据
    /// </summary>
    public class NodeTrafficStatisticsViewModel
    {
        /// <summary>
        /// 节点ID
        /// </summary>
        public int NodeId { get; set; }
        /// <summary>
        /// 节点名称
        /// </summary>
        public string NodeName { get; set; }

        /// <summary>
        /// PC端PV
        /// </summary>
        public int PcPvCount { get; set; }

        /// <summary>
        /// iPad PV
        /// </summary>
        public int PadPvCount { get; set; }

        /// <summary>
        /// 手机PV
        /// </summary>
        public int PhonePvCount { get; set; }

        /// <summary>
        /// 微信PV
        /// </summary>
        public int WeiXinPvCount { get; set; }
        /// <summary>
        /// 总PV
        /// </summary>
        public int TotalPvCount { get; set; }

        /// <summary>
        /// 是否有子节点
        /// </summary>
        public bool HasChildNode { get; set; }

        /// <summary>
        /// 节点深度
        /// </summary>
        public int Depth { get; set; }
        /// <summary>
        /// 父节点ID
        /// </summary>
        public int ParentId { get; set; }

        /// <summary>
        /// 站点ID
        /// </summary>
        public int SiteId { get; set; }
        /// <summary>
        /// 站点名称
        /// </summary>
        public string SiteName { get; set; }

    }
}
