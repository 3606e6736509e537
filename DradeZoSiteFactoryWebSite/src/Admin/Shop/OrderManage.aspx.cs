/*
 * Serves the admin view of a single shop order. It loads the order named by the OrderID query
 * value, shows its details and links to the neighbouring orders, and decides which action buttons
 * and floating dialogs are visible or enabled from the order's status, amounts, delivery state,
 * kind and the admin's permissions. Page_Load runs on every request, postbacks and client
 * callbacks included. It calls BuildSumInfo, which stores the order and its number in ViewState
 * and fills HdnOrderId before GetBtnAttribute sets the controls, and the action handlers later
 * read those values back. Actions run either as postback handlers or through the
 * ICallbackEventHandler pair: RaiseCallbackEvent decodes the client argument and calls the same
 * click handlers, whose WriteErrMsg and WriteSuccessMsg calls land in overrides here that store a
 * status/message/url string in m_Result for GetCallbackResult to return.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.SiteFactory.WebSite.Controls.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;


namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class OrderManage : AdminPage, ICallbackEventHandler
    {
       

        /// <summary>
        /// Order id parsed from the OrderID query value. BuildSumInfo treats 0 as no order given,
        /// and BtnInformSend_Click and BtnNotNeedSend_Click use it directly as the target order.
        /// </summary>
        private int m_OrderId;
        /// <summary>
        /// True when the Action query value equals "creditproduct", compared in lower case. It is
        /// passed to ShowOrder1 and picks the success wording in BtnConfirm_Click, independently of
        /// the stored order's OrderKind.
        /// </summary>
        protected bool m_IsCreditProduct;

        /// <summary>
        /// Client script that starts a callback to this page with the JavaScript variable arg and
        /// hands the reply to OrderManageClientCallBack. It is protected so the page markup can
        /// reach it.
        /// </summary>
        protected string m_CallServer;

        /// <summary>
        /// Reply text for the current callback. Only the WriteErrMsg and WriteSuccessMsg overrides
        /// set it, and it stays null when a handler finishes without calling either of them.
        /// </summary>
        private string m_Result;

     
        protected void Page_Load(object sender, EventArgs e)
        {
          

            m_OrderId = RequestInt32("OrderID");
            // The reference names this page as the callback target, so the client call ends in
            // RaiseCallbackEvent and then GetCallbackResult below.
            m_CallServer = ClientScript.GetCallbackEventReference(this, "arg", "OrderManageClientCallBack", "context");



            // This runs on every load, callbacks included, and before any handler. As a result
            // ViewState and HdnOrderId already hold the current order by the time a handler reads
            // them.
            BuildSumInfo();
            // The admin name is kept in a hidden field, and handlers read it back as the acting
            // admin for agent payment and for site messages.
            HdnAdminName.Value = PEContext.Current.Admin.AdminName;
            m_IsCreditProduct = (RequestStringToLower("Action") == "creditproduct");
            // ShowOrder1 gets the raw query text, while the rest of the page uses the parsed
            // m_OrderId or the hidden field.
            ShowOrder1.OrderId = RequestString("OrderID");
            ShowOrder1.ShowOptions = 0;
            ShowOrder1.IsCreditProduct = m_IsCreditProduct;



            // Previous and next lookups stay within one order kind, so browsing from a points
            // order only reaches other points orders.
            var orderKind = m_IsCreditProduct ? OrderKind.CreditProduct : OrderKind.GeneralProduct;

            int nextOrderId = Order.GetBorderOrder(m_OrderId, "Next", orderKind);
            int anteriorOrderId = Order.GetBorderOrder(m_OrderId, "Anterior", orderKind);
            // A neighbour id of 0 or less disables its link. The id travels in CommandArgument,
            // which LbtnAnterior_Click reads back and checks again before redirecting.
            this.LbtnNext.Enabled = nextOrderId > 0;
            this.LbtnAnterior.Enabled = anteriorOrderId > 0;
            this.LbtnNext.CommandArgument = nextOrderId.ToString();
            this.LbtnAnterior.CommandArgument = anteriorOrderId.ToString();
        }

        /// <summary>
        /// Loads the order, fills the detail controls and hidden fields, then sets control state in
        /// layers. Permission checks and GetBtnAttribute come first; the trash and points-order
        /// blocks come after and only hide controls, so they override whatever the earlier steps
        /// enabled. An id of 0, or an order whose IsNull is set, ends in the base WriteErrMsg
        /// rather than the callback override, and the controls keep their markup defaults.
        /// </summary>
        private void BuildSumInfo()
        {
            if (m_OrderId != 0)
            {
                OrderInfo info = Order.GetOrderById(m_OrderId);
                if (info.IsNull)
                {
                    base.WriteErrMsg("<li>指定的订单信息不存在！</li>", "OrderList.aspx?Action=" + RequestString("Action"));
                    return;
                }

                // This is set before GetBtnAttribute because that method disables the transfer
                // dialog again for Invalid, Edit and Pause orders.
                FdvOrderTransfer.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存1_订单转移);
                // Handlers take the order id from this hidden field, and the dialog URLs below are
                // built from it.
                HdnOrderId.Value = m_OrderId.ToString();
                ShowOrder1.ClientName = info.ClientName;
                ShowOrderDetail1.ShowInfo(info);
                // GetBtnAttribute runs after ShowOrderDetail1.ShowInfo and reads that control's
                // HaveSoft and HaveCard.
                GetBtnAttribute(info);

                BtnService.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存1_业务受理);
                BtnComplain.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存1_投诉受理);
                // Either the general message-centre right or the order-specific right is enough.
                // The same either-or rule applies to the SMS button below.
                BtnMessage.Enabled = RolePermissions.AccessCheck(OperateCode.系统管理_系统相关_消息中心) || RolePermissions.AccessCheck(OperateCode.订单进销存1_发送消息);
                BtnMobileMessage.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存1_催缴通知) || RolePermissions.AccessCheck(OperateCode.系统管理_系统相关_手机短信);

                // Both values are stored again on each load. Handlers read OrderNum for history
                // entries and the full OrderInfo for confirmation, card delivery and message
                // redirects, and keeping OrderInfo in ViewState requires the type to be
                // serializable.
                this.ViewState["OrderInfo"] = info;
                this.ViewState["OrderNum"] = info.OrderNum;
                // Each dialog page receives the order id plus From=FloatDivDialog and
                // ReturnJs=PageReload. FdvAddPayment gets its URL in GetBtnAttribute instead,
                // because that URL depends on the order's user or client.
                FdvOrderRemitAndPay.LoadUrl = "RemittanceAdd.aspx?Action=Order&From=FloatDivDialog&ReturnJs=PageReload&OrderID=" + HdnOrderId.Value;
                FdvMoneyPayment.LoadUrl = "MoneyPayment.aspx?OrderID=" + HdnOrderId.Value + "&From=FloatDivDialog&ReturnJs=PageReload";
                FdvOrderTransfer.LoadUrl = "TransferLog.aspx?OrderID=" + HdnOrderId.Value + "&From=FloatDivDialog&ReturnJs=PageReload";
                FdvOrderInvoice.LoadUrl = "InvoiceAdd.aspx?OrderID=" + HdnOrderId.Value + "&From=FloatDivDialog&ReturnJs=PageReload";
                FdvOrderRefund.LoadUrl = "Refund.aspx?OrderID=" + HdnOrderId.Value + "&From=FloatDivDialog&ReturnJs=PageReload";
                FdvReturnMoney.LoadUrl = "ReturnOrder.aspx?OrderID=" + HdnOrderId.Value + "&From=FloatDivDialog&ReturnJs=PageReload";
                FdvSendGoods.LoadUrl = "SendGoods.aspx?OrderID=" + HdnOrderId.Value + "&From=FloatDivDialog&ReturnJs=PageReload";
                FdvReturnGoods.LoadUrl = "ReturnGoods.aspx?OrderID=" + HdnOrderId.Value + "&From=FloatDivDialog&ReturnJs=PageReload";
                // The dialog for returning the whole amount appears only for fully paid orders
                // when the admin has the right. The trash and points blocks below can still hide
                // it.
                if (Order.GetPayStatus(info) == PayStatus.AlreadPay)
                {
                    FdvReturnMoney.Visible = RolePermissions.AccessCheck(OperateCode.订单进销存1_退回全部款额);
                }

                // Trashed orders lose every action control, including any that GetBtnAttribute
                // enabled. Only the restore and permanent-delete buttons remain, and
                // RaiseCallbackEvent maps Resume and DeleTrue to their handlers.
                if (info.Status == OrderStatus.Trash)
                {
                    BtnModify.Visible = false;
                    BtnConfirm.Visible = false;
                    BtnCancelConfirm.Visible = false;
                    BtnPause.Visible = false;
                    BtnResumeOrder.Visible = false;
                    BtnDelete.Visible = false;
                    FdvOrderRemitAndPay.Visible = false;
                    FdvAddPayment.Visible = false;
                    FdvMoneyPayment.Visible = false;
                    BtnAgentPayment.Visible = false;
                    FdvOrderRefund.Visible = false;
                    BtnEnabledDownload.Visible = false;
                    BtnCancelDownload.Visible = false;
                    BtnShowSendCard.Visible = false;
                    BtnSetDistributing.Visible = false;
                    FdvSendGoods.Visible = false;
                    FdvReturnGoods.Visible = false;
                    FdvOrderInvoice.Visible = false;
                    BtnEndOrder.Visible = false;
                    FdvOrderTransfer.Visible = false;
                    BtnPrintOrder.Visible = false;
                    BtnMergeOrder.Visible = false;
                    BtnService.Visible = false;
                    BtnComplain.Visible = false;
                    BtnMessage.Visible = false;
                    BtnMobileMessage.Visible = false;
                    FdvReturnMoney.Visible = false;
                    BtnRubbish.Visible = false;
                    BtnInformSend.Visible = false;
                    BtnNotNeedSend.Visible = false;
                    BtnResume.Visible = true;//订单恢复                   
                    BtnDeleTrue.Visible = true;//彻底删除
                }

                // Points orders hide all money, transfer and card actions. BtnConfirm_Click
                // handles them by deducting the user's points instead.
                if (info.OrderKind == OrderKind.CreditProduct)
                {

                    FdvReturnMoney.Visible = false;//退回全部款额
                    BtnMergeOrder.Visible = false; //合并订单
                    FdvOrderTransfer.Visible = false;//订单转移
                    FdvOrderInvoice.Visible = false;//订单提款
                    FdvOrderRefund.Visible = false;//订单退回
                    FdvMoneyPayment.Visible = false; //货到付款
                    FdvOrderRemitAndPay.Visible = false;//在线付款
                    FdvAddPayment.Visible = false; //添加付款
                    FdvOrderRemitAndPay.Visible = false;
                    BtnMergeOrder.Visible = false;
                    BtnAgentPayment.Visible = false; //代理商支付
                    BtnShowSendCard.Visible = false; //交付充值卡

                    //修改“确认订单“按钮文本为“扣除积分”
                    BtnConfirm.Text = BtnConfirm2.Text = "扣除积分";

                    // Example: an AlreadPay points order hides both confirm and cancel-confirm,
                    // and a NotPay order with PresentExp 0 hides only confirm. Any other
                    // combination keeps what GetBtnAttribute set.
                    var payStatus = Order.GetPayStatus(info);
                    if (payStatus == PayStatus.AlreadPay)//已付清
                    {
                        //隐藏“确认订单”“取消确认”按钮
                        BtnConfirm.Visible = false;
                        BtnCancelConfirm.Visible = false;
                    }
                    else if (payStatus == PayStatus.NotPay && info.PresentExp == 0) //未付清，并且没有预付积分
                    {
                        BtnConfirm.Visible = false;//隐藏“确认订单”按钮
                    }

                    SendMessageOfOrder1.Description = "积分已扣除";
                }
            }
            else
            {
                base.WriteErrMsg("<li>请指定OrderID！</li>", "OrderList.aspx?Action=" + RequestString("Action"));
            }
        }

        /// <summary>
        /// Turns action controls on or off from the order's status, amounts and delivery state,
        /// each gated by its permission code. A control that no branch touches keeps its markup
        /// default. Several checks compare OrderStatus and DeliverStatus with &lt; and &gt;, which
        /// depends on the numeric order of those enum members.
        /// </summary>
        private void GetBtnAttribute(OrderInfo info)
        {
            //订单已作废、暂停或正在编辑
            if ((info.Status == OrderStatus.Invalid) || (info.Status == OrderStatus.Edit) || (info.Status == OrderStatus.Pause))
            {
                // Restoring uses the same permission code as voiding.
                BtnResumeOrder.Visible = RolePermissions.AccessCheck(OperateCode.订单进销存1_订单作废);
                BtnModify.Enabled = false;
                FdvOrderTransfer.Enabled = false;
                BtnPrintOrder.Enabled = false;
                if ((info.Status == OrderStatus.Edit))
                {
                    // Of these three states, only an order being edited can be deleted.
                    BtnDelete.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存1_删除订单);
                }
                // Returning here leaves the payment, download, card, delivery, invoice, settle and
                // merge controls in their markup defaults for Invalid, Edit and Pause orders.
                return;
            }

            //订单未确认
            if ((info.Status == OrderStatus.UnShipped))
            {
                // Confirm, void and pause are offered only while the order is UnShipped. Pause
                // reuses the voiding permission.
                BtnConfirm.Visible = RolePermissions.AccessCheck(OperateCode.订单进销存1_确认订单);
                BtnRubbish.Visible = RolePermissions.AccessCheck(OperateCode.订单进销存1_订单作废);
                BtnPause.Visible = RolePermissions.AccessCheck(OperateCode.订单进销存1_订单作废);

            }
            else if ((info.Status >= OrderStatus.OnShipping) && (info.Status <= OrderStatus.Shipped))
            {
                //订单已确认且没有完全付清
                if (info.MoneyReceipt < info.MoneyTotal)
                {
                    // Example: a confirmed order with MoneyTotal 100 and MoneyReceipt 40 shows
                    // cancel-confirm, but once MoneyReceipt reaches 100 the button stays hidden.
                    BtnCancelConfirm.Visible = RolePermissions.AccessCheck(OperateCode.订单进销存1_确认订单);
                }
            }

            //如果没付清就可以删除订单
            if ((info.Status != OrderStatus.Shipped) && (info.MoneyReceipt == 0))
            {
                // Deletion needs a MoneyReceipt of exactly 0 and a status other than Shipped, so a
                // part-paid order cannot be deleted from here.
                BtnDelete.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存1_删除订单);
            }
            //订单还没付清
            if (info.MoneyReceipt < info.MoneyTotal)
            {
                // The payment dialogs are enabled only while MoneyReceipt is below MoneyTotal.
                FdvOrderRemitAndPay.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存1_在线付款);
                FdvAddPayment.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存1_财务付款);
                FdvMoneyPayment.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存1_订单产品_订单操作_货到付款);
                //订单汇款
                if (!string.IsNullOrEmpty(info.UserName))
                {
                    // An order with a user name pays from the user account, with the name
                    // URL-encoded. Without a user name but with ClientId above 0, the CRM page is
                    // used; with neither, adding a payment is disabled.
                    FdvAddPayment.LoadUrl = "../User/AddPayment.aspx?UserName=" + HttpUtility.UrlEncode(info.UserName) + "&From=FloatDivDialog&ReturnJs=PageReload&OrderID=" + info.OrderId;
                }
                else if (info.ClientId > 0)
                {
                    FdvAddPayment.LoadUrl = "../Crm/AddPayment.aspx?ClientID=" + info.ClientId + "&From=FloatDivDialog&ReturnJs=PageReload&OrderID=" + info.OrderId;
                }
                else
                {
                    FdvAddPayment.Enabled = false;
                }

                if (!string.IsNullOrEmpty(info.AgentName))
                {
                    // Agent payment also needs a non-empty AgentName on the order.
                    BtnAgentPayment.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存1_代理商支付);
                }
            }
            //订单多付退款
            if (info.MoneyReceipt > 0)
            {
                // Any received amount above 0 allows a partial refund, whether or not the order is
                // fully paid.
                FdvOrderRefund.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存1_订单部分退回款额);
            }
            // For orders holding software, exactly one of the two download buttons can appear,
            // chosen by EnableDownload. Both share one permission code.
            if (ShowOrderDetail1.HaveSoft)
            {

                if (!info.EnableDownload)
                {
                    BtnEnabledDownload.Visible = RolePermissions.AccessCheck(OperateCode.订单进销存1_开通下载);
                }
                else
                {
                    BtnCancelDownload.Visible = RolePermissions.AccessCheck(OperateCode.订单进销存1_开通下载);
                }
            }

            //订单有充值卡
            if (ShowOrderDetail1.HaveCard)
            {
                //卡密不通过邮件、短信或手机短信发送时，充值卡交付始终可用
                if (info.PaymentType != 1 || (!SiteConfig.ShopConfig.CardOnlinePayMail && !SiteConfig.ShopConfig.CardOnlinePayMessage && !SiteConfig.ShopConfig.CardOnlinePayMobilePhone)
                    || (Order.GetPayStatus(info) != PayStatus.AlreadPay))
                {
                    // Card delivery stays possible unless all three conditions hold: PaymentType
                    // is 1, at least one of CardOnlinePayMail, CardOnlinePayMessage or
                    // CardOnlinePayMobilePhone is on, and the order is AlreadPay. Example:
                    // PaymentType 1 with CardOnlinePayMail on and full payment gives a disabled
                    // button.
                    BtnShowSendCard.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存1_交付充值卡);
                }
                else
                {
                    BtnShowSendCard.Enabled = false;
                }
            }

            //订单发货控制
            switch (info.DeliverStatus)
            {
                case DeliverStatus.Default:
                    // With no delivery step taken yet, the warehouse can be notified or the order
                    // can be marked as not needing delivery.
                    BtnInformSend.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存2_通知仓库);
                    BtnNotNeedSend.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存2_设置订单是否需要发货);
                    break;
                case DeliverStatus.SendInform://已通知发货
                    // After the warehouse has been notified, the next step offered is setting the
                    // order to Sending through BtnSetDistributing.
                    BtnSetDistributing.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存2_设置订单为配送);
                    BtnNotNeedSend.Visible = false;
                    break;
                case DeliverStatus.Sending://发货中
                    // From Sending onward, the goods dialogs need both the general order-operation
                    // right and the delivery-status right.
                    FdvSendGoods.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存1_订单产品_订单操作_操作) && RolePermissions.AccessCheck(OperateCode.订单进销存1_更改发货状态);
                    BtnNotNeedSend.Visible = false;
                    break;
                case DeliverStatus.HasBeenShipped://已发货
                    BtnNotNeedSend.Visible = false;
                    FdvReturnGoods.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存1_订单产品_订单操作_操作) && RolePermissions.AccessCheck(OperateCode.订单进销存1_更改发货状态);
                    FdvSendGoods.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存1_订单产品_订单操作_操作) && RolePermissions.AccessCheck(OperateCode.订单进销存1_更改发货状态);
                    break;
                // BtnService_Click also sets NoPrepared for service-only orders. In that state
                // only the return-goods dialog is offered.
                case DeliverStatus.NoPrepared:
                    BtnNotNeedSend.Visible = false;
                    FdvReturnGoods.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存1_订单产品_订单操作_操作) && RolePermissions.AccessCheck(OperateCode.订单进销存1_更改发货状态);
                    break;
                case DeliverStatus.Delivered:
                    FdvReturnGoods.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存1_订单产品_订单操作_操作) && RolePermissions.AccessCheck(OperateCode.订单进销存1_更改发货状态);
                    BtnNotNeedSend.Visible = false;
                    break;

                case DeliverStatus.NoNeedSend://不需要发货
                    // BtnNotNeedSend_Click compares against this changed text to choose between
                    // NoNeedSend and Default, so the two labels must stay in step.
                    BtnNotNeedSend.Text = "需要发货";
                    BtnNotNeedSend.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存2_设置订单是否需要发货);
                    break;
            }
            //订单要求发票
            if (info.NeedInvoice)
            {
                // The invoice dialog depends only on NeedInvoice and the permission.
                FdvOrderInvoice.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存1_订单提款);
            }



            //订单已经确定且付清且发货后才能结清
            if ((info.Status == OrderStatus.OnShipping) && (info.MoneyReceipt >= info.MoneyTotal))
            {
                // Settling needs status OnShipping, MoneyReceipt at least MoneyTotal, and a
                // delivery state of NoPrepared or later, or NoNeedSend. Example: total 100 and
                // received 100 with NoPrepared qualifies; received 90 never does.
                if (info.DeliverStatus >= DeliverStatus.NoPrepared ||
                    info.DeliverStatus == DeliverStatus.NoNeedSend)
                {
                    BtnEndOrder.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存1_订单定案);
                }

            }

            //如果订单还没付款、还没发货并且未确认可以进行合并
            if (info.MoneyReceipt == 0 && info.DeliverStatus <= DeliverStatus.Sending && info.Status != OrderStatus.OnShipping && info.Status != OrderStatus.Shipped)
            {
                // Merging requires nothing received, delivery no further than Sending, and a
                // status other than OnShipping or Shipped. An unpaid UnShipped order in Default
                // delivery qualifies.
                BtnMergeOrder.Enabled = RolePermissions.AccessCheck(OperateCode.订单进销存1_合单处理);
            }

        }



        /// <summary>
        /// Builds a display name. A non-empty property is wrapped in full-width parentheses and the
        /// sale-type text from Product.ShowProductType follows it. Example: "Pen" with "Red" gives
        /// "Pen（Red）" plus that text, while a null or empty property adds nothing.
        /// </summary>
        protected string GetProductName(string productName, string property, int saleType)
        {
            property = string.IsNullOrEmpty(property) ? string.Empty : "（" + property + "）";
            return productName + property + Product.ShowProductType(saleType);

        }

        protected void BtnModify_Click(object sender, EventArgs e)
        {
            // Passes the current Action query value and the hidden order id to the edit page.
            ResponseRedirect("OrderModify.aspx?Action=" + RequestString("Action") + "&OrderID=" + HdnOrderId.Value);
        }

        //删除订单
        protected void BtnDelete_Click(object sender, CommandEventArgs e)
        {

            // Order.Delete answers "ok", "notOk" or a comma-separated list, and each list item
            // becomes one error line saying that order is already paid. The reason logged on
            // success comes from CommandArgument, which RaiseCallbackEvent fills with the text
            // after $$$.
            string strMessage = Order.Delete(HdnOrderId.Value);//删除订单并记录删除状态
            #region
            if (strMessage == "ok")
            {
                // ViewState still holds OrderNum from this request's load, so the history entry
                // can be written after the order is deleted.
                OrderHistory.AddOrderHistory(ViewState["OrderNum"].ToString(), "删除订单", "删除原因:" + e.CommandArgument.ToString());
                WriteSuccessMsg("订单删除成功！", "OrderList.aspx");
            }
            else if (strMessage == "notOk")
            {
                WriteErrMsg("<li>删除失败！！</li>", "OrderList.aspx");
            }
            else
            {
                StringBuilder strErrMsg = new StringBuilder("");
                string[] strid = strMessage.Split(',');
                for (int i = 0; i < strid.Length; i++)
                {
                    strErrMsg.Append("<li>订单：" + strid[i] + "已经付款，不能再删除！</li>");
                }
                WriteErrMsg(strErrMsg.ToString(), "OrderList.aspx");
            }
            #endregion
        }

        //确认订单
        protected void BtnConfirm_Click(object sender, CommandEventArgs e)
        {
            // For points orders, the user's points are deducted before the shared Order.Confirm
            // call. Every failure on that path returns early, so Order.Confirm runs only after a
            // successful deduction.
            int id = Convert.ToInt32(HdnOrderId.Value);
            var orderInfo = this.ViewState["OrderInfo"] as OrderInfo;

            //积分商品订单扣除积分
            if (orderInfo.OrderKind == OrderKind.CreditProduct)
            {
                // Only points orders in WaitForConfirm go on; any other status is reported as
                // already confirmed.
                if (orderInfo.Status != OrderStatus.WaitForConfirm)
                {
                    WriteSuccessMsg("<li>此订单已经确认！</li>", "OrderManage.aspx?OrderID=" + id);
                    return;
                }
                var userInfo = Users.GetUsersByUserName(orderInfo.UserName);
                // Example: PresentExp 500 against UserExp 300 stops with an error listing both
                // numbers, while PresentExp 300 against UserExp 500 goes on to the deduction.
                if (orderInfo.PresentExp > userInfo.UserExp)
                {
                    WriteErrMsg("用户没有足够的积分对换所选积分商品！" + "<br>"
                        + "用户当前积分：" + userInfo.UserExp + "<br>"
                        + "需求的总积分：" + orderInfo.PresentExp);
                    return;//当订单总积分大于用户的总积分，无法扣除操作
                }

                //当用户的总积分大于订单总积分时扣除积分
                var userExpLogInfo = new UserExpLogInfo(orderInfo.OrderId,
                    orderInfo.PresentExp,
                    2, userInfo.UserName,
                    "积分商品换购，订单号：" + orderInfo.OrderNum,
                    true);
                // On a successful deduction, MoneyReceipt is set to 0 and the order is saved
                // before Order.Confirm runs.
                if (Users.UpdateUserExp(userExpLogInfo))
                {
                    orderInfo.MoneyReceipt = 0;
                    Order.Update(orderInfo);
                }
                else
                {
                    WriteErrMsg("<li>扣除积分失败！</li>", "OrderManage.aspx?OrderID=" + id);
                    return;
                }
            }


            // Result codes are 0 for a missing order, 1 for already confirmed and 2 for confirmed
            // now. Any other value leaves m_Result unset.
            int returnFlag = Order.Confirm(id);
            switch (returnFlag)
            {
                case 0:
                    WriteErrMsg("<li>找不到指定的订单！</li>", "OrderManage.aspx?OrderID=" + id);
                    break;

                case 1:
                    WriteSuccessMsg("<li>此订单已经确认！</li>", "OrderManage.aspx?OrderID=" + id);
                    break;
                case 2:
                    //订单确认操作后短信邮件站内信通知模块
                    var strSuccessMsg = new System.Text.StringBuilder();
                    var strErrMsg = new System.Text.StringBuilder();
                    // Channels are matched with Contains, so one argument can request several at
                    // once. For example, "SendMessageToUser,SendEmailToUser" sends both a site
                    // message and an email.
                    string sendType = e.CommandArgument.ToString();//发送消息的类型
                    if (!string.IsNullOrEmpty(sendType))
                    {
                        string userName = "";//订单用户
                        string email = "";//用户邮箱
                        var orderDetail = new System.Text.StringBuilder();//订单信息
                        var order = this.ViewState["OrderInfo"] as OrderInfo;
                        // A new ShowOrderDetail control is loaded only to render the order's
                        // detail HTML for the message bodies.
                        var showOrderDetail1 = (ShowOrderDetail)this.Page.LoadControl("~/Controls/Shop/ShowOrderDetail.ascx");
                        showOrderDetail1.ShowInfo(order); orderDetail.Append(showOrderDetail1.OrderDetailHtml);
                        string temOrderDetail = orderDetail.ToString();
                        if (order != null)
                        {
                            userName = order.UserName;
                            email = order.Email;
                        }

                        if (sendType.Contains("SendMessageToUser"))//发送消息
                        {
                            // Each channel pairs a sender with an OrderConfirm content builder and
                            // appends that sender's success and error lists. The SMS channels get
                            // an empty detail string instead of the HTML.
                            AbstractMessageOfOrder messageOfOrder = new MessageOfOrder(HdnAdminName.Value, userName);//发站内消息给订单用户
                            messageOfOrder.Implementor = new OrderConfirm(order, temOrderDetail);
                            messageOfOrder.Send();
                            strSuccessMsg.Append(messageOfOrder.SuccessMsgList);
                            strErrMsg.Append(messageOfOrder.ErrMsgList);
                        }
                        if (sendType.Contains("SendEmailToUser"))//发送邮件
                        {
                            AbstractMessageOfOrder messageOfOrder = new EmailOfOrder(userName);//发邮件给订单用户
                            messageOfOrder.Implementor = new OrderConfirm(order, temOrderDetail);
                            messageOfOrder.Send();
                            strSuccessMsg.Append(messageOfOrder.SuccessMsgList);
                            strErrMsg.Append(messageOfOrder.ErrMsgList);
                        }
                        if (sendType.Contains("SendEmailToContacter"))//发送邮件
                        {
                            // The contacter variants address the order's Email or receiver rather
                            // than the user account.
                            AbstractMessageOfOrder messageOfOrder = new EmailOfOrder(SendType.Receiver, email);//发邮件给联系人
                            messageOfOrder.Implementor = new OrderConfirm(order, temOrderDetail);
                            messageOfOrder.Send();
                            strSuccessMsg.Append(messageOfOrder.SuccessMsgList);
                            strErrMsg.Append(messageOfOrder.ErrMsgList);
                        }
                        if (sendType.Contains("SendSMSToUser"))//免费短信
                        {
                            AbstractMessageOfOrder messageOfOrder = new SmsOfOrder("管理员ID：" + PEContext.Current.Admin.AdministratorInfo.AdminId, SendType.Pointed, order);//发短信给订单用户 
                            messageOfOrder.Implementor = new OrderConfirm(order, string.Empty);
                            messageOfOrder.Send();
                            strSuccessMsg.Append(messageOfOrder.SuccessMsgList);
                            strErrMsg.Append(messageOfOrder.ErrMsgList);
                        }
                        if (sendType.Contains("SendSMSToContacter"))//免费短信
                        {
                            AbstractMessageOfOrder messageOfOrder = new SmsOfOrder("管理员ID：" + PEContext.Current.Admin.AdministratorInfo.AdminId, SendType.Receiver, order);//发短信给联系人 
                            messageOfOrder.Implementor = new OrderConfirm(order, string.Empty);
                            messageOfOrder.Send();
                            strSuccessMsg.Append(messageOfOrder.SuccessMsgList);
                            strErrMsg.Append(messageOfOrder.ErrMsgList);
                        }
                    }

                    string errMsg = strErrMsg.ToString();
                    string successMsg = strSuccessMsg.ToString();

                    // History is written only for code 2, after the notifications.
                    OrderHistory.AddOrderHistory(ViewState["OrderNum"].ToString(), "确认订单", "确认订单");
                    // The wording follows the page's Action query rather than the order's kind,
                    // and the notification results are appended to the message.
                    if (m_IsCreditProduct)
                        WriteSuccessMsg("已成功扣除积分！" + successMsg + errMsg, "OrderManage.aspx?OrderID=" + id);
                    else
                        WriteSuccessMsg("订单确认成功！" + successMsg + errMsg, "OrderManage.aspx?OrderID=" + id);
                    break;
            }
        }

        protected void BtnSendCard_Click(object sender, EventArgs e)
        {
            // A CustomException from Order.SendCard is reported with an empty return URL, and
            // nothing after it runs.
            int id = DataConverter.CLng(HdnOrderId.Value);
            bool flag = false;
            try
            {
                flag = Order.SendCard(id);
            }
            catch (CustomException ex)
            {
                WriteErrMsg(ex.Message, ""); return;
            }

            if (flag)
            {
                StringBuilder strSuccessMsg = new StringBuilder();
                StringBuilder strErrMsg = new StringBuilder();

                // Unlike confirmation, the channels here come from the SendMessageOfOrder2
                // control's flags. Each OrderSendCard builder also receives
                // Order.MessgeOrMailContentOfCard.
                if (SendMessageOfOrder2.NeedSendMessage)
                {
                    OrderInfo order = ViewState["OrderInfo"] as OrderInfo;
                    string userName = "";
                    string email = "";
                    StringBuilder orderDetail = new StringBuilder();
                    ShowOrderDetail showOrderDetail1 = (ShowOrderDetail)Page.LoadControl("~/Controls/Shop/ShowOrderDetail.ascx");
                    showOrderDetail1.ShowInfo(order);
                    orderDetail.Append(showOrderDetail1.OrderDetailHtml);
                    string temOrderDetail = orderDetail.ToString();

                    if (order != null)
                    {
                        userName = order.UserName;
                        email = order.Email;
                    }


                    if (SendMessageOfOrder2.SendMessageToUser)
                    {
                        AbstractMessageOfOrder messageOfOrder = new MessageOfOrder(HdnAdminName.Value, userName);//发站内消息给订单用户
                        messageOfOrder.Implementor = new OrderSendCard(order, temOrderDetail, Order.MessgeOrMailContentOfCard);
                        messageOfOrder.Send();
                        strSuccessMsg.Append(messageOfOrder.SuccessMsgList);
                        strErrMsg.Append(messageOfOrder.ErrMsgList);
                    }
                    if (SendMessageOfOrder2.SendEmailToUser)
                    {
                        AbstractMessageOfOrder messageOfOrder = new EmailOfOrder(userName);//发邮件给订单用户
                        messageOfOrder.Implementor = new OrderSendCard(order, temOrderDetail, Order.MessgeOrMailContentOfCard);
                        messageOfOrder.Send();
                        strSuccessMsg.Append(messageOfOrder.SuccessMsgList);
                        strErrMsg.Append(messageOfOrder.ErrMsgList);
                    }
                    if (SendMessageOfOrder2.SendEmailToContacter)
                    {
                        AbstractMessageOfOrder messageOfOrder = new EmailOfOrder(SendType.Receiver, email);//发邮件给联系人
                        messageOfOrder.Implementor = new OrderSendCard(order, temOrderDetail, Order.MessgeOrMailContentOfCard);
                        messageOfOrder.Send();
                        strSuccessMsg.Append(messageOfOrder.SuccessMsgList);
                        strErrMsg.Append(messageOfOrder.ErrMsgList);
                    }
                    if (SendMessageOfOrder2.SendSmsToUser)
                    {
                        AbstractMessageOfOrder messageOfOrder = new SmsOfOrder("管理员ID：" + PEContext.Current.Admin.AdministratorInfo.AdminId, SendType.Pointed, order);//发短信给订单用户 
                        messageOfOrder.Implementor = new OrderSendCard(order, string.Empty, Order.MessgeOrMailContentOfCard);
                        messageOfOrder.Send();
                        strSuccessMsg.Append(messageOfOrder.SuccessMsgList);
                        strErrMsg.Append(messageOfOrder.ErrMsgList);
                    }
                    if (SendMessageOfOrder2.SendSmsToContacter)
                    {
                        AbstractMessageOfOrder messageOfOrder = new SmsOfOrder("管理员ID：" + PEContext.Current.Admin.AdministratorInfo.AdminId, SendType.Receiver, order);//发短信给联系人 
                        messageOfOrder.Implementor = new OrderSendCard(order, string.Empty, Order.MessgeOrMailContentOfCard);
                        messageOfOrder.Send();
                        strSuccessMsg.Append(messageOfOrder.SuccessMsgList);
                        strErrMsg.Append(messageOfOrder.ErrMsgList);

                    }
                }
                string errMsg = strErrMsg.ToString();
                string successMsg = strSuccessMsg.ToString();

                // History and the success reply are recorded only when SendCard returned true.
                OrderHistory.AddOrderHistory(ViewState["OrderNum"].ToString(), "充值卡交付", "");
                WriteSuccessMsg("充值卡交付成功！" + successMsg + errMsg, "OrderManage.aspx?OrderID=" + id);
            }
            else
            {
                WriteErrMsg("交付充值卡失败！", "OrderManage.aspx?OrderID=" + id);
            }
        }



        //代理商支付
        protected void BtnAgentPayment_Click(object sender, EventArgs e)
        {
            // Agent.Payment returns 99 on success. Any other code is turned into text by
            // Agent.GetAgentPaymentState.
            var flag = Agent.Payment(Convert.ToInt32(HdnOrderId.Value), HdnAdminName.Value);
            if (flag == 99)
            {
                OrderHistory.AddOrderHistory(ViewState["OrderNum"].ToString(), "代理商支付订单", "");
                WriteSuccessMsg("代理商支付成功！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
            }
            else
            {
                WriteErrMsg(Agent.GetAgentPaymentState(flag), "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
            }
        }

        //取消确认
        protected void BtnCancelConfirm_Click(object sender, EventArgs e)
        {
            // The history entry is added only when Order.CancelConfirm reports success.
            if (Order.CancelConfirm(DataConverter.CLng(HdnOrderId.Value)))
            {
                OrderHistory.AddOrderHistory(ViewState["OrderNum"].ToString(), "取消确认订单", "");
                WriteSuccessMsg("<li>取消订单确认成功！</li>", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
            }
            else
            {
                WriteErrMsg("<li>取消订单确认失败！</li>");
            }
        }

        //开启下载
        protected void BtnEnabledDownload_Click(object sender, EventArgs e)
        {
            // The download handlers reply only on success; a false result leaves m_Result unset.
            if (Order.DoDownload(DataConverter.CLng(HdnOrderId.Value), true))
            {
                OrderHistory.AddOrderHistory(ViewState["OrderNum"].ToString(), "开通下载", "");
                WriteSuccessMsg("开通下载成功！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
            }
        }

        //取消下载
        protected void BtnCancelDownload_Click(object sender, EventArgs e)
        {
            if (Order.DoDownload(DataConverter.CLng(HdnOrderId.Value), false))
            {
                OrderHistory.AddOrderHistory(ViewState["OrderNum"].ToString(), "取消下载", "");
                WriteSuccessMsg("取消下载成功！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
            }
        }

        //订单定案
        protected void BtnEndOrder_Click(object sender, EventArgs e)
        {
            // EndOrder codes are 0 for settled, 1 for not confirmed, 2 for not fully paid and 3
            // for not delivered. Other values write no reply.
            switch (Order.EndOrder(DataConverter.CLng(HdnOrderId.Value)))
            {
                case 0:
                    OrderHistory.AddOrderHistory(ViewState["OrderNum"].ToString(), "结清订单", "");
                    WriteSuccessMsg("结清订单成功！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
                    break;
                case 1:
                    WriteErrMsg("此订单还没有确认！不能结清！！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
                    break;
                case 2:
                    WriteErrMsg("此订单还没有付清款项！不能结清！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
                    break;
                case 3:
                    WriteErrMsg("此订单还没有送货！不能结清！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
                    break;
            }
        }

        //订单作废
        protected void BtnRubbish_Click(object sender, CommandEventArgs e)
        {
            // The reason text comes from CommandArgument and is stored in the history entry.
            if (Order.GoRubbish(DataConverter.CLng(HdnOrderId.Value)))
            {
                OrderHistory.AddOrderHistory(ViewState["OrderNum"].ToString(), "订单作废", "作废原因：" + e.CommandArgument.ToString());
                WriteSuccessMsg("订单作废操作成功！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
            }
            else
            {
                WriteErrMsg("<li>订单作废操作失败！</li>");
            }
        }

        //暂停处理
        protected void BtnPause_Click(object sender, CommandEventArgs e)
        {
            // Pausing logs the reason taken from CommandArgument, just as voiding does.
            if (Order.GoPause(DataConverter.CLng(HdnOrderId.Value)))
            {
                OrderHistory.AddOrderHistory(ViewState["OrderNum"].ToString(), "暂停订单", "暂停原因:" + e.CommandArgument.ToString());
                WriteSuccessMsg("订单暂停处理操作成功！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
            }
            else
            {
                WriteErrMsg("<li>订单暂停处理操作失败！</li>");
            }
        }


        //恢复正常
        protected void BtnResumeOrder_Click(object sender, CommandEventArgs e)
        {
            // Restoring goes through Order.CancelConfirm, the same call BtnCancelConfirm_Click
            // uses, and logs the reason from CommandArgument.
            if (Order.CancelConfirm(DataConverter.CLng(HdnOrderId.Value)))
            {
                OrderHistory.AddOrderHistory(ViewState["OrderNum"].ToString(), "恢复订单", "恢复原因:" + e.CommandArgument.ToString());
                WriteSuccessMsg("订单恢复正常操作成功！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
            }
            else
            {
                WriteErrMsg("<li>订单恢复正常操作失败！</li>");
            }
        }

        //打印订单
        protected void BtnPrintOrder_Click(object sender, EventArgs e)
        {
            // This takes the id from the query OrderID rather than from the hidden field.
            ResponseRedirect("PrintOrder.aspx?OrderID=" + RequestInt32("OrderID"));
        }

        /// <summary>
        /// 当订单不含实物订单时，调用此方法直接调用订单为已发货
        /// </summary>
        protected void BtnService_Click(object sender, EventArgs e)
        {
            // Scans the items up to the first real or special one. If neither is found, the
            // delivery state becomes NoPrepared, which also meets the settle condition in
            // GetBtnAttribute. The redirect to the CRM service page happens in every case.
            int orderId = DataConverter.CLng(HdnOrderId.Value);
            bool hasRealProduct = false;
            bool hasSpecialProduct = false;
            IList<OrderItemInfo> list = OrderItem.GetInfoListByOrderId(orderId);
            foreach (OrderItemInfo info in list)
            {
                if (Product.CharacterIsExists(info.ProductCharacter, ProductCharacter.Real))//如果订单中有实物订单
                {
                    hasRealProduct = true;
                    break;
                }
                if (Product.CharacterIsExists(info.ProductCharacter, ProductCharacter.Special))//如果订单中有充值卡订单
                {
                    hasSpecialProduct = true;
                    break;
                }
            }

            if (!hasRealProduct && !hasSpecialProduct)//如果订单中没有实物订单并且不存在充值订单
            {
                // The order is reloaded from the store rather than taken from ViewState before it
                // is updated.
                OrderInfo order = Order.GetOrderById(orderId);
                if (!order.IsNull)
                {
                    OrderHistory.AddOrderHistory(order.OrderNum, "发货", "只含有服务类商品");//记录订单状态
                    order.DeliverStatus = DeliverStatus.NoPrepared;
                    Order.Update(order);
                }
            }
            // The client id comes from ShowOrderDetail1, which BuildSumInfo filled on this
            // request's load.
            ResponseRedirect("../Crm/Service.aspx?ClientID=" + ShowOrderDetail1.CliendId + "&OrderID=" + orderId);
        }

        protected void BtnComplain_Click(object sender, EventArgs e)
        {
            ResponseRedirect("../Crm/Complain.aspx?ClientID=" + ShowOrderDetail1.CliendId + "&OrderID=" + RequestInt32("OrderID"));
        }

        //合并订单
        protected void BtnMergeOrder_Click(object sender, EventArgs e)
        {
            ResponseRedirect("MergeOrder.aspx?OrderID=" + RequestInt32("OrderID"));
        }

        protected void BtnMessage_Click(object sender, EventArgs e)
        {
            OrderInfo info = ViewState["OrderInfo"] as OrderInfo;
            // The user name comes from the ViewState order, and ReturnUrl=OrderManage travels with
            // the query OrderID.
            ResponseRedirect("../Accessories/MessageSend.aspx?UserName=" + info.UserName + "&ReturnUrl=OrderManage&OrderID=" + RequestString("OrderID"));
        }

        protected void BtnMobileMessage_Click(object sender, EventArgs e)
        {
            OrderInfo info = ViewState["OrderInfo"] as OrderInfo;
            ResponseRedirect("../Sms/SmsMessageToUser.aspx?UserName=" + info.UserName + "&ReturnUrl=OrderManage&OrderID=" + RequestString("OrderID"));
        }

        /// <summary>
        /// Empties any URL pointing back at ordermanage.aspx and appends the current Action to
        /// other URLs that lack the text "action", with both checks case-insensitive. Example:
        /// "OrderList.aspx" with Action=x gives "OrderList.aspx?Action=x", and "List.aspx?p=2" gets
        /// "&amp;Action=x". A null URL makes ToLower throw.
        /// </summary>
        private string ProessUrl(string returnUrl)
        {
            if (returnUrl.ToLower().Contains("ordermanage.aspx"))
            {
                returnUrl = string.Empty;
            }
            if (!string.IsNullOrEmpty(returnUrl) && !returnUrl.ToLower().Contains("action"))
            {
                string tmpSymbol = returnUrl.Contains("?") ? "&" : "?";
                returnUrl = returnUrl + tmpSymbol + "Action=" + RequestString("Action");
            }
            return returnUrl;
        }

        protected void LbtnAnterior_Click(object sender, CommandEventArgs e)
        {
            // The id is checked again so that a link with no neighbour never redirects.
            if (DataConverter.CLng(e.CommandArgument) > 0)
            {
                ResponseRedirect("OrderManage.aspx?Action=" + RequestString("Action") + "&OrderID=" + e.CommandArgument.ToString());
            }
        }

        //通知仓库发货
        protected void BtnInformSend_Click(object sender, EventArgs e)
        {
            // This uses m_OrderId from the query, and no reply is written when the update fails.
            if (Order.UpdateDeliverStatus(m_OrderId, DeliverStatus.SendInform))
            {
                OrderHistory.AddOrderHistory(ViewState["OrderNum"].ToString(), "通知仓库发货", "");
                WriteSuccessMsg("通知仓库发货成功！");
            }
        }

        protected void BtnDeleTrue_Click(object sender, EventArgs e)
        {
            // Permanent delete uses the same reply format as BtnDelete_Click, but it takes the id
            // from the query and writes no history.
            string strMessage = Order.DeleteTrue(RequestInt32("OrderID").ToString());
            #region
            if (strMessage == "ok")
            {
                WriteSuccessMsg("删除成功！", "OrderList.aspx");
            }
            else if (strMessage == "notOk")
            {
                WriteErrMsg("<li>删除失败！！</li>", "OrderList.aspx");
            }
            else
            {
                StringBuilder strErrMsg = new StringBuilder("");
                string[] strid = strMessage.Split(',');
                for (int i = 0; i < strid.Length; i++)
                {
                    strErrMsg.Append("<li>订单：" + strid[i] + "已经付款，不能再删除！</li>");
                }
                WriteErrMsg(strErrMsg.ToString(), "OrderList.aspx");
            }
            #endregion
        }

        //恢复订单
        protected void BtnResume_Click(object sender, EventArgs e)
        {
            // Order.Resume takes the query OrderID as text, and a reply is written only on
            // success.
            if (Order.Resume(RequestString("OrderID")))
            {
                OrderHistory.AddOrderHistory(ViewState["OrderNum"].ToString(), "恢复订单", "");
                WriteSuccessMsg("订单已恢复！", "OrderManage.aspx?OrderID=" + RequestString("OrderID"));
            }
        }

        //设置订单为配送中
        protected void BtnSetDistributing_Click(object sender, EventArgs e)
        {
            // Moving to Sending enables the send-goods dialog through GetBtnAttribute on the next
            // load.
            if (Order.UpdateDeliverStatus(RequestInt32("OrderID"), DeliverStatus.Sending))
            {
                OrderHistory.AddOrderHistory(ViewState["OrderNum"].ToString(), "设为配送中", "");
                WriteSuccessMsg("已将订单设为配送中。", "OrderManage.aspx?OrderID=" + RequestString("OrderID"));
            }
        }


        //不需要发货
        protected void BtnNotNeedSend_Click(object sender, EventArgs e)
        {
            // The label is "不需要发货" by default and becomes "需要发货" in GetBtnAttribute for NoNeedSend
            // orders, so each click toggles between NoNeedSend and Default. The success reply is
            // written either way.
            if (BtnNotNeedSend.Text == "不需要发货")
            {
                Order.UpdateDeliverStatus(m_OrderId, DeliverStatus.NoNeedSend);
                WriteSuccessMsg("设置成功，该订单已不需要发货。");
            }
            else
            {
                Order.UpdateDeliverStatus(m_OrderId, DeliverStatus.Default);
                WriteSuccessMsg("设置成功，该订单已需要发货。");
            }
        }


        /// <summary>
        /// 重写错误提示方法给回调返回内容赋值
        /// </summary>
        public override void WriteErrMsg(string errorMessage, string returnurl)
        {
            // Stores a JavaScript object literal with status 'err', the message and the URL. The
            // <li> and </li> tags are removed and <br> becomes a newline before
            // JavaScriptStringEncode escapes the text for single quotes. Example:
            // "<li>Failed</li>" with "OrderList.aspx" gives
            // {status:'err',message:'Failed',url:'OrderList.aspx'}.
            ProessUrl(returnurl);
            m_Result = "{status:'err',message:'" + HttpUtility.JavaScriptStringEncode(errorMessage.Replace("<li>", "").Replace("</li>", "").Replace("<br>", "\n")) + "',url:'" + HttpUtility.JavaScriptStringEncode(returnurl) + "'}";
        }

        public override void WriteSuccessMsg(string successMessage, string returnurl)
        {
            ProessUrl(returnurl);
            // A URL back to this page is emptied, so such replies carry url:'' while the message
            // is encoded the same way as in WriteErrMsg.
            if (returnurl.ToLower().Contains("ordermanage.aspx"))
            {
                returnurl = string.Empty;
            }
            m_Result = "{status:'ok',message:'" + HttpUtility.JavaScriptStringEncode(successMessage.Replace("<li>", "").Replace("</li>", "").Replace("<br>", "\n")) + "',url:'" + HttpUtility.JavaScriptStringEncode(returnurl) + "'}";
        }

        public string GetCallbackResult()
        {
            // ASP.NET calls this after RaiseCallbackEvent, so it returns whatever the dispatched
            // handler stored, or null when nothing was written.
            return m_Result;
        }

        public void RaiseCallbackEvent(string eventArgument)
        {
            #region
            // Arguments that start with '*' have the form *Name$$$text. For "*Pause$$$stock
            // check", the command is Pause and "stock check" becomes CommandArgument, which
            // carries a reason or the confirm channel list. TrimStart removes every leading '*',
            // and an argument without "$$$" makes IndexOf return -1 so that Substring throws.
            if (!string.IsNullOrEmpty(eventArgument))
            {
                if (eventArgument[0] == '*')
                {
                    eventArgument = eventArgument.TrimStart('*');
                    string cmdName = eventArgument.Substring(0, eventArgument.IndexOf("$$$"));
                    string cmdArgument = eventArgument.Substring(eventArgument.IndexOf("$$$") + 3);
                    var commandEvent = new CommandEventArgs(cmdName, cmdArgument);

                    switch (cmdName)
                    {
                        case "Rubbish":
                            BtnRubbish_Click(this, commandEvent);
                            break;
                        case "Pause":
                            BtnPause_Click(this, commandEvent);
                            break;
                        case "Delete":
                            BtnDelete_Click(this, commandEvent);
                            break;
                        case "ResumeOrder":
                            BtnResumeOrder_Click(this, commandEvent);
                            break;
                        case "OrderConfirm":
                            BtnConfirm_Click(this, commandEvent);
                            break;
                    }
                }
                else
                {
                    // Other arguments are bare names for handlers that take no text. Unknown names
                    // and an empty argument do nothing, which leaves the reply null.
                    switch (eventArgument)
                    {
                        case "OpenDown":
                            BtnEnabledDownload_Click(this, EventArgs.Empty);
                            break;
                        case "CancelDown":
                            BtnCancelDownload_Click(this, EventArgs.Empty);
                            break;
                        case "AgentPayment":
                            BtnAgentPayment_Click(this, EventArgs.Empty);
                            break;
                        case "OrderEnd":
                            BtnEndOrder_Click(this, EventArgs.Empty);
                            break;
                        case "CancelConfirm":
                            BtnCancelConfirm_Click(this, EventArgs.Empty);
                            break;
                        case "SendCard":
                            BtnSendCard_Click(this, EventArgs.Empty);
                            break;
                        case "DeleTrue":
                            BtnDeleTrue_Click(this, EventArgs.Empty);
                            break;
                        case "Resume":
                            BtnResume_Click(this, EventArgs.Empty);
                            break;
                        case "NotNeedSend":
                            BtnNotNeedSend_Click(this, EventArgs.Empty);
                            break;
                        case "InformSend":
                            BtnInformSend_Click(this, EventArgs.Empty);
                            break;
                        case "SetDistributing":
                            BtnSetDistributing_Click(this, EventArgs.Empty);
                            break;
                    }
                }
            }

            #endregion
        }

        protected void UpdatePanel1_OnLoad(object sender, EventArgs e)
        {
        }
    }
}
