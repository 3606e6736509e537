using System;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Components.Logging;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin
{
    /// <summary>
    /// 后台登录：检查管理员名和密码（PE_Admin 中的 MD5）、锁定和站点的管理认证码，写入管理员
    /// 登录凭证后转回 ReturnUrl。
    /// </summary>
    public partial class Login : BasePage
    {
        protected HtmlForm form1;
        protected TextBox TxtAdminName;
        protected TextBox TxtPassword;
        protected TextBox TxtManageCode;
        protected Button BtnLogin;

        protected void BtnLogin_Click(object sender, EventArgs e)
        {
            string adminName = TxtAdminName.Text.Trim();
            AdministratorInfo info = Administrators.GetAdministratorByAdminName(adminName);
            if (info.IsNull || !StringHelper.ValidateMD5(info.AdminPassword, StringHelper.MD5(TxtPassword.Text)))
            {
                WriteLog(LogCategory.LoginFailure, adminName, "管理员名或密码错误");
                WriteErrMsg("<li>管理员名或密码错误！</li>", "Login.aspx");
            }
            if (info.IsLock)
            {
                WriteErrMsg("<li>此管理员已被锁定！</li>", "Login.aspx");
            }
            string manageCode = SiteConfig.SiteOption.SiteManageCode;
            if (!string.IsNullOrEmpty(manageCode) && manageCode != TxtManageCode.Text.Trim())
            {
                WriteLog(LogCategory.LoginFailure, adminName, "管理认证码错误");
                WriteErrMsg("<li>管理认证码错误！</li>", "Login.aspx");
            }

            // A new random password each time: an account that may not be used by several people
            // at once is signed out wherever it was signed in before (see AdminPage).
            info.RndPassword = DataSecurity.MakeRandomString(10);
            info.LoginTimes++;
            info.LastLogOnIP = UserIP;
            info.LastLogOnTime = DateTime.Now;
            Administrators.Update(info);

            AdminPrincipal admin = new AdminPrincipal();
            admin.UserName = info.UserName;
            admin.AdminName = info.AdminName;
            admin.RndPassword = info.RndPassword;
            FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, info.AdminName, DateTime.Now,
                DateTime.Now.AddMinutes(SiteConfig.SiteOption.TicketTime), false, admin.SerializeToString());
            ManageCookies.CreateAdminCookie(ticket, false, DateTime.Now);
            WriteLog(LogCategory.LoginOk, info.AdminName, "登录成功");

            string returnUrl = RequestString("ReturnUrl");
            if (!returnUrl.StartsWith("/", StringComparison.Ordinal) || returnUrl.StartsWith("//", StringComparison.Ordinal))
            {
                returnUrl = BasePath;
            }
            ResponseRedirect(returnUrl);
        }

        private void WriteLog(LogCategory category, string adminName, string message)
        {
            LogInfo logInfo = new LogInfo();
            logInfo.Category = category;
            logInfo.Priority = LogPriority.Normal;
            logInfo.Timestamp = DateTime.Now;
            logInfo.Title = "后台登录";
            logInfo.Message = message;
            logInfo.ScriptName = Request.RawUrl;
            logInfo.UserName = adminName;
            logInfo.UserIP = UserIP;
            LogFactory.CreateLog().Add(logInfo);
        }
    }
}
