/*
 * Defines the tree of grouping categories that PublicInformation items link to. Its summary pairs
 * content models with this table, as content pairs with public information. It extends NestedTree,
 * and the grid sorts ascending, querying and expanding one level.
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
    /// 组配分类
    ///
    /// t_Admin_ContentMold 与 t_Admin_GroupCategory 相对应
    /// t_Admin_Content 与 t_Admin_PublicInformation 相对应
    /// </summary>
    [Grid(SortOrder = SortOrder.Asc, QueryLevel = 1, ExpandLevel = 1)]
    [DisplayColumn("GroupCategoryName")]
    [DisplayName("组配分类")]
    public class GroupCategory : NestedTree
    {
        [Id]
        public int GroupCategoryId { get; set; }




        /// <summary>
        /// Marked NotMapped, so this property is not stored as a column. Its TreeSelect attribute
        /// supplies the parent picker on the form.
        /// </summary>
        [TreeSelect("所属组配分类")]
        [NotMapped]
        public override int? ParentId { get; set; }



        [Required]
        [GridExpandColumn]
        [GridColumn(Link = "Details")]
        [GridSearch]
        [Text("组配分类名称")]
        public string GroupCategoryName { get; set; }

        /// <summary>
        /// Unlike CustomerCategoryCode, this code is not Required, so it can be left empty.
        /// </summary>
        [GridColumn]
        [Text("组配分类编码")]
        public string Code { get; set; }




        /// <summary>
        /// Navigation collection of PublicInformation items filed under this category.
        /// </summary>
        [IgnoreValidation]
        public virtual ICollection<PublicInformation> PublicInformations { get; set; }
    }
}
