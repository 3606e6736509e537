using System.Web;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Modules.UserManage.Admin.ViewModels
{
    /// <summary>
    /// 修改用户密码视图模型
    /// </summary>
    public class ModifyUserPasswordViewModel
    {
        /// <summary>
        /// 用户Id
        /// </summary>
        [Id]
        public int UserId { get; set; }

        /// <summary>
        /// 新密码
        /// </summary>
        [Required]
        [DradeZo.Foundation.Annotations.Password("新密码", DisplayStrength = true, MinLength = 8, StrongPasswordEnabled = true)]
        public string Password { get; set; }

        /// <summary>
        /// 确认密码
        /// </summary>
        [Required]
        [DradeZo.Foundation.Annotations.Password("确认密码", MinLength = 8)]
        [Compare("Password", ErrorMessage = "新密码和确认密码不匹配。")]
        public string ConfirmPassword { get; set; }
     
    }
}
