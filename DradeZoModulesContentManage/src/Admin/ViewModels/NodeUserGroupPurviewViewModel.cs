using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 节点会员组权限关系管理模型
    /// </summary>
    [Grid(SortOrder = SortOrder.Descending, QueryLevel = 1, DragSelect = false)]
    [DisplayResourceName("UserManage", "节点{UserManage}组权限关系表", "节点会员组权限关系表")]
    [EditLayOut(LabelColumns = 3)]
    [DisplayColumn("NodeName")]
    public class NodeUserGroupPurviewViewModel : NestedTree
    {

        /// <summary>
        /// 节点Id
        /// </summary>
        [Id]
        public int NodeId { get; set; }

        /// <summary>
        /// 节点名称
        /// </summary>
        [GridColumn("节点名称", CustomFormatter = "NodeNameFormatter")]
        [GridExpandColumn]
        public string NodeName { get; set; }

        /// <summary>
        /// 节点权限类型
        /// </summary>
        [GridColumn(Hidden = true)]
        public PurviewType PurviewType { get; set; }

        /// <summary>
        /// 节点类型
        /// </summary>
        [GridColumn(Hidden = true)]
        public NodeType NodeType { get; set; }

        /// <summary>
        /// 节点模型
        /// </summary>
        [GridColumn("节点模型", Hidden = true)]
        public int? MoldId { get; set; }
        /// <summary>
        /// 内容模型
        /// </summary>
        [GridColumn("节点内容模型", Hidden = true, ComplexModelInclude = "MoldName, MoldId, MoldType")]
        public virtual ContentMold Mold { get; set; }

        /// <summary>
        /// 归档状态
        /// </summary>
        [GridColumn("归档状态", Hidden = true)]
        public bool Archived { get; set; }

        /// <summary>
        /// 节点投稿取值类型
        /// </summary>
        [GridColumn(Hidden = true)]
        public UserGroupContributePurviewType UserGroupContributePurviewType { get; set; }
        /// <summary>
        /// 会员组Id
        /// </summary>
        public int? UserGroupId { get; set; }

        /// <summary>
        /// 节点列表访问权限 用户组列表
        /// </summary>
        [GridColumn("列表访问权限", Formatter = PredefinedFormatter.List, CustomFormatter = "listUserGroupNames")]
        public bool ListPurview { get; set; }

        /// <summary>
        /// 节点内容查看权限 用户组列表
        /// </summary>
        [GridColumn("内容访问权限", Formatter = PredefinedFormatter.List, CustomFormatter = "contentUserGroupNames")]
        public bool ContentPurview { get; set; }

        /// <summary>
        /// 父节点Id
        /// </summary>
        [GridColumn("节点名称", Hidden = true)]
        [TreeSelect("所属节点")]
        public override int? ParentId { get; set; }

        /// <summary>
        /// 节点投稿权限
        /// </summary>
        [GridColumn("投稿权限", Formatter = PredefinedFormatter.List, CustomFormatter = "SetContributePurview")]
        public bool ContributePurview { get; set; }

        /// <summary>
        ///  节点状态
        /// </summary>
        [GridColumn("节点状态", Hidden = true)]
        public NodeStatus NodeStatus { get; set; } = NodeStatus.Open;
    }
}
