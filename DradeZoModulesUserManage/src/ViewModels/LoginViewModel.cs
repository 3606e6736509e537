/*
 * Login form model holding credentials, a captcha, a phone number with its SMS code, the
 * persistent-login choice and the login way used.
 */
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.UserManage.Models;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.UserManage.ViewModels
{
    public class LoginViewModel
    {
        [DradeZo.Foundation.Annotations.UserName("会员名")]
        [Required]
        public string UserName { get; set; }

        [DradeZo.Foundation.Annotations.Password("密码")]
        [Required]
        public string Password { get; set; }

        [NotDecode]
        [DisplayName("自动登录")]
        public bool Persistent { get; set; }

        /// <summary>
        /// Not Required, unlike the user name and password.
        /// </summary>
        [DradeZo.Foundation.Annotations.Captcha("验证码")]
        public string ValidateCode { get; set; }

        [Telephone("联系电话")]
        [Required]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Its button calls the Account controller's AjaxGetLoginPhoneMessageValidateCode action
        /// and takes the number from the field named in BasisElement.
        /// </summary>
        [PhoneMessageValidate("短信验证", Controller = "Account", GetCodeFunction = "AjaxGetLoginPhoneMessageValidateCode", BasisElement = "PhoneNumber", ButtonText = "获取验证码")]
        public string PhoneMessageValidateCode { get; set; }

        public LoginWayType LoginWayType { get; set; }
    }
}
