/*
 * A base client for SOAP calls to the site-group web service. The constructor takes the endpoint
 * and credentials from SiteGroupSetting. Calls go through InvokeBase or one of the Invoke
 * overloads, which first rebuild the AuthSoapHeader from the configured app id and key plus the
 * current admin name and client address, then call the inherited SoapHttpClientProtocol.Invoke.
 * The Invoke overloads turn any exception into an unsuccessful WebServiceResult, while InvokeBase
 * lets it propagate and returns the raw result array.
 */
using System;
using System.Net;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using DradeZo.SiteGroup.WebService.Common;
using DradeZo.SiteGroup.WebService.TransferModel;
using DradeZo.SiteFactory.Model;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components.Logging;


namespace DradeZo.SiteFactory.Bll.SiteGroup
{
    public abstract class BaseSiteGroupSoapHttpClientProtocol : SoapHttpClientProtocol
    {
        AuthSoapHeader _authSoapHeader;

        public BaseSiteGroupSoapHttpClientProtocol()
        {
            this.Url = SiteGroupSetting.GetConfig().SiteGroup_Url;
            // Default credentials are kept unless authentication is switched on. In that case they
            // are replaced by an NTLM credential registered for the same Url, and an empty or
            // relative Url makes the Uri constructor throw, so the client cannot be created.
            this.Credentials = CredentialCache.DefaultCredentials;
            //启用安全验证
            if (SiteGroupSetting.GetConfig().SiteGroup_IsAuthentication)
            {
                //普通验证
                CredentialCache newCredential = new CredentialCache();
                NetworkCredential nc = new NetworkCredential(SiteGroupSetting.GetConfig().SiteGroup_AuthName, SiteGroupSetting.GetConfig().SiteGroup_AuthPassWord);
                newCredential.Add(new Uri(this.Url), "NTLM", nc);    //还可以选择Digest 、 NTLM或者Negotiate认证。
                this.Credentials = newCredential;
            }
        }


        /// <summary>
        /// Holds the header built by AddAuthSoapHeader. It is replaced before each call made
        /// through InvokeBase or Invoke, so its Method value names the method about to be invoked.
        /// </summary>
        public AuthSoapHeader AuthSoapHeader
        {
            get
            {
                return _authSoapHeader;
            }

            set
            {
                _authSoapHeader = value;
            }
        }

        protected void AddAuthSoapHeader(string methodName)
        {
            AuthenticationInfo authentication = new AuthenticationInfo();
            authentication.Appid = SiteGroupSetting.GetConfig().SiteGroup_AppID;
            authentication.Username = PEContext.Current.Admin.AdminName;
            authentication.UserIp = PEContext.Current.UserHostAddress;
            authentication.Method = methodName;
            // The auth string is built by SignHelper from the four values set above together with
            // the configured site-group key.
            string strAuthKey = SignHelper.FormatAuthKey(authentication, SiteGroupSetting.GetConfig().SiteGroup_Key);
            AuthSoapHeader authHeader = new AuthSoapHeader();
            authHeader.AuthString = strAuthKey;
            this.AuthSoapHeader = authHeader;
        }

        protected object[] InvokeBase(string methodName, object[] parameters)
        {
            AddAuthSoapHeader(methodName);
            return base.Invoke(methodName, parameters);
        }

        protected WebServiceResult Invoke(string methodName, object[] parameters)
        {
            WebServiceResult result;
            try
            {
                AddAuthSoapHeader(methodName);
                object[] obj = base.Invoke(methodName, parameters);
                // obj[0] is the first return value of the SOAP method. A failed request, a SOAP
                // fault or a return value of another type lands in the catch, which keeps only the
                // exception message.
                result = (WebServiceResult)obj[0];
            }
            catch (Exception ex)
            {
                result = new WebServiceResult();
                result.IsSuccess = false;
                result.ErrorMsg = ex.Message;
            }
            return result;
        }

        protected WebServiceResult<T> Invoke<T>(string methodName, object[] parameters)
        {
            WebServiceResult<T> result;
            try
            {
                AddAuthSoapHeader(methodName);
                object[] obj = base.Invoke(methodName, parameters);
                result = (WebServiceResult<T>)obj[0];
            }
            catch (Exception ex)
            {
                result = new WebServiceResult<T>();
                result.IsSuccess = false;
                result.ErrorMsg = ex.Message;
            }
            return result;
        }
    }
}
