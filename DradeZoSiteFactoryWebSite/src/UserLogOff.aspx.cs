/*
 * Signs a member out. When the request is authenticated, it first tells any enabled external login
 * platforms. It then overwrites the forms-authentication cookie with an expired copy so the
 * browser drops it. Every visitor, signed in or not, finally gets a script that sends the browser
 * to the site's default page.
 */
using System;
using System.Web;
using System.Web.Security;
using DradeZo.Api;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite
{
    public partial class LogOff : BasePage
    {
        /// <summary>
        /// 会员退出
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only an authenticated user has a cookie and platform sessions to end, so anonymous
            // visitors skip straight to the redirect script.
            if (PEContext.Current.User.Identity.IsAuthenticated)
            {
                UserInfo currentUserInfo = Users.GetUsersByUserName(PEContext.Current.User.UserName);

                //添加平台退出
                if (ApiData.IsAPiEnable())
                {
                    ApiFunction.LogOff(currentUserInfo.UserName);
                }
                if (API_UC.IsAPiEnable())
                {
                    // The synchronised sign-out string is written into this page ahead of the
                    // redirect script, so it reaches the browser in the same response.
                    Response.Write(API_UC_Client.uc_user_synlogout());
                }

                string cookieName = FormsAuthentication.FormsCookieName;
                string domain = string.Empty;
                // The variable named domain is used as the cookie value. Browsers flagged as not
                // accepting an empty cookie value get a placeholder instead.
                if (HttpContext.Current.Request.Browser["supportsEmptyStringInCookieValue"] == "false")
                {
                    domain = "NoCookie";
                }
                HttpCookie cookie = new HttpCookie(cookieName, domain);
                cookie.HttpOnly = true;
                cookie.Path = FormsAuthentication.FormsCookiePath;
                // A past expiry date makes the browser delete the cookie. Name, path and domain
                // must match the sign-in cookie, or the browser keeps the original.
                cookie.Expires = new DateTime(1999, 10, 12);
                cookie.Secure = FormsAuthentication.RequireSSL;
                if (!string.IsNullOrEmpty(SiteConfig.SiteOption.MainDomain))
                {
                    cookie.Domain = SiteConfig.SiteOption.MainDomain;
                }
                // Removing the cookie first leaves a single cookie of this name in the outgoing
                // collection.
                HttpContext.Current.Response.Cookies.Remove(cookieName);
                HttpContext.Current.Response.Cookies.Add(cookie);
            }
            Response.Write("<script language=\"JavaScript\">window.location='../Default.aspx';</script>");
        }
    }
}
