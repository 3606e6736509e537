/*
 * Describes one row of a tree-shaped grid that shows, for each content node of a site, which
 * actions are granted. Each action is a bool column drawn by the same client-side
 * booleanFormatter. Rows nest by the ParentId inherited from NestedTree, and NodeName is both the
 * expandable column and the display column.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// ExpandLevel = 1 sets how deep the tree grid opens. The display column is named with nameof,
    /// so renaming NodeName keeps the two in step.
    /// </summary>
    [Grid(ExpandLevel = 1)]
    [DisplayColumn(nameof(DetailsPermissionViewModel.NodeName))]
    [DisplayName("节点权限")]
    public class DetailsPermissionViewModel : NestedTree
    {

        /// <summary>
        ///     Id
        /// </summary>

        [Id]
        [GridColumn(Sortable = false)]
        public int NodeId { get; set; }


        /// <summary>
        ///     所属站点Id
        /// </summary>
        [Description("所属站点Id")]
        [SuperordinateId]
        public int SiteId { get; set; }

        /// <summary>
        /// This is the site that owns the node. It pairs with SiteId, which is marked as the
        /// superordinate id.
        /// </summary>
        public virtual Site Site { get; set; }

        /// <summary>
        /// The parent key is overridden only to attach the tree-select editor. Being nullable, it
        /// lets a node have no parent.
        /// </summary>
        [TreeSelect("所属节点")]
        public override int? ParentId { get; set; }


        /// <summary>
        /// 节点名称
        /// </summary>
        [GridExpandColumn]
        [GridColumn("节点名称", Width = 250)]
        public string NodeName { get; set; }


        /// <summary>
        /// Every permission column from here on has the same layout: fixed, not sortable and
        /// rendered by booleanFormatter. To add an action, add a bool with the same two attributes.
        /// </summary>
        [GridColumn(Width = 30, Fixed = true, Sortable = false, CustomFormatter = "booleanFormatter")]
        [Boolean("标记")]
        public bool Tag { get; set; }


        [GridColumn(Width = 30, Fixed = true, Sortable = false, CustomFormatter = "booleanFormatter")]
        [Boolean("查看")]
        public bool Details { get; set; }

        [GridColumn(Width = 30, Fixed = true, Sortable = false, CustomFormatter = "booleanFormatter")]
        [Boolean("编辑")]
        public bool Edit { get; set; }

        [GridColumn(Width = 30, Fixed = true, Sortable = false, CustomFormatter = "booleanFormatter")]
        [Boolean("删除")]
        public bool Delete { get; set; }

        [GridColumn(Width = 30, Fixed = true, Sortable = false, CustomFormatter = "booleanFormatter")]
        [Boolean("审核")]
        public bool Audit { get; set; }

        [GridColumn(Width = 30, Fixed = true, Sortable = false, CustomFormatter = "booleanFormatter")]
        [Boolean("评分")]
        public bool Score { get; set; }

        [GridColumn(Width = 30, Fixed = true, Sortable = false, CustomFormatter = "booleanFormatter")]
        [Boolean("历史记录")]
        public bool History { get; set; }

        [GridColumn(Width = 30, Fixed = true, Sortable = false, CustomFormatter = "booleanFormatter")]
        [Boolean("管理")]
        public bool Manage { get; set; }

        /// <summary>
        /// This is the only permission column that is 50 wide instead of 30.
        /// </summary>
        [GridColumn(Width = 50, Fixed = true, Sortable = false, CustomFormatter = "booleanFormatter")]
        [Boolean("归档")]
        public bool Recycle { get; set; }
    }
}
