using System.Collections.Specialized;
using System.Security.Principal;
using System.Web;
using System.Web.Security;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 后台管理员主体。登录时写入管理员 Cookie 的凭证 UserData（SerializeToString），
    /// 每次请求由 PEContext 从凭证还原；没有有效凭证时为未登录的主体。
    /// </summary>
    public class AdminPrincipal : IPrincipal
    {
        private IIdentity m_Identity = new GenericIdentity(string.Empty);
        private AdministratorInfo m_AdministratorInfo;
        private string m_Roles;

        /// <summary>
        /// 管理员名
        /// </summary>
        public string AdminName { get; set; }

        /// <summary>
        /// 对应的前台会员名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 登录时生成的随机密码，与 PE_Admin.RndPassword 比较以发现帐号在别处登录
        /// </summary>
        public string RndPassword { get; set; }

        /// <summary>
        /// 身份；凭证有效时为 FormsIdentity，否则为未验证的身份
        /// </summary>
        public IIdentity Identity
        {
            get { return m_Identity; }
        }

        /// <summary>
        /// 数据库中的管理员信息，已登录时按管理员名读取一次
        /// </summary>
        public AdministratorInfo AdministratorInfo
        {
            get
            {
                if (m_AdministratorInfo == null)
                {
                    m_AdministratorInfo = m_Identity.IsAuthenticated
                        ? Administrators.GetAdministratorByAdminName(AdminName)
                        : new AdministratorInfo(true);
                }
                return m_AdministratorInfo;
            }
        }

        /// <summary>
        /// 所属角色的ID，以逗号分隔，如 "0" 或 "3,5"；未登录时为空字符串
        /// </summary>
        public string Roles
        {
            get
            {
                if (m_Roles == null)
                {
                    m_Roles = (m_Identity.IsAuthenticated && !AdministratorInfo.IsNull)
                        ? RoleMembers.GetRoleIdListByAdminId(AdministratorInfo.AdminId)
                        : string.Empty;
                }
                return m_Roles;
            }
        }

        /// <summary>
        /// 是否超级管理员（属于角色 0）
        /// </summary>
        public bool IsSuperAdmin
        {
            get { return StringHelper.FoundCharInArr(Roles, "0"); }
        }

        public bool IsInRole(string role)
        {
            return false;
        }

        /// <summary>
        /// 凭证 UserData 的形式：AdminName=..&amp;UserName=..&amp;RndPassword=..
        /// </summary>
        public string SerializeToString()
        {
            return "AdminName=" + HttpUtility.UrlEncode(AdminName) + "&UserName=" + HttpUtility.UrlEncode(UserName) + "&RndPassword=" + HttpUtility.UrlEncode(RndPassword);
        }

        /// <summary>
        /// 由凭证还原主体；ticket 为 null 时得到未登录的主体
        /// </summary>
        public static AdminPrincipal CreatePrincipal(FormsAuthenticationTicket ticket)
        {
            AdminPrincipal principal = new AdminPrincipal();
            if (ticket != null)
            {
                NameValueCollection values = HttpUtility.ParseQueryString(ticket.UserData);
                principal.AdminName = values["AdminName"];
                principal.UserName = values["UserName"];
                principal.RndPassword = values["RndPassword"];
                principal.m_Identity = new FormsIdentity(ticket);
            }
            return principal;
        }
    }
}
