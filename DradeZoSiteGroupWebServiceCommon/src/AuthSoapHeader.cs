/*
 * A SOAP header that carries one string value, AuthString, alongside the calls of a web service.
 */
using System.Web;
using System.Web.Services.Protocols;
using System.Security.Cryptography;

namespace DradeZo.SiteGroup.WebService.Common
{
    public class AuthSoapHeader : SoapHeader
    {
        string _authString;

        public string AuthString
        {
            get { return _authString; }
            set { _authString = value; }
        }
    }
}
