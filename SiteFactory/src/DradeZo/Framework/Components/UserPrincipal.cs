using System.Collections.Specialized;
using System.Security.Principal;
using System.Web;
using System.Web.Security;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 前台会员主体。登录时写入 Forms 验证 Cookie 的凭证 UserData（SerializeToString），
    /// 每次请求由 PEContext 从 Forms 验证的身份还原；未登录时为未验证的主体。
    /// </summary>
    public class UserPrincipal : IPrincipal
    {
        private IIdentity m_Identity = new GenericIdentity(string.Empty);
        private UserInfo m_UserInfo;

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

        /// <summary>
        /// 数据库中的会员信息，已登录时按会员名读取一次
        /// </summary>
        public UserInfo UserInfo
        {
            get
            {
                if (m_UserInfo == null)
                {
                    m_UserInfo = m_Identity.IsAuthenticated ? Users.GetUsersByUserName(UserName) : new UserInfo(true);
                }
                return m_UserInfo;
            }
        }

        /// <summary>
        /// 会员ID
        /// </summary>
        public int UserId
        {
            get { return UserInfo.UserId; }
        }

        /// <summary>
        /// 会员组ID
        /// </summary>
        public int GroupId
        {
            get { return UserInfo.GroupId; }
        }

        /// <summary>
        /// 栏目权限所属的ID：继承会员组权限时为会员组ID，否则为会员ID
        /// </summary>
        public int RoleId
        {
            get { return UserInfo.IsInheritGroupRole ? GroupId : UserId; }
        }

        /// <summary>
        /// 会员的权限设置；未登录时为 null
        /// </summary>
        public UserPurviewInfo PurviewInfo
        {
            get { return m_Identity.IsAuthenticated ? UserInfo.UserPurview : null; }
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
            // IsAuthenticated and Name are read through IIdentity: Mono's FormsIdentity does not derive from
            // ClaimsIdentity, where the reference assemblies declare them.
            if (formsIdentity != null && identity.IsAuthenticated)
            {
                NameValueCollection values = HttpUtility.ParseQueryString(formsIdentity.Ticket.UserData);
                principal.UserName = values["UserName"] ?? identity.Name;
                principal.UserCulture = values["UserCulture"];
                principal.LastPassword = values["LastPassword"];
                principal.m_Identity = formsIdentity;
            }
            return principal;
        }
    }
}
