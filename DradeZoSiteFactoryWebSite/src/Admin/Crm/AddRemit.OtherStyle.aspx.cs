/*
 * Records a bank remittance into a client's account. The first load shows the client's name and
 * balance for the ClientID query value and keeps the id in a hidden field. Save sends the amount,
 * receipt date, bank, remark, memo and current admin name to Client.Remit. It then shows either a
 * success page that leads to the client's details or an error.
 */
using System;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    /// <summary>
    /// 客户汇款页。
    /// </summary>
    public class AddRemit : AdminPage
    {
        protected ExtendedSiteMapPath SmpNavigator;
        protected TextBox TxtClientName;
        protected TextBox TxtBalance;
        protected DatePicker DpkReceiptDate;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrReceiptDate;
        protected DateValidator VdateReceiptDate;
        protected TextBox TxtMoney;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrMoney;
        protected MoneyValidator VmoneyMoney;
        protected TextBox TxtBank;
        protected TextBox TxtRemark;
        protected TextBox TxtMemo;
        protected HiddenField HdnClientId;
        protected Button TxtSave;
        protected Button BtnCancel;

        /// <summary>
        /// 加载页面。
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The form is filled only on the first request, so postbacks do not overwrite what the
            // admin typed.
            if (!Page.IsPostBack)
            {
                int clientId = RequestInt32("ClientID");
                ShowInitialize(clientId);
            }
        }

        /// <summary>
        /// 显示数据。
        /// </summary>
        protected void ShowInitialize(int clientId)
        {

            // Save and Cancel read the client id from this hidden field because they run on
            // postbacks.
            HdnClientId.Value = clientId.ToString();
            ClientInfo clientInfo = Bll.Crm.Client.GetClientById(clientId);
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
            if (!Page.IsValid) return;
            int intClientId = DataConverter.CLng(HdnClientId.Value);
            decimal decimalMoney = DataConverter.CDecimal(TxtMoney.Text);
            // This runs only after Page.IsValid, so the required, date and money validators on the
            // page have already passed before the texts are converted.
            DateTime dateTimeReceiptDate = DataConverter.CDate(DpkReceiptDate.Text);
            string strBank = TxtBank.Text;
            string strRemark = TxtRemark.Text;
            bool blnIsSuccess = Bll.Crm.Client.Remit(intClientId, decimalMoney, dateTimeReceiptDate, strBank, strRemark, PEContext.Current.Admin.AdminName, TxtMemo.Text);
            if (blnIsSuccess)
            {
                // InfoType=3 is the same value the income and payment pages pass when they return
                // to ClientShow.aspx.
                WriteSuccessMsg("添加银行汇款成功！", "ClientShow.aspx?ClientID=" + intClientId + "&InfoType=3");
            }
            else
            {
                WriteErrMsg("添加银行汇款失败！", "");
            }
        }

        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            ResponseRedirect("ClientShow.aspx?ClientID=" + HdnClientId.Value);
        }
    }
}
