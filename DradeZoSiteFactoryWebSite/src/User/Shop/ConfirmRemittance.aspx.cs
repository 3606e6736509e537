/*
 * Lets a member record a bank remittance, either in general or against one order. The first
 * request checks permission and then fills the form: user and client names, the balance due on the
 * requested order, the enabled banks and the member's unpaid orders. On submit, the entered amount
 * is spread over the checked orders in grid order. RemittanceOfOrder pays one order and returns
 * what is left for the next checked row, and any amount still left is booked as a deposit not tied
 * to an order. AddBankroolItem stores each payment as a paid fund record using the form's values,
 * and SendEMail informs the webmaster. Hidden fields carry the return URL, order id, order number
 * and success message from the first request to the postback.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Components.SmtpMail;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;
using BankrollItem = DradeZo.SiteFactory.Bll.Accessories.BankrollItem;
using Remittance = DradeZo.SiteFactory.Bll.Shop.Remittance;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    /// <summary>
    /// 会员提交汇款单
    /// </summary>
    public class ConfirmRemittance : DynamicPage
    {
        protected UserNavigation UserCenterNavigation;
        protected UserAccordionNavigation UserAccordionNavigation;
        protected HtmlForm form1;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected Localize Localize1;
        protected Localize Localize2;
        protected Label LblClientName;
        protected Localize Localize3;
        protected Label LblUserName;
        protected HtmlTableRow TrOrders;
        protected Literal Literal1;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvOrders;
        protected HtmlTable TableCalculateMoney;
        protected Localize Localize8;
        protected TextBox TxtDateAndTime;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrRemittanceDate;
        protected RegularExpressionValidator ValeDateAndTime;
        protected Localize Localize9;
        protected TextBox TxtMoney;
        protected Localize Localize10;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrMoney;
        protected CompareValidator ValcMoney;
        protected Localize Localize11;
        protected DropDownList DropBank;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValgBank;
        protected Localize Localize12;
        protected TextBox TxtRemark;
        protected Localize Localize14;
        protected CheckBox ChkSendMessageToMaster;
        protected Localize Localize15;
        protected Label LblMsg;
        protected Button BtnConfirmRemittance;
        protected Button BtnReturn;
        protected HiddenField HdnReturnUrl;
        protected HiddenField HdnOrderId;
        protected HiddenField HdnOrderNum;
        protected HiddenField HdnMemo;
        protected HiddenField HdnSuccessMessage;

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            var operatorInfo = PEContext.Current.User.PurviewInfo;
            // The permission check runs on every request, postbacks included, before anything
            // else.
            if (!UserPermissions.CheckPurview(CheckCode.权限点_前台_PC_会员达成汇款, operatorInfo))
            {
                WriteErrMsg(GetGlobalDynamicPage("User_Shop_ConfirmRemittance_ErrorPurview"));
            }

            if (!IsPostBack)
            {
                // The unpaid orders are loaded first so that the requested order can later be
                // moved to the top of the list.
                IList<OrderInfo> noPaymentorder = Order.GetNoPaymentOrderByUserName(PEContext.Current.User.UserName, false);

                Page.Title = GetGlobalDynamicPage("User_Shop_ConfirmRemittance_Page");
                int orderID = RequestInt32("OrderID");
                // A zero OrderID means a general remittance: the names come from the current user
                // and client records, and the return goes to the member home page.
                if (orderID == 0)
                {
                    LblUserName.Text = PEContext.Current.User.UserName;
                    ClientInfo clientInfo = Client.GetClientById(PEContext.Current.User.UserInfo.ClientId);
                    if (!clientInfo.IsNull)
                    {
                        LblClientName.Text = clientInfo.ClientName;
                    }
                    LblMsg.Text = GetGlobalDynamicPage("User_Shop_ConfirmRemittance_Msg");
                    HdnReturnUrl.Value = "../Default.aspx";
                    HdnSuccessMessage.Value = GetGlobalDynamicPage("User_Shop_ConfirmRemittance_SuccessMsg");
                }
                else
                {
                    RemittanceInfo remittanceInfo = Remittance.GetByOrderId(orderID);
                    // The remittance record must exist and belong to the current user; user names
                    // are compared ignoring case. The amount is prefilled with the unpaid balance,
                    // for example MoneyTotal 500 and MoneyReceipt 200 give "300.00".
                    if (!remittanceInfo.IsNull && string.Equals(remittanceInfo.UserName, PEContext.Current.User.UserName, StringComparison.OrdinalIgnoreCase))
                    {
                        LblClientName.Text = remittanceInfo.ClientName;
                        LblUserName.Text = remittanceInfo.UserName;
                        TxtMoney.Text = (remittanceInfo.MoneyTotal - remittanceInfo.MoneyReceipt).ToString("0.00");
                        HdnReturnUrl.Value = "ShowOrder.aspx?OrderId=" + remittanceInfo.OrderId.ToString();
                        HdnOrderId.Value = remittanceInfo.OrderId.ToString();
                        HdnOrderNum.Value = remittanceInfo.OrderNum;
                        HdnSuccessMessage.Value = GetGlobalDynamicPage("User_Shop_ConfirmRemittance_MsgAffirm");
                    }
                    else
                    {
                        WriteErrMsg(GetGlobalDynamicPage("User_Shop_ConfirmRemittance_NoFindOrderMsg"), "OrderList.aspx");
                    }
                    //将当前订单移至首位
                    for (int i = 0; i < noPaymentorder.Count; i++)
                    {
                        // The requested order swaps places with the first one. If it sat at index
                        // 3, the former first order moves to index 3, so the other orders do not
                        // keep their order.
                        if (noPaymentorder[i].OrderId == orderID)
                        {
                            if (i == 0)
                                break;
                            OrderInfo temp = noPaymentorder[0];
                            noPaymentorder[0] = noPaymentorder[i];
                            noPaymentorder[i] = temp;
                            break;
                        }
                    }
                }
                // The remittance time defaults to now, in the yyyy-MM-dd HH:mm format.
                TxtDateAndTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                IList<BankInfo> bankinfo = Bank.GetListByEnabled();
                string defaultMemo = string.Empty;
                // Bank names serve as both item text and value. When several banks are flagged
                // IsDefault the last one is selected, and with none the empty string is passed to
                // SetSelectedIndexByValue.
                foreach (BankInfo bank in bankinfo)
                {
                    DropBank.Items.Add(bank.BankName);
                    if (bank.IsDefault)
                    {
                        defaultMemo = bank.BankName;
                    }
                }
                SetSelectedIndexByValue(DropBank, defaultMemo);

                // With no unpaid orders the order row is hidden and the grid is never bound.
                if (noPaymentorder.Count == 0)
                {
                    TrOrders.Visible = false;
                    return;
                }
                // HdnOrderId was set above, before this binding, so EgvOrders_RowDataBound can
                // lock the requested order's checkbox.
                EgvOrders.DataSource = noPaymentorder;
                EgvOrders.DataBind();
            }
        }

        /// <summary>
        /// Handles the Click event of the BtnReturn control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            DynamicResponseRedirect(HdnReturnUrl.Value);
        }

        /// <summary>
        /// Handles the Click event of the BtnConfirmRemittance control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected void BtnConfirmRemittance_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                decimal money = DataConverter.CDecimal(TxtMoney.Text);



                if (EgvOrders.SelectList.Length != 0)
                {
                    // count tracks how many checked rows are still waiting, so the loop can stop
                    // after the last one.
                    string[] arrOrderID = EgvOrders.SelectList.ToString().Split(',');
                    int count = arrOrderID.Length;
                    // Rows are walked in display order, so the order moved to the top is paid
                    // first. Each row's amounts come from its LblMoneyTotal and LblMoneyReceipt
                    // labels, and its order number from cell 1.
                    for (int i = 0; i < EgvOrders.Rows.Count; i++)
                    {
                        GridViewRow gr = EgvOrders.Rows[i];
                        var chkSelect = (CheckBox)gr.FindControl("CheckBoxButton");
                        if (chkSelect.Checked)
                        {
                            int orderId = DataConverter.CLng(EgvOrders.DataKeys[gr.RowIndex].Value);
                            string orderNum = gr.Cells[1].Text;

                            var lblReceiveMoney = (Label)gr.FindControl("LblMoneyTotal");
                            var lblReceivedMoney = (Label)gr.FindControl("LblMoneyReceipt");
                            decimal receiveMoney = DataConverter.CDecimal(lblReceiveMoney.Text);
                            decimal receivedMoney = DataConverter.CDecimal(lblReceivedMoney.Text);

                            count--;
                            money = RemittanceOfOrder(money, receiveMoney, receivedMoney, orderId, orderNum);
                            // Example: 800 is entered and two checked orders owe 300 and 600. The
                            // first receives 300 and leaves 500; the second receives 500 and
                            // returns 0, which ends the loop.
                            if (count == 0 || money == 0)
                                break;
                        }
                    }

                }
                //添加财务记录表
                if (money > 0)
                {
                    string memo = GetGlobalDynamicPage("User_Shop_ConfirmRemittance_RemitMsg").Replace("{$UserName}", PEContext.Current.User.UserName);
                    if (AddBankroolItem(money, 0, memo))
                        SendEMail(memo);
                }


                // The message and the return URL are the ones stored in the hidden fields on the
                // first request.
                WriteSuccessMsg(HdnSuccessMessage.Value, AppendUrl(HdnReturnUrl.Value));

            }

        }

        /// <summary>
        /// 订单汇款
        /// </summary>
        private decimal RemittanceOfOrder(decimal money, decimal moneyTotal, decimal moneyReceipt, int orderId, string orderNum)
        {
            // A zero amount creates no record and passes zero on.
            if (money == 0)
                return 0;//汇款完成，退出当前方法

            decimal actualPay;
            decimal residueMoney = 0;

            // The order's due amount is its total minus what was already received. If more money
            // is available, only the due amount is paid and the surplus is returned; otherwise all
            // the money is paid and 0 is returned. Example: 500 against 300 due pays 300 and
            // returns 200; 100 against 300 due pays 100 and returns 0.
            actualPay = moneyTotal - moneyReceipt;
            if (money > actualPay)
            {
                residueMoney = money - actualPay;//添加此次结清多余栏位
            }
            else
                actualPay = money;



            //添加财务记录表
            string memo = GetGlobalDynamicPage("User_Shop_ConfirmRemittance_OrderRemit").Replace("{$OrderNum}", orderNum);
            // Mail goes only when the record was added and the member chose to notify the
            // webmaster.
            if (AddBankroolItem(actualPay, orderId, memo))
                if (ChkSendMessageToMaster.Checked)
                    SendEMail(memo);
            return residueMoney;
        }

        /// <summary>
        /// 发送E-mail
        /// </summary>
        private void SendEMail(string memo)
        {
            string toAddress = SiteConfig.SiteInfo.WebmasterEmail;
            // Without a webmaster address nothing is sent. The mail uses the user name as sender
            // name, the memo as subject and the remark as body, with the member's email as
            // reply-to.
            if (!string.IsNullOrEmpty(toAddress))
            {
                new SmtpMailSender
                {
                    FromName = PEContext.Current.User.UserName,
                    Subject = memo,
                    MailBody = TxtRemark.Text.Trim(),
                    MailToAddressList = { new System.Net.Mail.MailAddress(toAddress) },
                    ReplyTo = new System.Net.Mail.MailAddress(PEContext.Current.User.UserInfo.Email)
                }.Send();
            }
        }

        /// <summary>
        /// 添加财务记录表
        /// </summary>
        private bool AddBankroolItem(decimal payMoney, int orderId, string memo)
        {
            // Returns the result of BankrollItem.Add, which decides whether the callers send mail.
            // The bank is the selected bank name, the client name comes from the label, the date
            // is parsed from the text box, and the status is Paid; the currency and money type are
            // fixed codes.
            return BankrollItem.Add(new BankrollItemInfo
            {
                Bank = DropBank.SelectedValue,
                ClientId = PEContext.Current.User.UserInfo.ClientId,
                ClientName = LblClientName.Text,//收款人
                CurrencyType = 1,
                DateAndTime = DataConverter.CDate(TxtDateAndTime.Text.Trim()),
                Inputer = PEContext.Current.User.UserName,
                IP = Request.UserHostAddress,
                LogTime = DateTime.Now,
                Money = payMoney,
                MoneyType = 2,
                OrderId = orderId,
                UserName = PEContext.Current.User.UserName,
                Remark = TxtRemark.Text.Trim(),
                Status = BankrollItemStatus.Paid,
                Memo = memo
            });
        }

        /// <summary>
        /// 行数据绑定
        /// </summary>
        protected void EgvOrders_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var orderInfo = (OrderInfo)e.Row.DataItem;
                // The order named in the query string is pre-checked and disabled, so it is always
                // included in the payment.
                if (orderInfo.OrderId == DataConverter.CLng(HdnOrderId.Value))
                {
                    var chk = ((CheckBox)(e.Row.FindControl("CheckBoxButton")));
                    chk.Checked = true;
                    chk.Enabled = false;
                }
            }
        }

        /// <summary>
        /// 数据绑定完成
        /// </summary>
        protected void EgvOrders_DataBound(object sender, EventArgs e)
        {
            // The calculation table appears only when the grid has more than one order row.
            if (EgvOrders.Rows.Count > 1)
            {
                TableCalculateMoney.Visible = true;
            }
        }
    }
}
