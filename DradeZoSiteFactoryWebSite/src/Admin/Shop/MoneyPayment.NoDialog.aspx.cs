/*
 * Takes a cash payment against an order. On first load the form is prefilled with the outstanding
 * amount and the reward points the order total earns. On save it adds a remittance, then two
 * bankroll records: the income, then the order payout as a negative amount. If the box is ticked
 * it also credits points and logs them. The order and client ids travel in hidden fields between
 * the two requests.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Enumerations.Shop;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class MoneyPayment : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                var orderId = RequestInt32("OrderID");
                // A missing or non-numeric OrderID reads as 0 and is rejected before any lookup.
                if (orderId == 0)
                {
                    WriteErrMsg("请指定订单ID", "OrderList.aspx");
                    return;
                }

                // An order that does not exist and one already paid off both come back as a null
                // model and get the same error.
                var remittanceInfo = Remittance.GetByOrderId(orderId);
                if (!remittanceInfo.IsNull)
                {
                    this.HdnAdminName.Value = PEContext.Current.Admin.AdminName;
                    this.LblClientName.Text = remittanceInfo.ClientName;
                    this.LblUserName.Text = remittanceInfo.UserName;
                    this.LblOrderNum.Text = remittanceInfo.OrderNum;
                    this.HdnOrderId.Value = Convert.ToString(orderId);
                    this.LblMoneyTotal.Text = remittanceInfo.MoneyTotal.ToString("0.00");
                    this.LblMoneyReceipt.Text = remittanceInfo.MoneyReceipt.ToString("0.00");
                    // The default payment is the outstanding balance, e.g. total 100.00 with 30.00
                    // received gives 70.00.
                    this.TxtMoney.Text = (remittanceInfo.MoneyTotal - remittanceInfo.MoneyReceipt).ToString("0.00");
                    this.DpkPaymentDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    this.HdnClientId.Value = remittanceInfo.ClientId.ToString();
                    var shopConfig = SiteConfig.ShopConfig;
                    // Points are the whole number of MoneyPresentPoint units in the order total,
                    // e.g. 250 / 100 floors to 2. If MoneyPresentPoint were 0, decimal division
                    // would throw a DivideByZeroException.
                    this.TxtPoint.Text = Decimal.Floor(remittanceInfo.MoneyTotal / shopConfig.MoneyPresentPoint).ToString();
                }
                else
                {
                    WriteErrMsg("找不到指定的订单或者此订单已经付清！", "OrderList.aspx");
                }
            }
        }

        /// <summary>
        /// Runs only when validators pass. A non-positive amount stops before anything is written,
        /// and bankroll and point records are added only after the remittance is stored.
        /// </summary>
        protected void BtnAddPayment_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                var money = DataConverter.CDecimal(TxtMoney.Text);
                var orderId = DataConverter.CLng(this.HdnOrderId.Value);
                if (money <= 0)
                {
                    WriteErrMsg("<li>请输入正确的收款金额！</li>");
                    return;
                }

                var remittanceInfo = new RemittanceInfo();
                remittanceInfo.OrderId = orderId;
                remittanceInfo.ClientId = DataConverter.CLng(this.HdnClientId.Value);
                remittanceInfo.Money = money;
                remittanceInfo.UserName = this.LblUserName.Text;
                remittanceInfo.RemittanceData = DataConverter.CDate(this.DpkPaymentDate.Text);
                // Nothing else is written when the remittance insert reports failure.
                if (Remittance.Add(remittanceInfo))
                {
                    // Call order matters: the payout call negates remittanceInfo.Money in place.
                    // The income record must be written first, with the positive amount. For 70.00
                    // the records become +70.00 then -70.00.
                    AddBankroll(remittanceInfo, 1, this.HdnAdminName.Value, this.TxtRemark.Text);
                    AddBankroll(remittanceInfo, 2, this.HdnAdminName.Value, "支付订单费用，订单号：" + this.LblOrderNum.Text);
                    // Points are credited only when the box is ticked and the remittance has a
                    // user name.
                    if (this.ChkPoint.Checked && !string.IsNullOrEmpty(remittanceInfo.UserName))
                    {
                        // Uses the possibly edited points box, not a recalculated value.
                        int point = DataConverter.CLng(this.TxtPoint.Text);
                        // The point log is written only when crediting the points succeeded.
                        if (Users.AddPoint(point, remittanceInfo.UserName))
                        {
                            var pointLogInfo = new UserPointLogInfo();
                            pointLogInfo.Inputer = PEContext.Current.Admin.AdminName;
                            pointLogInfo.IP = PEContext.Current.UserHostAddress;
                            pointLogInfo.UserName = remittanceInfo.UserName;
                            pointLogInfo.LogTime = DateTime.Now;
                            pointLogInfo.Remark = "现金支付赠送" + SiteConfig.UserConfig.PointName;
                            pointLogInfo.Memo = "";
                            pointLogInfo.IncomePayOut = 1;
                            pointLogInfo.Point = point;
                            UserPointLog.Add(pointLogInfo);
                        }
                    }
                    WriteSuccessMsg("对订单进行现金支付成功！", "OrderManage.aspx?OrderID=" + orderId); 
                }
                else
                {
                    WriteErrMsg("对订单进行现金支付失败！","");
                }
            }
        }

        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            ResponseRedirect("OrderManage.aspx?OrderID=" + RequestInt32("OrderID"));
        }

        /// <summary>
        /// Code 2 writes an order payout of money type 4 that is tied to the order and has a
        /// negative amount. Code 1 writes an income of money type 1 that carries the bank. Both
        /// records use currency type 1 and the remittance date.
        /// </summary>
        private static void AddBankroll(RemittanceInfo remittanceInfo, int incomePayOut, string inputer, string remark)
        {
            var bankrollItem = new BankrollItemInfo();
            bankrollItem.ClientId = remittanceInfo.ClientId;
            bankrollItem.UserName = remittanceInfo.UserName;
            bankrollItem.CurrencyType = 1;
            if (incomePayOut == 2)  //订单金额为负数
            {
                // An amount that is already zero or negative is left as it is, so calling this
                // twice does not flip the sign back.
                remittanceInfo.Money = remittanceInfo.Money > 0 ? (-1 * remittanceInfo.Money) : remittanceInfo.Money;
                bankrollItem.MoneyType = 4;
                bankrollItem.OrderId = remittanceInfo.OrderId;
            }
            else
            {
                bankrollItem.Bank = remittanceInfo.Bank;
                bankrollItem.MoneyType = 1;
            }
            bankrollItem.Inputer = inputer;
            bankrollItem.LogTime = DateTime.Now;
            bankrollItem.DateAndTime = remittanceInfo.RemittanceData;
            bankrollItem.Money = remittanceInfo.Money;
            bankrollItem.Remark = remark;

            BankrollItem.Add(bankrollItem);
        }
    }
}
