// Part of the stand-in for the site group's hub: its client of a member site's SiteGroupService.asmx, the calls by
// which the hub commands a site (AddAdmin, AddUser, GetSummaryStatInfo), each signed with the site group's key
// (appSettings SiteGroup_Key) by SignHelper as the hub user "SiteGroupHub".
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using DradeZo.SiteGroup.WebService.Common;
using DradeZo.SiteGroup.WebService.TransferModel;

namespace SiteGroupHub
{
    [WebServiceBinding(Namespace = "http://tempuri.org/")]
    public class SiteServiceClient : SoapHttpClientProtocol
    {
        readonly int m_SiteId;

        public AuthSoapHeader AuthSoapHeader;

        /// <summary>The client of the site whose address is appSettings Site&lt;siteId&gt;.</summary>
        public SiteServiceClient(int siteId)
        {
            m_SiteId = siteId;
            Url = ConfigurationManager.AppSettings["Site" + siteId] + "WebServices/SiteGroupService.asmx";
        }

        void Sign(string method)
        {
            var info = new AuthenticationInfo { Appid = m_SiteId, Username = "SiteGroupHub", UserIp = string.Empty, Method = method };
            AuthSoapHeader = new AuthSoapHeader { AuthString = SignHelper.FormatAuthKey(info, ConfigurationManager.AppSettings["SiteGroup_Key"]) };
        }

        [SoapHeader("AuthSoapHeader"), SoapDocumentMethod("http://tempuri.org/AddAdmin", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool AddAdmin(AdministratorTM AdminInfo, bool Purview, string BelongToRole, ref string ErrMess)
        {
            Sign("AddAdmin");
            object[] results = Invoke("AddAdmin", new object[] { AdminInfo, Purview, BelongToRole, ErrMess });
            ErrMess = (string)results[1];
            return (bool)results[0];
        }

        [SoapHeader("AuthSoapHeader"), SoapDocumentMethod("http://tempuri.org/AddUser", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool AddUser(string username, string password, string email, ref string Errmes)
        {
            Sign("AddUser");
            object[] results = Invoke("AddUser", new object[] { username, password, email, Errmes });
            Errmes = (string)results[1];
            return (bool)results[0];
        }

        [SoapHeader("AuthSoapHeader"), SoapDocumentMethod("http://tempuri.org/GetSummaryStatInfo", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public SummaryStatInfoTM GetSummaryStatInfo()
        {
            Sign("GetSummaryStatInfo");
            return (SummaryStatInfoTM)Invoke("GetSummaryStatInfo", new object[0])[0];
        }
    }
}
