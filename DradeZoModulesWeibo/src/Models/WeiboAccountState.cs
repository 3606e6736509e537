using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Weibo.Models
{
    /// <summary>
    /// 微博账号状态
    /// </summary>
    public enum WeiboAccountState
    {
        /// <summary>
        /// 正常
        /// </summary>
        [Display(Name = "正常")]
        Normal = 0,

        /// <summary>
        /// 锁定
        /// </summary>
        [Display(Name = "锁定")]
        Locked = 1
    }
}
