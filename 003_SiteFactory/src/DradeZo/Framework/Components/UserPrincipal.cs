using System.Collections.Specialized;
using System.Security.Principal;
using System.Web;
using System.Web.Security;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 前台会员主体。登录时写入 Forms 验证 Cookie 的凭证 UserData（SerializeToString），
    /// 每次请求由 PEContext 从 Forms 验证的身份还原；未登录时为未验证的主体。
    /// </summary>
    public class UserPrincipal : IPrincipal
    {
        private IIdentity m_Identity = new GenericIdentity(string.Empty);

        /// <summary>
        /// 会员名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 会员的语言（区域名，如 zh-CN）
        /// </summary>
        public string UserCulture { get; set; }

        /// <summary>
        /// 登录时的密码，与会员当前的密码比较以发现密码已改
        /// </summary>
        public string LastPassword { get; set; }

        /// <summary>
        /// 身份；已登录时为 FormsIdentity
        /// </summary>
        public IIdentity Identity
        {
            get { return m_Identity; }
        }

        public bool IsInRole(string role)
        {
            return false;
        }

        /// <summary>
        /// 凭证 UserData 的形式：UserName=..&amp;UserCulture=..&amp;LastPassword=..
        /// </summary>
        public string SerializeToString()
        {
            return "UserName=" + HttpUtility.UrlEncode(UserName) + "&UserCulture=" + HttpUtility.UrlEncode(UserCulture) + "&LastPassword=" + HttpUtility.UrlEncode(LastPassword);
        }

        /// <summary>
        /// 由 Forms 验证的身份还原主体；identity 为 null 或未验证时得到未登录的主体
        /// </summary>
        public static UserPrincipal CreatePrincipal(IIdentity identity)
        {
            UserPrincipal principal = new UserPrincipal();
            FormsIdentity formsIdentity = identity as FormsIdentity;
            if (formsIdentity != null && formsIdentity.IsAuthenticated)
            {
                NameValueCollection values = HttpUtility.ParseQueryString(formsIdentity.Ticket.UserData);
                principal.UserName = values["UserName"] ?? formsIdentity.Name;
                principal.UserCulture = values["UserCulture"];
                principal.LastPassword = values["LastPassword"];
                principal.m_Identity = formsIdentity;
            }
            return principal;
        }
    }
}
