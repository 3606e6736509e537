/*
 * Unsubscribes an address from all subscriptions when the page is opened with MailAddress and Code
 * in the query string. Code must equal the SHA1 hash of the address from
 * FormsAuthentication.HashPasswordForStoringInConfigFile, an uppercase hex string; only after that
 * does the address face the email check and removal.
 */
using System;
using System.Web.Security;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite
{
    public partial class UnsubscribeEmail : DynamicPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Without both parameters, or on postback, no message is written and the page
                // renders as is.
                if ((Page.Request.QueryString["Code"] != null) && (Page.Request.QueryString["MailAddress"] != null))
                {
                    // The string comparison is case-sensitive, so a lowercase hex Code fails here.
                    if (FormsAuthentication.HashPasswordForStoringInConfigFile(Page.Request.QueryString["MailAddress"], "SHA1") == Page.Request.QueryString["Code"])
                    {
                        if (DradeZo.Framework.Common.DataValidator.IsEmail(Page.Request.QueryString["MailAddress"]))
                        {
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
