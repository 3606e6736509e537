/*
 * Lets an administrator record a refund against a paid order. On the first request Page_Load loads
 * the order's refund data by the OrderID query value and fills labels and hidden fields, which the
 * save handler reads back for the client, user, order ID and admin name. BtnSaveRefund_Click
 * checks the amounts and stores the refund. It may log a bankroll entry and sends the
 * notifications chosen in SendMessageOfOrder1. It then lowers the order's received amount and the
 * user's consumption total and writes an order history entry. The two message overrides change the
 * return target when the page runs inside a floating dialog, signalled by From=floatdivdialog.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.WebSite.Controls.Shop;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class RefundUI : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Fields are filled only on the first request so that values the administrator edits
            // are not overwritten on postback.
            if (!IsPostBack)
            {
                if (RequestStringToLower("From") == "floatdivdialog")//表示当前页面是以浮动层方式打开的
                {
                    SmpNavigator.Visible = false;
                    BtnReturn.Visible = false;
                }


                int OrderID = BasePage.RequestInt32("OrderID");
                // An OrderID of 0 means no order was given; the error sends the user back to
                // OrderList.aspx and return stops any further filling.
                if (OrderID == 0)
                {
                    WriteErrMsg("请指定订单ID", "OrderList.aspx");
                    return;
                }


                RefundInfo Order = Refund.GetByOrderId(OrderID);
                // An IsNull result means no refundable order was found, which the else branch
                // reports as missing or unpaid.
                if (!Order.IsNull)
                {
                    // Admin name, client ID and order ID go into hidden fields because
                    // BtnSaveRefund_Click reads them back on postback for the bankroll entry and
                    // the order lookup.
                    HdnAdminName.Value = PEContext.Current.Admin.AdminName;
                    LblClientName.Text = Order.ClientName;
                    HdnClientId.Value =Order.ClientId.ToString();
                    LblUserName.Text = Order.UserName;
                    LblOrderNum.Text = Order.OrderNum;
                    HdnOrderId.Value = Convert.ToString(OrderID);
                    LblMoneyTotal.Text = Order.MoneyTotal.ToString("0.00");
                    // Save reads this label back as the refund when the charge is negative.
                    LblMoneyReceipt.Text = Order.MoneyReceipt.ToString("0.00");
                    TxtMoney.Text = (Order.MoneyTotal - Order.MoneyReceipt).ToString("0.00");
                    DpkRefundDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    // The refund box ends up holding the full received amount, e.g. 150.00
                    // received suggests a refund of 150.00.
                    TxtMoney.Text = Order.MoneyReceipt.ToString("0.00");
                    TxtRemark.Text = "订单退款金额，订单号：" + Order.OrderNum;
                    ViewState["Email"] = Order.Email;
                }
                else
                {
                    WriteErrMsg("找不到指定的订单或者此订单并未付款！", "OrderList.aspx");
                }


            }
        }

        protected void BtnSaveRefund_Click(object sender, EventArgs e)
        {
            // Nothing runs unless every page validator (the required and regex checks on date,
            // charge and amount) passes.
            if (IsValid)
            {
                decimal MoneyRefund = DataConverter.CDecimal(TxtMoney.Text);
                decimal HandlingCharge = DataConverter.CDecimal(TxtHandlingCharge.Text);
                // A negative charge counts as no charge, and the refund falls back to the full
                // received amount in the label; e.g. 100.00 received with a charge of -5 gives
                // refund 100.00 and charge 0.
                if (HandlingCharge < 0)
                {
                    HandlingCharge = 0;
                    MoneyRefund = DataConverter.CDecimal(LblMoneyReceipt.Text);
                }
                int _OrderID = DataConverter.CLng(HdnOrderId.Value);
                OrderInfo order = Order.GetOrderById(_OrderID);
                // The refund must be positive; an amount of 0 or less is rejected before anything
                // is stored.
                if (MoneyRefund <= 0)
                {
                    WriteErrMsg("请输入退款金额！", "");
                    return;
                }
                // The limit uses the received amount freshly loaded from the order, not the label:
                // with 100.00 received, a refund of 95 plus a charge of 10 gives 105 and is
                // rejected, while 90 plus 10 passes.
                if (HandlingCharge + MoneyRefund > order.MoneyReceipt)
                {
                    WriteErrMsg("退款金额跟手续费的总和不能大于订单已付款！", "");
                    return;
                }
                
            
                RefundInfo info = new RefundInfo();
                info.OrderId = _OrderID;
                info.Money = MoneyRefund;
                info.HandlingCharge = HandlingCharge;
                info.RefundType = DataConverter.CLng(RadlRefundType.SelectedValue);
                // The bankroll entry, notifications and order and user updates run only when the
                // refund row is stored; otherwise the failure message is shown.
                bool result= Refund.Add(info);
                if (result)
                {
                    // Refund type 1 also records a bankroll item of money type Refund for the
                    // refunded amount without the charge, dated by the date picker and logged at
                    // the current time.
                    if (info.RefundType == 1)
                    {
                        BankrollItem.Add( new BankrollItemInfo
                        {
                            ClientId = DataConverter.CLng(HdnClientId.Value),
                            UserName = LblUserName.Text,
                            CurrencyType = 1,
                            Inputer = HdnAdminName.Value,
                            LogTime = DateTime.Now,
                            DateAndTime = DpkRefundDate.Date,
                            Money = info.Money,
                            MoneyType = (int)(BankrollMoneyType.Refund),
                            OrderId = info.OrderId,
                            Remark = TxtRemark.Text

                        });
                    }
                    // Success and error texts from every notifier are gathered here and appended
                    // to the final success message.
                    var msgList = new StringBuilder();
                    var errList = new StringBuilder();

                    if (SendMessageOfOrder1.NeedSendMessage)
                    {
                        string username = "";
                        string email = "";
                        System.Text.StringBuilder orderDetail = new System.Text.StringBuilder();
                        // The order detail HTML is rendered once through the ShowOrderDetail user
                        // control and shared by the message and email notifiers; the SMS notifiers
                        // get an empty detail instead.
                        DradeZo.SiteFactory.WebSite.Controls.ShowOrderDetail oduc = (DradeZo.SiteFactory.WebSite.Controls.ShowOrderDetail)Page.LoadControl("~/Controls/Shop/ShowOrderDetail.ascx");
                        oduc.ShowInfo(order);
                        orderDetail.Append(oduc.OrderDetailHtml);
                        string orderDetailInfo = orderDetail.ToString();
                        if (!order.IsNull)
                        {
                            username = order.UserName;
                            email = order.Email;
                        }

                        // Each of the five flags on SendMessageOfOrder1 triggers one independent
                        // send; the user message and user email go to the order's user name, while
                        // the contacter email uses SendType.Finance with the order's email.
                        if (SendMessageOfOrder1.SendMessageToUser)
                        {
                            AbstractMessageOfOrder messager = new MessageOfOrder(HdnAdminName.Value, username);
                            messager.Implementor = new OrderRefund(order, orderDetailInfo);

                            messager.Send();
                            msgList.Append(messager.SuccessMsgList);
                            errList.Append(messager.ErrMsgList);
                        }

                        if (SendMessageOfOrder1.SendEmailToUser)
                        {
                            AbstractMessageOfOrder emailer = new EmailOfOrder(username);
                            emailer.Implementor = new OrderRefund(order, orderDetailInfo);
                            emailer.Send();
                            msgList.Append(emailer.SuccessMsgList);
                            errList.Append(emailer.ErrMsgList);
                        }

                        if (SendMessageOfOrder1.SendEmailToContacter)
                        {
                            AbstractMessageOfOrder emailer = new EmailOfOrder(SendType.Finance, email);
                            emailer.Implementor = new OrderRefund(order, orderDetailInfo);
                            emailer.Send();
                            msgList.Append(emailer.SuccessMsgList);
                            errList.Append(emailer.ErrMsgList);
                        }

                        // Both SMS notifiers identify the sender by admin ID and differ only in
                        // SendType: Me for the user and Finance for the contacter.
                        if (SendMessageOfOrder1.SendSmsToUser)
                        {
                            AbstractMessageOfOrder smser = new SmsOfOrder("管理员ID：" + PEContext.Current.Admin.AdministratorInfo.AdminId, SendType.Me, order);
                            smser.Implementor = new OrderRefund(order, string.Empty);

                            smser.Send();
                            msgList.Append(smser.SuccessMsgList);
                            errList.Append(smser.ErrMsgList);
                        }

                        if (SendMessageOfOrder1.SendSmsToContacter)
                        {
                            AbstractMessageOfOrder smser = new SmsOfOrder("管理员ID：" + PEContext.Current.Admin.AdministratorInfo.AdminId, SendType.Finance, order);
                            smser.Implementor = new OrderRefund(order, string.Empty);

                            smser.Send();
                            msgList.Append(smser.SuccessMsgList);
                            errList.Append(smser.ErrMsgList);
                        }
                    }

                    // 更新订单已付金额
                    order.MoneyReceipt =
                        order.MoneyReceipt - MoneyRefund - DataConverter.CDecimal(TxtHandlingCharge.Text);
                    // The received amount is lowered by refund plus charge and saved, e.g. 100.00
                    // received with a refund of 80 and a charge of 5 leaves 15.00.
                    Order.Update(order);

                    // 添加 订单历史记录，用于财务核对订单支付金额
                    OrderHistory.AddOrderHistory(
                       order.OrderNum,
                       "退款",
                       "退款金额：" + MoneyRefund.ToString() + ",手续费：" + TxtHandlingCharge.Text
                        );

                    // consumeMoney  更新用户 消费额度
                    UserInfo Users = DradeZo.SiteFactory.Bll.UserManage.Users.GetUsersByUserName(order.UserName);
                    // The user's consumption total drops by the same refund plus charge, so with
                    // the numbers above it falls by 85.
                    Users.ConsumeMoney =
                        Users.ConsumeMoney - (MoneyRefund + DataConverter.CDecimal(TxtHandlingCharge.Text));
                    DradeZo.SiteFactory.Bll.UserManage.Users.Update(Users);

                    string errorInfo = errList.ToString();
                    string successInfo = msgList.ToString();
                    // On success the return target is the order's manage page; in dialog mode the
                    // override replaces it with an empty URL.
                    WriteSuccessMsg("保存退款信息成功！" + successInfo + errorInfo, "OrderManage.aspx?OrderID=" + _OrderID);
                    return;
                }
                WriteErrMsg("保存退款信息失败！", "");       
            }
        }

        protected void TxtHandlingCharge_TextChanged(object sender, EventArgs e)
        {
            // Recomputes the suggested refund as received minus charge, e.g. 100.00 received and a
            // charge of 8 gives 92.
            TxtMoney.Text = Convert.ToString(DataConverter.CDecimal(LblMoneyReceipt.Text) - DataConverter.CDecimal(TxtHandlingCharge.Text));

        }

        protected void RadlRefundType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Value 1 is the refund type that also creates a bankroll entry on save; any other
            // value gets a remark naming another refund method.
            if (RadlRefundType.SelectedValue == "1")
            {
                TxtRemark.Text = "订单退款金额，订单号：" + LblOrderNum.Text;
            }
            else
            {
                TxtRemark.Text = "订单退款金额，退款方式采用其它方式，订单号：" + LblOrderNum.Text;
            }
        }

        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            // OrderID is read from the query string again, not from the hidden field.
            BasePage.ResponseRedirect("OrderManage.aspx?OrderID=" + BasePage.RequestInt32("OrderID"));
        } 
        #region 重写方法

        public override void WriteErrMsg(string errorMessage, string returnurl)
        {
            // In dialog mode the base method gets an empty return URL instead of the caller's.
            if (RequestStringToLower("From") == "floatdivdialog")//表示当前页面是以浮动层方式打开的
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
            string returnjs = RequestString("ReturnJs");
            if (RequestStringToLower("From") == "floatdivdialog")//表示当前页面是以浮动层方式打开的
            {
                // ReturnJs is placed in the script only after IsScriptMemberName accepts it. The
                // message is JavaScript-string-encoded with <br> turned into newlines, so the
                // script calls parent.<name>() and then alerts the text.
                if (!string.IsNullOrEmpty(returnjs) && IsScriptMemberName(returnjs))
                {
                    string script = "<script type='text/javascript'> parent." + returnjs + "(); alert('" + HttpUtility.JavaScriptStringEncode(successMessage.Replace("<br>", "\n")) + "'); </script>";
                    Response.Write(script);
                }
                // The base success message is still written after any script, with an empty return
                // URL.
                base.WriteSuccessMsg(successMessage, "");
            }
            else
            {
                base.WriteSuccessMsg(successMessage, returnurl);
            }
        }

        /// <summary>
        /// Accepts a dotted name such as grid.refresh only if every segment is non-empty, does not
        /// start with a digit, and holds only letters, digits, underscore or $; 'a..b', '1x' and
        /// 'f()' are all rejected.
        /// </summary>
        private static bool IsScriptMemberName(string name)
        {
            foreach (string part in name.Split('.'))
            {
                if (part.Length == 0 || char.IsDigit(part[0]))
                {
                    return false;
                }
                if (!part.All(c => char.IsLetterOrDigit(c) || c == '_' || c == '$'))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion
    }
}
