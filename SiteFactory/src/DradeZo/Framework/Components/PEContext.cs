using System.Web;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 当前请求的站点上下文：登录的管理员和会员、访问者地址和站点地址。每个请求一个实例，
    /// 保存在 HttpContext.Items 中；没有 HttpContext 时（后台任务）得到未登录的上下文。
    /// </summary>
    public sealed class PEContext
    {
        private const string ItemKey = "PEContext";
        private readonly HttpContext m_Context;
        private AdminPrincipal m_Admin;
        private UserPrincipal m_User;

        private PEContext(HttpContext context)
        {
            m_Context = context;
        }

        /// <summary>
        /// 当前请求的上下文
        /// </summary>
        public static PEContext Current
        {
            get
            {
                HttpContext context = HttpContext.Current;
                if (context == null)
                {
                    return new PEContext(null);
                }
                PEContext current = context.Items[ItemKey] as PEContext;
                if (current == null)
                {
                    current = new PEContext(context);
                    context.Items[ItemKey] = current;
                }
                return current;
            }
        }

        /// <summary>
        /// 请求的 HttpContext
        /// </summary>
        public HttpContext Context
        {
            get { return m_Context; }
        }

        /// <summary>
        /// 当前管理员，由管理员 Cookie 的凭证还原
        /// </summary>
        public AdminPrincipal Admin
        {
            get
            {
                if (m_Admin == null)
                {
                    m_Admin = AdminPrincipal.CreatePrincipal(m_Context == null ? null : ManageCookies.GetAdminTicket(m_Context.Request));
                }
                return m_Admin;
            }
        }

        /// <summary>
        /// 当前会员，由 Forms 验证的身份还原
        /// </summary>
        public UserPrincipal User
        {
            get
            {
                if (m_User == null)
                {
                    m_User = UserPrincipal.CreatePrincipal((m_Context == null || m_Context.User == null) ? null : m_Context.User.Identity);
                }
                return m_User;
            }
        }

        /// <summary>
        /// 访问者的 IP 地址
        /// </summary>
        public string UserHostAddress
        {
            get { return m_Context == null ? string.Empty : m_Context.Request.UserHostAddress; }
        }

        /// <summary>
        /// 站点地址，如 http://www.example.com:8080（不带结尾的 /）
        /// </summary>
        public string HostPath
        {
            get { return m_Context == null ? string.Empty : m_Context.Request.Url.GetLeftPart(System.UriPartial.Authority); }
        }
    }
}
