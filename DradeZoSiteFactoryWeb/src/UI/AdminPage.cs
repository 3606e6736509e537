using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Configuration;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.Configuration;
using DradeZo.Web;

namespace DradeZo.SiteFactory.Web.UI
{
    /// <summary>
    /// 后台页面的基类：未登录的管理员转到后台登录页，帐号已在别处登录时显示错误。
    /// dradezo.web/AdminSecurity 的 noCheckAdminLogin 列出不需要登录的页面。
    /// </summary>
    public class AdminPage : BasePage
    {
        const string CustomConfigurationSection = "dradezo.web/AdminSecurity";

        /// <summary>
        /// 后台登录页的地址（站点根下的后台目录中的 Login.aspx）
        /// </summary>
        public static string LoginPageUrl
        {
            get { return VirtualPathUtility.ToAbsolute("~/" + SiteConfig.SiteOption.ManageDir + "/Login.aspx"); }
        }

        protected override void OnPreInit(EventArgs e)
        {
            CheckAdminLogin();
            base.OnPreInit(e);
        }

        /// <summary>
        /// 没有有效的管理员凭证（或管理员已不存在）时带 ReturnUrl 转到登录页；不允许多人登录的帐号
        /// 的随机密码与凭证中的不同（已在别处重新登录）时显示错误
        /// </summary>
        private void CheckAdminLogin()
        {
            if (IsNoCheckPage())
            {
                return;
            }
            AdminPrincipal admin = PEContext.Current.Admin;
            if (!admin.Identity.IsAuthenticated || admin.AdministratorInfo.IsNull)
            {
                ResponseRedirect(LoginPageUrl + "?ReturnUrl=" + HttpUtility.UrlEncode(Request.RawUrl));
                return;
            }
            AdministratorInfo info = admin.AdministratorInfo;
            if (!info.EnableMultiLogOn && info.RndPassword != admin.RndPassword)
            {
                WriteErrMsg(WebUtility.GetGlobalErrorString("MultiAdminLoginSystem"), LoginPageUrl);
            }
        }

        /// <summary>
        /// 页面是否在 noCheckAdminLogin 的列表中（键为小写的应用相对地址，mode 为 OnlyList 时有效）
        /// </summary>
        private bool IsNoCheckPage()
        {
            SecuritySection section = WebConfigurationManager.GetSection(CustomConfigurationSection) as SecuritySection;
            if (section == null || section.NoCheckAdminLogin.Mode != NoCheckType.OnlyList)
            {
                return false;
            }
            return section.NoCheckAdminLogin.Page[Request.AppRelativeCurrentExecutionFilePath.ToLower(CultureInfo.CurrentCulture)] != null;
        }

        /// <summary>
        /// 把内容中的 {PE.SiteConfig.ApplicationPath/} 和 {PE.SiteConfig.uploaddir/} 标签（不分大小写）
        /// 换成站点的虚拟路径和上传目录
        /// </summary>
        protected static string ParseLabelToVirtualPath(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return content;
            }
            content = Regex.Replace(content, @"{PE\.SiteConfig\.ApplicationPath/}", SiteConfig.SiteInfo.VirtualPath.Replace("$", "$$"), RegexOptions.IgnoreCase);
            return Regex.Replace(content, @"{PE\.SiteConfig\.uploaddir/}", SiteConfig.SiteOption.UploadDir.Replace("$", "$$"), RegexOptions.IgnoreCase);
        }
    }
}
