/*
 * Subscribes an email address to the items a visitor checks, saving it straight through the
 * business layer with no confirmation step. Page_Load binds the items only on the first request
 * and, when none exist, hides the list and the form and shows lblMsg instead; btnSubscribe_Click
 * reads the checked items back on postback.
 */
using System;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite
{
    public partial class MailSubscribes : DynamicPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                var list = MailSubscriptionItem.GetSubscriptionItems();
                if (list != null && list.Count > 0)
                {
                    cblSubscriptionItems.DataSource = list;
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
			string strSubscriptionItemIDs = "";
			// Joins the values of checked items, in list order, into a comma-separated string:
			// items with values 3 and 7 checked give "3,7", since a comma is added only before the
			// second and later values.
			foreach(System.Web.UI.WebControls.ListItem li in cblSubscriptionItems.Items)
			{
				if(li.Selected)
				{
					if(!string.IsNullOrEmpty(strSubscriptionItemIDs))
					{
						strSubscriptionItemIDs +=",";
					}
					strSubscriptionItemIDs +=li.Value;
				}
			}
			// With nothing checked, a client-side alert is queued and the handler returns before
			// the address is read.
			if(string.IsNullOrEmpty(strSubscriptionItemIDs))
			{
				Page.ClientScript.RegisterStartupScript(GetType(), "error", "<script>alert('请选择你需要订阅的项。')</script>");
				return;
			}

            MailSubscribeInfo info = new MailSubscribeInfo();
            if (DradeZo.Framework.Common.DataValidator.IsEmail(txtMail.Text.Trim()))
            {
                info.MailList = txtMail.Text.Trim();

                bool result = MailSubscribe.AddMailSubscribes(info, strSubscriptionItemIDs);

                if (result)
                {
                    WriteSuccessMsg("邮件订阅已成功！", "MailSubscribes.aspx");
                }
                else
                {
                    WriteErrMsg("邮件订阅失败！", "MailSubscribes.aspx");
                }
            }
        }
    }
}
