/*
 * Defines the lookup list of file categories used by Archive records. Rows are sorted ascending by
 * Order, and the name is searchable and links to details.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Models
{
    [Grid(SortOrder = SortOrder.Asc)]
    [DisplayColumn("FileCategoryName")]
    [DisplayName("文件类别")]
    public class FileCategory : IOrderable
    {
        [Id]
        public int FileCategoryId { get; set; }

        [Required]
        [GridSearch]
        [GridColumn(Link = "Details")]
        [Text("文件类别名称")]
        public string FileCategoryName { get; set; }

        /// <summary>
        /// Hidden on the edit form but shown in the grid as a fixed, sortable column 20 wide.
        /// IOrderable is met through this property.
        /// </summary>
        [GridColumn("排序值", Sortable = true, Fixed = true, Width = 20)]
        [Integer("排序值", Hidden = true)]
        public int Order { get; set; }


        /// <summary>
        /// Navigation collection of Archive records in this category.
        /// </summary>
        [IgnoreValidation]
        public virtual ICollection<Archive> Archives { get; set; }
    }
}
