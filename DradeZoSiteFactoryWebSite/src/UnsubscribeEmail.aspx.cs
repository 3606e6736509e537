/*
 * Removes every mail subscription for an address through a link. On first load it requires Code
 * and MailAddress, checks that Code equals the SHA1 hash of the address and that the address is an
 * email, then unsubscribes it from all items. It reports the result with a link back to the home
 * page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite
{
    /// <summary>
    /// 取消订阅邮件页面
    /// </summary>
    public class UnsubscribeEmail : DynamicPage 
    {
        protected Localize Localize1;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // If either parameter is missing, nothing is written.
                if (Page.Request.QueryString["Code"] != null && Page.Request.QueryString["MailAddress"] != null)
                {
                    // This is the same check as in ConfirmSubscribeEmail: a case-sensitive match,
                    // so Code must be the hash exactly as HashPasswordForStoringInConfigFile
                    // formats it, in uppercase hex.
                    if (FormsAuthentication.HashPasswordForStoringInConfigFile(Page.Request.QueryString["MailAddress"], "SHA1") == Page.Request.QueryString["Code"])
                    {
                        if (DataValidator.IsEmail(Page.Request.QueryString["MailAddress"]))
                        {
                            // No Item parameter is read here; every subscription of the address is
                            // removed at once.
                            if (MailSubscribe.UnSubscribeAllByEmail(Page.Request.QueryString["MailAddress"]))
                            {
                                WriteSuccessMsg("邮件退订成功！", "../Default.aspx");
                            }
                            else
                            {
                                WriteErrMsg("邮件退订错误！", "../Default.aspx");
                            }
                        }
                        else
                        {
                            WriteErrMsg("邮件地址错误！", "../Default.aspx");
                        }
                    }
                    else
                    {
                        WriteErrMsg("签名错误！", "../default.aspx");
                    }
                }
            }
        }
    }
}
