/*
 * Defines the enums used by the user models. Several members are aliases that share a value, so
 * they compare equal and store the same integer.
 */
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 会员状态。锁定只有一种：登录失败过多时的临时锁定与管理员的锁定同值，其余名称是同一状态的别名
    /// </summary>
    public enum UserStatus
    {
        [Display(Name = "正常")]
        Normal = 0,
        [Display(Name = "锁定")]
        Locked = 1,
        /// <summary>
        /// Aliases carry no Display attribute. Enum.ToString on a value that has aliases may return
        /// any of the names that share it.
        /// </summary>
        Ok = Normal,
        TemporaryLocked = Locked,
        Lock = Locked,
        IsLock = Locked,
        BanLogin = Locked
    }

    /// <summary>
    /// 生日类型
    /// </summary>
    public enum BirthdayType
    {
        [Display(Name = "公历")]
        Solar = 0,
        [Display(Name = "农历")]
        Lunar = 1,
        /// <summary>
        /// LunarCalendar == Lunar, both stored as 1.
        /// </summary>
        LunarCalendar = Lunar
    }

    /// <summary>
    /// 生日祝福的显示效果
    /// </summary>
    public enum DisplayEffect
    {
        [Display(Name = "无")]
        None = 0,
        [Display(Name = "滚动")]
        Marquee = 1
    }

    /// <summary>
    /// 微信小程序会员的登录状态
    /// </summary>
    public enum WeixinMiniProgramUserStatus
    {
        /// <summary>
        /// 0 is the default of this enum, so an unset value reads as 错误.
        /// </summary>
        错误 = 0,
        无登录 = 1,
        被锁定 = 2,
        登录成功 = 3
    }
}
