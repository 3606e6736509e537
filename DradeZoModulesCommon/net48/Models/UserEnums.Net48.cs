using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 会员状态：正常、锁定、临时锁定与禁止登录各为一种状态；Ok 与 Normal、Lock 与 IsLock 与 Locked 是同一状态的别名（同一值的名称不定是哪个，故都有显示名称）
    /// </summary>
    public enum UserStatus
    {
        [Display(Name = "正常")]
        Normal = 0,
        [Display(Name = "锁定")]
        Locked = 1,
        [Display(Name = "临时锁定")]
        TemporaryLocked = 2,
        [Display(Name = "禁止登录")]
        BanLogin = 3,
        [Display(Name = "正常")]
        Ok = Normal,
        [Display(Name = "锁定")]
        Lock = Locked,
        [Display(Name = "锁定")]
        IsLock = Locked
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
        错误 = 0,
        无登录 = 1,
        被锁定 = 2,
        登录成功 = 3
    }
}
