/*
 * Records a bank remittance from the admin side in one of three modes, chosen by the Action query
 * value: confirm an existing bankroll item, credit a user ("income"), or pay a given order.
 * Page_Load fills the bank list, the order grid and the form for that mode, and hidden fields and
 * ViewState carry the order, user, client, return URL and bankroll item into the save postback. On
 * save, the entered amount is spread over the checked orders in grid order. Each paid order gets a
 * remittance record, bankroll entries and optional notices. Any leftover goes to the user's
 * account by a route that depends on the mode, and success and error text collects in two
 * StringBuilders shown at the end.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Text;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
	public class RemittanceAdd : AdminPage
	{
		/// <summary>
		/// Page_Load sets this on every request, including postbacks, so the click handlers and
		/// helpers can read the mode because Page_Load runs before control events.
		/// </summary>
		private string m_Action;

		protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
		protected Label lblTitle;
		protected HtmlGenericControl TbodyClient;
		protected Label LblClientName;
		protected HiddenField HdnClientId;
		protected Label LblUserName;
		protected HtmlGenericControl TbodyPaymentContext;
		protected HtmlTableRow TrPaymentContext;
		protected DradeZo.Framework.Controls.ExtendedGridView EgvOrders;
		protected HtmlTable TableCalculateMoney;
		protected DradeZo.Framework.Controls.DatePicker DpkRemittanceDate;
		protected DradeZo.Framework.Controls.RequiredFieldValidator ValrRemittanceDate;
		protected DradeZo.Framework.Controls.DateValidator VdateRemittanceDate;
		protected TextBox TxtMoney;
		protected DradeZo.Framework.Controls.RequiredFieldValidator ValrMoney;
		protected DradeZo.Framework.Controls.MoneyValidator VmoneyMoney;
		protected HtmlGenericControl TbodyOption;
		protected CheckBox ChkResidualMoney;
		protected CheckBox ChkPoint;
		protected TextBox TxtPoint;
		protected DradeZo.SiteFactory.ModelControls.ShowPointName ShowPointName2;
		protected DradeZo.SiteFactory.ModelControls.ShowPointName ShowPointName1;
		protected RegularExpressionValidator ValrPoint;
		protected DropDownList DropBank;
		protected DradeZo.Framework.Controls.RequiredFieldValidator ValgBank;
		protected TextBox TxtRemark;
		protected DradeZo.SiteFactory.WebSite.Controls.Shop.SendMessageOfOrder SendMessageOfOrder1;
		/// <summary>
		/// These hidden fields are the only carriers of admin name, user, return URL and current
		/// order between the first render and the save postback; the save path reads them rather
		/// than re-querying.
		/// </summary>
		protected HiddenField HdnAdminName;
		protected HiddenField HdnUserId;
		protected HiddenField HdnReturnUrl;
		protected HiddenField HdnOrderId;
		protected DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSaveRemittance;
		protected Button BtnReturn;

		protected void Page_Load(object sender, EventArgs e)
		{
			m_Action = RequestString("Action");
			if (!this.IsPostBack)
			{
				this.InitDropBank();
				// The unknown-action case renders only the bank list, with an empty grid and no
				// order, user or client data.
				switch (m_Action.ToLower())
				{
					case "confirm":
						int bankrollItemID = RequestInt32("ItemID");
						BankrollItemInfo bankrolItemlItemInfo = BankrollItem.GetBankrollItemById(bankrollItemID);
						// When the item is missing the page stops here with only the bank list
						// filled, and nothing is put in ViewState.
						if (bankrolItemlItemInfo.IsNull)
						{
							break;
						}
						// This must be stored before InitControls, because its confirm branch
						// casts this ViewState entry and reads the client and user from it.
						this.ViewState["BankrollItemInfo"] = bankrolItemlItemInfo;
						HdnOrderId.Value = bankrolItemlItemInfo.OrderId.ToString();
						this.InitControls(bankrolItemlItemInfo.OrderId);
						TxtMoney.Text = bankrolItemlItemInfo.Money.ToString("0.00");
						DpkRemittanceDate.Text = bankrolItemlItemInfo.DateAndTime.Value.ToString("yyyy-MM-dd");
						BasePage.SetSelectedIndexByValue(DropBank, bankrolItemlItemInfo.Bank);
						TxtRemark.Text = "确认汇款";
						ChkResidualMoney.Enabled = false;
						break;
					case "income":
						int userId = RequestInt32("UserID");
						UserInfo userInfo = Users.GetUserById(userId);
						// The income mode binds the user's unpaid orders directly and never calls
						// InitControls, so HdnOrderId stays empty and no row is preselected.
						EgvOrders.DataSource = Order.GetNoPaymentOrderByUserName(userInfo.UserName, true);
						EgvOrders.DataBind();
						TbodyClient.Visible = false;
						ChkResidualMoney.Enabled = false;
						LblUserName.Text = userInfo.UserName;
						HdnUserId.Value = userInfo.UserId.ToString();
						DpkRemittanceDate.Text = DateTime.Today.ToString("yyyy-MM-dd");
						HdnReturnUrl.Value = "../User/UserShow.aspx?UserID=" + RequestInt32("UserID");
						break;
					// Order mode delegates all form filling to InitControls. HdnOrderId is set
					// first so the row binding can preselect this order.
					case "order":
						int orderId = RequestInt32("OrderID");
						HdnOrderId.Value = orderId.ToString();
						InitControls(orderId);
						break;
					default: break;
				}
			}
		}

		/// <summary>
		/// 初始化下拉菜单
		/// </summary>
		private void InitDropBank()
		{
			var listDropBank = Bank.GetListByEnabled();
			string defaultSelectedItem = string.Empty;

			// Items are added by text only, so each item's value equals its BankShortName;
			// RemittanceOfOrder later stores SelectedValue and the other paths store the selected
			// text, which are the same string.
			foreach (var dropBank in listDropBank)
			{
				DropBank.Items.Add(dropBank.BankShortName);
				if (dropBank.IsDefault)
				{
					defaultSelectedItem = dropBank.BankShortName;
				}
			}
			// If several banks are default the last one wins; if none is, the selection call is
			// made with an empty string.
			BasePage.SetSelectedIndexByValue(DropBank, defaultSelectedItem);
		}

		/// <summary>
		/// 初始化页面控件
		/// </summary>
		/// <param name="orderId"></param>
		private void InitControls(int orderId)
		{
			//基本控件赋值
			HdnAdminName.Value = PEContext.Current.Admin.AdminName;
			// This stays empty when the order has no remittance data, and that sends the code into
			// the single-order branch further down.
			string selectUserName = string.Empty;

			// The confirm path takes this branch. It relies on ViewState
			// "BankrollItemInfo" having been stored before the call.
			if (string.Compare(m_Action, "confirm", true) == 0)
			{
				//新建资金明细中银行汇款记录对应订单
				BankrollItemInfo bankrollItemInfo = (BankrollItemInfo)ViewState["BankrollItemInfo"];
				ClientInfo clientInfo = Client.GetClientById(bankrollItemInfo.ClientId);
				LblClientName.Text = clientInfo.ClientName;
				LblUserName.Text = bankrollItemInfo.UserName;
				UserInfo userInfo = Users.GetUsersByUserName(bankrollItemInfo.UserName);
				selectUserName = bankrollItemInfo.UserName;
				ViewState["Email"] = userInfo.Email;
				HdnUserId.Value = userInfo.UserId.ToString();
				HdnClientId.Value = bankrollItemInfo.ClientId.ToString();
				lblTitle.Text = "确认汇款信息";
				HdnReturnUrl.Value = "../User/BankrollItemList.aspx";
			}
			else
			{
				
				// In the non-confirm branch this lookup decides everything: a found record fills
				// the client, user, outstanding amount and return URL, and a null record shows an
				// error linking to OrderList.aspx.
				RemittanceInfo remittanceInfo = Remittance.GetByOrderId(orderId);
				if (!remittanceInfo.IsNull)
				{
					LblClientName.Text = remittanceInfo.ClientName;
					LblUserName.Text = remittanceInfo.UserName;
					selectUserName = remittanceInfo.UserName;
					// The amount is prefilled with what is still owed, e.g. total 300.00 minus
					// received 100.00 gives "200.00".
					TxtMoney.Text = (remittanceInfo.MoneyTotal - remittanceInfo.MoneyReceipt).ToString("0.00");
					DpkRemittanceDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
					ViewState["Email"] = remittanceInfo.Email;
					HdnClientId.Value = remittanceInfo.ClientId.ToString();
					ShopConfig shopConfig = SiteConfig.ShopConfig;
					// Points are the order total divided by the shop's money-per-point setting,
					// rounded down: a total of 250 with a setting of 100 gives 2.
					TxtPoint.Text = decimal.Floor(remittanceInfo.MoneyTotal / shopConfig.MoneyPresentPoint).ToString();
					HdnReturnUrl.Value = "OrderManage.aspx?OrderID=" + orderId;
				}
				else
				{
					this.WriteErrMsg("找不到指定的订单或者此订单已经付清！", "OrderList.aspx");
				}
			}

			IList<OrderInfo> listOrderInfo = new List<OrderInfo>();

			// Only a non-confirm request with a known user lists all of that user's unpaid orders;
			// confirm mode, or no user name, falls to the single-order list below.
			if (!string.IsNullOrEmpty(selectUserName) && string.Compare(m_Action, "confirm", true) != 0)
			{
				listOrderInfo = Order.GetNoPaymentOrderByUserName(selectUserName, true);
				if (orderId > 0)
				{
					// Swaps the current order to the first slot so it is paid first in the save
					// loop, e.g. [A, B, C] with C current becomes [C, B, A]. The order of the
					// other entries is not preserved.
					for (int i = 0; i < listOrderInfo.Count; i++)
					{
						//把正在处理的订单放在第一个，使其指向明确
						if (listOrderInfo[i].OrderId == orderId)
						{
							if (i == 0)
							{ break; }
							else
							{
								OrderInfo namert = listOrderInfo[0];
								listOrderInfo[0] = listOrderInfo[i];
								listOrderInfo[i] = namert;
								break;
							}
						}
					}
				}
			}
			else
			{
                // With one order only, the residual checkbox is cleared and the notices are set so
                // that only the order's contact gets an email.
                listOrderInfo.Add(Order.GetOrderById(DataConverter.CLng(HdnOrderId.Value)));
				ChkResidualMoney.Checked = false;
				SendMessageOfOrder1.SendEmailToContacter = true;
				SendMessageOfOrder1.SendEmailToUser = false;
				SendMessageOfOrder1.SendMessageToUser = false;
				SendMessageOfOrder1.SendSmsToUser = false;
			}

			EgvOrders.DataSource = listOrderInfo;
			EgvOrders.DataBind();
		}

		/// <summary>
		/// 邮局汇款
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void BtnSaveRemittance_Click(object sender, EventArgs e)
		{
			if (IsValid)
			{
				decimal money = DataConverter.CDecimal(TxtMoney.Text);
				int orderid = DataConverter.CLng(HdnOrderId.Value);
				// A zero or unparseable amount stops the save before any order or balance is
				// touched.
				if (money <= 0)
				{
					WriteErrMsg("请输入汇款金额！", "");
					return;
				}
				StringBuilder successMsgList = new StringBuilder();
				StringBuilder errMsgList = new StringBuilder();

				//得到选中的订单
				if (EgvOrders.SelectList.Length != 0)
				{
					// The count of selected orders comes from the comma-separated SelectList. It
					// is counted down as checked rows are met, so the code can tell which checked
					// row is the last selected one.
					string[] allOrder = EgvOrders.SelectList.ToString().Split(new Char[] { ',' });
					int totalOrder = allOrder.Length;

					for (int i = 0; i < EgvOrders.Rows.Count; i++)
					{
						GridViewRow row = EgvOrders.Rows[i];
						CheckBox CheckBoxButton = (CheckBox)row.FindControl("CheckBoxButton");
						if (CheckBoxButton.Checked)
						{
							int orderId = DataConverter.CLng(EgvOrders.DataKeys[row.RowIndex].Value);
							string orderNum = row.Cells[1].Text;
							Label LblMoneyTotal = (Label)row.FindControl("LblMoneyTotal");
							Label LblMoneyReceipt = (Label)row.FindControl("LblMoneyReceipt");
							decimal odMoneyTotal = DataConverter.CDecimal(LblMoneyTotal.Text);
							decimal odMoneyReceipt = DataConverter.CDecimal(LblMoneyReceipt.Text);
							// When the count reaches zero this row is the last selected order.
							// Only then is ChkResidualMoney consulted, and the loop ends after
							// this row.
							totalOrder--;
							bool isCheckResidualMoney = totalOrder == 0;
							// The returned leftover becomes the amount for the next order, e.g.
							// 250 against orders owing 200 and 100: the first takes 200 and leaves
							// 50, the second is paid 50 and returns 0, which stops the loop.
							money = RemittanceOfOrder(money, odMoneyTotal, odMoneyReceipt, orderId, orderNum, successMsgList, errMsgList, isCheckResidualMoney);
							if (isCheckResidualMoney || money <= 0)
							{
								break;
							}
						}
					}
				}

				// Whatever the orders did not absorb is credited according to the mode: confirm
				// settles the bankroll item, income writes a new bank record, and order mode only
				// raises the user's balance.
				if (money > 0)
				{
					if (string.Compare(m_Action, "confirm", true) == 0)
					{
						RemittanceOfUserMoney(money, successMsgList, errMsgList);
					}
					else if (string.Compare(m_Action, "income", true) == 0)
					{
						//给会员存款
						RemittanceOfUserMoneyIncome(money, successMsgList, errMsgList);
					}
					else
					{
						// This route adds the leftover to the balance without writing a bankroll
						// entry or any message, and does nothing if the user name does not
						// resolve.
						UserInfo userInfo = Users.GetUsersByUserName(LblUserName.Text);
						//加用户钱
						if (!userInfo.IsNull)
						{
							userInfo.Balance = userInfo.Balance + money;
							Users.Update(userInfo);
						}
					}
				}

				//赠送积分
				if (ChkPoint.Checked && !string.IsNullOrEmpty(LblUserName.Text))
				{
					// The point amount is whatever is in the box, which InitControls prefills in
					// order mode. A value that does not parse or is zero or negative awards
					// nothing.
					int point = DataConverter.CLng(TxtPoint.Text);
					if (point > 0)
					{
						if (Users.AddPoint(point, LblUserName.Text))
						{
							UserPointLog.Add(new DradeZo.SiteFactory.Model.UserManage.UserPointLogInfo()
								{
									Inputer = PEContext.Current.Admin.AdminName,
									IP = PEContext.Current.UserHostAddress,
									UserName = LblUserName.Text,
									LogTime = DateTime.Now,
									Remark = "银行汇款赠送" + SiteConfig.UserConfig.PointName,
									Memo = "",
									IncomePayOut = 1,
									Point = point
								});
						}
					}
				}
				//显示结果信息
				string errMsg = errMsgList.ToString();
				string successMsg = successMsgList.ToString();
				// Any success text makes the whole result a success page, with errors appended
				// after it. Only when nothing succeeded is the error page shown, and both return
				// to HdnReturnUrl.
				if (!string.IsNullOrEmpty(successMsg))
				{
					this.WriteSuccessMsg(successMsg + errMsg, HdnReturnUrl.Value);
					return;
				}
				this.WriteErrMsg(errMsg, HdnReturnUrl.Value);
			}
		}

		/// <summary>
		/// 给会员存储银行汇款
		/// </summary>
		/// <param name="money">汇款金额</param>
		/// <param name="successMsgList">成功信息记录</param>
		/// <param name="errMsgList">失败信息记录</param>
		private void RemittanceOfUserMoneyIncome(decimal money, StringBuilder successMsgList, StringBuilder errMsgList)
		{
			if (money > 0)
			{
				// The user comes from the label text and its balance is raised before the bankroll
				// record is written. If Users.Update returns false, nothing is added to either
				// message list.
				UserInfo userInfo = Users.GetUsersByUserName(LblUserName.Text);
				userInfo.Balance = userInfo.Balance + money;
				if (Users.Update(userInfo))
				{
					BankrollItemInfo bankrollItem = new BankrollItemInfo();
					bankrollItem.UserName = userInfo.UserName;
					bankrollItem.ClientId = userInfo.ClientId;
					bankrollItem.DateAndTime = DpkRemittanceDate.Date;
					bankrollItem.Money = money;
					bankrollItem.MoneyType = (int)BankrollItemEnumType.Bank;
					bankrollItem.CurrencyType = (int)(BankrollItemCurrencyType.RMB);
					bankrollItem.Bank = DropBank.SelectedItem.Text;
					bankrollItem.EBankId = 0;
					bankrollItem.PaymentId = 0;
					bankrollItem.OrderId = 0;
					bankrollItem.Remark = TxtRemark.Text.Trim();
					bankrollItem.LogTime = DateTime.Now;
					bankrollItem.Inputer = PEContext.Current.Admin.AdminName;
					bankrollItem.IP = PEContext.Current.UserHostAddress;
					// The return URL is changed here so the result page leads back to this user's
					// page.
					HdnReturnUrl.Value = "../User/UserShow.aspx?UserID=" + userInfo.UserId;
					if (BankrollItem.Add(bankrollItem))
					{
						successMsgList.Append("给会员添加银行汇款记录成功！<br />");
					}
					else
					{
						errMsgList.Append("向资金明细表中添加收入记录失败！<br />");
					}
				}
			}
		}

		/// <summary>
		/// 汇款付款
		/// </summary>
		/// <param name="money"></param>
		/// <param name="successMsgList"></param>
		/// <param name="errMsgList"></param>
		private void RemittanceOfUserMoney(decimal money, StringBuilder successMsgList, StringBuilder errMsgList)
		{
			string backStr = string.Empty;
			IEncourageStrategy<decimal> userMoney = new UserMoney();
			// The credit goes to the user in HdnUserId, which the confirm branch of InitControls
			// filled from the stored bankroll item.
			if (userMoney.IncreaseForUsers(HdnUserId.Value, money, "汇款确认", false, "汇款确认"))
			{
				successMsgList.Append("汇款已确认，款项已打入账号中！");
				BankrollItemInfo bankrollItemInfo = (BankrollItemInfo)ViewState["BankrollItemInfo"];
				// The notice text is built before the item is overwritten, so it quotes the
				// originally reported date, bank and amount, not the values entered on this form.
				backStr = "于" + bankrollItemInfo.DateAndTime.Value.ToShortDateString() + "通过" + bankrollItemInfo.Bank + "存入的" + bankrollItemInfo.Money.ToString("0.00") + "元汇款已经确认，并已打入您的账号中，请查收！";

				bankrollItemInfo.Remark = TxtRemark.Text;
				bankrollItemInfo.Memo = backStr;
				bankrollItemInfo.Inputer = PEContext.Current.Admin.AdminName;
				// The stored item is reused, so this update changes the existing bankroll record
				// to the form's date, the credited amount and Pass status rather than adding a new
				// record.
				bankrollItemInfo.DateAndTime = DpkRemittanceDate.Date;
				bankrollItemInfo.Status = BankrollItemStatus.Pass;
				bankrollItemInfo.Money = money;

				BankrollItem.Update(bankrollItemInfo);

				//是否发送信息
				if (SendMessageOfOrder1.NeedSendMessage)
				{
					// One notice is shared by the internal message, email and SMS channels, and
					// each channel's outcome text is added to the page result.
					AbstractOperationOfOrder AbOperationOfOrder = new CommonSend("汇款确认通知", backStr, "汇款确认成功！");
					if (SendMessageOfOrder1.SendMessageToUser)
					{
						AbstractMessageOfOrder MsgOfOrder = new MessageOfOrder(HdnAdminName.Value, bankrollItemInfo.UserName);
						MsgOfOrder.Implementor = AbOperationOfOrder;
						MsgOfOrder.Send();
						successMsgList.Append(MsgOfOrder.SuccessMsgList);
						errMsgList.Append(MsgOfOrder.ErrMsgList);
					}
					if (SendMessageOfOrder1.SendEmailToUser)
					{
						AbstractMessageOfOrder EmailOfOrder = new EmailOfOrder(bankrollItemInfo.UserName);
						EmailOfOrder.Implementor = AbOperationOfOrder;
						EmailOfOrder.Send();
						successMsgList.Append(EmailOfOrder.SuccessMsgList);
						errMsgList.Append(EmailOfOrder.ErrMsgList);
					}
					if (SendMessageOfOrder1.SendSmsToUser)
					{
						ContacterInfo contacter = Contacter.GetContacterByUserName(bankrollItemInfo.UserName);
						string SendPhone = contacter.Mobile;
						if (string.IsNullOrEmpty(SendPhone))
						{
							SendPhone = contacter.Phs;
						}
						AbstractMessageOfOrder SmsOfOrder = new SmsOfOrder("管理员ID：" + PEContext.Current.Admin.AdministratorInfo.AdminId, SendType.SendToUser, SendPhone);
						SmsOfOrder.Implementor = AbOperationOfOrder;
						SmsOfOrder.Send();
						successMsgList.Append(SmsOfOrder.SuccessMsgList);
						errMsgList.Append(SmsOfOrder.ErrMsgList);
					}
				}
			}
			else
			{
				errMsgList.Append("汇款确认失败，款项未打入账号中！");
			}
		}

		/// <summary>
		/// 汇款支付
		/// </summary>
		/// <param name="money"></param>
		/// <param name="moneyTotal"></param>
		/// <param name="moneyReceipt"></param>
		/// <param name="orderId"></param>
		/// <param name="orderNum"></param>
		/// <param name="successMsgList"></param>
		/// <param name="errMsgList"></param>
		/// <returns></returns>
		private decimal RemittanceOfOrder(decimal money, decimal moneyTotal, decimal moneyReceipt, int orderId, string orderNum, StringBuilder successMsgList, StringBuilder errMsgList, bool checkResidualMoney)
		{
			bool succeed;
			decimal odMoney;
			decimal residualMoney = 0;
			// The amount owed on the order is its total minus what was already received.
			odMoney = moneyTotal - moneyReceipt;
			// The full amount is paid and the rest carried on only when the remittance covers what
			// is owed, and the order is either not the last selected one or ChkResidualMoney is
			// checked. Otherwise the whole remittance is booked to this order and the residual
			// stays 0. For example, 500 against 200 owed on the last order with the box unchecked
			// records 500 and returns 0.
			if (money >= odMoney && (!checkResidualMoney || ChkResidualMoney.Checked))
			{
				residualMoney = money - odMoney;
			}
			else
			{
				odMoney = money;
			}
			//汇款记录
			RemittanceInfo remittanceInfo = new RemittanceInfo();

			remittanceInfo.OrderId = orderId;
			remittanceInfo.ClientId = DataConverter.CLng(HdnClientId.Value);
			remittanceInfo.Money = odMoney;
			remittanceInfo.UserName = LblUserName.Text;
			remittanceInfo.RemittanceData = DataConverter.CDate(DpkRemittanceDate.Text);
			remittanceInfo.Bank = DropBank.SelectedValue;

			succeed = Remittance.Add(remittanceInfo);
			if (succeed)
			{
				successMsgList.Append("<br />订单").Append(orderNum).Append("汇款支付成功！");

				//改变资金明细表记录
				if (string.Compare(m_Action, "confirm", true) == 0)
				{
					// In confirm mode the existing bankroll item is rewritten with this order's
					// amount and marked Pass instead of adding a new income entry. This runs
					// before the payout entry below, so the amount is still positive here.
					BankrollItemInfo bankrollItem = (BankrollItemInfo)ViewState["BankrollItemInfo"];
					bankrollItem.DateAndTime = DpkRemittanceDate.Date;
					bankrollItem.Money = remittanceInfo.Money;
					bankrollItem.OrderId = 0;
					bankrollItem.Remark = TxtRemark.Text;
					bankrollItem.Status = BankrollItemStatus.Pass;
					bankrollItem.Memo = string.Empty;
					BankrollItem.Update(bankrollItem);
				}
				else
				{
					// In the other modes a separate income entry records the money coming in
					// before the payout entry is written.
					AddBankroll(remittanceInfo, (int)BankrollItemOpType.Income, HdnAdminName.Value, TxtRemark.Text);
				}
				//加到资金明细中
				AddBankroll(remittanceInfo, (int)BankrollItemOpType.PayOut, HdnAdminName.Value, "支付订单费用，订单号：" + orderNum);

				//发送消息
				if (SendMessageOfOrder1.NeedSendMessage)
				{

					OrderInfo orderInfo = Order.GetOrderById(orderId);
					string recipient = string.Empty;
					string email = string.Empty;
					// Math.Abs is needed because the payout AddBankroll call above can negate
					// remittanceInfo.Money in place.
					string orderMoney = Math.Abs(remittanceInfo.Money).ToString("0.00");
					StringBuilder orderSb = new StringBuilder();
					ShowOrderDetail sodOrder = (ShowOrderDetail)this.Page.LoadControl("~/Controls/ShowOrderDetail.ascx");
					sodOrder.ShowInfo(orderInfo);
					orderSb.Append(sodOrder.OrderDetailHtml);
					string orderStr = orderSb.ToString();
					if (!orderInfo.IsNull)
					{
						recipient = orderInfo.UserName;
						email = orderInfo.Email;
					}

					if (SendMessageOfOrder1.SendMessageToUser)
					{
						AbstractMessageOfOrder MsgOfOrder = new MessageOfOrder(HdnAdminName.Value, recipient);
						MsgOfOrder.Implementor = new ReceiptMoney(orderInfo, orderStr, remittanceInfo.Bank, orderMoney);
						MsgOfOrder.Send();
						successMsgList.Append(MsgOfOrder.SuccessMsgList);
						errMsgList.Append(MsgOfOrder.ErrMsgList);
					}

					if (SendMessageOfOrder1.SendEmailToUser)
					{
						AbstractMessageOfOrder EmailOfOrder = new EmailOfOrder(recipient);
						EmailOfOrder.Implementor = new ReceiptMoney(orderInfo, orderStr, remittanceInfo.Bank, orderMoney);
						EmailOfOrder.Send();
						successMsgList.Append(EmailOfOrder.SuccessMsgList);
						errMsgList.Append(EmailOfOrder.ErrMsgList);
					}
					if (SendMessageOfOrder1.SendEmailToContacter)
					{
						AbstractMessageOfOrder EmailOfOrder = new EmailOfOrder(SendType.SendToContacter, email);
						EmailOfOrder.Implementor = new ReceiptMoney(orderInfo, orderStr, remittanceInfo.Bank, orderMoney);
						EmailOfOrder.Send();
						successMsgList.Append(EmailOfOrder.SuccessMsgList);
						errMsgList.Append(EmailOfOrder.ErrMsgList);
					}
					if (SendMessageOfOrder1.SendSmsToUser)
					{
						AbstractMessageOfOrder SmsOfOrder = new SmsOfOrder("管理员ID：" + PEContext.Current.Admin.AdministratorInfo.AdminId, SendType.SendToUser, orderInfo);
						SmsOfOrder.Implementor = new ReceiptMoney(orderInfo, string.Empty, remittanceInfo.Bank, orderMoney);
						SmsOfOrder.Send();
						successMsgList.Append(SmsOfOrder.SuccessMsgList);
						errMsgList.Append(SmsOfOrder.ErrMsgList);
					}

					if (SendMessageOfOrder1.SendSmsToContacter)
					{
						AbstractMessageOfOrder SmsOfOrder = new SmsOfOrder("管理员ID：" + PEContext.Current.Admin.AdministratorInfo.AdminId, SendType.SendToContacter, orderInfo);
						SmsOfOrder.Implementor = new ReceiptMoney(orderInfo, string.Empty, remittanceInfo.Bank, orderMoney);
						SmsOfOrder.Send();
						successMsgList.Append(SmsOfOrder.SuccessMsgList);
						errMsgList.Append(SmsOfOrder.ErrMsgList);
					}
				}
			}
			else
			{
				errMsgList.Append("订单").Append(remittanceInfo.OrderNum).Append("汇款支付失败！");
			}

			return residualMoney;
		}

		/// <summary>
		/// Builds and saves one bankroll entry from a remittance. The branch taken depends on the
		/// numeric incomePayOut value, and that branch also decides whether the entry carries an
		/// order id or a bank name.
		/// </summary>
		private static void AddBankroll(RemittanceInfo remittanceInfo, int incomePayOut, string inputer, string remark)
		{
			BankrollItemInfo bankroll = new BankrollItemInfo();
			bankroll.ClientId = remittanceInfo.ClientId;
			bankroll.UserName = remittanceInfo.UserName;
			bankroll.CurrencyType = (int)(BankrollItemCurrencyType.RMB);
			if (incomePayOut == 2)
			{
				// This branch changes the caller's remittanceInfo as well as the new entry: a
				// positive amount such as 200 becomes -200, and a zero or negative amount is kept.
				remittanceInfo.Money = remittanceInfo.Money > 0 ? (-1 * remittanceInfo.Money) : remittanceInfo.Money;
				bankroll.MoneyType = (int)(BankrollItemEnumType.PayOrder);
				bankroll.OrderId = remittanceInfo.OrderId;
			}
			else
			{
				bankroll.Bank = remittanceInfo.Bank;
				bankroll.MoneyType = (int)(BankrollItemEnumType.Bank);
			}
			bankroll.Inputer = inputer;
			bankroll.LogTime = DateTime.Now;
			bankroll.DateAndTime = remittanceInfo.RemittanceData;
			bankroll.Money = remittanceInfo.Money;
			bankroll.Remark = remark;
			BankrollItem.Add(bankroll);
		}

		protected void BtnReturn_Click(object sender, EventArgs e)
		{
			ResponseRedirect(HdnReturnUrl.Value);
		}

		/// <summary>
		/// 绘制表格行
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void EgvOrders_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				OrderInfo orderInfo = (OrderInfo)e.Row.DataItem;
				// The row for the order being handled is checked and locked, so the save loop
				// always includes it.
				if (orderInfo.OrderId == DataConverter.CLng(HdnOrderId.Value))
				{
					CheckBox CheckBoxButton = (CheckBox)e.Row.FindControl("CheckBoxButton");
					CheckBoxButton.Checked = true;
					CheckBoxButton.Enabled = false;
				}
			}
		}

		protected void EgvOrders_DataBound(object sender, EventArgs e)
		{
			// The amount calculation table is shown only when there are at least two orders to
			// spread the money across.
			if (EgvOrders.Rows.Count > 1)
			{
				TableCalculateMoney.Visible = true;
			}
		}
}
}
