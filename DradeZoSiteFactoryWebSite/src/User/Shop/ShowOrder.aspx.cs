/*
 * Shows one of the signed-in user's orders and chooses which action buttons to offer from its
 * status, payment totals and delivery state. Page_Load validates OrderId from the query string,
 * loads the order, and stores its number and id in ViewState and a hidden field. It then fills the
 * detail control and calls ShowButton. That order matters, because ShowButton reads HaveSoft and
 * HaveCard from the detail control and reads the id back from HdnOrderId. Each click handler gets
 * the id through GetOrderId and either calls a business method and logs a history entry, or
 * redirects to another page with the id.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll;

using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.WebSite.Controls;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public partial class ShowOrder : DynamicPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                Page.Title = GetGlobalDynamicPage("User_Shop_ShowOrder_Page");
                int OrderID = RequestInt32("OrderId");
                // An id of zero or below is rejected before any lookup, and the message links back
                // to OrderList.aspx.
                if (OrderID <= 0)
                {
                    WriteErrMsg(GetGlobalDynamicPage("User_Shop_ShowOrder_ShowOrder"), AppendUrl("OrderList.aspx"));
                    return;
                }
                OrderInfo Info = Order.GetMyOrderById(OrderID, PEContext.Current.User.UserName);
                if (Info.IsNull)
                {
                    WriteErrMsg(GetGlobalDynamicPage("User_Shop_ShowOrder_NofindOrder"), AppendUrl("OrderList.aspx"));
                    return;
                }
                // Postbacks skip this block, so the handlers depend on these ViewState entries
                // written on the first load.
                ViewState["OrderNum"] = Info.OrderNum;
                ViewState["OrderId"] = OrderID;
                HdnOrderId.Value = OrderID.ToString();
                ShowOrderDetail1.ShowInfo(Info);
                ShowButton(Info);

                ShowOrder1.ClientName = Info.ClientName;
                ShowOrder1.OrderId = OrderID.ToString();
            }
        }

        private void ShowButton(OrderInfo info)
        {
            // Cancelled and completed orders return here, so none of the buttons below are changed
            // for them, not even receipt or modify.
            if (info.Status == OrderStatus.Cancel || info.Status == OrderStatus.Complete)
                return;
            // Cancelling needs a non-empty user name, Init status and nothing received. A receipt
            // of 0 passes, while 0.01 does not.
            if (!string.IsNullOrEmpty(PEContext.Current.User.UserName) && info.Status == OrderStatus.Init && info.MoneyReceipt <= 0)//只有在下单状态，且没有支付的订单才可取消
                BtnCancelOrder.Visible = true;

            // With a total of 100, a receipt of 60 takes this unpaid branch, and a receipt of 100
            // takes the paid branch.
            if (info.MoneyReceipt < info.MoneyTotal)//判断订单是否已全款付清
            {
                // Because of the else-if, a PaymentType 2 order viewed by its agent shows agent
                // payment rather than add payment. The PaymentType 1 check below stands apart from
                // this chain.
                if (info.AgentName == PEContext.Current.User.UserName && info.UserName != PEContext.Current.User.UserName)
                    BtnAgentPayment.Visible = true;//若是代理商且不是自己下的单，可进行代付
                else if (info.PaymentType == 2)//预付款订单可补充付款.
                    BtnAddPayment.Visible = true;
                if (info.PaymentType == 1)
                    BtnPayOnline.Visible = true;

                // The remittance button needs all three conditions: no confirmed remittance exists
                // for this id, a payment type other than 1 or 2, and a viewer who is not the
                // agent.
                if (!BankrollItem.ExistsConfirmRemittance(DataConverter.CLng(HdnOrderId.Value))
                    && info.PaymentType != 1 && info.PaymentType != 2 && string.Compare(info.AgentName, PEContext.Current.User.UserName) != 0)
                    BtnRemitted.Visible = true;
            }
            else  //全款付清了 
            {
                // These can also hide the buttons, since they copy whatever the detail control
                // found in the order.
                BtnDownLoad.Visible = ShowOrderDetail1.HaveSoft;
                if (info.DeliverStatus == DeliverStatus.Ship)
                    BtnGetCard.Visible = ShowOrderDetail1.HaveCard;
            }


            //前台签收只对发货订单操作
            if (info.DeliverStatus == DeliverStatus.Ship)
                BtnReceived.Visible = true;

            // Unlike cancel, modify checks only for Init status and ignores any money already
            // received.
            BtnOrderModify.Visible = info.Status == OrderStatus.Init;//能取消的就能修改订单
        }

        /// <summary>
        /// Unboxes the id stored by Page_Load, and throws if that entry was never written.
        /// </summary>
        private int GetOrderId()
        {
            return (int)ViewState["OrderId"];
        }

        protected void BtnCancelOrder_Click(object sender, EventArgs e)
        {
            // The history entry and success message follow only a true result. On false the
            // handler does nothing further and the postback page renders again.
            if (Order.GoRubbish(GetOrderId()))
            {
                OrderHistory.AddOrderHistory(ViewState["OrderNum"].ToString(), "取消订单", "");
                WriteSuccessMsg(GetGlobalDynamicPage("User_Shop_ShowOrder_SuccessCancelOrder"), AppendUrl("OrderList.aspx"));
            }
        }

        protected void BtnAgentPayment_Click(object sender, EventArgs e)
        {
            int ReturnValue = Agent.Payment(GetOrderId(), PEContext.Current.User.UserName);
            // Only the return code 99 takes the success branch. Any other code is turned into the
            // error text by GetAgentPaymentState, and both branches return to this page.
            if (ReturnValue == 99)
            {
                OrderHistory.AddOrderHistory(ViewState["OrderNum"].ToString(), "代理商预付款支付订单", "");
                WriteSuccessMsg(GetGlobalDynamicPage("User_Shop_ShowOrder_SucessPay"), AppendUrl("ShowOrder.aspx?OrderId=" + GetOrderId().ToString()));
            }
            else
            {
                WriteErrMsg(Agent.GetAgentPaymentState(ReturnValue), AppendUrl("ShowOrder.aspx?OrderId=" + GetOrderId().ToString()));
            }
        }
        protected void BtnPayOnline_Click(object sender, EventArgs e)
        {
            DynamicResponseRedirect("../../PayOnline/SelectPayPlatform.aspx?OrderID=" + GetOrderId().ToString());
        }
        protected void BtnAddPayment_Click(object sender, EventArgs e)
        {
            DynamicResponseRedirect("AddPayment.aspx?OrderId=" + GetOrderId().ToString());
        }
        protected void BtnDownLoad_Click(object sender, EventArgs e)
        {
            DynamicResponseRedirect("DownList.aspx");
        }
        protected void BtnGetCard_Click(object sender, EventArgs e)
        {
            DynamicResponseRedirect("~/User/Info/CardList.aspx");
        }
        protected void BtnReceived_Click(object sender, EventArgs e)
        {
            // Redirecting back to this page makes Page_Load and ShowButton run again on the new
            // delivery state.
            Order.Recieve(GetOrderId());
            OrderHistory.AddOrderHistory(ViewState["OrderNum"].ToString(), "客户签收", "");
            DynamicResponseRedirect("ShowOrder.aspx?OrderId=" + GetOrderId().ToString());
        }
        protected void BtnFeedball_Click(object sender, EventArgs e)
        {
            DynamicResponseRedirect("OrderFeedBack.aspx?OrderID=" + GetOrderId().ToString());
        }
        protected void BtnRemitted_Click(object sender, EventArgs e)
        {
            DynamicResponseRedirect("ConfirmRemittance.aspx?OrderID=" + GetOrderId().ToString());
        }
        protected void BtnOrderModify_Click(object sender, EventArgs e)
        {
            DynamicResponseRedirect("OrderModify.aspx?OrderID=" + GetOrderId().ToString());
        }
    }
}
