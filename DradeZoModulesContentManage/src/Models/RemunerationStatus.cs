using System.ComponentModel.DataAnnotations;


namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 稿费状态
    /// </summary>
    public enum RemunerationStatus
    {
        /// <summary>
        /// 免支付
        /// </summary>
        [Display(Name = "免支付")]WithoutPay =0,

        /// <summary>
        /// 未支付
        /// </summary>
        [Display(Name = "未支付")]UnPaid=1,

        /// <summary>
        /// 已支付
        /// </summary>
        [Display(Name = "已支付")]Paid=2
    }
}
