/*
 * Flag set of login methods; powers of two combine, e.g. PasswordLogin | WxLogin = 9.
 */
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.UserManage.Models
{
    [System.Flags]
    public enum LoginWayType
    {
        /// <summary>
        /// None has the value 0, meaning no login method is set.
        /// </summary>
        None = 0,
        [Display(Name = "账号+密码登录")]
        PasswordLogin = 1,
        [Display(Name = "手机+密码登录")]
        PhonePasswordLogin = 2,
        [Display(Name = "手机免密登录")]
        PhoneLogin = 4,
        [Display(Name = "微信扫码登录")]
        WxLogin = 8,
    }
}
