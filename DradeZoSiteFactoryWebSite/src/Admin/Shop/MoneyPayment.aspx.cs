/*
 * Records a cash payment against an order from the admin side. The first load reads the order's
 * remittance summary and pre-fills the outstanding amount, today's date and a suggested point
 * award. Submitting adds a remittance, writes an income and an expense bankroll entry, optionally
 * grants points with a log entry, and appends to the order history. When From is floatdivdialog,
 * the navigation and return button are hidden and messages are shown without a return URL.
 */
using System;
using System.Text.RegularExpressions;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Enumerations.Extend;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 订单现金支付页面
    /// </summary>
    public partial class MoneyPayment : DradeZo.SiteFactory.Web.UI.AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // The From value is compared in lower case, and the same test is repeated in both
                // message overrides.
                if (BasePage.RequestStringToLower("From") == "floatdivdialog")
                {
                    SmpNavigator.Visible = false;
                    BtnReturn.Visible = false;
                }

                int orderId = RequestInt32("OrderID");
                if (orderId == 0)
                {
                    WriteErrMsg("请指定订单ID", "OrderList.aspx");
                    return;
                }
                // The error branch's message treats an IsNull result as either a missing order or
                // one that is already paid in full.
                RemittanceInfo remittanceInfo = Remittance.GetByOrderId(orderId); 
                if (!remittanceInfo.IsNull)
                {
                    HdnAdminName.Value = PEContext.Current.Admin.AdminName;
                    LblClientName.Text = remittanceInfo.ClientName;
                    LblUserName.Text = remittanceInfo.UserName;
                    LblOrderNum.Text = remittanceInfo.OrderNum;
                    // The order ID and client ID go into hidden fields, so the postback handler
                    // reads them from there instead of the query string.
                    HdnOrderId.Value = Convert.ToString(orderId);
                    LblMoneyTotal.Text = remittanceInfo.MoneyTotal.ToString("0.00");
                    LblMoneyReceipt.Text = remittanceInfo.MoneyReceipt.ToString("0.00");
                    // The default amount is the outstanding balance, for example 150.00 total
                    // minus 100.00 received gives 50.00.
                    TxtMoney.Text = (remittanceInfo.MoneyTotal - remittanceInfo.MoneyReceipt).ToString("0.00");
                    DpkPaymentDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    HdnClientId.Value = remittanceInfo.ClientId.ToString();
                    ShopConfig shopConfig = SiteConfig.ShopConfig;

                    // Suggested points come from the full order total, not the balance: a total of
                    // 250 with MoneyPresentPoint 100 gives floor(2.5) = 2.
                    TxtPoint.Text = Math.Floor(remittanceInfo.MoneyTotal / shopConfig.MoneyPresentPoint).ToString();
                }
                else
                {
                    WriteErrMsg("找不到指定的订单或者此订单已经付清！", "OrderList.aspx");
                    return;
                }
            }
        }
        protected void BtnAddPayment_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                decimal money = DataConverter.CDecimal(TxtMoney.Text);
                int orderId = DataConverter.CLng(HdnOrderId.Value);
                // Any amount that is not above 0 is rejected before any record is written.
                if (money <= 0M)
                {
                    WriteErrMsg("<li>请输入正确的收款金额！</li>");
                    return;
                }
                RemittanceInfo remittanceInfo = new RemittanceInfo();
                remittanceInfo.OrderId = orderId;
                remittanceInfo.ClientId = DataConverter.CLng(HdnClientId.Value);
                remittanceInfo.Money = money;
                remittanceInfo.UserName = LblUserName.Text;
                remittanceInfo.RemittanceData = DataConverter.CDate(DpkPaymentDate.Text);
                if (Remittance.Add(remittanceInfo))
                {
                    string adminName = PEContext.Current.Admin.AdminName;
                    // Call order matters: the expense call negates remittanceInfo.Money in place,
                    // so the income entry must be written first to keep its positive amount.
                    AddBankroll(remittanceInfo, 1, adminName, TxtRemark.Text);
                    AddBankroll(remittanceInfo, 2, adminName, "支付订单费用，订单号：" + LblOrderNum.Text);

                    // Points are granted only when the box is checked and the remittance has a
                    // user name, using the possibly edited value in TxtPoint.
                    if (ChkPoint.Checked && !string.IsNullOrEmpty(remittanceInfo.UserName))
                    {
                        int point = DataConverter.CLng(TxtPoint.Text);
                        //赠送积分
                        if (Users.AddPoint(point, remittanceInfo.UserName))
                        {
                            //记录日志
                            UserPointLogInfo logInfo = new UserPointLogInfo();
                            logInfo.Inputer = PEContext.Current.Admin.AdminName;
                            logInfo.IP = PEContext.Current.UserHostAddress;
                            logInfo.UserName = remittanceInfo.UserName;
                            logInfo.LogTime = DateTime.Now;
                            logInfo.Remark = "现金支付赠送" + SiteConfig.UserConfig.PointName;
                            logInfo.Memo = "";
                            logInfo.IncomePayOut = 1;
                            logInfo.Point = point;
                            UserPointLog.Add(logInfo);
                        }
                    }
                    // The history uses the local positive money value, not remittanceInfo.Money,
                    // which is negative by this point.
                    OrderHistory.AddOrderHistory(LblOrderNum.Text, "现金支付订单", "现金支付订单：" + money.ToString() + "\n" + TxtRemark.Text);

                    WriteSuccessMsg("对订单进行现金支付成功！", "OrderManage.aspx?OrderID=" + orderId);
                }
                else
                {
                    WriteErrMsg("对订单进行现金支付失败！", "");
                }
            }
        }
        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            // The return target takes OrderID from the query string, not from the hidden field.
            BasePage.ResponseRedirect("OrderManage.aspx?OrderID=" + BasePage.RequestInt32("OrderID"));
        }

        /// <summary>
        /// 添加资金流水帐
        /// </summary>
        /// <param name="incomePayOut">1收入,2支出</param>
        private static void AddBankroll(RemittanceInfo remittanceInfo, int incomePayOut, string inputer, string remark)
        {
            // Builds one bankroll entry in currency type 1. For incomePayOut 2, a Money of 50
            // becomes an entry of -50 with MoneyType 4, linked to the order. Any other value gives
            // +50 with MoneyType 1 and copies the Bank, without an order link.
            BankrollItemInfo bankrollItemInfo = new BankrollItemInfo();
            bankrollItemInfo.ClientId = remittanceInfo.ClientId;
            bankrollItemInfo.UserName = remittanceInfo.UserName;
            bankrollItemInfo.CurrencyType = 1;
            //支出
            if (incomePayOut == 2)
            {
                // The sign change is written back to the passed object, so later readers see the
                // negative amount, and an amount already at or below 0 is kept as is.
                remittanceInfo.Money = remittanceInfo.Money > 0 ? -1 * remittanceInfo.Money : remittanceInfo.Money;
                bankrollItemInfo.MoneyType = 4;
                bankrollItemInfo.OrderId = remittanceInfo.OrderId;
            }
            //收入
            else
            {
                bankrollItemInfo.Bank = remittanceInfo.Bank;
                bankrollItemInfo.MoneyType = 1;
            }
            bankrollItemInfo.Inputer = inputer;
            bankrollItemInfo.LogTime = DateTime.Now;
            // DateAndTime holds the payment date chosen on the form, while LogTime holds the
            // moment of writing.
            bankrollItemInfo.DateAndTime = remittanceInfo.RemittanceData;
            bankrollItemInfo.Money = remittanceInfo.Money;
            bankrollItemInfo.Remark = remark;
            BankrollItem.Add(bankrollItemInfo);
        }

        public override void WriteErrMsg(string errorMessage, string returnurl)
        {
            // In dialog mode the return URL is replaced with an empty string.
            if (BasePage.RequestStringToLower("From") == "floatdivdialog")
            {
                base.WriteErrMsg(errorMessage, "");
            }
            else
            {
                base.WriteErrMsg(errorMessage, returnurl);
            }
        }
        public override void WriteSuccessMsg(string successMessage, string returnurl)
        {
            // ReturnJs names a function on the parent window to call after success in dialog mode.
            string returnJs = BasePage.RequestString("ReturnJs");
            if (BasePage.RequestStringToLower("From") == "floatdivdialog")
            {

                // The name is emitted only if it matches the identifier or dotted-path pattern, so
                // "refreshList" or "app.reload" pass but anything with parentheses or quotes does
                // not. The message has <li> removed and </li> turned into a \n escape inside the
                // alert string.
                if (!string.IsNullOrEmpty(returnJs) && Regex.IsMatch(returnJs, @"^[A-Za-z_$][\w$.]*$"))
                {
                    string strRes = "<script type='text/javascript'>" +
                   " parent." + returnJs + "();" +
                   " alert('" + successMessage.Replace("<li>", "").Replace("</li>", "\\n") + "');" +
                   " </script>";
                    Response.Write(strRes);
                }
                // The base message is still written after the script, again with an empty return
                // URL.
                base.WriteSuccessMsg(successMessage, "");
            }
            else
            {
                base.WriteSuccessMsg(successMessage, returnurl);
            }
        }
    }
}
