/*
 * One model backs several account-change steps. It covers contact details, password, captcha, and
 * codes for both the current and a new phone or email, plus the free-form Type, CodeType and
 * NextAction strings. PhoneNumber, Email, ValidateCode and PasswordIdentity are Required, so every
 * post of this model must carry all four.
 */
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.UserManage.Models;
using System;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.UserManage.ViewModels
{
    public class ModifyAccountViewModel
    {
        /// <summary>
        /// 联系电话
        /// </summary>
        [Required(ErrorMessage = "手机号不能为空")]
        [Telephone("联系电话", ErrorMessage = "手机号格式不正确")]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// 邮箱
        /// </summary>
        [Required(ErrorMessage = "邮箱不能为空")]
        [Email("邮箱", ErrorMessage = "邮箱格式不正确")]
        public string Email { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        [Password("登录密码", MinLength = 8)]
        public string Password { get; set; }

        /// <summary>
        /// 确认密码
        /// </summary>
        [Compare("Password", ErrorMessage = "两次输入的密码不一致！")]
        [Password("确认密码", MinLength = 8)]
        public string ConfirmPassword { get; set; }



        /// <summary>
        /// The captcha is Required here, unlike in ForgotPasswordViewModel.
        /// </summary>
        [Captcha("验证码")]
        [Required]
        public string ValidateCode { get; set; }

        /// <summary>
        /// The current-phone code calls AjaxCurrentUserPhoneValidateCode.
        /// NewPhoneMessageValidateCode calls AjaxPhoneValidateCode, and both use PhoneNumber as
        /// their BasisElement, so both request a code for whatever number is in that one input.
        /// </summary>
        [PhoneMessageValidate("短信验证", Controller = "Account", GetCodeFunction = "AjaxCurrentUserPhoneValidateCode", ButtonText = "获取验证码", BasisElement = "PhoneNumber")]
        public string PhoneMessageValidateCode { get; set; }

        /// <summary>
        /// Unlike the phone codes, this one sets no BasisElement or ButtonText. Its GetCodeFunction
        /// has no Ajax prefix.
        /// </summary>
        [EmailMessageValidate("邮箱验证", Controller = "Account", GetCodeFunction = "CurrentUserEmailValidateCode")]
        public string EmailMessageValidateCode { get; set; }

        /// <summary>
        /// 账号类型
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// 验证方式
        /// </summary>
        public string CodeType { get; set; }

        /// <summary>
        /// 新手机号码短信验证码
        /// </summary>
        [PhoneMessageValidate("短信验证", Controller = "Account", GetCodeFunction = "AjaxPhoneValidateCode", ButtonText = "获取验证码", BasisElement = "PhoneNumber")]
        public string NewPhoneMessageValidateCode { get; set; }

        /// <summary>
        /// 新邮箱验证码
        /// </summary>
        [EmailMessageValidate("邮箱验证", Controller = "Account", BasisElement = "Email")]
        public string NewEmailMessageValidateCode { get; set; }

        /// <summary>
        /// 进入下一步的Action
        /// </summary>
        public string NextAction { get; set; }

        /// <summary>
        /// 原密码
        /// </summary>
        [Password("原密码", Width = 200, MinLength = 8)]
        [Required(ErrorMessage = "原密码不能为空")]
        public string PasswordIdentity { get; set; }
    }
}
