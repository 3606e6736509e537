/*
 * Writes and reads the member and admin login cookies. Each cookie carries a
 * FormsAuthenticationTicket encrypted by FormsAuthentication. TicketHelper builds a one-day
 * ticket, the Create methods write it as an HttpOnly cookie on the site root, and ReadTicket
 * decodes it on later requests. All writers use HttpContext.Current, so they only work inside a
 * request.
 */
using System;
using System.Web;
using System.Web.Security;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 会员与管理员的 Cookie：加密的 FormsAuthenticationTicket
    /// </summary>
    public static class ManageCookies
    {
        /// <summary>
        /// 会员 Cookie 的名称
        /// </summary>
        public const string UserCookieName = "DradeZo.User";

        /// <summary>
        /// 管理员 Cookie 的名称
        /// </summary>
        public const string AdminCookieName = "DradeZo.Admin";

        /// <summary>
        /// 写入会员 Cookie
        /// </summary>
        public static void CreateUserCookie(FormsAuthenticationTicket ticket)
        {
            CreateCustomCookie(UserCookieName, ticket);
        }

        /// <summary>
        /// 写入管理员 Cookie
        /// </summary>
        public static void CreateAdminCookie(FormsAuthenticationTicket ticket)
        {
            CreateCustomCookie(AdminCookieName, ticket);
        }

        public static void CreateCustomCookie(string name, FormsAuthenticationTicket ticket)
        {
            // HttpOnly keeps client script from reading the cookie. Path "/" sends it to every
            // page and is also the path RemoveCustomCookie must match.
            var cookie = new HttpCookie(name, FormsAuthentication.Encrypt(ticket)) { HttpOnly = true, Path = "/" };
            // A non-persistent ticket produces a cookie with no expiry, which the browser drops
            // when it closes.
            if (ticket.IsPersistent)
            {
                cookie.Expires = ticket.Expiration;
            }
            // Set replaces any cookie of the same name already added to this response instead of
            // adding a second one.
            HttpContext.Current.Response.Cookies.Set(cookie);
        }

        /// <summary>
        /// 删除 Cookie
        /// </summary>
        public static void RemoveCustomCookie(string name)
        {
            // A date a year in the past makes the browser discard the cookie; the path has to
            // match the one it was written with.
            HttpContext.Current.Response.Cookies.Set(new HttpCookie(name, string.Empty) { Expires = DateTime.Now.AddYears(-1), Path = "/" });
        }

        /// <summary>
        /// 读出请求所带的、未过期的票据；没有或不能解密时为 null
        /// </summary>
        public static FormsAuthenticationTicket ReadTicket(HttpContext http, string name)
        {
            HttpCookie cookie = http.Request.Cookies[name];
            if (cookie == null || string.IsNullOrEmpty(cookie.Value))
            {
                return null;
            }
            try
            {
                FormsAuthenticationTicket ticket = FormsAuthentication.Decrypt(cookie.Value);
                // Expired compares the ticket's expiration with the current time, so an outdated
                // but well-formed cookie is treated as absent.
                return ticket == null || ticket.Expired ? null : ticket;
            }
            catch (Exception)
            {
                // A cookie that fails decryption, such as an altered or truncated value, is
                // treated as not logged in instead of failing the request.
                return null;
            }
        }
    }

    /// <summary>
    /// 登录票据
    /// </summary>
    public static class TicketHelper
    {
        /// <summary>
        /// 票据有效的分钟数
        /// </summary>
        public const int ExpiredMinutes = 60 * 24;

        public static FormsAuthenticationTicket CreateFormsAuthenticationTicket(string name, string userData, bool isPersistent = false)
        {
            // Version 1, issued now and expiring after ExpiredMinutes, which is 1440 minutes or
            // one day. A null userData is stored as an empty string.
            return new FormsAuthenticationTicket(1, name, DateTime.Now, DateTime.Now.AddMinutes(ExpiredMinutes), isPersistent, userData ?? string.Empty);
        }
    }
}
