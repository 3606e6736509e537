/*
 * Holds the form target and the return URL for the external-login list. Both are unvalidated
 * strings.
 */
using DradeZo.Foundation.Web;
using System;

namespace DradeZo.Modules.UserManage.ViewModels
{
    public class ExternalLoginListViewModel
    {
        /// <summary>
        /// 提交表单时进行地址/
        /// </summary>
        public string Action { get; set; }

        /// <summary>
        /// 提交表单时附加的其他值
        /// </summary>
        public string ReturnUrl { get; set; }
    }
}
