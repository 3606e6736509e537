/*
 * Change-password form in which all three fields are required and must have at least 8 characters.
 */
using DradeZo.Foundation.Annotations;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.UserManage.ViewModels
{
    public class ChangePasswordViewModel
    {
        [Password("原密码", MinLength = 8, Width = 200)]
        [Required]
        public string Password { get; set; }
        /// <summary>
        /// Compares as strings with NotEqual, so reusing the current password fails validation.
        /// </summary>
        [DradeZo.Foundation.Annotations.CompareWith("Password", ValidationCompareOperator.NotEqual, ValidationDataType.String, false,ErrorMessage ="原密码与新密码不能一致")]
        [Password("新密码", MinLength = 8)]
        [Required]
        public string NewPassword { get; set; }
        /// <summary>
        /// The standard Compare check requires the confirmation to equal NewPassword exactly.
        /// </summary>
        [Compare("NewPassword", ErrorMessage = "两次输入的密码不一致！")]
        [Password("确认新密码", Width = 200, MinLength = 8)]
        [Required]
        public string ConfirmNewPassword { get; set; }
    }
}
