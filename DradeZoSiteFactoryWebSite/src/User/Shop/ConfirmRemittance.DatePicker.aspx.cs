/*
 * Shows the payment-application form to a signed-in user and records bank remittances for the
 * user's unpaid orders, or for their account balance. Page_Load checks permission. With no OrderID
 * in the query string, it treats the request as an account top-up. Otherwise it loads the
 * requested order, pre-fills the amount still owed and moves that order to the top of the grid. On
 * submit, BtnConfirmRemittance_Click spreads the entered amount over the checked orders in grid
 * order through RemittanceOfOrder. Any remainder is then stored as an unassigned record by
 * AddBankroolItem. The hidden fields carry the return URL, order id and success message from the
 * first load to the postback.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.Framework.Components.SmtpMail;
using System.Net.Mail;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    /// <summary>
    /// 申请付款页
    /// </summary>
    public class ConfirmRemittance : DynamicPage
    {
        protected HtmlForm form1;
        protected DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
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
        protected DradeZo.Framework.Controls.DatePicker DpkRemittanceDate;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrRemittanceDate;
        protected DradeZo.Framework.Controls.DateValidator VdateRemittanceDate;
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
        /// <summary>
        /// Set on the first load and read on postback: the Return button and the success message
        /// both redirect here.
        /// </summary>
        protected HiddenField HdnReturnUrl;
        /// <summary>
        /// Holds the order id from the query string, so EgvOrders_RowDataBound can lock that
        /// order's checkbox on.
        /// </summary>
        protected HiddenField HdnOrderId;
        protected HiddenField HdnOrderNum;
        protected HiddenField HdnMemo;
        /// <summary>
        /// Message shown after a successful submit; it differs between the top-up path and the
        /// order-payment path.
        /// </summary>
        protected HiddenField HdnSuccessMessage;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The permission check runs on every request, postbacks included, before any data is
            // loaded.
            UserPurviewInfo CurrentUserPurviewInfo = (UserPurviewInfo)PEContext.Current.User.PurviewInfo;
            if (!UserPermissions.CheckPurview(CheckCode.申请付款, CurrentUserPurviewInfo))
            {
                WriteErrMsg(GetGlobalDynamicPage("User_Shop_ConfirmRemittance_ErrorPurview"));
            }
            if (!IsPostBack)
            {
                // Unpaid orders of the current user; they fill the grid in both the top-up and the
                // order paths.
                IList<OrderInfo> OrderList = Order.GetNoPaymentOrderByUserName(PEContext.Current.User.UserName, false);

                Page.Title = GetGlobalDynamicPage("User_Shop_ConfirmRemittance_Page");

                // RequestInt32 gives 0 here when the parameter is absent, and 0 selects the top-up
                // branch.
                int OrderId = RequestInt32("OrderID");
                if (OrderId == 0)
                {
                    //如果没有订单Id，则表示是充值
                    LblUserName.Text = PEContext.Current.User.UserName;
                    // The client name is filled only when a client record exists; otherwise the
                    // label keeps its markup text, which AddBankroolItem later stores as
                    // ClientName.
                    ClientInfo ClientInfo = Client.GetClientById(PEContext.Current.User.UserInfo.ClientId);
                    if (!ClientInfo.IsNull)
                        LblClientName.Text = ClientInfo.ClientName;

                    LblMsg.Text = GetGlobalDynamicPage("User_Shop_ConfirmRemittance_Msg");
                    HdnReturnUrl.Value = "../Default.aspx";
                    HdnSuccessMessage.Value = GetGlobalDynamicPage("User_Shop_ConfirmRemittance_SuccessMsg");
                }
                else
                {
                    RemittanceInfo RemittanceInfo = Remittance.GetByOrderId(OrderId);
                    // The remittance is accepted only if it exists and belongs to the signed-in
                    // user, compared without regard to case, so one user cannot prefill another
                    // user's order.
                    if (!RemittanceInfo.IsNull
                        && String.Equals(RemittanceInfo.UserName, PEContext.Current.User.UserName, StringComparison.OrdinalIgnoreCase))
                    {
                        LblClientName.Text = RemittanceInfo.ClientName;
                        LblUserName.Text = RemittanceInfo.UserName;
                        //以订单方式给该订单付款
                        TxtMoney.Text = (RemittanceInfo.MoneyTotal - RemittanceInfo.MoneyReceipt).ToString("0.00");
                        HdnReturnUrl.Value = "ShowOrder.aspx?OrderId=" + RemittanceInfo.OrderId.ToString();
                        HdnOrderId.Value = RemittanceInfo.OrderId.ToString();
                        HdnOrderNum.Value = RemittanceInfo.OrderNum;

                        HdnSuccessMessage.Value = GetGlobalDynamicPage("User_Shop_ConfirmRemittance_MsgAffirm");

                    }
                    else
                    {
                        WriteErrMsg(GetGlobalDynamicPage("User_Shop_ConfirmRemittance_NoFindOrderMsg"), AppendUrl("OrderList.aspx"));
                    }
                    //将该订单放在前面
                    for (int i = 0; i < OrderList.Count; i++)
                    {
                        // Swaps the matching order with the first entry, so [A, B, C] with C
                        // requested becomes [C, B, A]. The submit loop walks rows in this order,
                        // so the requested order is paid first.
                        if (OrderList[i].OrderId == OrderId)
                        {
                            if (i == 0) break;
                            OrderInfo TempOrderInfo = OrderList[0];
                            OrderList[0] = OrderList[i];
                            OrderList[i] = TempOrderInfo;
                            break;
                        }
                    }
                }

                // Defaults the remittance date to today as yyyy-MM-dd; AddBankroolItem converts it
                // back with DataConverter.CDate.
                DpkRemittanceDate.Text = DateTime.Now.ToString("yyyy-MM-dd");

                IList<BankInfo> BankList = Bank.GetListByEnabled();
                string Def = string.Empty;
                foreach (BankInfo Bank in BankList)
                {
                    // Items are added by bank name, so text and value are the same and the name is
                    // what gets stored as Bank.
                    DropBank.Items.Add(Bank.BankName);

                    if (Bank.IsDefault)
                    {
                        // If several banks are marked default, the last one in the list is the one
                        // selected.
                        Def = Bank.BankName;
                    }
                }
                SetSelectedIndexByValue(DropBank, Def);

                // With no unpaid orders the order row is hidden and binding is skipped; every
                // other field has already been set by this point.
                if (OrderList.Count == 0)
                {
                    TrOrders.Visible = false;
                    return;
                }
                EgvOrders.DataSource = OrderList;
                EgvOrders.DataBind();
            }
        }

        /// <summary>
        /// 返回
        /// </summary>
        protected void BtnReturn_Click(object sender, System.EventArgs e)
        {
            ResponseRedirect(HdnReturnUrl.Value);
        }

        /// <summary>
        /// 提交
        /// </summary>
        protected void BtnConfirmRemittance_Click(object sender, System.EventArgs e)
        {
            // Nothing is recorded unless every validator on the page (date, amount, bank) passes.
            if (Page.IsValid)
            {
                decimal Money = DataConverter.CDecimal(TxtMoney.Text); //付款的总额
                                                                       //如果用户没有选择任何一个订单，只是提交了一个付款申请
                                                                       //如果用户选择了订单，则要遍历订单直到可以付款的金额为空或已遍历完所有的订单                                

                if (EgvOrders.SelectList.Length > 0)
                {
                    // The selected ids are only counted here; the loop below reads the ids from
                    // each row's DataKeys, not from this array.
                    string[] OrderIdList = EgvOrders.SelectList.ToString().Split(',');
                    int RemittanceNum = OrderIdList.Length;
                    for (int i = 0; i < EgvOrders.Rows.Count; i++)
                    {
                        GridViewRow Row = EgvOrders.Rows[i];

                        CheckBox CheckBoxButton = (CheckBox)Row.FindControl("CheckBoxButton");
                        if (CheckBoxButton.Checked)
                        {
                            // The order id comes from the grid's data key, while the order number
                            // is read from the second cell's text.
                            int OrderId = DataConverter.CLng(EgvOrders.DataKeys[Row.RowIndex].Value);

                            string OrderNum = Row.Cells[1].Text;
                            Label LblMoneyTotal = (Label)Row.FindControl("LblMoneyTotal");
                            Label LblMoneyReceipt = (Label)Row.FindControl("LblMoneyReceipt");
                            // The totals are parsed back from the rendered label text, so they
                            // reflect what was displayed at bind time.
                            decimal MoneyTotal = DataConverter.CDecimal(LblMoneyTotal.Text);
                            decimal MoneyReceipt = DataConverter.CDecimal(LblMoneyReceipt.Text);

                            // Counts down the selected orders, so the loop can stop once every
                            // checked row is handled.
                            RemittanceNum--;

                            // Money becomes the amount left after paying this order; the loop ends
                            // when it reaches 0 or when no checked rows remain.
                            Money = RemittanceOfOrder(Money, MoneyTotal, MoneyReceipt, OrderId, OrderNum);
                            if (RemittanceNum == 0 || Money == 0)
                            {
                                break;
                            }
                        }
                    }
                }
                // A leftover amount, or the whole amount when no order was checked, is recorded
                // with order id 0 as a balance top-up.
                if (Money > 0)
                {
                    //余款转为会员余额
                    string Memo = GetGlobalDynamicPage("User_Shop_ConfirmRemittance_RemitMsg").Replace("{$UserName}", PEContext.Current.User.UserName); ;
                    // This mail goes out whenever the record is added, without looking at
                    // ChkSendMessageToMaster.
                    if (AddBankroolItem(Money, 0, Memo))
                    {
                        //添加银行记录成功发送e-mail
                        SendEMail(Memo);
                    }
                }
                // The success message and return URL come from the hidden fields set on the first
                // load.
                WriteSuccessMsg(HdnSuccessMessage.Value, HdnReturnUrl.Value);
            }
        }

        /// <summary>
        /// 给单个订单申请付款。。。。先判断可以付的款，再订单所欠金额，返回余款(有可能等于0)
        /// </summary>
        /// <param name="money">付款的总额</param>
        /// <param name="moneyTotal">订单总额</param>
        /// <param name="moneyReceipt">订单已付款</param>
        /// <param name="orderId">订单编码</param>
        /// <param name="orderNum">订单号</param>
        /// <returns></returns>
        private decimal RemittanceOfOrder(decimal money, decimal moneyTotal, decimal moneyReceipt, int orderId, string orderNum)
        {
            // Records exactly one bankroll item for the order and returns the unspent amount. With
            // money 500, total 300 and received 100, it pays 200 and returns 300. With money 150
            // it pays 150 and returns 0.
            if (money == 0) return 0;
            decimal PayMoney;   //付出的总额
            decimal ReturnMoney = 0; //返回的金额
            PayMoney = moneyTotal - moneyReceipt;
            if (money > PayMoney) ReturnMoney = money - PayMoney;
            else
            {
                //如果没有返回金额，则付款的即为申请总额
                PayMoney = money;
            }
            // The memo becomes both the record's Memo and, when mailed, the mail subject, with
            // {$OrderNum} replaced by the order number.
            string Memo = GetGlobalDynamicPage("User_Shop_ConfirmRemittance_OrderRemit").Replace("{$OrderNum}", orderNum);

            if (AddBankroolItem(PayMoney, orderId, Memo))
            {
                // Per-order mails are sent only when the add succeeds and the user ticked the
                // notify box.
                if (ChkSendMessageToMaster.Checked)
                    SendEMail(Memo);
            }
            return ReturnMoney;
        }

        /// <summary>
        /// 发送e-mail
        /// </summary>
        /// <param name="Memo">标题</param>
        private void SendEMail(string Memo)
        {
            // Nothing is sent when no webmaster address is configured.
            string MasterEmail = SiteConfig.SiteInfo.WebmasterEmail;


            if (!String.IsNullOrEmpty(MasterEmail))
            {
                MailAddress mailTo = new MailAddress(MasterEmail);

                // The user's own email is the reply-to address, so the webmaster can answer the
                // user directly.
                MailAddress mailReplyTo = new MailAddress(PEContext.Current.User.UserInfo.Email);

                SmtpMailSender MailSender = new SmtpMailSender
                {
                    Subject = Memo,
                    MailBody = TxtRemark.Text.Trim(),
                    FromName = PEContext.Current.User.UserName,
                    ReplyTo = mailReplyTo
                };
                MailSender.MailToAddressList.Add(mailTo);
                MailSender.Send();
            }
        }

        /// <summary>
        /// 添加一条银行记录
        /// </summary>
        /// <param name="payMoney">付款金额</param>
        /// <param name="orderId">订单Id  0表示 未指定任何的订单 1或更大数字表示订单ID</param>
        /// <param name="memo">记录标题</param>
        /// <returns>是否成功</returns>
        private bool AddBankroolItem(decimal payMoney, int orderId, string memo)
        {
            // Builds a record from the form fields and the current user and returns
            // BankrollItem.Add's result. The date comes from the picker, not from the submit time,
            // and LogTime holds the submit time. New records are stored with the 未确认 status.
            BankrollItemInfo Bankroll = new BankrollItemInfo
            {
                Bank = DropBank.SelectedValue,
                ClientId = PEContext.Current.User.UserInfo.ClientId,
                ClientName = LblClientName.Text,
                CurrencyType = 1,
                DateAndTime = DataConverter.CDate(DpkRemittanceDate.Text),
                Inputer = PEContext.Current.User.UserName,
                IP = Request.UserHostAddress,
                LogTime = System.DateTime.Now,
                Money = payMoney,
                MoneyType = 2,
                OrderId = orderId,
                UserName = PEContext.Current.User.UserName,
                Remark = TxtRemark.Text.Trim(),
                Status = BankrollItemStatus.未确认,
                Memo = memo
            };

            return BankrollItem.Add(Bankroll);
        }

        /// <summary>
        /// Ticks and disables the checkbox of the order given in the query string, so that order
        /// stays part of the submit.
        /// </summary>
        protected void EgvOrders_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                OrderInfo Order = (OrderInfo)e.Row.DataItem;
                if (Order.OrderId == DataConverter.CLng(HdnOrderId.Value))
                {
                    CheckBox CheckBoxButton = (CheckBox)e.Row.FindControl("CheckBoxButton");
                    CheckBoxButton.Checked = true;
                    CheckBoxButton.Enabled = false;
                }
            }
        }

        /// <summary>
        /// The amount-calculation table is shown only when the grid has at least two orders.
        /// </summary>
        protected void EgvOrders_DataBound(object sender, EventArgs e)
        {
            if (EgvOrders.Rows.Count > 1)
                TableCalculateMoney.Visible = true;
        }
    }
}
