/*
 * Records a payment out of a client's balance, optionally applied to a shop order named by the
 * OrderID query value. The first load shows the client's name and balance and refuses a balance of
 * zero or below. When an order is given, the first load checks it with ValidateOrder and prefills
 * the remark with its order number. Save reloads the balance and rejects an amount above it. For
 * an order, Save then adds the amount to the order's received money, advances its status if
 * needed, and finally calls Client.Payment.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    /// <summary>
    /// 客户支出页。
    /// </summary>
    public class AddPayment : AdminPage
    {
        protected ExtendedSiteMapPath SmpNavigator;
        protected TextBox TxtClientName;
        protected TextBox TxtBalance;
        protected TextBox TxtMoney;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrMoney;
        protected MoneyValidator VmoneyTxtMoney;
        protected TextBox TxtRemark;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrRemark;
        protected TextBox TxtMemo;
        protected HiddenField HdnClientId;
        protected Button TxtSave;
        protected Button BtnCancel;

        /// <summary>
        /// 加载页面。
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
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
            HdnClientId.Value = clientId.ToString();
            ClientInfo clientInfo = Bll.Crm.Client.GetClientById(clientId);
            if (!clientInfo.IsNull)
            {
                // A zero or negative balance leaves nothing to pay from, so the name and balance
                // boxes are not filled.
                if (clientInfo.Balance <= 0)
                {
                    WriteErrMsg("该客户的资金余额不足!", "ClientShow.aspx?ClientID=" + clientId);
                }
                else
                {
                    TxtClientName.Text = clientInfo.ClientName;
                    TxtBalance.Text = clientInfo.Balance.ToString();
                }
                // An OrderID of zero or below skips the order step and the remark is left for the
                // admin to type.
                int orderId = RequestInt32("OrderID");
                if (orderId > 0)
                {
                    OrderInfo orderInfo = Order.GetOrderById(orderId);
                    ValidateOrder(orderInfo);
                    TxtRemark.Text = "支付订单费用。订单号：" + orderInfo.OrderNum;
                }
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
            // The balance is read again at save time instead of taken from the displayed box, and
            // a missing client counts as a balance of zero.
            ClientInfo clientInfo = Bll.Crm.Client.GetClientById(intClientId);
            decimal decimalBalance = clientInfo.IsNull ? 0 : clientInfo.Balance;
            // Example: a balance of 100 allows a payment of 100 but rejects 150, because 100 <
            // 150, and a balance of 0 is rejected for any amount.
            if (decimalBalance == 0 || decimalBalance < decimalMoney)
            {
                WriteErrMsg("<li>支出金额不能大于客户资金余额！</li>");
                return;
            }
            string strRemark = TxtRemark.Text;
            // The order id is taken from the query string again, because no hidden field keeps it.
            int orderId = RequestInt32("OrderID");
            if (orderId > 0)
            {
                var orderInfo = new OrderInfo();
                orderInfo = Order.GetOrderById(orderId);
                ValidateOrder(orderInfo);
                // Example: an order with 30 already received and a payment of 20 is saved with 50
                // received.
                orderInfo.MoneyReceipt = orderInfo.MoneyReceipt + decimalMoney;
                // This relies on the order of the OrderStatus values: any status up to Accept
                // moves to Payment, and later statuses are kept.
                if (orderInfo.Status <= OrderStatus.Accept)
                {
                    orderInfo.Status = OrderStatus.Payment;
                }
                if (!Order.UserPayment(orderInfo.OrderId, orderInfo.MoneyReceipt, orderInfo.Status))
                {
                    WriteErrMsg("<li>更改支出订单失败！</li>", "../Shop/OrderManage.aspx?OrderID=" + orderInfo.OrderId);
                }
            }
            // The client's payment entry is written after the order update, using the same amount.
            bool blnIsSuccess = Bll.Crm.Client.Payment(intClientId, decimalMoney, strRemark, PEContext.Current.Admin.AdminName, TxtMemo.Text);
            if (blnIsSuccess)
            {
                WriteSuccessMsg("添加客户支出成功！", "ClientShow.aspx?ClientID=" + intClientId + "&InfoType=3");
            }
            else
            {
                WriteErrMsg("<li>添加客户支出失败！</li>");
            }
        }

        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            ResponseRedirect("ClientShow.aspx?ClientID=" + HdnClientId.Value);
        }

        /// <summary>
        /// Checks that the order exists and still has money owing. A MoneyTotal equal to
        /// MoneyReceipt, such as 80 of 80, counts as paid in full.
        /// </summary>
        private void ValidateOrder(OrderInfo orderInfo)
        {
            if (orderInfo.IsNull)
            {
                WriteErrMsg("<li>找不到指定的订单！</li>",
                           "../Shop/OrderManage.aspx?OrderID=" + orderInfo.OrderId);
                return;
            }
            if (orderInfo.MoneyTotal <= orderInfo.MoneyReceipt)
            {
                WriteErrMsg("<li>此订单已经付清，无需再支付！</li>", "../Shop/OrderManage.aspx?OrderID=" + orderInfo.OrderId);
            }
        }
    }
}
