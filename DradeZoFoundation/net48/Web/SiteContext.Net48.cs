/*
 * Gives each request one lazily built SiteContext and lets the host replace it through the setter.
 * Set SiteResolver and DefaultSiteId at startup. Resolution happens once per request, so later
 * changes to them do not reach a context that already exists.
 */
using System;
using System.Web;
using System.Web.Security;
using DradeZo.Foundation.AppFactory;
using DradeZo.Foundation.Principal;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 当前请求的站点、管理员和会员（.NET Framework 版）。请求中存放在 HttpContext.Items，首次读取时建立：
    /// 站点为 <see cref="SiteResolver"/> 给出的站点（宿主只有默认站点时为 <see cref="DefaultSiteId"/>），
    /// 会员与管理员读自各自的 Cookie（见 <see cref="ManageCookies"/>）。请求之外为同一线程共用的一个。
    /// </summary>
    public class SiteContext
    {
        private const string ItemKey = "DradeZo.SiteContext";

        /// <summary>
        /// ThreadStatic gives each thread its own instance outside requests; one thread's value is
        /// not seen by another.
        /// </summary>
        [ThreadStatic]
        private static SiteContext ambient;

        /// <summary>
        /// 默认站点的Id
        /// </summary>
        public static int DefaultSiteId { get; set; } = 1;

        /// <summary>
        /// 请求的站点，由宿主设置；没有时为默认站点
        /// </summary>
        public static Func<HttpContext, int> SiteResolver { get; set; }

        /// <summary>
        /// 当前上下文
        /// </summary>
        public static SiteContext Current
        {
            get
            {
                HttpContext http = HttpContext.Current;
                if (http == null)
                {
                    // Built on first use with the DefaultSiteId of that moment and kept for the
                    // thread's lifetime.
                    return ambient ?? (ambient = new SiteContext { SiteId = DefaultSiteId });
                }
                if (!(http.Items[ItemKey] is SiteContext context))
                {
                    // Stored in Items so the cookies are decrypted and the admin looked up only
                    // once per request.
                    http.Items[ItemKey] = context = Create(http);
                }
                return context;
            }
            set
            {
                HttpContext http = HttpContext.Current;
                if (http == null)
                {
                    ambient = value;
                }
                else
                {
                    // Assigning null clears the stored context, and the next read builds a fresh
                    // one from the cookies.
                    http.Items[ItemKey] = value;
                }
            }
        }

        public int SiteId { get; set; }

        /// <summary>
        /// 登录的会员；未登录时为 null
        /// </summary>
        public UserPrincipal User { get; set; }

        /// <summary>
        /// 登录的管理员；未登录时为 null
        /// </summary>
        public AdminIdentity Admin { get; set; }

        private static SiteContext Create(HttpContext http)
        {
            // Without a resolver the default site is used.
            var context = new SiteContext { SiteId = SiteResolver?.Invoke(http) ?? DefaultSiteId };
            FormsAuthenticationTicket user = ManageCookies.ReadTicket(http, ManageCookies.UserCookieName);
            if (user != null)
            {
                // The member comes straight from the ticket's UserData, with no provider lookup.
                context.User = UserPrincipal.Deserialize(user.UserData);
            }
            FormsAuthenticationTicket admin = ManageCookies.ReadTicket(http, ManageCookies.AdminCookieName);
            // The admin ticket's Name must be an integer id; any other name leaves Admin null.
            // Admin also stays null when no IManagerProvider is registered.
            if (admin != null && int.TryParse(admin.Name, out int administratorId))
            {
                context.Admin = ProviderFactory.Get<IManagerProvider>()?.GetAdminIdentity(administratorId);
            }
            return context;
        }
    }
}
