/*
 * Records a bank remittance for a CRM client. On first load, ShowInitialize shows the client's
 * name and current balance, or an error when no client is found. TxtSave_Click reads the client id
 * back from HdnClientId and converts the amount and receipt date. It passes them, with the bank,
 * remark, memo and the current admin's name, to Client.Remit, then reports success with a link to
 * the client's page or reports failure. Unlike the payment page, no balance check comes before the
 * call.
 */
using System;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public class AddRemit : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected System.Web.UI.WebControls.TextBox TxtClientName;
        protected System.Web.UI.WebControls.TextBox TxtBalance;
        protected DradeZo.Framework.Controls.DatePicker DpkReceiptDate;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrReceiptDate;
        protected DradeZo.Framework.Controls.RegexValidator VdateReceiptDate;
        protected System.Web.UI.WebControls.TextBox TxtMoney;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrMoney;
        protected DradeZo.Framework.Controls.RegexValidator VmoneyMoney;
        protected System.Web.UI.WebControls.TextBox TxtBank;
        protected System.Web.UI.WebControls.TextBox TxtRemark;
        protected System.Web.UI.WebControls.TextBox TxtMemo;
        protected System.Web.UI.WebControls.HiddenField HdnClientId;
        protected System.Web.UI.WebControls.Button TxtSave;
        protected System.Web.UI.WebControls.Button BtnCancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                var clientId = RequestInt32("ClientID");
                ShowInitialize(clientId);
            }
        }

        protected void ShowInitialize(int clientId)
        {
            // TxtSave_Click reads the client id from this hidden field, not from the query string,
            // so it must be set on first load.
            HdnClientId.Value = clientId.ToString();
            ClientInfo clientInfo = Client.GetClientById(clientId);
            if (!clientInfo.IsNull)
            {
                TxtClientName.Text = clientInfo.ClientName;
                TxtBalance.Text = clientInfo.Balance.ToString();
            }
            else
            {
                WriteErrMsg("未找到该客户的相关信息!", "ClientManage.aspx");
            }
        }

        protected void TxtSave_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                var clientId = DataConverter.CLng(HdnClientId.Value);
                decimal money = DataConverter.CDecimal(TxtMoney.Text);
                // The amount and date texts are converted only after the page validators have
                // passed Page.IsValid.
                DateTime receiptDate = DataConverter.CDate(DpkReceiptDate.Text);
                string bank = TxtBank.Text;
                string remark = TxtRemark.Text;
                bool result = Client.Remit(clientId, money, receiptDate, bank, remark, PEContext.Current.Admin.AdminName,
                                           TxtMemo.Text);
                if (result)
                {
                    // On success the link goes back to the client page with the same InfoType=3
                    // parameter that the payment page uses.
                    WriteSuccessMsg("添加银行汇款成功！", "ClientShow.aspx?ClientID=" + clientId + "&InfoType=3");
                }
                else
                {
                    // On failure the return URL passed is empty.
                    WriteErrMsg("添加银行汇款失败！", "");
                }
            }
        }

        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            // Cancel returns to the client's page using the id kept in the hidden field.
            ResponseRedirect("ClientShow.aspx?ClientID=" + HdnClientId.Value);
        }
    }
}
