using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 节点更新周期设置列表模型
    /// </summary>
    [DisplayName("节点更新周期")]
    [Grid(SortOrder = SortOrder.Descending, QueryLevel = 1, DragSelect = false)]
    public class NodeUpdateCycleStatisticsViewModel : NestedTree
    {
        /// <summary>
        /// 树形表格中是否展开（有子节点时）
        /// </summary>
        public bool Expanded { get; set; }

        /// <summary>
        /// 节点Id
        /// </summary>
        [GridSearch]
        [GridColumn]
        [Id]
        public int NodeId { get; set; }

        /// <summary>
        /// 父节点Id
        /// </summary>
        [TreeSelect("所属节点")]
        [DynamicMetadata]
        public int SetNodeId { get; set; }

        /// <summary>
        /// 节点名称
        /// </summary>
        [Text("节点名称", ShowForEdit = false)]
        [GridColumn(Width = 350)]
        [GridSearch]
        [GridExpandColumn]
        public string NodeName { get; set; }

        /// <summary>
        /// 节点类型
        /// </summary>
        [Enum(ShowForEdit = false)]
        [GridColumn(Hidden = true)]
        [DynamicMetadata]
        public NodeType NodeType { get; set; }

        /// <summary>
        /// 更新周期名称
        /// </summary>
        [GridSearch(ConditionalOperator.BeginsWith, Label = "更新周期名称")]
        [GridColumn("更新周期名称", CustomFormatter = "NodeUpdateCycleNameFormatter")]
        public string NodeUpdateCycleName { get; set; }

        /// <summary>
        /// 更新周期
        /// </summary>
        [Integer("更新周期", ShowForEdit = false)]
        [GridColumn(CustomFormatter = "CycleDaysFormatter")]
        public int? CycleDays { get; set; }

        /// <summary>
        /// 节点更新周期Id
        /// </summary>
        [GridColumn(Hidden = true)]
        [Integer(ShowForEdit = false)]
        [DynamicMetadata]
        public int? NodeUpdateCycleId { get; set; }

        /// <summary>
        /// 最后一次发布日期
        /// </summary>
        [DateTime("最后一次发布日期", ShowForEdit = false)]
        [GridColumn(CustomFormatter = "LastDateFormatter")]
        public DateTime? LastDate { get; set; }

        /// <summary>
        /// 是否及时更新
        /// </summary>
        [Boolean("是否及时更新", "是", "否", BooleanUIType.Sequence, ShowForEdit = false)]
        [GridFilter]
        [GridColumn(CustomFormatter = "IsUpdateFormatter")]
        public bool IsUpdate { get; set; }

        /// <summary>
        /// 更新情况
        /// </summary>
        [Integer("更新情况", ShowForEdit = false)]
        [GridColumn(CustomFormatter = "DaysCustomFormatter")]
        public int Days { get; set; }

        /// <summary>
        /// 父节点Id
        /// </summary>
        [Integer(ShowForDisplay = false, ShowForEdit = false)]
        public override int? ParentId { get; set; }

        /// <summary>
        /// 是否是叶节点
        /// </summary>
        [NotMapped]
        [GridColumn(TreeField = true)]
        public bool IsLeaf { get; set; }

        /// <summary>
        /// 栏目所属站点
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// 栏目所属站点开启的站点名称
        /// </summary>
        public string SiteName { get; set; }

        /// <summary>
        /// 栏目所属站点地址
        /// </summary>
        public string FrontUrl { get; set; }
    }
}
