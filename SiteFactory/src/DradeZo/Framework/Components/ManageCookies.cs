using System;
using System.Web;
using System.Web.Security;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 登录凭证的 Cookie：会员用 Forms 验证的 Cookie（FormsCookieName），管理员用另一个 Cookie，
    /// 两者的值都是加密的 FormsAuthenticationTicket，UserData 为主体的 SerializeToString()。
    /// </summary>
    public static class ManageCookies
    {
        /// <summary>
        /// 管理员登录 Cookie 的名称
        /// </summary>
        public static string AdminCookieName
        {
            get { return FormsAuthentication.FormsCookieName + "Admin"; }
        }

        /// <summary>
        /// 会员登录 Cookie 的名称
        /// </summary>
        public static string UserCookieName
        {
            get { return FormsAuthentication.FormsCookieName; }
        }

        /// <summary>
        /// 写入管理员登录 Cookie；isPersistent 为 true 时在 expiration 过期，否则随浏览器关闭。
        /// </summary>
        public static void CreateAdminCookie(FormsAuthenticationTicket ticket, bool isPersistent, DateTime expiration)
        {
            CreateCookie(AdminCookieName, ticket, isPersistent, expiration);
        }

        /// <summary>
        /// 写入会员登录 Cookie；isPersistent 为 true 时在 expiration 过期，否则随浏览器关闭。
        /// </summary>
        public static void CreateUserCookie(FormsAuthenticationTicket ticket, bool isPersistent, DateTime expiration)
        {
            CreateCookie(UserCookieName, ticket, isPersistent, expiration);
        }

        /// <summary>
        /// 读出请求中管理员 Cookie 的凭证；没有、无法解密或已过期时为 null。
        /// </summary>
        public static FormsAuthenticationTicket GetAdminTicket(HttpRequest request)
        {
            HttpCookie cookie = request.Cookies[AdminCookieName];
            if (cookie == null || string.IsNullOrEmpty(cookie.Value))
            {
                return null;
            }
            FormsAuthenticationTicket ticket;
            try
            {
                ticket = FormsAuthentication.Decrypt(cookie.Value);
            }
            catch (ArgumentException)
            {
                return null;
            }
            catch (HttpException)
            {
                return null;
            }
            return (ticket == null || ticket.Expired) ? null : ticket;
        }

        private static void CreateCookie(string name, FormsAuthenticationTicket ticket, bool isPersistent, DateTime expiration)
        {
            HttpCookie cookie = new HttpCookie(name, FormsAuthentication.Encrypt(ticket));
            cookie.HttpOnly = true;
            cookie.Path = FormsAuthentication.FormsCookiePath;
            cookie.Secure = FormsAuthentication.RequireSSL;
            if (isPersistent)
            {
                cookie.Expires = expiration;
            }
            if (!string.IsNullOrEmpty(SiteConfig.SiteOption.MainDomain))
            {
                cookie.Domain = SiteConfig.SiteOption.MainDomain;
            }
            HttpContext.Current.Response.Cookies.Remove(name);
            HttpContext.Current.Response.Cookies.Add(cookie);
        }
    }
}
