/*
 * Confirms an email subscription from a link. On first load it reads Code, MailAddress and Item
 * from the query string and checks that Code equals the SHA1 hash of MailAddress and that the
 * address is well formed. It then asks MailSubscribe to add the address and shows a success or
 * error message pointing back to the home page.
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

namespace DradeZo.SiteFactory.WebSite
{
    public partial class ConfirmSubscribeEmail : DynamicPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {

                // When Code or MailAddress is missing, no message is written and the page renders
                // its own markup.
                if (Page.Request.QueryString["Code"] != null && Page.Request.QueryString["MailAddress"] != null)
                {
                    // The code acts as a signature: it must be the SHA1 hash of the exact address
                    // text, in the uppercase hex that HashPasswordForStoringInConfigFile returns.
                    // The == comparison is case-sensitive, so any change to either value leads to
                    // the signature error.
                    if (FormsAuthentication.HashPasswordForStoringInConfigFile(Page.Request.QueryString["MailAddress"], "SHA1") == Page.Request.QueryString["Code"])
                    {
                        if (DataValidator.IsEmail(Page.Request.QueryString["MailAddress"]))
                        {

                            MailSubscribeInfo mailSubscribeInfo = new MailSubscribeInfo();
                            mailSubscribeInfo.MailList = Page.Request.QueryString["MailAddress"];

                            // Item is passed on as given and may be null. A false return is
                            // reported as a confirmation failure.
                            if (MailSubscribe.AddMailSubscribes(mailSubscribeInfo, Request.QueryString["Item"]))
                            {
                                WriteSuccessMsg("邮件订阅确认成功！", "../Default.aspx");
                            }
                            else
                            {
                                WriteErrMsg("邮件订阅确认失败！", "../Default.aspx");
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
