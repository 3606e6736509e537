/*
 * Lookup entity for a confidentiality period: a required name, a sort value and the archives that
 * use it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// The column name is a plain string, so renaming the property also needs this value changed.
    /// </summary>
    [DisplayColumn("ConfidentialityPeriodName")]
    [DisplayName("保密期限")]
    [GridAttribute(SortOrder.Asc)]
    public class ConfidentialityPeriod : IOrderable
    {
        [Id]
        public int ConfidentialityPeriodId { get; set; }

        [GridSearch]
        [GridColumn(Link = "Details")]
        [Required]
        [Text("保密期限名称")]
        public string ConfidentialityPeriodName { get; set; }

        [GridColumn("排序值", Sortable = true, Fixed = true, Width = 20)]
        [Integer("排序值", Hidden = true)]
        public int Order { get; set; }

        [IgnoreValidation]
        public virtual ICollection<Archive> Archives { get; set; }
    }
}
