/*
 * Records other income for a CRM client. On first load, the query-string client id goes into a
 * hidden field and the client's name and balance are shown, or an error is written if no client is
 * found. On save, that hidden id, the parsed amount, remark and memo go to Client.Income, and
 * success adds a client history entry before linking back to the client's page.
 */
using System;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Model;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class AddIncome : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request reads the query string; postbacks rely on the hidden field
            // set in ShowInitialize.
            if (!Page.IsPostBack)
            {
                int clientId = RequestInt32("ClientID");
                ShowInitialize(clientId);
            }
        }

        protected void ShowInitialize(int clientId)
        {
            HdnClientId.Value =clientId.ToString();
            ClientInfo info = Client.GetClientById(clientId);
            if (!info.IsNull)
            {
                TxtClientName.Text = info.ClientName;
                TxtBalance.Text = info.Balance.ToString();
            }
            else
            {
                WriteErrMsg("<li>未找到该客户的相关信息!</li>", "ClientManage.aspx");
            }
        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                int clientId = DataConverter.CLng(HdnClientId.Value);
                decimal money = DataConverter.CDecimal(TxtMoney.Text);
                string itemName = TxtRemark.Text;
                // The current admin's name is passed along, and history is written only when
                // Income returns true.
                bool result = Client.Income(clientId, money, itemName, PEContext.Current.Admin.AdminName, TxtMemo.Text);
                if (result)
                {
                    ClientHistory.AddClientHistory(clientId, "添加客户收入", "收入金额："+TxtMoney.Text+"元,备注："+TxtMemo.Text);
                    WriteSuccessMsg("添加客户其它收入成功！", "ClientShow.aspx?ClientID=" + clientId + "&InfoType=3");
                }
                else
                {
                    WriteErrMsg("<li>添加客户其它收入失败！</li>", "");
                }
            }

        }

        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            ResponseRedirect("ClientShow.aspx?ClientID=" + HdnClientId.Value);
        }
    }
}
