using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 档案类别
    /// </summary>
    [DisplayName("档案类别"), DisplayColumn("ArchiveCategoryName"), Grid(SortOrder.Asc)]
    public class ArchiveCategory : IOrderable
    {
        /// <summary>
        /// 编号
        /// </summary>
        [Id]
        public  int ArchiveCategoryId { get; set; }

        /// <summary>
        /// 档案类别名称
        /// </summary>
        [Required, Text("档案类别名称"), GridSearch, GridColumn(Link = "Details")]
        public  string ArchiveCategoryName { get; set; }

        /// <summary>
        /// 排序值
        /// </summary>
        [Integer("排序值", Hidden = true), GridColumn("排序值", Sortable = true, Width = 20, Fixed = true)]
        public  int Order { get; set; }

        /// <summary>
        /// 档案
        /// </summary>
        [IgnoreValidation]
        public virtual ICollection<Archive> Archives { get; set; }
    }
}
