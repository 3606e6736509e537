/*
 * Carries auto-registration data, including the WeChat mini-program login payload. No property has
 * a validation attribute, so every field may arrive null.
 */
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.UserManage.Models;
using System.ComponentModel.DataAnnotations;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.UserManage.ViewModels
{
    public class AutoRegistrationViewModel
    {
        /// <summary>
        /// 会员名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// 头像
        /// </summary>
        public string Avatar { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// 微信小程序登录信息
        /// </summary>
        public string WeixinMiniProgramLoginInfo { get; set; }

        /// <summary>
        /// Nothing here checks that this value and WeixinMiniProgramLoginInfo arrive together; both
        /// are independent strings.
        /// </summary>
        public string WeixinMiniProgramLoginInfoKey { get; set; }
    }
}
