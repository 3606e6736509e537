/*
 * Records a bank remittance or cash income for a member in the admin area and spreads the amount
 * over that member's unpaid orders. Page_Load reads the Action query value on every request and,
 * on first load, fills the bank list and sets up one of three modes: confirming a pending bankroll
 * item, taking cash income for a user, or paying from a given order. In confirm mode the bankroll
 * item is carried between requests in ViewState, and hidden fields carry the order, user, client,
 * admin and return URL. On save, BtnSaveRemittance_Click passes the shrinking amount through
 * RemittanceOfOrder for each checked order row, then sends any leftover to the user's account by
 * the path that fits the mode, optionally awards points, and shows the collected success and error
 * messages. AddBankroll writes the income and payment ledger rows for each order that is paid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class RemittanceAdd : AdminPage
    {
        /// <summary>
        /// Holds the Action query value; it is reread on postbacks too, so the save handler and the
        /// helpers can branch on the mode ("confirm", "income" or anything else).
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
        protected TextBox TxtDateAndTime;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrRemittanceDate;
        protected RegularExpressionValidator ValeDateAndTime;
        protected TextBox TxtMoney;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrMoney;
        protected DradeZo.Framework.Controls.RegexValidator VmoneyMoney;
        protected HtmlGenericControl TbodyOption;
        protected CheckBox ChkResidualMoney;
        protected CheckBox ChkPoint;
        protected TextBox TxtPoint;
        protected DradeZo.SiteFactory.ExtendedControls.ShowPointName ShowPointName2;
        protected DradeZo.SiteFactory.ExtendedControls.ShowPointName ShowPointName1;
        protected RegularExpressionValidator ValrPoint;
        protected DropDownList DropBank;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValgBank;
        protected TextBox TxtRemark;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.SendMessageOfOrder SendMessageOfOrder1;
        protected HiddenField HdnAdminName;
        protected HiddenField HdnUserId;
        protected HiddenField HdnReturnUrl;
        protected HiddenField HdnOrderId;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSaveRemittance;
        protected Button BtnReturn;


        protected void Page_Load(object sender, EventArgs e)
        {

            // Read before the IsPostBack check, because BtnSaveRemittance_Click runs after
            // Page_Load on a postback and needs the mode again.
            m_Action = RequestString("Action");
            if (!IsPostBack)
            {

                InitDropBank();
                // An Action value that matches no case leaves the form with only the bank list
                // filled.
                switch (m_Action.ToLower())
                {
                    case "confirm":
                        int itemID = BasePage.RequestInt32("ItemID");
                        BankrollItemInfo model = Bll.Accessories.BankrollItem.GetBankrollItemById(itemID);
                        // If the item is not found, the loop stops here and the form stays empty
                        // apart from the bank list.
                        if (model.IsNull)
                            break;
                        // This must be stored before InitControls runs, because the confirm
                        // action makes InitControls read the item back from ViewState.
                        ViewState["BankrollItemInfo"] = model;
                        // Set before InitControls, because in confirm mode InitControls looks the
                        // order up from this hidden field to build the single-row order list.
                        HdnOrderId.Value = model.OrderId.ToString();
                        InitControls(model.OrderId);
                        // These values come from the pending item and are filled after
                        // InitControls, since the confirm path there does not set the amount or
                        // the date.
                        TxtMoney.Text = model.Money.ToString("0.00");
                        TxtDateAndTime.Text = model.DateAndTime.Value.ToString("yyyy-MM-dd HH:mm");
                        BasePage.SetSelectedIndexByValue(DropBank, model.Bank);
                        TxtRemark.Text = "确认汇款";
                        // In confirm mode InitControls also leaves this box unchecked, so the last
                        // checked order takes the whole remaining amount in RemittanceOfOrder.
                        ChkResidualMoney.Enabled = false;
                        break;
                    case "income":
                        //现金收款

                        int userId = BasePage.RequestInt32("UserID");
                        UserInfo user = Users.GetUserById(userId);
                        // Cash income lists all unpaid orders of the member; HdnOrderId is not set
                        // here, so no row is preselected by EgvOrders_RowDataBound.
                        EgvOrders.DataSource = Order.GetNoPaymentOrderByUserName(user.UserName, true);
                        EgvOrders.DataBind();
                        TbodyClient.Visible = false;//不显示客户汇款，直接打入用户账户
                        ChkResidualMoney.Enabled = false;// 不显示多余款项选项框并保持选中。

                        LblUserName.Text = user.UserName;
                        HdnUserId.Value = user.UserId.ToString();
                        TxtDateAndTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                        // Used by BtnReturn and by the result message; RemittanceOfUserMoneyIncome
                        // sets the same address again after a successful update.
                        HdnReturnUrl.Value = "../User/UserShow.aspx?UserID=" + BasePage.RequestInt32("UserID");
                        break;
                    case "order":
                        // Order mode: the order id is kept in the hidden field so RowDataBound can
                        // lock its row and the save handler can read it back.
                        int orderId = RequestInt32("OrderID");
                        HdnOrderId.Value = orderId.ToString();
                        InitControls(orderId);
                        break;
                }

                // When the page opens inside a floating dialog, the navigation path and the return
                // button are hidden; the save handler checks the same flag to clear the return URL
                // and call back into the parent page.
                if (BasePage.RequestStringToLower("From") == "floatdivdialog")
                {
                    SmpNavigator.Visible = false;
                    BtnReturn.Visible = false;
                }
            }
        }

        /// <summary>
        /// Fills the bank list from the enabled banks and preselects the one flagged as default; if
        /// several are flagged, the last one in the list wins.
        /// </summary>
        private void InitDropBank()
        {
            IList<BankInfo> enabledList = Bank.GetListByEnabled();
            string defaultBankName = string.Empty;
            foreach (BankInfo info in enabledList)
            {
                // Items are added by name only, so each item's value equals its text, and
                // SelectedValue and SelectedItem.Text give the same bank name later.
                DropBank.Items.Add(info.BankName);
                if (info.IsDefault)
                    defaultBankName = info.BankName;
            }
            BasePage.SetSelectedIndexByValue(DropBank, defaultBankName);
        }

        /// <summary>
        /// 初始化列表和账户，
        /// 从订单汇款过来的显示一个订单，如果存在已登录会员未支付订单，也显示出列表
        /// </summary>
        private void InitControls(int orderId)
        {
            // Stored so the order messages sent on save can name the admin who entered the
            // remittance.
            HdnAdminName.Value = PEContext.Current.Admin.AdminName;
            string userName = string.Empty;
            // The confirm action takes this path. The data comes from the remittance item in
            // ViewState, not from an order.
            if (string.Compare(m_Action, "confirm", true) == 0)//从订单处理这过来的确认汇款列表
            {
                // Requires Page_Load to have stored the item in ViewState before this call.
                BankrollItemInfo bankrollItemInfo = (BankrollItemInfo)ViewState["BankrollItemInfo"];
                ClientInfo clientInfo = Bll.Crm.Client.GetClientById(bankrollItemInfo.ClientId);

                LblClientName.Text = clientInfo.ClientName;
                LblUserName.Text = bankrollItemInfo.UserName;
                UserInfo userInfo = Users.GetUsersByUserName(bankrollItemInfo.UserName);
                userName = bankrollItemInfo.UserName;
                ViewState["Email"] = userInfo.Email;
                // HdnUserId is the key RemittanceOfUserMoney uses to credit the member's account
                // in confirm mode.
                HdnUserId.Value = userInfo.UserId.ToString();
                HdnClientId.Value = bankrollItemInfo.ClientId.ToString();
                lblTitle.Text = "确认汇款信息";
                HdnReturnUrl.Value = "../User/BankrollItemList.aspx";
            }
            else//正常的汇款列表
            {
                // Normal path: loads the remittance summary for the order, which gives the client,
                // user, totals and email.
                RemittanceInfo info = Bll.Shop.Remittance.GetByOrderId(orderId);
                if (!info.IsNull)
                {
                    LblClientName.Text = info.ClientName;
                    LblUserName.Text = info.UserName;
                    userName = info.UserName;
                    // Prefills the outstanding balance, e.g. a total of 150 with 50 already
                    // received gives "100.00".
                    TxtMoney.Text = (info.MoneyTotal - info.MoneyReceipt).ToString("0.00");
                    TxtDateAndTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                    ViewState["Email"] = info.Email;
                    HdnClientId.Value = info.ClientId.ToString();

                    ShopConfig siteConfig = SiteConfig.ShopConfig;
                    // Suggests points from the order total (not from the outstanding balance),
                    // rounded down: a total of 150 with MoneyPresentPoint 20 gives 7.5, shown as
                    // 7.
                    TxtPoint.Text = Math.Floor(info.MoneyTotal / siteConfig.MoneyPresentPoint).ToString();
                    HdnReturnUrl.Value = "OrderManage.aspx?OrderID=" + orderId.ToString();
                }
                else
                {
                    // When no summary is found, userName stays empty, so the code below falls to
                    // the single-order branch.
                    WriteErrMsg("找不到指定的订单或者此订单已经付清！", "OrderList.aspx");
                }

            }

            IList<OrderInfo> orderList = new List<OrderInfo>();
            // For a known member outside confirm mode, all of the member's unpaid orders are
            // listed so one remittance can pay several of them.
            if (!string.IsNullOrEmpty(userName) && string.Compare(m_Action, "confirm", true) != 0)
            {//已登录会员有未支付订单
                orderList = Order.GetNoPaymentOrderByUserName(userName, true);
                if (orderId > 0)
                {
                    // Moves the source order to the top by swapping it with the first row, e.g.
                    // [A, B, C] with source C becomes [C, B, A]; nothing moves if it is already
                    // first or not in the list.
                    for (int i = 0; i < orderList.Count; i++)
                    {
                        if (orderList[i].OrderId == orderId)
                        {
                            if (i == 0)
                                break;
                            OrderInfo info = orderList[0];
                            orderList[0] = orderList[i];
                            orderList[i] = info;
                            break;
                        }
                    }
                }
            }
            else
            {
                // Confirm mode, or no member name: only the source order is listed, looked up from
                // HdnOrderId, so that field must already be set.
                OrderInfo model = Order.GetOrderById(DataConverter.CLng(HdnOrderId.Value));
                if (!model.IsNull)
                {
                    orderList.Add(model);
                }
                // Defaults for this branch: the leftover box is unchecked and only the contacter
                // email option is switched on.
                ChkResidualMoney.Checked = false;
                SendMessageOfOrder1.SendEmailToContacter = true;
                SendMessageOfOrder1.SendEmailToUser = false;
                SendMessageOfOrder1.SendMessageToUser = false;
                SendMessageOfOrder1.SendSmsToUser = false;
            }

            // The grid is bound only when there is at least one order, so EgvOrders_DataBound does
            // not fire for an empty list.
            if (orderList.Count > 0)
            {
                EgvOrders.DataSource = orderList;
                EgvOrders.DataBind();
            }
        }

        /// <summary>
        /// Spends the entered amount on the checked orders in grid order, sends the rest to the
        /// member by mode, adds optional points, then reports the result.
        /// </summary>
        protected void BtnSaveRemittance_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                // A text that does not parse gives a value that is caught by the non-positive
                // check below.
                decimal remittanceMoney = DataConverter.CDecimal(TxtMoney.Text);
                              
                int orderId = DataConverter.CLng(HdnOrderId.Value);
                if (remittanceMoney <= 0)
                {
                    WriteErrMsg("请输入汇款金额！", "");
                    return;
                }

                StringBuilder successMsgList = new StringBuilder();
                StringBuilder errMsgList = new StringBuilder();

                // SelectList is used only to count the checked rows; the rows themselves are found
                // again through each row's checkbox.
                if (EgvOrders.SelectList.Length > 0)
                {
                    string[] str = EgvOrders.SelectList.ToString().Split(',');
                    // Counts down so the last checked row can be recognized and passed true as
                    // checkResidualMoney, which decides whether that order may take more than its
                    // balance.
                    int remainingSelected = str.Length;
                    for (int i = 0; i < EgvOrders.Rows.Count; i++)//多个订单处理
                    {
                        GridViewRow row = EgvOrders.Rows[i];
                        CheckBox checkBox1 = (CheckBox)row.FindControl("CheckBoxButton");
                        if (checkBox1.Checked)
                        {
                            int checkOrderId = DataConverter.CLng(EgvOrders.DataKeys[row.RowIndex].Value);
                            // The order number is read from the grid's second column, so this
                            // depends on the column layout of EgvOrders.
                            string orderNum = row.Cells[1].Text;
                            Label lblMoneyTotal = (Label)row.FindControl("LblMoneyTotal");
                            Label lblMoneyReceipt = (Label)row.FindControl("LblMoneyReceipt");
                            decimal moneyTotal = DataConverter.CDecimal(lblMoneyTotal.Text);
                            decimal moneyReceipt = DataConverter.CDecimal(lblMoneyReceipt.Text);
                            remainingSelected--;

                            // Returns what is left after this order. Example with 300 entered and
                            // checked balances of 100 and 150: the first order takes 100 and
                            // returns 200; the last takes 150 and returns 50 when the leftover box
                            // is checked, or takes all 200 and returns 0 when it is unchecked.
                            remittanceMoney = RemittanceOfOrder(remittanceMoney, moneyTotal, moneyReceipt, checkOrderId, orderNum, successMsgList, errMsgList, remainingSelected == 0);
                            // Stops after the last checked row or when the money runs out; an
                            // order whose balance exceeds the remaining amount gets it all and
                            // returns 0.
                            if (remainingSelected == 0 || remittanceMoney <= 0)
                                break;
                        }
                    }
                }
                // Whatever is left, including the full amount when no row is checked, goes to the
                // member's account by a path that depends on the mode.
                if (remittanceMoney > 0)
                {
                    if (string.Compare(m_Action, "confirm", true) == 0)
                    {
                        // Confirm mode credits the account by HdnUserId and updates the pending
                        // item in ViewState.
                        RemittanceOfUserMoney(remittanceMoney, successMsgList, errMsgList);
                    }
                    else if (string.Compare(m_Action, "income", true) == 0)
                    {
                        //现金收款
                        RemittanceOfUserMoneyIncome(remittanceMoney, successMsgList, errMsgList);
                    }
                    else
                    {//订单管理里的汇款超出订单款项的直接打入用户账号。
                        // Order mode credits the leftover by user name and adds nothing to the
                        // messages; if the user is not found, no credit is made.
                        UserInfo userInfo = Users.GetUsersByUserName(LblUserName.Text);
                        if (!userInfo.IsNull)
                        {
                            IEncourageStrategy<decimal> encourageStrategy = new Bll.UserManage.UserMoney();
                            encourageStrategy.IncreaseForUsers(userInfo.UserId.ToString(), remittanceMoney, "银行汇款超出订单金额的多余款项打入会员账号", true, "");

                        }
                    }

                }


                // Points are granted only when the box is checked and a member is known; a log row
                // is written only if the point count is positive and AddPoint succeeds.
                if (ChkPoint.Checked && !string.IsNullOrEmpty(LblUserName.Text))//赠送积累点数
                {
                    int point = DataConverter.CLng(TxtPoint.Text);
                    if (point > 0
                      && Users.AddPoint(point, LblUserName.Text))
                    {
                        UserPointLogInfo userPointLogInfo = new UserPointLogInfo
                        {
                            Inputer = PEContext.Current.Admin.AdminName,
                            IP = PEContext.Current.UserHostAddress,
                            UserName = LblUserName.Text,
                            LogTime = DateTime.Now,
                            Remark = ("银行汇款赠送" + SiteConfig.UserConfig.PointName),
                            Memo = string.Empty,
                            IncomePayOut = 1,
                            Point = point
                        };

                        UserPointLog.Add(userPointLogInfo);
                    }
                }

                string successMsg = successMsgList.ToString();
                string errMsg = errMsgList.ToString();


                // A dialog caller gets an empty return URL, and may ask for a parent page function
                // to be called through ReturnJs.
                bool isReturningCallBack = BasePage.RequestStringToLower("From") == "floatdivdialog";
                string js = BasePage.RequestString("ReturnJs");

                if (isReturningCallBack)
                {
                    HdnReturnUrl.Value = ""; //返回页面的地址则变成空
                }


                if (!string.IsNullOrEmpty(successMsg))
                {
                    // ReturnJs is used only when it looks like a plain dotted identifier (letters,
                    // digits, underscore, $ and dots, not starting with a digit or dot), since it
                    // is written straight into the script.
                    if (isReturningCallBack && !string.IsNullOrEmpty(js) && Regex.IsMatch(js, @"^[A-Za-z_$][\w$.]*$"))
                    {
                        // Converts the HTML line breaks in the messages to \n so the alert shows
                        // one message per line.
                        string sJs = "<script type='text/javascript'> parent." + js + "();" + " alert('" + successMsg.Replace("<br>", "\\n") + errMsg.Replace("<br>", "\\n") + "'); </script>";//这里传回去的是一个js
                        Response.Write(sJs);
                    }
                    // Runs after the script is written, so success messages reach the page in both
                    // the dialog and normal cases.
                    WriteSuccessMsg(successMsg + errMsg, HdnReturnUrl.Value);
                }
                else
                {
                    // With no success message at all, only the error messages are shown.
                    WriteErrMsg(errMsg, HdnReturnUrl.Value);
                }
            }

        }

        /// <summary>
        /// Cash income path: raises the member's balance directly and, when the update succeeds,
        /// writes a bank-deposit income row with no order attached.
        /// </summary>
        private void RemittanceOfUserMoneyIncome(decimal money, StringBuilder successMsgList, StringBuilder errMsgList)
        {
            if (money > 0)
            {
                // Looks the member up by the name shown on the page, which Page_Load filled in
                // income mode.
                UserInfo userInfo = Users.GetUsersByUserName(LblUserName.Text);
                userInfo.Balance = userInfo.Balance + money;

                // If the update fails, neither list is changed, so this step adds no message.
                if (Users.Update(userInfo))
                {
                    BankrollItemInfo bankrollItemInfo = new BankrollItemInfo
                        {
                            UserName = userInfo.UserName,
                            ClientId = userInfo.ClientId,
                            DateAndTime = DataConverter.CDate(TxtDateAndTime.Text.Trim()),
                            Money = money,
                            MoneyType = 2,//银行存款
                            CurrencyType = 1,
                            Bank = DropBank.SelectedItem.Text,
                            EBankId = 0,
                            PaymentId = 0,
                            OrderId = 0,
                            Remark = TxtRemark.Text.Trim(),
                            LogTime = DateTime.Now,
                            Inputer = PEContext.Current.Admin.AdminName,
                            IP = PEContext.Current.UserHostAddress
                        };

                    // Sets the return address to the member's profile page before the ledger row
                    // is written, whatever the result of that write.
                    HdnReturnUrl.Value = "../User/UserShow.aspx?UserID=" + userInfo.UserId;
                    if (Bll.Accessories.BankrollItem.Add(bankrollItemInfo))
                    {
                        successMsgList.Append("给会员添加银行汇款记录成功！<br>");

                    }
                    else
                    {
                        errMsgList.Append("向资金明细表中添加收入记录失败！<br>");
                    }
                }
            }
        }

        /// <summary>
        /// Confirm path: credits the leftover to the member, marks the pending bankroll item as
        /// confirmed with the credited amount, and sends any notices chosen in SendMessageOfOrder1.
        /// </summary>
        private void RemittanceOfUserMoney(decimal money, StringBuilder successMsgList, StringBuilder errMsgList)
        {

            string memo = string.Empty;

            IEncourageStrategy<decimal> encourageStrategy = new Bll.UserManage.UserMoney();
            if (encourageStrategy.IncreaseForUsers(HdnUserId.Value, money, "汇款确认", false, "汇款确认"))//发送消息 积分不变
            {
                successMsgList.Append("汇款已确认，款项已打入账号中！");
                BankrollItemInfo bankrollItem = (BankrollItemInfo)ViewState["BankrollItemInfo"];
                // Built from the item's date, bank and amount before the amount is replaced below,
                // so the notice text shows the item's amount as it stood at this point.
                memo = "于" + bankrollItem.DateAndTime.Value.ToShortDateString() + "通过" + bankrollItem.Bank + "存入的" + bankrollItem.Money.ToString("0.00") + "元汇款已经确认，并已打入您的账号中，请查收！";

                bankrollItem.Remark = TxtRemark.Text;
                bankrollItem.Memo = memo;
                bankrollItem.Inputer = PEContext.Current.Admin.AdminName;
                bankrollItem.DateAndTime = DataConverter.CDate(TxtDateAndTime.Text.Trim());
                bankrollItem.Status = BankrollItemStatus.Confirmed;
                // The item is saved with the amount credited here, which can be less than the
                // amount first entered when part of it paid orders.
                bankrollItem.Money = money;
                Bll.Accessories.BankrollItem.Update(bankrollItem);
                if (SendMessageOfOrder1.NeedSendMessage)
                {
                    // One notice text is shared by the site message, email and SMS senders below;
                    // each sender's results are added to the page's message lists.
                    Bll.Shop.AbstractOperationOfOrder implementor = new Bll.Shop.CommonSend("汇款确认通知", memo, "汇款确认成功！");

                    if (SendMessageOfOrder1.SendMessageToUser)
                    {
                        Bll.Shop.AbstractMessageOfOrder messageOrder = new Bll.Shop.MessageOfOrder(HdnAdminName.Value, bankrollItem.UserName) { Implementor = implementor };
                        messageOrder.Send();
                        successMsgList.Append(messageOrder.SuccessMsgList);
                        errMsgList.Append(messageOrder.ErrMsgList);
                    }
                    if (SendMessageOfOrder1.SendEmailToUser)
                    {
                        Bll.Shop.AbstractMessageOfOrder emailMessageOfOrder = new Bll.Shop.EmailOfOrder(bankrollItem.UserName) { Implementor = implementor };
                        emailMessageOfOrder.Send();
                        successMsgList.Append(emailMessageOfOrder.SuccessMsgList);
                        errMsgList.Append(emailMessageOfOrder.ErrMsgList);
                    }
                    if (SendMessageOfOrder1.SendSmsToUser)
                    {
                        ContacterInfo contacterInfo = Bll.Crm.Contacter.GetContacterByUserName(bankrollItem.UserName);
                        // The SMS goes to the mobile number, falling back to the Phs number when
                        // the mobile is empty.
                        string phone = contacterInfo.Mobile;
                        if (string.IsNullOrEmpty(phone))
                        {
                            phone = contacterInfo.Phs;
                        }
                        Bll.Shop.AbstractMessageOfOrder smsMessageOfOrder = new Bll.Shop.SmsOfOrder("管理员ID：" + PEContext.Current.Admin.AdministratorInfo.AdminId, Bll.Shop.SendType.User, phone) { Implementor = implementor };
                        smsMessageOfOrder.Send();
                        successMsgList.Append(smsMessageOfOrder.SuccessMsgList);
                        errMsgList.Append(smsMessageOfOrder.ErrMsgList);

                    }

                }


            }
            else
            {
                errMsgList.Append("汇款确认失败，款项未打入账号中！");

            }
        }

        /// <param name="money">当前汇款可用余额</param>
        /// <param name="moneyTotal">要支付金额</param>
        /// <param name="moneyReceipt">已支付金额</param>
        /// <param name="checkResidualMoney">检测是否使用余下的款项购买下单费用，用户已登录订单中会起作用</param>
        /// <returns>返回剩余的款项</returns>
        private decimal RemittanceOfOrder(decimal money, decimal moneyTotal, decimal moneyReceipt, int orderId, string orderNum, StringBuilder successMsgList, StringBuilder errMsgList, bool checkResidualMoney)
        {
            // Applies part of the remaining money to one order, records it, and returns what is
            // left for the next order or for the account.
            bool flag;
            decimal needMoney;
            decimal lastMoney = 0;
            // Starts from the order's outstanding balance, e.g. total 200 minus received 80 gives
            // 120.
            needMoney = moneyTotal - moneyReceipt;
            // Pays only the money on hand when it is below the balance (money 90, balance 120:
            // pays 90, returns 0), or when this is the last checked order and the leftover box is
            // unchecked (money 300, balance 120: pays 300, returns 0).
            if ((money < needMoney) || (checkResidualMoney && !ChkResidualMoney.Checked)) //如果条件成立则需要的金额就是当前给的金额
            {
                needMoney = money;
            }
            else
            {
                // Otherwise pays the full balance and returns the rest, e.g. money 300 and balance
                // 120 return 180.
                lastMoney = money - needMoney;
            }




            RemittanceInfo remittanceInfo = new RemittanceInfo();
            remittanceInfo.OrderId = orderId;
            remittanceInfo.ClientId = DataConverter.CLng(HdnClientId.Value);
            remittanceInfo.Money = needMoney;
            remittanceInfo.UserName = LblUserName.Text;
            remittanceInfo.RemittanceData = DataConverter.CDate(TxtDateAndTime.Text.Trim());
            remittanceInfo.Bank = DropBank.SelectedValue;
            // If this add fails, nothing else is written for the order, but the computed remainder
            // is still returned, so the caller goes on with the next order.
            flag = Bll.Shop.Remittance.Add(remittanceInfo);
            if (flag)
            {
                // The history text quotes the full amount typed in TxtMoney, not the part applied
                // to this order.
                Bll.Shop.OrderHistory.AddOrderHistory(orderNum, "汇款支付订单", "汇款" + TxtMoney.Text + "元到" + DropBank.SelectedItem.Text + "支付订单。备注：" + TxtRemark.Text);
                successMsgList.Append("<br>订单").Append(orderNum).Append("汇款支付成功！");

                if (string.Compare(m_Action, "confirm", true) == 0)//更新确认汇款
                {
                    // In confirm mode the pending item itself becomes the income record: it gets
                    // this order's portion, is marked confirmed and keeps no order id.
                    BankrollItemInfo bankrollItem = (BankrollItemInfo)ViewState["BankrollItemInfo"];
                    bankrollItem.DateAndTime = DataConverter.CDate(TxtDateAndTime.Text.Trim());
                    bankrollItem.Money = remittanceInfo.Money;
                    bankrollItem.OrderId = 0;
                    bankrollItem.Remark = TxtRemark.Text;
                    bankrollItem.Status = BankrollItemStatus.Confirmed;
                    bankrollItem.Memo = string.Empty;
                    Bll.Accessories.BankrollItem.Update(bankrollItem);
                }
                else
                { //订单管理里的标记已支付
                    // Outside confirm mode a fresh income row is written; it must come before the
                    // payment row below, because that call turns remittanceInfo.Money negative.
                    AddBankroll(remittanceInfo, 1, HdnAdminName.Value, TxtRemark.Text);

                }
                // Writes the payment row for the order; after this call remittanceInfo.Money is
                // negative.
                AddBankroll(remittanceInfo, 2, HdnAdminName.Value, "支付订单费用，订单号：" + orderNum);

                if (SendMessageOfOrder1.NeedSendMessage)
                {
                    OrderInfo order = Bll.Shop.Order.GetOrderById(orderId);
                    string memoUserName = "";
                    string memoEmail = "";
                    // Math.Abs undoes the sign change made by AddBankroll, so the notices show a
                    // positive amount.
                    string cashSum = Math.Abs(remittanceInfo.Money).ToString("0.00");
                    StringBuilder orderDetalHtml = new StringBuilder();
                    // Loads the order detail control only to render the order as HTML for the
                    // message body.
                    ShowOrderDetail showOrderDetail = (ShowOrderDetail)Page.LoadControl("~/Controls/Shop/ShowOrderDetail.ascx");
                    showOrderDetail.ShowInfo(order);
                    orderDetalHtml.Append(showOrderDetail.OrderDetailHtml);

                    string memo = orderDetalHtml.ToString();

                    // If the order is not found, the user name and email stay empty for the
                    // senders below.
                    if (!order.IsNull)
                    {
                        memoUserName = order.UserName;
                        memoEmail = order.Email;
                    }

                    if (SendMessageOfOrder1.SendMessageToUser)
                    {
                        Bll.Shop.AbstractMessageOfOrder messageOrder = new Bll.Shop.MessageOfOrder(HdnAdminName.Value, memoUserName) { Implementor = new Bll.Shop.ReceiptMoney(order, memo, remittanceInfo.Bank, cashSum) };
                        messageOrder.Send();
                        successMsgList.Append(messageOrder.SuccessMsgList);
                        errMsgList.Append(messageOrder.ErrMsgList);
                    }
                    if (SendMessageOfOrder1.SendEmailToUser)
                    {
                        Bll.Shop.AbstractMessageOfOrder emailMessageOfOrder = new Bll.Shop.EmailOfOrder(memoUserName) { Implementor = new Bll.Shop.ReceiptMoney(order, memo, remittanceInfo.Bank, cashSum) };
                        emailMessageOfOrder.Send();
                        successMsgList.Append(emailMessageOfOrder.SuccessMsgList);
                        errMsgList.Append(emailMessageOfOrder.ErrMsgList);
                    }
                    if (SendMessageOfOrder1.SendEmailToContacter)
                    {
                        Bll.Shop.AbstractMessageOfOrder emailMessageOfOrder = new Bll.Shop.EmailOfOrder(Bll.Shop.SendType.Contacter, memoEmail) { Implementor = new Bll.Shop.ReceiptMoney(order, memo, remittanceInfo.Bank, cashSum) };
                        emailMessageOfOrder.Send();
                        successMsgList.Append(emailMessageOfOrder.SuccessMsgList);
                        errMsgList.Append(emailMessageOfOrder.ErrMsgList);
                    }
                    if (SendMessageOfOrder1.SendSmsToUser)
                    {
                        // SMS notices get an empty memo instead of the order detail HTML.
                        Bll.Shop.AbstractMessageOfOrder smsMessageOfOrder = new Bll.Shop.SmsOfOrder("管理员ID：" + PEContext.Current.Admin.AdministratorInfo.AdminId, Bll.Shop.SendType.User, order) { Implementor = new Bll.Shop.ReceiptMoney(order, string.Empty, remittanceInfo.Bank, cashSum) };
                        smsMessageOfOrder.Send();
                        successMsgList.Append(smsMessageOfOrder.SuccessMsgList);
                        errMsgList.Append(smsMessageOfOrder.ErrMsgList);
                    }
                    if (SendMessageOfOrder1.SendSmsToContacter)
                    {
                        Bll.Shop.AbstractMessageOfOrder smsMessageOfOrder = new Bll.Shop.SmsOfOrder("管理员ID：" + PEContext.Current.Admin.AdministratorInfo.AdminId, Bll.Shop.SendType.Contacter, order) { Implementor = new Bll.Shop.ReceiptMoney(order, string.Empty, remittanceInfo.Bank, cashSum) };
                        smsMessageOfOrder.Send();
                        successMsgList.Append(smsMessageOfOrder.SuccessMsgList);
                        errMsgList.Append(smsMessageOfOrder.ErrMsgList);
                    }
                }

            }
            else
            {
                errMsgList.Append("订单").Append(orderNum).Append("汇款支付失败！");

            }

            return lastMoney;
        }


        /// <summary>
        /// Writes one bankroll row from a remittance: incomePayOut 2 writes an order payment
        /// (MoneyType 4, with the order id), and any other value writes a bank income row
        /// (MoneyType 2, with the bank name).
        /// </summary>
        private static void AddBankroll(RemittanceInfo remittanceInfo, int incomePayOut, string inputer, string remark)
        {
            BankrollItemInfo bankroll = new BankrollItemInfo();
            bankroll.ClientId = remittanceInfo.ClientId;
            bankroll.UserName = remittanceInfo.UserName;
            bankroll.CurrencyType = 1;
            if (incomePayOut == 2)//订单汇款支付
            {
                // Makes the amount negative on the caller's object too, so a payment of 120 is
                // stored as -120 and the caller sees -120 afterwards; an amount already zero or
                // negative is kept as it is.
                remittanceInfo.Money = remittanceInfo.Money > 0 ? -1 * remittanceInfo.Money : remittanceInfo.Money;

                bankroll.MoneyType = 4;
                bankroll.OrderId = remittanceInfo.OrderId;
            }
            else//客户向银行汇自己交易的款项
            {
                bankroll.Bank = remittanceInfo.Bank;
                bankroll.MoneyType = 2;
            }
            bankroll.Inputer = inputer;
            bankroll.LogTime = DateTime.Now;
            bankroll.DateAndTime = remittanceInfo.RemittanceData;
            bankroll.Money = remittanceInfo.Money;
            bankroll.Remark = remark;
            Bll.Accessories.BankrollItem.Add(bankroll);
        }

        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            // Goes to the address set while loading or saving; it is empty when the page was
            // opened from the floating dialog.
            BasePage.ResponseRedirect(HdnReturnUrl.Value);
        }

        protected void EgvOrders_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                OrderInfo order = ((OrderInfo)e.Row.DataItem);
                // The source order's row is checked and locked, so the remittance always goes to
                // that order first.
                if (order.OrderId == DataConverter.CLng(HdnOrderId.Value))//如果是来源订单，要进行特殊处理
                {
                    CheckBox checkBox = (CheckBox)e.Row.FindControl("CheckBoxButton");
                    checkBox.Checked = true;
                    checkBox.Enabled = false;
                }
            }
        }

        protected void EgvOrders_DataBound(object sender, EventArgs e)
        {
            // The money calculation table is shown only when more than one order is listed, since
            // it is hidden otherwise.
            if (EgvOrders.Rows.Count > 1)
            {
                TableCalculateMoney.Visible = true;
            }
        }
    }
}
