using System.ComponentModel.DataAnnotations;


namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// State of one push attempt. Doing is 0, so an unset state reads as in progress.
    /// </summary>
    public enum PushState
    {
        /// <summary>
        /// 进行中
        /// </summary>
        [Display(Name = "进行中")]Doing=0,

        /// <summary>
        /// 成功
        /// </summary>
        [Display(Name = "成功")]Success=1,

        /// <summary>
        /// 失败
        /// </summary>
        [Display(Name = "失败")]Fail=2
        
    }
}
