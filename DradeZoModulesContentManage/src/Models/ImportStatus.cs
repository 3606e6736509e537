/*
 * Outcome of an import: 0 means failure and 1 means success.
 */
using System.ComponentModel.DataAnnotations;


namespace DradeZo.Modules.ContentManage.Models
{
    public enum ImportStatus
    {
         /// <summary>
        /// 失败
        /// </summary>
        [Display(Name = "失败")]Fail = 0,

        /// <summary>
        /// 成功
        /// </summary>
        [Display(Name = "成功")]Success = 1

    }
}
