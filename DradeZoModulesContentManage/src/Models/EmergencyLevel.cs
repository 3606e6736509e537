/*
 * Defines the lookup list of emergency levels used by Archive records. It meets IOrderable through
 * Order, and the class-level Grid attribute sorts rows ascending.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 紧急程度
    /// </summary>
    [Grid(SortOrder.Asc)]
    [DisplayColumn("EmergencyLevelName")]
    [DisplayName("紧急程度")]
    public class EmergencyLevel : IOrderable
    {
        [Id]
        public int EmergencyLevelId { get; set; }

        [Required]
        [GridSearch]
        [GridColumn(Link = "Details")]
        [Text("紧急程度名称")]
        public string EmergencyLevelName { get; set; }

        /// <summary>
        /// Hidden on the edit form but shown in the grid as a fixed, sortable column 20 wide. This
        /// is the value the ascending sort uses.
        /// </summary>
        [GridColumn("排序值", Sortable = true, Fixed = true, Width = 20)]
        [Integer("排序值", Hidden = true)]
        public int Order { get; set; }


        /// <summary>
        /// Navigation collection of Archive records that carry this level.
        /// </summary>
        [IgnoreValidation]
        public virtual ICollection<Archive> Archives { get; set; }
    }
}
