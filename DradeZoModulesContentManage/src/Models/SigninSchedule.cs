using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 签收进度
    /// </summary>
    public enum SigninSchedule
    {
        [Display(Name = "未签收")]
        NotSignin = 0,

        [Display(Name = "开始签收")]
        BeginSignin = 1,

        [Display(Name = "部分签收")]
        PortionSignin = 2,

        [Display(Name = "全部签收")]
        CompleteSignin = 3
    }
}
