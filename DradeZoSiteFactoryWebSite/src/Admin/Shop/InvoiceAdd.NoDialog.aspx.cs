/*
 * Records an invoice against an order and then optionally notifies the customer. On first load the
 * form is prefilled from the order's invoice data, and the order id, client id and admin name are
 * stored in hidden fields so they survive the postback. On save the form is copied into a new
 * InvoiceInfo. After a successful Invoice.Add, the SendMessageOfOrder1 control decides which
 * channels (site message, email, SMS) run. All of those channels share one rendered order-detail
 * HTML snapshot, and their success and failure texts are gathered into the final message.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls.Shop;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.WebSite.Controls;
using System.Text;
using System.Text.RegularExpressions;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class InvoiceAdd : AdminPage
    {
        /// <summary>
        /// Prefills only on the first request; on postback the hidden fields and text boxes carry
        /// the values the save handler reads back.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                var orderId = BasePage.RequestInt32("OrderID");
                // If no invoice data exists for the order id, IsNull is set and the admin is sent
                // back to the order list with an error.
                InvoiceInfo invoice = Invoice.GetInvoiceInfoByOrderId(orderId);
                if (!invoice.IsNull)
                {
                    this.HdnAdminName.Value = PEContext.Current.Admin.AdminName;
                    this.LblClientName.Text = invoice.ClientName;
                    this.HdnClientId.Value = invoice.ClientId.ToString();
                    this.LblUserName.Text = invoice.UserName;
                    this.LblOrderNum.Text = invoice.OrderNum;
                    this.HdnOrderId.Value = Convert.ToString(orderId);
                    this.LblMoneyTotal.Text = invoice.MoneyTotal.ToString("0.00");
                    this.LblMoneyReceipt.Text = invoice.MoneyReceipt.ToString("0.00");
                    this.DpkInvoiceDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    this.TxtInvoiceNum.Text = invoice.InvoiceNum;
                    // Takes the rest of the line after the invoice-title label. The dot stops at a
                    // newline, and a trailing carriage return is removed by the Trim below.
                    var regex = Regex.Match(invoice.InvoiceContent, @"发票抬头：(.*)", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                    // When the label is absent, group 1 is empty, so the title falls back to the
                    // client name on the next line. Any repeated label text inside the captured
                    // part is also stripped.
                    string invoiceTitle = regex.Groups[1].Value.Replace("发票抬头：", "").Trim();
                    this.TxtInvoiceTitle.Text = string.IsNullOrEmpty(invoiceTitle) ? invoice.ClientName : invoiceTitle;
                    this.TxtInvoiceContent.Text = invoice.InvoiceContent;
                    // Defaults the invoice amount to what has been received so far, not the order
                    // total; the admin can edit it before saving.
                    this.TxtTotalMoney.Text = invoice.MoneyReceipt.ToString("0.00");
                    this.TxtDrawer.Text = this.HdnAdminName.Value;
                    this.ViewState["Email"] = invoice.Email;
                }
                else
                {
                    WriteErrMsg("找不到指定的订单或此订单不需要开发票！", "OrderList.aspx");
                }
            }
        }

        /// <summary>
        /// Runs only when page validators pass. It rejects a non-positive amount, saves the
        /// invoice, and only then sends notifications. Notification failures never undo the saved
        /// invoice.
        /// </summary>
        protected void BtnSaveInvoice_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                var totalMoney = DataConverter.CDecimal(this.TxtTotalMoney.Text);
                // Zero is also rejected, so an unparsed or blank amount box cannot produce an
                // empty invoice.
                if (totalMoney <= 0)
                {
                    WriteErrMsg("请输入发票总金额！", "");
                    return;
                }
                var invoice = new InvoiceInfo();
                // The order id comes from the hidden field written on first load, not from the
                // query string, so it matches the order whose data was shown.
                var orderId = DataConverter.CLng(this.HdnOrderId.Value);
                invoice.ClientId = Convert.ToInt32(this.HdnClientId.Value);
                invoice.OrderId = orderId;
                invoice.UserName = this.LblUserName.Text;
                invoice.InvoiceDate = Convert.ToDateTime(DpkInvoiceDate.Text);
                invoice.InvoiceType = Convert.ToInt32(DropInvoiceType.SelectedValue);
                invoice.InvoiceNum = this.TxtInvoiceNum.Text;
                invoice.InvoiceTitle = this.TxtInvoiceTitle.Text;
                invoice.InvoiceContent = this.TxtInvoiceContent.Text;
                invoice.TotalMoney = Convert.ToDecimal(totalMoney);
                invoice.Drawer = this.TxtDrawer.Text;
                invoice.Inputer = this.HdnAdminName.Value;
                invoice.Memo = this.TxtMemo.Text;

                bool result = Invoice.Add(invoice);
                if (result)
                {
                    #region 发送消息、邮件及短信

                    // Success and failure texts from every channel that runs are appended here and
                    // shown together after saving.
                    var messageOfUsers = new StringBuilder();
                    var messageOfFails = new StringBuilder();

                    // The whole notification block is skipped unless the control reports that some
                    // sending is wanted. The order is then loaded again by id.
                    if (this.SendMessageOfOrder1.NeedSendMessage)
                    {
                        OrderInfo orderModel = Order.GetOrderById(orderId);
                        string orderUserName = "";
                        string orderUserEmail = "";
                        var htmlSb = new StringBuilder();
                        // Renders the order detail once through the user control. The same HTML
                        // string goes to the message and both email paths, while the SMS paths
                        // pass an empty string instead.
                        var orderDetailControl = (ShowOrderDetail)this.Page.LoadControl("~/Controls/ShowOrderDetail.ascx");
                        orderDetailControl.ShowInfo(orderModel);
                        htmlSb.Append(orderDetailControl.OrderDetailHtml);
                        string html = htmlSb.ToString();

                        // User name and email stay empty strings when the order lookup returns a
                        // null model.
                        if (!orderModel.IsNull)
                        {
                            orderUserName = orderModel.UserName;
                            orderUserEmail = orderModel.Email;
                        }
                        if (this.SendMessageOfOrder1.SendMessageToUser)
                        {
                            // The site message carries the current admin name as the sender and
                            // the order's user name as the recipient.
                            AbstractMessageOfOrder message = new MessageOfOrder(this.HdnAdminName.Value, orderUserName);
                            message.Implementor = new OrderInvoiceAdd(orderModel, html);
                            message.Send();
                            messageOfUsers.Append(message.SuccessMsgList);
                            messageOfFails.Append(message.ErrMsgList);
                        }
                        if (this.SendMessageOfOrder1.SendEmailToUser)
                        {
                            AbstractMessageOfOrder email = new EmailOfOrder(orderUserName);
                            email.Implementor = new OrderInvoiceAdd(orderModel, html);
                            email.Send();
                            messageOfUsers.Append(email.SuccessMsgList);
                            messageOfFails.Append(email.ErrMsgList);
                        }
                        if (this.SendMessageOfOrder1.SendEmailToContacter)
                        {
                            // The contact email is addressed with the order's stored email rather
                            // than the account user name used above.
                            AbstractMessageOfOrder email = new EmailOfOrder(SendType.ToContact, orderUserEmail);
                            email.Implementor = new OrderInvoiceAdd(orderModel, html);
                            email.Send();
                            messageOfUsers.Append(email.SuccessMsgList);
                            messageOfFails.Append(email.ErrMsgList);
                        }
                        if (this.SendMessageOfOrder1.SendSmsToUser)
                        {
                            // The SMS text is prefixed with the sending administrator's id, and
                            // the order model is passed so recipients can be resolved for the user
                            // or contact send type.
                            AbstractMessageOfOrder sms = new SmsOfOrder("管理员ID：" + PEContext.Current.Admin.AdministratorInfo.AdminId, SendType.ToUser, orderModel);
                            sms.Implementor = new OrderInvoiceAdd(orderModel, string.Empty);
                            sms.Send();
                            messageOfUsers.Append(sms.SuccessMsgList);
                            messageOfFails.Append(sms.ErrMsgList);
                        }
                        if (this.SendMessageOfOrder1.SendSmsToContacter)
                        {
                            var sms = new SmsOfOrder("管理员ID：" + PEContext.Current.Admin.AdministratorInfo.AdminId, SendType.ToContact, orderModel);
                            sms.Implementor = new OrderInvoiceAdd(orderModel, string.Empty);
                            sms.Send();
                            messageOfUsers.Append(sms.SuccessMsgList);
                            messageOfFails.Append(sms.ErrMsgList);
                        }
                    }

                    #endregion

                    string errMsg = messageOfFails.ToString();
                    string sucMsg = messageOfUsers.ToString();
                    // The final message puts the channel success texts first, then the failure
                    // texts, and links back to the order's manage page.
                    WriteSuccessMsg("成功开具发票！" + sucMsg + errMsg, "OrderManage.aspx?OrderID=" + orderId);
                }
                else
                {
                    WriteErrMsg("添加发票记录不成功！");
                }
            }
        }

        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            // Returns to the order using the query-string id, which is 0 if the parameter is
            // missing.
            ResponseRedirect("OrderManage.aspx?OrderID=" + RequestInt32("OrderID"));
        }
    }
}
