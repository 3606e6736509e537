/*
 * Shows one shop order to an administrator and serves as the hub for everything that can be done
 * to it. On the first request the page loads the order named by the OrderID query value, renders
 * its details, and turns on only those action buttons that fit the order's status, payment,
 * delivery and product kinds, each gated by a permission check. The page keeps the order ID in
 * HdnOrderId, the admin name in HdnAdminName and the loaded order in ViewState["OrderInfo"]. The
 * click handlers read that stored state on postback. Each handler either redirects to a dedicated
 * page or calls the Order or Agent business methods, then reports the result through
 * WriteSuccessMsg or WriteErrMsg.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.Framework.Common;
using Product = DradeZo.SiteFactory.Bll.Shop.Product;
using ProductCharacter = DradeZo.SiteFactory.Enumerations.ProductCharacter;
namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 订单管理
    /// </summary>
    public partial class OrderManage : AdminPage
    {
        #region 页面载入
        /// <summary>
        /// 页面载入
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request. On postbacks the hidden fields and ViewState
            // already hold what the handlers need, and the button states come back with the page.
            if (!Page.IsPostBack)
            {
                // BuildSumInfo fills HdnOrderId and ViewState["OrderInfo"] only when the order
                // exists, so every handler below depends on this call having succeeded.
                BuildSumInfo();
                // The admin name is kept in a hidden field so that BtnConfirm_Click and
                // BtnSendCard_Click can pass it as the sender of site messages on postback.
                HdnAdminName.Value = Framework.Components.PEContext.Current.Admin.AdminName;

                // ShowOrder1 receives the raw query-string value, while BuildSumInfo parses the
                // same key as an integer.
                ShowOrder1.OrderId = RequestString("OrderID");
                // Leave 0 here unless you know how the ShowOrder control interprets ShowOptions,
                // because its meaning is defined inside that control.
                ShowOrder1.ShowOptions = 0;
            }
        }
        #endregion
        #region 生成统计信息
        /// <summary>
        /// 生成统计信息
        /// </summary>
        private void BuildSumInfo()
        {
            // A missing or unparsable OrderID is treated as 0 here and falls through to the
            // "please specify" error at the end.
            int orderId = RequestInt32("OrderID");
            if (orderId != 0)
            {
                // Looks up the order row. The IsNull check below, not a null reference, is how
                // this lookup reports an ID that matches no order.
                var info = Order.GetOrderById(orderId);
                if (info.IsNull)
                {
                    // The error page sends the admin back to OrderList.aspx. The return stops
                    // HdnOrderId and ViewState from being filled with a nonexistent order.
                    WriteErrMsg("<li>指定的订单信息不存在！</li>", "OrderList.aspx");
                    return;
                }

                // Every postback handler reads the order ID back from this hidden field rather
                // than from the query string, except the print, complain, merge and money-payment
                // handlers.
                HdnOrderId.Value = orderId.ToString();
                ShowOrder1.ClientName = info.ClientName;
                // This must run before GetBtnAttribute, because that method reads HaveSoft,
                // HaveCard and HavePracticality from this control after it has been given the
                // order.
                ShowOrderDetail1.ShowInfo(info);
                GetBtnAttribute(info);
                // After-sales and complaint buttons depend only on permissions, not on order
                // status, so they are set outside GetBtnAttribute.
                BtnService.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_售后服务);
                BtnComplain.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_处理投诉);
                // The whole order object is stored so the notification handlers and the message
                // buttons can use it on postback without reloading it. That means they see the
                // order as it was at first load.
                ViewState["OrderInfo"] = info;
                return;
            }
            // Reached only when orderId is 0.
            WriteErrMsg("<li>请指定OrderID！</li>", "OrderList.aspx");
        }

        /// <summary>
        /// Decides which action buttons are enabled. The method only ever sets Enabled, so any
        /// button it does not touch keeps the state it already had. Most enables are also gated by
        /// RolePermissions.AccessCheck, so a button needs both the right order state and the right
        /// permission. For example, an unpaid, unshipped, unconfirmed order with MoneyTotal 100 and
        /// MoneyReceipt 0 gets confirm, void, pause, delete, the payment buttons and merge, but not
        /// refund.
        /// </summary>
        private void GetBtnAttribute(Model.Shop.OrderInfo info)
        {
            //订单已经暂停或者作废
            if (info.Status == Enumerations.OrderStatus.暂停 || info.Status == Enumerations.OrderStatus.作废)
            {
                // A 暂停 or 作废 order can only be resumed. Modify, transfer and print are switched
                // off explicitly, and the early return below skips every payment, delivery and
                // invoice rule.
                BtnResumeOrder.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_恢复暂停订单);
                BtnModify.Enabled = false; BtnTransfer.Enabled = false; BtnPrintOrder.Enabled = false;
                if (info.Status == Enumerations.OrderStatus.作废)
                {
                    // Deletion of a stopped order is offered only when it is 作废, not when it is
                    // 暂停.
                    BtnDelete.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_删除订单);
                }
                // Returning here means MergeOrder, EndOrder and every other later rule never apply
                // to paused or voided orders.
                return;
            }
            else if (info.Status == Enumerations.OrderStatus.未确认)
            {
                // An unconfirmed order can be confirmed, voided or paused. Voiding reuses the
                // pause permission, as the inline comment notes.
                BtnConfirm.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_确认订单);

                BtnRubbish.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_暂停处理订单);//有权限暂停订单就有权限作废订单了
                BtnPause.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_暂停处理订单);

            }
            else if (info.Status == Enumerations.OrderStatus.已确认 || info.Status == Enumerations.OrderStatus.成功)
            {
                // Confirmation can be cancelled only while money is still owed. For example,
                // MoneyTotal 100 with MoneyReceipt 40 qualifies, but MoneyReceipt 100 does not.
                if (info.MoneyReceipt < info.MoneyTotal)
                {
                    BtnCancelConfirm.Enabled =
                        RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_确认订单);
                }
            }

            // Deletion needs no money received and a status other than 成功. The paused and voided
            // cases already returned above, so this covers the remaining statuses.
            if (info.Status != Enumerations.OrderStatus.成功 && info.MoneyReceipt == 0)
            {
                BtnDelete.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_删除订单);
            }

            // All payment-entry buttons require an outstanding balance. For example, total 100 and
            // receipt 40 qualifies; receipt 100 or more does not.
            if (info.MoneyReceipt < info.MoneyTotal)
            {
                BtnRemitAndPay.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_汇款录入);
                BtnAddPayment.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_收款录入);
                BtnMoneyPayment.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_资金支付);
                // A registered member takes precedence: the button goes to the user payment page.
                // Only if there is no user name does a positive ClientId send it to the CRM
                // payment page.
                if (!string.IsNullOrEmpty(info.UserName))
                {
                    // The client-side handler navigates directly and returns false, so clicking
                    // this button never posts back. The user name is URL-encoded because it goes
                    // into the query string.
                    BtnAddPayment.Attributes.Add("OnClick", String.Format("window.location.href='../User/AddPayment.aspx?UserName={0}&OrderID={1}';return false",
                                                                          HttpUtility.UrlEncode(info.UserName),
                                                                          info.OrderId));
                }
                else if (info.ClientId > 0)
                {
                    BtnAddPayment.Attributes.Add("OnClick", String.Format("window.location.href='../Crm/AddPayment.aspx?ClientID={0}&OrderID={1}';return false",
                                                                          info.ClientId,
                                                                          info.OrderId));
                }
                else
                {
                    // With neither a user name nor a client there is no account to credit, so the
                    // button is disabled even when the admin has the permission.
                    BtnAddPayment.Enabled = false;
                }

                if (!string.IsNullOrEmpty(info.AgentName))
                {
                    // Agent payment is offered only for orders that carry an agent name, on top of
                    // the outstanding-balance condition.
                    BtnAgentPayment.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_代理支付);
                }
            }

            if (info.MoneyReceipt > 0)
            {
                // A refund is possible once any money has been received, regardless of status or
                // balance.
                BtnRefund.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_订单退款);
            }

            if (ShowOrderDetail1.HaveSoft)
            {
                // Exactly one of the two download buttons can be enabled, chosen by the order's
                // current EnableDownload flag, and both use the same permission.
                if (info.EnableDownload == false)
                {
                    BtnEnabledDownload.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_开通下载);
                }
                else
                {
                    BtnCancelDownload.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_开通下载);
                }
            }
            // For card products the button is enabled by permission in every case except one. That
            // case is a card-paid order that is already fully paid while at least one automatic
            // card-delivery channel (mail, message or mobile phone) is configured. For example,
            // with CardOnlinePayMail on and PayStatus 全额付款 the button is disabled.
            if (ShowOrderDetail1.HaveCard)
            {
                //订单类型为充值卡而且全额付款，不能交付充值卡
                if (info.PaymentType == (int)Enumerations.PaymentType.充值卡)
                {
                    //如果设置自动交付充值卡
                    if (Framework.Components.SiteConfig.ShopConfig.CardOnlinePayMail || Framework.Components.SiteConfig.ShopConfig.CardOnlinePayMessage || Framework.Components.SiteConfig.ShopConfig.CardOnlinePayMobilePhone)
                    {
                        if (Order.GetPayStatus(info) == Enumerations.PayStatus.全额付款)
                        {
                            BtnShowSendCard.Enabled = false;
                        }
                        else
                        {
                            BtnShowSendCard.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_交付充值卡);
                        }
                    }
                    else
                    {
                        BtnShowSendCard.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_交付充值卡);
                    }
                }
                else
                {
                    BtnShowSendCard.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_交付充值卡);
                }
            }

            if (ShowOrderDetail1.HavePracticality)
            {
                // Only physical-goods orders get delivery buttons. 未发货 allows shipping; 已发货 allows
                // sign-off and return; 已签收 allows return only. Any other delivery status enables
                // neither.
                switch (info.DeliverStatus)
                {
                    case Enumerations.DeliverStatus.未发货:
                        BtnSendGoods.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_订单发货);
                        break;
                    case Enumerations.DeliverStatus.已发货:
                        BtnReceived.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_订单签收);
                        // Returning goods is checked against the shipping permission, not a
                        // separate return permission.
                        BtnReturnGoods.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_订单发货);
                        break;
                    case Enumerations.DeliverStatus.已签收:
                        BtnReturnGoods.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_订单发货);
                        break;
                }
            }
            if (info.NeedInvoice)
            {
                // The invoice button appears only when the order asked for an invoice.
                BtnInvoice.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_订单开票);
            }
            // Settlement needs status 已确认, full payment (receipt at least the total) and a
            // delivery status greater than 未发货, which relies on the enum's numeric order.
            if (info.Status == Enumerations.OrderStatus.已确认 && info.MoneyReceipt >= info.MoneyTotal &&
                info.DeliverStatus > Enumerations.DeliverStatus.未发货)
            {
                BtnEndOrder.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_结清订单);
            }
            // Merging is offered only for untouched orders: nothing paid, nothing shipped and not
            // yet 已确认 or 成功.
            if (info.MoneyReceipt == 0 && info.DeliverStatus == Enumerations.DeliverStatus.未发货 && info.Status != Enumerations.OrderStatus.已确认 && info.Status != Enumerations.OrderStatus.成功)
            {
                BtnMergeOrder.Enabled = RolePermissions.AccessCheck(Enumerations.OperateCode.订单管理_合并订单);
            }
        }
        #endregion

        #region 获取商品显示名
        /// <summary>
        /// 获取商品显示名
        /// </summary>
        /// <returns></returns>
        protected string GetProductName(string productName, string property, int saleType)
        {
            // Wraps a non-empty property in full-width brackets. For example, name "Pen" with
            // property "Red" gives "Pen（Red）" followed by the sale-type label; a null or empty
            // property adds nothing.
            property = string.IsNullOrEmpty(property) ? string.Empty : "（" + property + "）";
            return productName + property + Product.ShowProductType(saleType);
        }
        #endregion

        #region 事件

        #region 修改订单基本信息
        /// <summary>
        /// 修改订单基本信息
        /// </summary>
        protected void BtnModify_Click(object sender, EventArgs e)
        {
            // Editing happens on a separate page. The ID comes from the hidden field set at first
            // load.
            ResponseRedirect("OrderModify.aspx?OrderID=" + HdnOrderId.Value);
        }
        #endregion

        #region 删除订单
        /// <summary>
        /// 删除订单
        /// </summary>
        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            // The result is "ok" on success, "notOk" on plain failure, or otherwise a
            // comma-separated list of order IDs that could not be deleted.
            string msg = DradeZo.SiteFactory.Bll.Shop.Order.Delete(HdnOrderId.Value);
            if (msg == "ok")
            {
                ResponseRedirect("OrderList.aspx");
            }
            else
                if (msg == "notOk")
                {
                    WriteErrMsg("<li>删除失败！！</li>", "OrderList.aspx");
                }
                else
                {
                    StringBuilder strMsg = new StringBuilder("");
                    // Each listed ID becomes its own error line. For example, "12,15" yields two
                    // <li> entries saying those orders were already paid.
                    string[] orderIDs = msg.Split(',');
                    for (int i = 0; i < orderIDs.Length; i++)
                    {
                        strMsg.Append("<li>订单：" + orderIDs[i] + "已经付款，不能再删除！</li>");
                    }
                    WriteErrMsg(strMsg.ToString(), "OrderList.aspx");
                }
        }
        #endregion

        #region 确认订单
        /// <summary>
        /// 确认订单
        /// </summary>
        protected void BtnConfirm_Click(object sender, EventArgs e)
        {
            // Convert.ToInt32 throws if the hidden field is empty or not numeric, unlike the
            // DataConverter.CLng calls used by other handlers.
            int orderId = Convert.ToInt32(HdnOrderId.Value);
            int result = Order.Confirm(orderId);
            // Result 0 means the order was not found, 1 means it was already confirmed, and 2
            // means it was confirmed now. Any other value produces no message at all.
            switch (result)
            {
                case 0:
                    WriteErrMsg("<li>找不到指定的订单！</li>", "OrderManage.aspx?OrderID=" + orderId);
                    break;
                case 1:
                    WriteSuccessMsg("<li>此订单已经确认！</li>", "OrderManage.aspx?OrderID=" + orderId);
                    break;
                case 2:
                    StringBuilder sbSuccesMsg = new StringBuilder();
                    StringBuilder sbErrMsg = new StringBuilder();
                    // Notifications are sent only when the admin ticked sending in
                    // SendMessageOfOrder1. Each ticked channel is sent independently, and its
                    // success and error texts are collected.
                    if (SendMessageOfOrder1.NeedSendMessage)
                    {
                        // The order comes from ViewState as captured at first page load, so the
                        // notification content reflects the order before this confirmation.
                        Model.Shop.OrderInfo info = ViewState["OrderInfo"] as Model.Shop.OrderInfo;
                        string userName = "";
                        string email = "";
                        StringBuilder sb = new StringBuilder();

                        // A fresh ShowOrderDetail control is loaded only to render the order as
                        // HTML for the message and email bodies.
                        ShowOrderDetail showorderdetail = (ShowOrderDetail)Page.LoadControl("~/Controls/ShowOrderDetail.ascx");
                        showorderdetail.ShowInfo(info);
                        sb.Append(showorderdetail.OrderDetailHtml);
                        string content = sb.ToString();

                        // User name and email stay empty strings when the ViewState copy is
                        // missing, so the channels below receive empty recipients rather than
                        // null.
                        if (info != null)
                        {
                            userName = info.UserName;
                            email = info.Email;
                        }
                        if (SendMessageOfOrder1.SendMessageToUser)
                        {
                            // Each channel builds an AbstractMessageOfOrder sender, sets its
                            // Implementor to the content builder, then calls Send before reading
                            // SuccessMsgList and ErrMsgList. The admin name from the hidden field
                            // is the site-message sender.
                            AbstractMessageOfOrder message = new MessageOfOrder(HdnAdminName.Value, userName);
                            message.Implementor = new OrderConfirm(info, content);
                            message.Send();
                            sbSuccesMsg.Append(message.SuccessMsgList);
                            sbErrMsg.Append(message.ErrMsgList);
                        }
                        if (SendMessageOfOrder1.SendEmailToUser)
                        {
                            AbstractMessageOfOrder email_ = new EmailOfOrder(userName);
                            email_.Implementor = new OrderConfirm(info, content);
                            email_.Send();
                            sbSuccesMsg.Append(email_.SuccessMsgList);
                            sbErrMsg.Append(email_.ErrMsgList);
                        }
                        if (SendMessageOfOrder1.SendEmailToContacter)
                        {
                            AbstractMessageOfOrder emailToContacter = new EmailOfOrder(SendType.Contacter, email);
                            emailToContacter.Implementor = new OrderConfirm(info, content);
                            emailToContacter.Send();
                            sbSuccesMsg.Append(emailToContacter.SuccessMsgList);
                            sbErrMsg.Append(emailToContacter.ErrMsgList);
                        }
                        if (SendMessageOfOrder1.SendSmsToUser)
                        {
                            // SMS channels get an empty content string, unlike the HTML used for
                            // messages and email, and are tagged with the current admin's ID.
                            AbstractMessageOfOrder sms = new SmsOfOrder("管理员ID：" + Framework.Components.PEContext.Current.Admin.AdministratorInfo.AdminId, SendType.User, info);
                            sms.Implementor = new OrderConfirm(info, string.Empty);
                            sms.Send();
                            sbSuccesMsg.Append(sms.SuccessMsgList);
                            sbErrMsg.Append(sms.ErrMsgList);
                        }
                        if (SendMessageOfOrder1.SendSmsToContacter)
                        {
                            AbstractMessageOfOrder sms = new SmsOfOrder("管理员ID：" + Framework.Components.PEContext.Current.Admin.AdministratorInfo.AdminId, SendType.Contacter, info);
                            sms.Implementor = new OrderConfirm(info, string.Empty);
                            sms.Send();
                            sbSuccesMsg.Append(sms.SuccessMsgList);
                            sbErrMsg.Append(sms.ErrMsgList);
                        }
                    }
                    string errMsg = sbErrMsg.ToString();
                    string successMsg = sbSuccesMsg.ToString();
                    // The result page shows all success texts first, then all error texts, after
                    // the fixed confirmation message, regardless of which channels failed.
                    WriteSuccessMsg("订单确认成功！" + successMsg + errMsg, "OrderManage.aspx?OrderID=" + orderId);
                    break;
            }
        }
        #endregion

        #region 交付充值卡＝＝以短信方式发送唯一序列号和密码
        /// <summary>
        /// 交付充值卡＝＝以短信方式发送唯一序列号和密码
        /// </summary>
        protected void BtnSendCard_Click(object sender, EventArgs e)
        {
            // DataConverter.CLng is used instead of Convert, so an invalid hidden value reaches
            // Order.SendCard as whatever CLng returns rather than throwing here.
            var orderid = DataConverter.CLng(HdnOrderId.Value);
            // Notifications are attempted only after SendCard reports success. A false result
            // skips them and shows the failure message.
            if (Order.SendCard(orderid))
            {
                var sbSuccesMsg = new StringBuilder();
                var sbErrMsg = new StringBuilder();
                if (SendMessageOfOrder2.NeedSendMessage)
                {
                    var info = ViewState["OrderInfo"] as Model.Shop.OrderInfo;
                    var userName = "";
                    var email = "";
                    var sb = new StringBuilder();

                    var showorderdetail = (ShowOrderDetail)Page.LoadControl("~/Controls/ShowOrderDetail.ascx");
                    showorderdetail.ShowInfo(info);
                    sb.Append(showorderdetail.OrderDetailHtml);
                    var content = sb.ToString();

                    if (info != null)
                    {
                        userName = info.UserName;
                        email = info.Email;
                    }
                    if (SendMessageOfOrder2.SendMessageToUser)
                    {
                        var message = new MessageOfOrder(HdnAdminName.Value, userName);
                        // Mirrors the confirmation flow, but uses SendMessageOfOrder2's choices
                        // and OrderSendCard. That builder additionally receives
                        // Order.MessgeOrMailContentOfCard as the card-specific content.
                        message.Implementor = new OrderSendCard(info, content, Order.MessgeOrMailContentOfCard);
                        message.Send();
                        sbSuccesMsg.Append(message.SuccessMsgList);
                        sbErrMsg.Append(message.ErrMsgList);
                    }
                    if (SendMessageOfOrder2.SendEmailToUser)
                    {
                        AbstractMessageOfOrder email_ = new EmailOfOrder(userName);
                        email_.Implementor = new OrderSendCard(info, content, Order.MessgeOrMailContentOfCard);
                        email_.Send();
                        sbSuccesMsg.Append(email_.SuccessMsgList);
                        sbErrMsg.Append(email_.ErrMsgList);
                    }
                    if (SendMessageOfOrder2.SendEmailToContacter)
                    {
                        var emailToContacter = new EmailOfOrder(SendType.Contacter, email);
                        emailToContacter.Implementor = new OrderSendCard(info, content, Order.MessgeOrMailContentOfCard);
                        emailToContacter.Send();
                        sbSuccesMsg.Append(emailToContacter.SuccessMsgList);
                        sbErrMsg.Append(emailToContacter.ErrMsgList);
                    }
                    if (SendMessageOfOrder2.SendSmsToUser)
                    {
                        // SMS again gets empty HTML content but still receives the card content
                        // argument.
                        var sms = new SmsOfOrder("管理员ID：" + Framework.Components.PEContext.Current.Admin.AdministratorInfo.AdminId, SendType.User, info);
                        sms.Implementor = new OrderSendCard(info, string.Empty, Order.MessgeOrMailContentOfCard);
                        sms.Send();
                        sbSuccesMsg.Append(sms.SuccessMsgList);
                        sbErrMsg.Append(sms.ErrMsgList);
                    }
                    if (SendMessageOfOrder2.SendSmsToContacter)
                    {
                        var sms = new SmsOfOrder("管理员ID：" + Framework.Components.PEContext.Current.Admin.AdministratorInfo.AdminId, SendType.Contacter, info);
                        sms.Implementor = new OrderSendCard(info, string.Empty, Order.MessgeOrMailContentOfCard);
                        sms.Send();
                        sbSuccesMsg.Append(sms.SuccessMsgList);
                        sbErrMsg.Append(sms.ErrMsgList);
                    }
                }
                var errMsg = sbErrMsg.ToString();
                var successMsg = sbSuccesMsg.ToString();
                // As in confirmation, the success texts are listed before the error texts.
                WriteSuccessMsg("充值卡交付成功！" + successMsg + errMsg, "OrderManage.aspx?OrderID=" + orderid);
            }
            else
            {
                WriteErrMsg("交付充值卡失败！", "OrderManage.aspx?OrderID=" + orderid);
            }
        }
        #endregion

        #region 订单退款
        /// <summary>
        /// 订单退款
        /// </summary>
        protected void BtnRefund_Click(object sender, EventArgs e)
        {
            ResponseRedirect("Refund.aspx?OrderID=" + HdnOrderId.Value);
        }
        #endregion

        #region 汇款单录入并支付款项
        /// <summary>
        /// 汇款单录入并支付款项
        /// </summary>
        protected void BtnRemitAndPay_Click(object sender, EventArgs e)
        {
            ResponseRedirect("RemittanceAdd.aspx?Action=Order&OrderID=" + HdnOrderId.Value);
        }
        #endregion

        #region 代理商订单自动支付
        /// <summary>
        /// 代理商订单支付
        /// </summary>
        protected void BtnAgentPayment_Click(object sender, EventArgs e)
        {
            // Agent.Payment signals success with 99. Every other code is turned into readable text
            // by GetAgentPaymentState.
            int result = Agent.Payment(Convert.ToInt32(HdnOrderId.Value), HdnAdminName.Value);
            if (result == 99)
            {
                WriteSuccessMsg("代理商支付成功！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
            }
            else
            {
                WriteErrMsg(Agent.GetAgentPaymentState(result), "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
            }
        }
        #endregion

        #region 订单发货
        /// <summary>
        /// 订单发货
        /// </summary>
        protected void BtnSendGoods_Click(object sender, EventArgs e)
        {
            ResponseRedirect("SendGoods.aspx?OrderID=" + HdnOrderId.Value);
        }
        #endregion

        #region 取消订单确认
        /// <summary>
        /// 取消订单确认
        /// </summary>
        protected void BtnCancelConfirm_Click(object sender, EventArgs e)
        {
            // On failure no return URL is passed, unlike the success path, which returns to this
            // order.
            var isSuccess = Order.CancelConfirm(DataConverter.CLng(HdnOrderId.Value));
            if (isSuccess)
            {
                WriteSuccessMsg("<li>取消订单确认成功！</li>", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
            }
            else
            {
                WriteErrMsg("<li>取消订单确认失败！</li>");
            }
        }
        #endregion

        #region 退货
        /// <summary>
        /// 退货
        /// </summary>
        protected void BtnReturnGoods_Click(object sender, EventArgs e)
        {
            ResponseRedirect("ReturnGoods.aspx?OrderID=" + HdnOrderId.Value);
        }
        #endregion

        #region 开发票
        /// <summary>
        /// 开发票
        /// </summary>
        protected void BtnInvoice_Click(object sender, EventArgs e)
        {
            ResponseRedirect("InvoiceAdd.aspx?OrderID=" + HdnOrderId.Value);
        }
        #endregion

        #region 货物转寄
        /// <summary>
        /// 货物转寄
        /// </summary>
        protected void BtnTransfer_Click(object sender, EventArgs e)
        {
            ResponseRedirect("TransferLog.aspx?OrderID=" + HdnOrderId.Value);
        }
        #endregion

        #region 开通下载
        /// <summary>
        /// 开通下载
        /// </summary>
        protected void BtnEnabledDownload_Click(object sender, EventArgs e)
        {
            // Only success gives feedback. When DoDownload returns false the handler writes
            // nothing and the page simply re-renders.
            var result = Order.DoDownload(DataConverter.CLng(HdnOrderId.Value), true);
            if (result)
            {
                WriteSuccessMsg("开通下载成功！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
            }
        }
        #endregion

        #region 取消下载
        /// <summary>
        /// 取消下载
        /// </summary>
        protected void BtnCancelDownload_Click(object sender, EventArgs e)
        {
            // Same call with false to withdraw download access. As with enabling, a false result
            // shows no message.
            var result = Order.DoDownload(DataConverter.CLng(HdnOrderId.Value), false);
            if (result)
            {
                WriteSuccessMsg("取消下载成功！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
            }
        }
        #endregion

        #region 订单签收
        /// <summary>
        /// 订单签收
        /// </summary>
        protected void BtnReceived_Click(object sender, EventArgs e)
        {
            var orderid = DataConverter.CLng(HdnOrderId.Value);
            // Guards against a missing ID before calling Recieve. The error link then carries the
            // same empty or invalid value.
            if (orderid == 0)
            {
                WriteErrMsg("请指定OrderID！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
                return;
            }
            var result = Order.Recieve(orderid);

            if (result)
            {
                // A successful sign-off reloads the page without a message, so the buttons are
                // recalculated from the new delivery status.
                ResponseRedirect("OrderManage.aspx?OrderID=" + HdnOrderId.Value);
            }
            else
            {
                WriteErrMsg("签收失败！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
            }
        }
        #endregion

        #region 结清订单
        /// <summary>
        /// 结清订单
        /// </summary>
        protected void BtnEndOrder_Click(object sender, EventArgs e)
        {
            var orderid = DataConverter.CLng(HdnOrderId.Value);
            var result = Order.EndOrder(orderid);

            // EndOrder returns 0 for success, and 1, 2 or 3 when the order is not confirmed, not
            // fully paid or not shipped. These are the same conditions GetBtnAttribute checks
            // before enabling the button. Other values show nothing.
            switch (result)
            {
                case 0:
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
        #endregion

        #region 作废订单
        /// <summary>
        /// 作废订单
        /// </summary>
        protected void BtnRubbish_Click(object sender, EventArgs e)
        {
            // A false result shows an error page with no return URL.
            var result = Order.GoRubbish(DataConverter.CLng(HdnOrderId.Value));//执行作废订单的事务代码
            if (result)
            {
                WriteSuccessMsg("订单作废操作成功！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
            }
            else
            {
                WriteErrMsg("<li>订单作废操作失败！</li>");
            }
        }
        #endregion

        #region 暂停处理订单
        /// <summary>
        /// 暂停处理订单
        /// </summary>
        protected void BtnPause_Click(object sender, EventArgs e)
        {
            // Like voiding, a failed pause shows an error without a return URL.
            var result = Order.GoPause(DataConverter.CLng(HdnOrderId.Value));//执行暂停订单的事务代码
            if (result)
            {
                WriteSuccessMsg("订单暂停处理操作成功！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
            }
            else
            {
                WriteErrMsg("<li>订单暂停处理操作失败！</li>");
            }
        }
        #endregion

        #region 恢复订单
        /// <summary>
        /// 恢复订单
        /// </summary>
        protected void BtnResumeOrder_Click(object sender, EventArgs e)
        {
            // Resuming uses the same Order.CancelConfirm call as BtnCancelConfirm_Click and
            // reports by its boolean result.
            var result = Order.CancelConfirm(DataConverter.CLng(HdnOrderId.Value));//执行恢复订单的事务代码
            if (result)
            {
                WriteSuccessMsg("订单恢复正常操作成功！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
            }
            else
            {
                WriteErrMsg("<li>订单恢复正常操作失败！</li>");
            }
        }
        #endregion

        #region 打印订单
        /// <summary>
        /// 打印订单
        /// </summary>
        protected void BtnPrintOrder_Click(object sender, EventArgs e)
        {
            // Reads the ID from the posted page's query string rather than HdnOrderId.
            ResponseRedirect("PrintOrder.aspx?OrderID=" + RequestInt32("OrderID"));
        }
        #endregion

        #region 售后服务
        /// <summary>
        /// 售后服务
        /// </summary>
        protected void BtnService_Click(object sender, EventArgs e)
        {
            int orderid = DataConverter.CLng(HdnOrderId.Value);
            bool isSoft = false;
            bool isCard = false;
            // Item characters are checked to classify the order before redirecting to after-sales
            // service.
            IList<Model.Shop.OrderItemInfo> listorderitem = OrderItem.GetInfoListByOrderId(orderid);
            foreach (var info in listorderitem)
            {
                // The loop stops at the first item whose character includes 下载 or 充值卡, so at most
                // one of isSoft and isCard becomes true.
                if (Product.CharacterIsExists(info.ProductCharacter, ProductCharacter.下载))
                {
                    isSoft = true;
                    break;
                }
                if (Product.CharacterIsExists(info.ProductCharacter, ProductCharacter.充值卡))
                {
                    isCard = true;
                    break;
                }
            }
            {
                // An order without download, card or physical goods is marked as shipped before
                // the redirect to after-sales service. This update overwrites the order using a
                // freshly loaded copy.
                if (!isSoft && !isCard && !listorderitem.Any(item => Product.CharacterIsExists(item.ProductCharacter, ProductCharacter.Real))) {
                    var orderinfo = Order.GetOrderById(orderid);
                    if (!orderinfo.IsNull) {
                        orderinfo.DeliverStatus = Enumerations.DeliverStatus.已发货;
                        Order.Update(orderinfo);
                    }
                }
                // The client ID comes from the order detail control, and the order ID is the value
                // parsed from the hidden field.
                ResponseRedirect("../Crm/Service.aspx?ClientID=" + ShowOrderDetail1.CliendId + "&OrderID=" + orderid);
            }
        }
        #endregion

        #region 投诉处理
        /// <summary>
        /// 投诉处理
        /// </summary>
        protected void BtnComplain_Click(object sender, EventArgs e)
        {
            // Like print, this takes the order ID from the query string and the client ID from the
            // detail control.
            ResponseRedirect("../Crm/Complain.aspx?ClientID=" + ShowOrderDetail1.CliendId + "&OrderID=" + RequestInt32("OrderID"));
        }
        #endregion

        #region 合并订单
        /// <summary>
        /// 合并订单
        /// </summary>
        protected void BtnMergeOrder_Click(object sender, EventArgs e)
        {
            // Merging happens on its own page. The ID is read from the query string.
            ResponseRedirect("MergeOrder.aspx?OrderID=" + RequestInt32("OrderID"));
        }
        #endregion

        #region 资金支付

        /// <summary>
        /// 资金支付
        /// </summary>
        protected void BtnMoneyPayment_Click(object sender, EventArgs e)
        {
            // The ID is again read from the query string, not the hidden field.
            ResponseRedirect("MoneyPayment.aspx?OrderID=" + RequestInt32("OrderID"));
        }
        #endregion

        #region 站内短信
        /// <summary>
        /// 站内短信
        /// </summary>
        protected void BtnMessage_Click(object sender, EventArgs e)
        {
            // The user name comes from the order stored in ViewState at first load.
            var info = ViewState["OrderInfo"] as Model.Shop.OrderInfo;
            ResponseRedirect("../Accessories/MessageSend.aspx?UserName=" + info.UserName);
        }
        #endregion

        #region 手机短信
        /// <summary>
        /// 手机短信
        /// </summary>
        protected void BtnMobileMessage_Click(object sender, EventArgs e)
        {
            // Same ViewState source as the site-message button, but leads to the SMS page.
            var info = ViewState["OrderInfo"] as Model.Shop.OrderInfo;
            ResponseRedirect("../Sms/SmsMessageToUser.aspx?UserName=" + info.UserName);
        }
        #endregion
        #endregion

    }
}
