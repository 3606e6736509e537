/*
 * Lets a visitor pick subscription items and request a confirmation mail. On first load it fills
 * the checkbox list from the configured items; if there are none, it hides the list and form and
 * shows the message label. On submit it joins the checked values and sends an HTML mail to the
 * entered address only. The mail contains a link to ConfirmSubscribeEmail.aspx carrying the
 * address, the items and the SHA1 hash of the address, and that page recomputes the hash before
 * saving anything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.Framework.Components;
using DradeZo.Framework.Components.SmtpMail;
using System.Net.Mail;

namespace DradeZo.SiteFactory.WebSite
{
    /// <summary>
    /// 订阅页面
    /// </summary>
    public class MailSubscribes : DynamicPage 
    {
        protected Localize Localize2;
        protected HtmlForm form1;
        protected Localize Localize1;
        protected CheckBoxList cblSubscriptionItems;
        protected Label lblMsg;
        protected Panel pnlSubscribe;
        protected TextBox txtMail;
        protected RequiredFieldValidator RaEmail;
        protected RegularExpressionValidator RegEmail;
        protected Button btnSubscribe;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // GetMailInfo builds the reply-to MailAddress from this setting, and MailAddress
                // rejects an empty string.
                if (string.IsNullOrEmpty(SiteConfig.SiteInfo.WebmasterEmail))
                {
                    WriteErrMsg("没有配置站长信箱！如有需要，请联系站长。", "");
                }
                
                IList<MailSubscriptionItemInfo> lstSubscriptionItems = MailSubscriptionItem.GetSubscriptionItems();
                // A null list and an empty list are handled the same way: there is nothing to
                // subscribe to, so the form is hidden.
                if (lstSubscriptionItems != null && lstSubscriptionItems.Count > 0)
                {
                    cblSubscriptionItems.DataSource = lstSubscriptionItems;
                    cblSubscriptionItems.DataBind();
                }
                else
                {
                    cblSubscriptionItems.Visible = false;
                    pnlSubscribe.Visible = false;
                    lblMsg.Visible = true;
                }
                
            }
        }

        protected void btnSubscribe_Click(object sender, EventArgs e)
        {
            // Selected values are joined with commas: checked items with values 2 and 5 give
            // "2,5". With no selection the string stays empty, and it still goes into the link.
            string value = "";
            foreach (ListItem item in cblSubscriptionItems.Items)
            {
                if (item.Selected)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        value = value + ",";
                    }
                    value = value + item.Value;
                }
            }
            // If the trimmed text is not an email, the handler returns without sending mail or
            // writing any message.
            if (DataValidator.IsEmail(txtMail.Text.Trim()))
            {
                SmtpMailSender smtpMailSender = GetMailInfo();
                // The recipient list is replaced with a single entry, so the mail goes only to the
                // entered address.
                if (smtpMailSender.MailToAddressList != null)
                {
                    smtpMailSender.MailToAddressList.Clear();
                }
                string mailAddress = txtMail.Text;
                IList<MailAddress> list = new List<MailAddress>();
                list.Add(new MailAddress(mailAddress));
                smtpMailSender.MailToAddressList = list;
                // The configured template must contain the {$ConfirmSubscribeEmail} placeholder,
                // which this link replaces. The address and items are URL-encoded, and Code is the
                // uppercase hex SHA1 hash that ConfirmSubscribeEmail compares against.
                smtpMailSender.MailBody = SiteConfig.ShopConfig.ConfirmSubscribeEmail.ToString().Replace("{$ConfirmSubscribeEmail}", "<a href=\"" + base.FullBasePath + "ConfirmSubscribeEmail.aspx?MailAddress=" + HttpUtility.UrlEncode(mailAddress) + "&Item=" + HttpUtility.UrlEncode(value) + "&Code=" + FormsAuthentication.HashPasswordForStoringInConfigFile(mailAddress, "SHA1") + "\" Target=\"_Blank\">&nbsp;<b>确认</b>&nbsp;</a>");
                if (smtpMailSender.Send() == MailState.Success)
                {
                    WriteSuccessMsg("已成功发送邮件至您的邮箱，请登录邮箱进行确认！", "MailSubscribes.aspx");
                }
                else
                {
                    WriteErrMsg("邮件订阅失败！", "MailSubscribes.aspx");
                }
            }
        }

        /// <summary>
        /// Creates a sender with an HTML body and high priority, named after the webmaster and
        /// replying to the webmaster address. The subject is the entered address; the caller sets
        /// the recipients and the body.
        /// </summary>
        private SmtpMailSender GetMailInfo()
        {
            return new SmtpMailSender
            {
                Subject = txtMail.Text,
                IsBodyHtml = true,
                Priority = MailPriority.High,
                FromName = SiteConfig.SiteInfo.Webmaster,
                ReplyTo = new MailAddress(SiteConfig.SiteInfo.WebmasterEmail)
            };
        }
    }
}
