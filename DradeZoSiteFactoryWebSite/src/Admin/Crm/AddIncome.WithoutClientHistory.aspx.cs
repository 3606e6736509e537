/*
 * Records an extra income amount for one client. The first load fills the client's name and
 * balance from the ClientID query value and keeps that id in a hidden field. Save passes the
 * amount, remark, memo and current admin name to Client.Income, then reports success or failure.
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
	/// 客户其它收入页。
	/// </summary>
	public class AddIncome : AdminPage
	{
		protected ExtendedSiteMapPath SmpNavigator;
		protected TextBox TxtClientName;
		protected TextBox TxtBalance;
		protected TextBox TxtMoney;
		protected DradeZo.Framework.Controls.RequiredFieldValidator ValrMoney;
		protected MoneyValidator VmoneyMoney;
		protected TextBox TxtRemark;
		protected DradeZo.Framework.Controls.RequiredFieldValidator ValrRemark;
		protected TextBox TxtMemo;
		protected HiddenField HdnClientId;
		protected Button BtnSave;
		protected Button BtnCancel;

		/// <summary>
		/// 加载页面。
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			// Only the first request reads the query string and fills the form, so postbacks keep
			// the entered values and the hidden client id.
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

			// The id is stored before the lookup because Save and Cancel read it from this hidden
			// field on postback instead of from the query string.
			HdnClientId.Value = clientId.ToString();
			ClientInfo clientInfo = Bll.Crm.Client.GetClientById(clientId);
			if (!clientInfo.IsNull)
			{
				TxtClientName.Text = clientInfo.ClientName;
				TxtBalance.Text = clientInfo.Balance.ToString();
			}
			else
			{
				WriteErrMsg("<li>未找到该客户的相关信息!</li>", "ClientManage.aspx");
			}
		}

		/// <summary>
		/// 保存数据。
		/// </summary>
		protected void BtnSave_Click(object sender, EventArgs e)
		{
			if (!Page.IsValid) { return; }
			int intClientId = DataConverter.CLng(HdnClientId.Value);
			decimal decimalMoney = DataConverter.CDecimal(TxtMoney.Text);
			string strRemark = TxtRemark.Text;
			// The admin name from the current context is recorded with the income entry.
			bool blnIsSuccess = Bll.Crm.Client.Income(intClientId, decimalMoney, strRemark, PEContext.Current.Admin.AdminName, TxtMemo.Text);
			if (blnIsSuccess)
			{
				WriteSuccessMsg("添加客户其它收入成功！", "ClientShow.aspx?ClientID=" + intClientId + "&InfoType=3");
			}
			else
			{
				WriteErrMsg("<li>添加客户其它收入失败！</li>", "");
			}
		}

		/// <summary>
		/// 取消修改，转向列表页。
		/// </summary>
		protected void BtnCancel_Click(object sender, EventArgs e)
		{
			ResponseRedirect("ClientShow.aspx?ClientID=" + HdnClientId.Value);
		}
	}
}
