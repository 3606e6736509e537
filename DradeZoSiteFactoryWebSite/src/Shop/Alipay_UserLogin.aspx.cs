/*
 * Returns a JavaScript snippet for anonymous visitors that writes an image link to Alipay's
 * user_authentication service. The link is signed with MD5 and returns to
 * PayOnline/Alipay_UserShare.aspx under the site's virtual path. Signed-in users get an empty
 * body, so the including page shows nothing. Both branches call Response.End, so no page markup
 * follows the output.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Bll.Accessories;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    public class Alipay_UserLogin : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!PEContext.Current.User.Identity.IsAuthenticated)
            {
                //支付平台信息
                var payPlatform = PayPlatform.GetPayPlatformById(8);

                //获取网关
                string FullAlipayGateway = "https://www.alipay.com/cooperate/gateway.do?";
                //获取service
                string service = "user_authentication";
                //获取Key
                string[] keyInfo = payPlatform.MD5.Split('|');
                string signType = "MD5";

                string payKey = string.Empty;
                string partner = string.Empty;
                // The stored MD5 value is expected in the form key|partner. Any other number of
                // parts leaves both values empty, and the URL is still built.
                if (keyInfo.Length==2)
                {
                    payKey = keyInfo[0].ToString();
                    partner = keyInfo[1].ToString();
                }

                //获取编码格式
                string input_charset = "UTF-8";
                //返回的页面
                string return_url = PEContext.Current.HostPath + Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath, "PayOnline/Alipay_UserShare.aspx");

                string URL = AliPay.CreatSimpleUrl(FullAlipayGateway, service, partner, signType, payKey, return_url, input_charset);
                string imageUrl = Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath, "Images/Alipay_UserShare.jpg");
                // The markup sits inside a single-quoted document.write string, which is why it
                // uses only double quotes.
                string ret = "<a href=\"" + URL + "\"><img src=\"" + imageUrl + "\" /></a>";
                Response.Write("document.write('" + ret + "');");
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
