/*
 * Admin page that records a refund against a paid order. On first load it looks up refund data by
 * the OrderID query value, fills labels and hidden fields, and pre-fills the refund amount, date
 * and remark. The save handler later reads those labels and hidden fields back rather than
 * querying again. Saving checks the amount and handling charge against the amount received, stores
 * a RefundInfo, adds a BankrollItem for refund type 1, then optionally sends notifications chosen
 * in the SendMessageOfOrder control. Two postback handlers keep the amount and remark in step with
 * the charge and the refund type.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.Shop;
using System.Text;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class RefundUI : Web.UI.AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling only on first load keeps postbacks from overwriting what the admin has
            // typed.
            if (!IsPostBack)
            {
                int orderId = RequestInt32("OrderID");
                // A missing or non-numeric OrderID reads as 0, so it shows an error asking for an
                // order ID and sends the admin back to the order list.
                if (orderId == 0)
                {
                    WriteErrMsg("请指定订单ID", "OrderList.aspx");
                    return;
                }
                var ref_info = Bll.Shop.Refund.GetByOrderId(orderId);
                // A null-object result means no refund data exists for the order, and the else
                // branch reports that the order was not found or not paid.
                if (!ref_info.IsNull)
                {
                    // Hidden fields carry the admin name, client id and order id across postbacks
                    // for BtnSaveRefund_Click.
                    HdnAdminName.Value = DradeZo.Framework.Components.PEContext.Current.Admin.AdminName;
                    LblClientName.Text = ref_info.ClientName;
                    HdnClientId.Value = ref_info.ClientId.ToString();
                    LblUserName.Text = ref_info.UserName;
                    LblOrderNum.Text = ref_info.OrderNum;
                    HdnOrderId.Value = Convert.ToString(orderId);
                    LblMoneyTotal.Text = ref_info.MoneyTotal.ToString("0.00");
                    LblMoneyReceipt.Text = ref_info.MoneyReceipt.ToString("0.00");
                    TxtMoney.Text = (ref_info.MoneyTotal - ref_info.MoneyReceipt).ToString("0.00");
                    DpkRefundDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    // The refund amount box ends up holding the amount received, and the remark
                    // defaults to the text used for refund type 1.
                    TxtMoney.Text = ref_info.MoneyReceipt.ToString("0.00");
                    TxtRemark.Text = "订单退款金额，订单号：" + ref_info.OrderNum;
                    ViewState["Email"] = ref_info.Email;
                }
                else
                {
                    WriteErrMsg("找不到指定的订单或者此订单并未付款！", "OrderList.aspx");
                }
            }
        }

        protected void BtnSaveRefund_Click(object sender, EventArgs e)
        {
            // IsValid reflects the page validators on the date and money fields; if any fail,
            // nothing is saved.
            if (IsValid)
            {
                #region 判断
                decimal moneyTotal = Framework.Common.DataConverter.CDecimal(TxtMoney.Text);
                decimal handlingCharge = Framework.Common.DataConverter.CDecimal(TxtHandlingCharge.Text);
                // A negative charge is treated as none and the refund is reset to the full amount
                // received, e.g. charge -5, amount 80, received 100 gives charge 0, amount 100.
                if (handlingCharge < 0)
                {
                    handlingCharge = 0;
                    moneyTotal = Framework.Common.DataConverter.CDecimal(LblMoneyReceipt.Text);
                }
                int orderID = Framework.Common.DataConverter.CLng(HdnOrderId.Value);
                if (moneyTotal <= 0)
                {
                    WriteErrMsg("请输入退款金额！");
                    return;
                }
                // Refund plus charge may not exceed the amount received: received 100, charge 10,
                // amount 95 gives 105 and is rejected, while amount 90 passes.
                if (handlingCharge + moneyTotal > Framework.Common.DataConverter.CDecimal(LblMoneyReceipt.Text))
                {
                    WriteErrMsg("退款金额跟手续费的总和不能大于订单已付款！");
                    return;
                }
                #endregion
                RefundInfo refundInfo = new RefundInfo();
                refundInfo.OrderId = orderID;
                refundInfo.Money = moneyTotal;
                refundInfo.HandlingCharge = handlingCharge;
                refundInfo.RefundType = Framework.Common.DataConverter.CLng(RadlRefundType.SelectedValue);
                // The BankrollItem entry and the notifications are produced only after the refund
                // record saves successfully; on failure a save-failed error is shown.
                if (Bll.Shop.Refund.Add(refundInfo))
                {
                    // Only refund type 1 writes a BankrollItem, using the refund money and the
                    // date from the picker; other types save just the refund record.
                    if (refundInfo.RefundType == 1)
                    {
                        BankrollItem.Add(new BankrollItemInfo()
                        {
                            ClientId = Framework.Common.DataConverter.CLng(HdnClientId.Value),
                            UserName = LblUserName.Text,
                            CurrencyType = 1,
                            Inputer = HdnAdminName.Value,
                            LogTime = DateTime.Now,
                            DateAndTime = DpkRefundDate.Date,
                            Money = refundInfo.Money,
                            MoneyType = 4,
                            OrderId = refundInfo.OrderId,
                            Remark = TxtRemark.Text
                        });
                    }

                    StringBuilder sbSuccess = new StringBuilder();
                    StringBuilder sbErr = new StringBuilder();
                    #region 发送消息
                    // Each channel below is sent independently when its option is ticked, and
                    // every sender's success and error text is collected for the final message.
                    if (SendMessageOfOrder1.NeedSendMessage)
                    {
                        OrderInfo orderinfo = Bll.Shop.Order.GetOrderById(orderID);
                        String username = "";
                        String email = "";
                        StringBuilder sbOrderDetail = new StringBuilder();
                        // The order detail HTML is rendered by loading the ShowOrderDetail user
                        // control and is reused for the message and email bodies.
                        var sho = (WebSite.Controls.ShowOrderDetail)Page.LoadControl("~/Controls/ShowOrderDetail.ascx");
                        sho.ShowInfo(orderinfo);
                        sbOrderDetail.Append(sho.OrderDetailHtml);
                        string orderDetail = sbOrderDetail.ToString();
                        // If the order is not found, username and email stay empty strings for the
                        // senders below.
                        if (!orderinfo.IsNull)
                        {
                            username = orderinfo.UserName;
                            email = orderinfo.Email;
                        }
                        if (SendMessageOfOrder1.SendMessageToUser)
                        {
                            var msg = new MessageOfOrder(HdnAdminName.Value, username);
                            msg.Implementor = new OrderRefund(orderinfo, orderDetail);
                            msg.Send();
                            sbSuccess.Append(msg.SuccessMsgList);
                            sbErr.Append(msg.ErrMsgList);
                        }
                        if (SendMessageOfOrder1.SendEmailToUser)
                        {
                            var msg = new EmailOfOrder(username);
                            msg.Implementor = new OrderRefund(orderinfo, orderDetail);
                            msg.Send();
                            sbSuccess.Append(msg.SuccessMsgList);
                            sbErr.Append(msg.ErrMsgList);
                        }
                        if (SendMessageOfOrder1.SendEmailToContacter)
                        {
                            var msg = new EmailOfOrder(SendType.Contact, email);
                            msg.Implementor = new OrderRefund(orderinfo, orderDetail);
                            msg.Send();
                            sbSuccess.Append(msg.SuccessMsgList);
                            sbErr.Append(msg.ErrMsgList);
                        }
                        if (SendMessageOfOrder1.SendSmsToUser)
                        {
                            // SMS senders are labelled with the current admin id and get no order
                            // detail HTML.
                            var msg = new SmsOfOrder("管理员ID：" + DradeZo.Framework.Components.PEContext.Current.Admin.AdministratorInfo.AdminId, SendType.User, orderinfo);
                            msg.Implementor = new OrderRefund(orderinfo, string.Empty);
                            msg.Send();
                            sbSuccess.Append(msg.SuccessMsgList);
                            sbErr.Append(msg.ErrMsgList);
                        }
                        if (SendMessageOfOrder1.SendSmsToContacter)
                        {
                            var msg = new SmsOfOrder("管理员ID：" + DradeZo.Framework.Components.PEContext.Current.Admin.AdministratorInfo.AdminId, SendType.Contact, orderinfo);
                            msg.Implementor = new OrderRefund(orderinfo, string.Empty);
                            msg.Send();
                            sbSuccess.Append(msg.SuccessMsgList);
                            sbErr.Append(msg.ErrMsgList);
                        }
                    }
                    #endregion
                    string errmsg = sbErr.ToString();
                    string successmsg = sbSuccess.ToString();
                    // All collected notification results are appended to the success text before
                    // redirecting to the order's management page.
                    WriteSuccessMsg("保存退款信息成功！" + successmsg + errmsg, "OrderManage.aspx?OrderID=" + orderID);
                }
                else
                {
                    WriteErrMsg("保存退款信息失败！");
                }
            }
        }

        protected void TxtHandlingCharge_TextChanged(object sender, EventArgs e)
        {
            // Recomputes the refund as received minus the charge, e.g. received 100.00 and charge
            // 5 gives 95.
            TxtMoney.Text = Convert.ToString(Framework.Common.DataConverter.CDecimal(LblMoneyReceipt.Text) - Framework.Common.DataConverter.CDecimal(TxtHandlingCharge.Text));
        }

        protected void RadlRefundType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The value "1" matches RefundType 1 in the save handler, the type that also writes a
            // BankrollItem; any other choice gets a remark naming another refund method.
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
            // Returns to the order management page for the OrderID taken from the query string.
            ResponseRedirect("OrderManage.aspx?OrderID=" + RequestInt32("OrderID"));
        }

    }
}
