/*
 * Signs the current user out when the page loads. For an authenticated request it looks up the
 * user, tells the external API when that is enabled, and overwrites the forms-authentication
 * cookie with an already-expired copy, so the browser drops it. Every request, signed in or not,
 * then gets a script that sends the browser to the default page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Api;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite
{
    /// <summary>
    /// Logoff:退出程序
    /// </summary>
    public class LogOff : BasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (PEContext.Current.User.Identity.IsAuthenticated)
            {
                UserInfo UserInfo = Users.GetUsersByUserName(PEContext.Current.User.UserName);
                if (ApiData.IsAPiEnable())
                {
                    ApiFunction.LogOff(UserInfo.UserName);
                }
                ///清除FormsCookie
                string cookieName = FormsAuthentication.FormsCookieName;
                string cookieValue = String.Empty;
                // Some browsers reject an empty cookie value, so a placeholder is sent instead.
                // The value never matters because the cookie is already expired.
                if (HttpContext.Current.Request.Browser["supportsEmptyStringInCookieValue"] == "false")
                    cookieValue = "NoCookie";
                HttpCookie FormsCookie = new HttpCookie(cookieName, cookieValue);
                FormsCookie.HttpOnly = true;
                FormsCookie.Path = FormsAuthentication.FormsCookiePath;
                // A past expiry date makes the browser delete its stored cookie.
                FormsCookie.Expires = new DateTime(1999, 10, 12);
                FormsCookie.Secure = FormsAuthentication.RequireSSL;
                if (!string.IsNullOrEmpty(SiteConfig.SiteOption.MainDomain))
                {
                    // The path, domain and secure flag must match the issued cookie, or the
                    // browser keeps the original.
                    FormsCookie.Domain = SiteConfig.SiteOption.MainDomain;
                }
                //清空FormsAuthentication.FormsCookieName的值
                HttpContext.Current.Response.Cookies.Remove(cookieName);
                HttpContext.Current.Response.Cookies.Add(FormsCookie);
            }
            // The redirect runs in the browser through script, not through an HTTP redirect.
            this.Response.Write("<script language=\"JavaScript\">window.location='../Default.aspx';</script>");
        }
        
    }
}
