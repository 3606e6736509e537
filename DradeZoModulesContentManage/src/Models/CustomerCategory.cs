/*
 * Defines the tree of service-target categories that PublicInformation items link to. The tree
 * structure comes from NestedTree. The grid sorts rows ascending, queries and expands one level,
 * and uses the name as the expand column and the link to details.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 服务对象
    /// </summary>
    [Grid(SortOrder = SortOrder.Asc, QueryLevel = 1, ExpandLevel = 1)]
    [DisplayColumn("CustomerCategoryName")]
    [DisplayName("服务对象")]
    public class CustomerCategory : NestedTree
    {
        [Id]
        public int CustomerCategoryId { get; set; }


        /// <summary>
        /// Overridden only to attach a tree-picker for choosing the parent. It is marked NotMapped,
        /// so this property itself is not a database column.
        /// </summary>
        [TreeSelect("所属服务对象")]
        [NotMapped]
        public override int? ParentId { get; set; }

        [Required]
        [GridExpandColumn]
        [GridColumn(Link = "Details")]
        [GridSearch]
        [Text("服务对象名称")]
        public string CustomerCategoryName { get; set; }


        [Required]
        [GridColumn]
        [Text("服务对象编码")]
        public string CustomerCategoryCode { get; set; }




        /// <summary>
        /// Navigation collection of PublicInformation items tied to this category.
        /// </summary>
        [IgnoreValidation]
        public virtual ICollection<PublicInformation> PublicInformations { get; set; }
    }
}
