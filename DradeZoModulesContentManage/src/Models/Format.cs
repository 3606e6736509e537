/*
 * Content formats; HTML, stored as 0, is the only value.
 */
using System.ComponentModel.DataAnnotations;


namespace DradeZo.Modules.ContentManage.Models
{
    public enum Format
    {
        [Display(Name = "HTML")]Html=0
    }
}
