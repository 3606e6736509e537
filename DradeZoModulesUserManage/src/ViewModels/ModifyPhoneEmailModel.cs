/*
 * Declares a model for changing phone or email, and a property-only marker attribute. Both
 * addresses carry DynamicMetadata and format checks but no Required, so either may be left blank.
 * NotDecodeAttribute has no members.
 */
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.UserManage.Models;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
namespace DradeZo.Modules.UserManage.ViewModels
{
    /// <summary>
    /// PhoneNumber is checked with Mobile here, whereas ModifyAccountViewModel uses Telephone. The
    /// new-email code sets no GetCodeFunction and takes its address from the Email input.
    /// </summary>
    public class ModifyPhoneEmailViewModel
    {
        /// <summary>
        /// 联系电话
        /// </summary>
        [DynamicMetadata]
        [Mobile("手机号码", ErrorMessage = "手机号格式不正确")]
        public string PhoneNumber { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        [DynamicMetadata]
        [Email("邮箱", ErrorMessage = "邮箱格式不正确")]
        public string Email { get; set; }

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
    }

    /// <summary>
    /// 标签
    /// 返回页面的原始字符串，不进行HTML编码
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NotDecodeAttribute : Attribute
    {

    }
}
