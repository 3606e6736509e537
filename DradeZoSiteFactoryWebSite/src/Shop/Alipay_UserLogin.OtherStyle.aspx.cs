/*
 * Answers with a JavaScript document.write statement rather than a page. For anonymous visitors it
 * builds a signed user-authentication link from the settings of pay platform 8 and wraps it around
 * a login image. Signed-in users get an empty response. Response.End stops the request before any
 * page markup is rendered.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    public partial class Alipay_UserLogin : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {


            if (!PEContext.Current.User.Identity.IsAuthenticated)
            {
                // Platform 8 keeps key and partner together in its MD5 field as "key|partner". Any
                // other number of parts leaves both empty.
                PayPlatformInfo payPlatFormInfo = PayPlatform.GetPayPlatformById(8);
                //接口URL地址
                string gateway = "https://www.alipay.com/cooperate/gateway.do?";
                //接口名称
                string service = "user_authentication";
                //加密数据
                string md5 = payPlatFormInfo.MD5;

                string[] md5Info;

                md5Info = md5.Split('|');
                string sign_type = "MD5";
                string key = string.Empty;
                string partner = string.Empty;

                if (md5Info.Length == 2)
                {
                    key = md5Info[0].ToString();
                    partner = md5Info[1].ToString();
                }

                string input_charset = "UTF-8";
                // After authentication the gateway returns to PayOnline/Alipay_UserShare.aspx,
                // resolved against the site's virtual path on the current host.
                string return_url = PEContext.Current.HostPath + Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath, "PayOnline/Alipay_UserShare.aspx");

                string url = AliPay.CreatSimpleUrl(gateway, service, partner, sign_type, key, return_url, input_charset);

                string img = Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath, "Images/Alipay_UserShare.jpg");
                string alipayUrl = "<a href=\"" + url + "\"><img src=\"" + img + "\" /></a>";

                // The anchor markup sits inside a single-quoted script string, so the response is
                // meant to be loaded as a script.
                Response.Write("document.write('" + alipayUrl + "');");
                Response.End();
            }
            else
            {
                Response.Write("");
                Response.End();
            }
        }
    }
}
