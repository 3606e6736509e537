using System.Collections.Generic;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using DradeZo.SiteFactory.Bll.SiteGroup;
using DradeZo.SiteGroup.WebService.Common;
using DradeZo.SiteGroup.WebService.TransferModel;

namespace DradeZo.SiteFactory.WebSite.WebServices
{
    /// <summary>
    /// 站群管理本站的WebService接口：每次调用都须带有以站群加密Key签名的认证头
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    public class SiteGroupService : System.Web.Services.WebService
    {
        public AuthSoapHeader AuthSoapHeader;

        /// <summary>
        /// 站群未开启、认证头的签名不符，或开启了IP授权而调用者不是站群服务器时拒绝调用
        /// </summary>
        private ISiteGroupServices Services
        {
            get
            {
                SiteGroupConfig config = SiteGroupSetting.GetConfig();
                if (!config.SiteGroup_Enable)
                {
                    throw new SoapException("站群管理未开启！", SoapException.ClientFaultCode);
                }
                if (AuthSoapHeader == null || !SignHelper.Auth(AuthSoapHeader.AuthString, config.SiteGroup_Key))
                {
                    throw new SoapException("站群认证失败！", SoapException.ClientFaultCode);
                }
                if (config.SiteGroup_EnableIP && Context.Request.UserHostAddress != config.SiteGroup_ServerIP)
                {
                    throw new SoapException("此IP不允许调用站群接口！", SoapException.ClientFaultCode);
                }
                return SiteGroupServicesFactory.GetSiteGroupServices();
            }
        }

        [WebMethod, SoapHeader("AuthSoapHeader")]
        public bool AddAdmin(AdministratorTM AdminInfo, bool Purview, string BelongToRole, ref string ErrMess)
        {
            return Services.AddAdmin(AdminInfo, Purview, BelongToRole, ref ErrMess);
        }

        [WebMethod, SoapHeader("AuthSoapHeader")]
        public bool AddUser(string username, string password, string email, ref string Errmes)
        {
            return Services.AddUser(username, password, email, ref Errmes);
        }

        [WebMethod, SoapHeader("AuthSoapHeader")]
        public void CloseSite()
        {
            Services.CloseSite();
        }

        [WebMethod, SoapHeader("AuthSoapHeader")]
        public bool DeleteAdmin(int adminid)
        {
            return Services.DeleteAdmin(adminid);
        }

        [WebMethod, SoapHeader("AuthSoapHeader")]
        public AdministratorTM GetAdministratorByAdminId(int adminid)
        {
            return Services.GetAdministratorByAdminId(adminid);
        }

        [WebMethod, SoapHeader("AuthSoapHeader")]
        public List<AdministratorTM> GetAdminList(int startRowIndexId, int maxNumberRows, int roleId, int listType, string keyword, int type)
        {
            return Services.GetAdminList(startRowIndexId, maxNumberRows, roleId, listType, keyword, type);
        }

        [WebMethod, SoapHeader("AuthSoapHeader")]
        public string GetCount(string xmlstring)
        {
            return Services.GetCount(xmlstring);
        }

        [WebMethod, SoapHeader("AuthSoapHeader")]
        public string GetRoleIdListByAdminId(int adminid)
        {
            return Services.GetRoleIdListByAdminId(adminid);
        }

        [WebMethod, SoapHeader("AuthSoapHeader")]
        public List<RoleTM> GetRoleList()
        {
            return Services.GetRoleList();
        }

        [WebMethod, SoapHeader("AuthSoapHeader")]
        public List<RoleTM> GetRoleListByRoleId(int adminid)
        {
            return Services.GetRoleListByRoleId(adminid);
        }

        [WebMethod, SoapHeader("AuthSoapHeader")]
        public List<RoleTM> GetRoleListNotInRole(int adminid)
        {
            return Services.GetRoleListNotInRole(adminid);
        }

        [WebMethod, SoapHeader("AuthSoapHeader")]
        public SummaryStatInfoTM GetSummaryStatInfo()
        {
            return Services.GetSummaryStatInfo();
        }

        [WebMethod, SoapHeader("AuthSoapHeader")]
        public AdministratorTM GetOneSuperAdminInfo()
        {
            return Services.GetOneSuperAdminInfo();
        }

        [WebMethod, SoapHeader("AuthSoapHeader")]
        public bool GetStatus()
        {
            return Services.GetStatus();
        }

        [WebMethod, SoapHeader("AuthSoapHeader")]
        public bool LockAdmin(int adminid)
        {
            return Services.LockAdmin(adminid);
        }

        [WebMethod, SoapHeader("AuthSoapHeader")]
        public void OpenSite()
        {
            Services.OpenSite();
        }

        [WebMethod, SoapHeader("AuthSoapHeader")]
        public bool UpdateAdmin(AdministratorTM AdminInfo, bool Purview, string BelongToRole, ref string ErrMess)
        {
            return Services.UpdateAdmin(AdminInfo, Purview, BelongToRole, ref ErrMess);
        }
    }
}
