/*
 * Lookup entity for a confidentiality level: a required name, a sort value and the archives that
 * use it.
 */
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// The column name is a plain string, so renaming the property also needs this value changed.
    /// </summary>
    [DisplayColumn("ConfidentialityLevelName")]
    [DisplayName("密级")]
    [GridAttribute(SortOrder.Asc)]
    public class ConfidentialityLevel : IOrderable
    {
        [Id]
        public int ConfidentialityLevelId { get; set; }

        [GridSearch]
        [GridColumn(Link = "Details")]
        [Required]
        [Text("密级名称")]
        public string ConfidentialityLevelName { get; set; }

        [GridColumn("排序值", Sortable = true, Fixed = true, Width = 20)]
        [Integer("排序值", Hidden = true)]
        public int Order { get; set; }

        [IgnoreValidation]
        public virtual ICollection<Archive> Archives { get; set; }
    }
}
