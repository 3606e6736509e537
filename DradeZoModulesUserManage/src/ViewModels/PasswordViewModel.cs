/*
 * Declares the forgot-password page data, a result model returned to pages, and a set-password
 * form. PhoneForgotPasswordViewModel requires both a phone number and an email address, holds
 * ContactAddressType alongside them, and has a separate code button for each channel.
 */
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.UserManage.Models;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace DradeZo.Modules.UserManage.ViewModels
{
    /// <summary>
    /// 忘记密码页面的数据信息
    /// </summary>
    public class PhoneForgotPasswordViewModel
    {
        /// <summary>
        /// 联系电话
        /// </summary>
        [Telephone("联系电话")]
        [Required]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// EmailAddress is Required like PhoneNumber, so validation needs both filled whatever
        /// ContactAddressType holds.
        /// </summary>
        [Email("邮箱")]
        [Required]
        public string EmailAddress { get; set; }

        /// <summary>
        /// ContactAddressType has no attributes; as a non-nullable enum, it defaults to its zero
        /// value when not posted.
        /// </summary>
        public ContactAddressType ContactAddressType { get; set; }

        /// <summary>
        /// 输入电话的短信验证码
        /// </summary>
        [PhoneMessageValidate("验证码", Controller = "Account", GetCodeFunction = "AjaxGetForgotPasswordMessageValidateCode", ButtonText = "获取验证码", BasisElement = "PhoneNumber")]
        public string PhoneValidateCode { get; set; }

        /// <summary>
        /// 邮箱验证码
        /// </summary>
        [EmailMessageValidate("验证码", Controller = "Account", GetCodeFunction = "AjaxGetEmailMessageValidateCode", ButtonText = "获取验证码", BasisElement = "EmailAddress")]
        public string EmailValidateCode { get; set; }        
    }

    /// <summary>
    /// 用于向页面返回消息数据
    /// </summary>
    public class MessageResultViewModel
    {
        /// <summary>
        /// 是否操作成功
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Tips is a plain string set alongside IsSuccess. SurplusSecond defaults to 0.
        /// </summary>
        public string Tips { get; set; }

        /// <summary>
        /// 再过多长时间可以重新验证手机号码 单位为秒
        /// </summary>
        public int SurplusSecond { get; set; }
    }

    public class SetPasswordViewModel
    {
        /// <summary>
        /// Same rule as the other new-password fields: Required, at least 8 characters.
        /// </summary>
        [Required]
        [Password("新密码", MinLength = 8)]
        public string NewPassword { get; set; }

        /// <summary>
        /// Compare uses NewPassword as its target; "abcd1234" against "abcd1235" fails.
        /// </summary>
        [Required]
        [Compare("NewPassword", ErrorMessage = "两次输入的密码不一致！")]
        [Password("确认新密码", Width = 200, MinLength = 8)]
        public string ConfirmNewPassword { get; set; }
    }
}
