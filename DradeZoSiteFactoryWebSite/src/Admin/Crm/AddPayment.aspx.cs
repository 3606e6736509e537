/*
 * Records a payment out of a CRM client's stored balance and can apply it to a shop order. On
 * first load, ShowInitialize shows the client's name and balance, keeps the client id in
 * HdnClientId and prefills the remark when an OrderID is given. TxtSave_Click checks the amount
 * against the current balance, credits the order first, and then records the client payment. If
 * that payment fails, it puts the order back to its earlier receipt and status. With
 * From=floatdivdialog in the query string the page runs as a floating dialog: navigation and
 * cancel are hidden, and the message overrides drop return URLs and can call a parent-frame script
 * on success.
 */
using System;
using System.Text;
using System.Web;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public class AddPayment : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected System.Web.UI.WebControls.TextBox TxtClientName;
        protected System.Web.UI.WebControls.TextBox TxtBalance;
        protected System.Web.UI.WebControls.TextBox TxtMoney;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrMoney;
        protected DradeZo.Framework.Controls.RegexValidator VmoneyTxtMoney;
        protected System.Web.UI.WebControls.TextBox TxtRemark;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrRemark;
        protected System.Web.UI.WebControls.TextBox TxtMemo;
        protected System.Web.UI.WebControls.HiddenField HdnClientId;
        protected System.Web.UI.WebControls.Button TxtSave;
        protected System.Web.UI.WebControls.Button BtnCancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                int clientId = RequestInt32("ClientID");
                ShowInitialize(clientId);
                // RequestStringToLower lower-cases the value, so From=FloatDivDialog matches as
                // well.
                if (RequestStringToLower("From") == "floatdivdialog")
                {
                    SmpNavigator.Visible = false;
                    BtnCancel.Visible = false;
                }
            }
        }

        protected void ShowInitialize(int clientId)
        {
            HdnClientId.Value = clientId.ToString();
            ClientInfo clientInfo = Client.GetClientById(clientId);
            if (!clientInfo.IsNull)
            {
                // A balance of zero or below leaves nothing to pay from, so an error is shown with
                // a link back to the client page instead of filling the form.
                if (clientInfo.Balance <= 0)
                {
                    WriteErrMsg("该客户的资金余额不足!", "ClientShow.aspx?ClientID=" + clientId);
                }
                else
                {
                    TxtClientName.Text = clientInfo.ClientName;
                    TxtBalance.Text = clientInfo.Balance.ToString();
                }

                int orderId = RequestInt32("OrderID");
                // Only a positive OrderID ties the payment to an order and prefills the remark
                // with its order number.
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
            if (Page.IsValid)
            {
                // The client id comes from the hidden field set on first load, while OrderID is
                // read from the request again on this postback.
                int clientId = DataConverter.CLng(HdnClientId.Value);
                decimal money = DataConverter.CDecimal(TxtMoney.Text);

                // The balance is read fresh from the client record at save time rather than from
                // the TxtBalance text, so the check uses the stored value.
                decimal balance = Client.GetClientById(clientId).Balance;

                // The amount may not exceed the client's stored balance. With a balance of 100,
                // an amount of 100 passes and 100.01 is refused. A balance of 0 refuses every
                // amount.
                if (balance != 0 && balance >= money)
                {
                    string remark = TxtRemark.Text;
                    int orderId = RequestInt32("OrderID");
                    // These keep the order's receipt and status from before the update, so they
                    // can be written back if the client payment fails.
                    decimal previousReceipt = 0;
                    OrderStatus previousStatus = default(OrderStatus);
                    if (orderId > 0)
                    {
                        var orderInfo = new OrderInfo();
                        orderInfo = Order.GetOrderById(orderId);
                        ValidateOrder(orderInfo);
                        previousReceipt = orderInfo.MoneyReceipt;
                        previousStatus = orderInfo.Status;
                        // Example: a receipt of 30 and a payment of 20 give 50.
                        orderInfo.MoneyReceipt = orderInfo.MoneyReceipt + money;
                        // This compares the enum's underlying values. Statuses at or below 等待买家付款
                        // move to 买家已付款, and later statuses keep their value.
                        if (orderInfo.Status <= OrderStatus.等待买家付款)
                        {
                            orderInfo.Status = OrderStatus.买家已付款;
                        }
                        // The order is written through Order.UserPayment before the client payment
                        // is recorded, which is why the failure branch below has to undo it.
                        if (!Order.UserPayment(orderInfo.OrderId, orderInfo.MoneyReceipt, orderInfo.Status))
                        {
                            WriteErrMsg("<li>更改支出订单失败！</li>", "../Shop/OrderManage.aspx?OrderID=" + orderInfo.OrderId);
                        }
                    }
                    bool result = Client.Payment(clientId, money, remark, PEContext.Current.Admin.AdminName,
                                                 TxtMemo.Text);
                    if (result)
                    {
                        ClientHistory.AddClientHistory(clientId, "客户支出", "支出金额：" + TxtMoney.Text + "元,备注：" + TxtRemark.Text);
                        WriteSuccessMsg("添加客户支出成功！", "ClientShow.aspx?ClientID=" + clientId + "&InfoType=3");
                    }
                    else
                    {
                        if (orderId > 0)
                        {
                            // The undo writes back the receipt and status captured before the
                            // update, so a failed client payment leaves the order as it was.
                            Order.UserPayment(orderId, previousReceipt, previousStatus);
                        }
                        WriteErrMsg("<li>添加客户支出失败！</li>");
                    }
                }
                else
                {
                    WriteErrMsg("<li>支出金额不能大于客户资金余额！</li>");
                }
            }
        }

        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            ResponseRedirect("ClientShow.aspx?ClientID=" + HdnClientId.Value);
        }

        /// <summary>
        /// Two cases are refused: no order found, and an order whose receipts already cover its
        /// total (total 100 with 100 received is refused). Any order with money still owed passes
        /// without a message.
        /// </summary>
        private void ValidateOrder(OrderInfo orderInfo)
        {
            if (orderInfo.IsNull)
            {
                WriteErrMsg("<li>找不到指定的订单！</li>", "../Shop/OrderManage.aspx?OrderID=" + orderInfo.OrderId);
            }
            else
            {
                if (orderInfo.MoneyTotal <= orderInfo.MoneyReceipt)
                {
                    WriteErrMsg("<li>此订单已经付清，无需再支付！</li>",
                                "../Shop/OrderManage.aspx?OrderID=" + orderInfo.OrderId);
                }
            }
        }

        /// <summary>
        /// In dialog mode the return URL is replaced by an empty string, so the message does not
        /// navigate away inside the dialog. Otherwise the given URL is kept.
        /// </summary>
        public override void WriteErrMsg(string errorMessage, string returnurl)
        {
            if (RequestStringToLower("From") == "floatdivdialog")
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
            // ReturnJs names a function in the parent window by a dotted path, and it is used only
            // in dialog mode.
            string returnJs = RequestString("ReturnJs");
            if (RequestStringToLower("From") == "floatdivdialog")
            {
                if (!String.IsNullOrEmpty(returnJs))
                {
                    // The script calls that parent function, then alerts the message with <li>
                    // removed and </li> turned into a \n escape. Example: <li>Done</li> alerts
                    // Done followed by a line break.
                    string script = "<script type='text/javascript'> " + BuildParentMemberAccess(returnJs) + "(); alert('" +
                                  successMessage.Replace("<li>", "").Replace("</li>", "\\n") + "'); </script>";
                    Response.Write(script);
                }
                base.WriteSuccessMsg(successMessage, "");
            }
            else
            {
                base.WriteSuccessMsg(successMessage, returnurl);
            }
        }

        /// <summary>
        /// Turns a dotted path into bracket access on parent: "a.b" gives parent["a"]["b"]. Each
        /// part goes through HttpUtility.JavaScriptStringEncode, so quotes and backslashes in a
        /// part stay inside its string literal. An empty part, as in "a..b", becomes [""].
        /// </summary>
        private static string BuildParentMemberAccess(string memberPath)
        {
            var builder = new StringBuilder("parent");
            foreach (string part in memberPath.Split('.'))
            {
                builder.Append("[\"").Append(HttpUtility.JavaScriptStringEncode(part)).Append("\"]");
            }
            return builder.ToString();
        }
    }
}
