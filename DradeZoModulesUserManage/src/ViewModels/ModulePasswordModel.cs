/*
 * Models for changing a password and for the forgot-password flow. Both new-password forms follow
 * the same rule: required, at least 8 characters, and a confirm field compared to NewPassword. The
 * phone variant adds a read-only number and an SMS code requested from
 * AjaxChangePasswordValidateRegister. ForgotPasswordValidateViewModel is marked Serializable and
 * has no validation attributes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.UserManage.Models;

namespace DradeZo.Modules.UserManage.ViewModels
{
    /// <summary>
    /// 修改密码
    /// 通过原密码修改
    /// </summary>
    public class ChangePasswordUsingAuthenticationViewModel
    {
        /// <summary>
        /// MinLength 8 means "abc12345" is long enough and "abc1234" is not.
        /// </summary>
        [Required]
        [Password("新密码", MinLength = 8)]
        public string NewPassword { get; set; }

        /// <summary>
        /// Compare targets NewPassword, so renaming that property also requires changing this
        /// string.
        /// </summary>
        [Required]
        [Compare("NewPassword", ErrorMessage = "两次输入的密码不一致！")]
        [Password("确认新密码", MinLength = 8)]
        public string ConfirmNewPassword { get; set; }
    }

    /// <summary>
    /// 忘记密码时跳转到重置密码页面时使用
    /// </summary>
    [Serializable]
    public class ForgotPasswordValidateViewModel
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// 验证地址 手机号/邮箱
        /// </summary>
        public string ContactAddress { get; set; }

        /// <summary>
        /// 验证地址类型 手机号/邮箱
        /// </summary>
        public ContactAddressType ContactAddressType { get; set; }

        /// <summary>
        /// 验证码
        /// </summary>
        public string ValidateCode { get; set; }
    }
    /// <summary>
    /// 修改账户密码视图模板类
    /// </summary>
    public class PhoneChangePasswordViewModel
    {
        /// <summary>
        /// 设置新密码手机号
        /// </summary>
        [Required]
        [Telephone("手机号码", ReadOnly = true)]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// 输入电话的短信验证码
        /// </summary>
        [PhoneMessageValidate("短信验证", Controller = "Account", GetCodeFunction = "AjaxChangePasswordValidateRegister", ButtonText = "获取验证码", BasisElement = "PhoneNumber")]
        public string PhoneMessageValidateCode { get; set; }

        /// <summary>
        /// The same required, 8-character rule applies. The SMS code above it carries no Required.
        /// </summary>
        [Required]
        [Password("新密码", MinLength = 8)]
        public string NewPassword { get; set; }

        /// <summary>
        /// Only the confirm field sets Width = 200; otherwise it matches ConfirmNewPassword in
        /// ChangePasswordUsingAuthenticationViewModel.
        /// </summary>
        [Required]
        [Compare("NewPassword", ErrorMessage = "两次输入的密码不一致！")]
        [Password("确认新密码", Width = 200, MinLength = 8)]
        public string ConfirmNewPassword { get; set; }
    }
}
