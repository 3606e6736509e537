/*
 * Admin page that issues an invoice for an order, usable as a normal page or inside a floating
 * dialog (From=floatdivdialog). First load reads the order's invoice data by OrderID and prefills
 * the form, and hidden fields carry client, order and admin values to the save postback. Saving
 * checks the amount and stores the invoice. It may then update the order and send site messages,
 * emails and SMS, and it logs to the order history. The overridden message methods behave
 * differently in dialog mode: they drop the return URL and, after success, can call back into the
 * parent window.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Text.RegularExpressions;
using DradeZo.Framework.Controls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.SiteFactory.WebSite.Controls.Shop;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 添加发票
    /// </summary>
    public class InvoiceAdd : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected System.Web.UI.WebControls.Label LblClientName;
        protected System.Web.UI.WebControls.HiddenField HdnClientId;
        protected System.Web.UI.WebControls.Label LblUserName;
        protected System.Web.UI.WebControls.Label LblOrderNum;
        protected System.Web.UI.WebControls.HiddenField HdnOrderId;
        protected System.Web.UI.WebControls.Label LblMoneyTotal;
        protected System.Web.UI.WebControls.Label LblMoneyReceipt;
        protected DradeZo.Framework.Controls.DatePicker DpkInvoiceDate;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrInvoiceDate;
        protected DradeZo.Framework.Controls.RegexValidator VdateInvoiceDate;
        protected System.Web.UI.WebControls.DropDownList DropInvoiceType;
        protected System.Web.UI.WebControls.TextBox TxtInvoiceNum;
        protected System.Web.UI.WebControls.TextBox TxtInvoiceTitle;
        protected System.Web.UI.WebControls.TextBox TxtInvoiceContent;
        protected System.Web.UI.WebControls.TextBox TxtTotalMoney;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrTotalMoney;
        protected DradeZo.Framework.Controls.RegexValidator VmoneyTotalMoney;
        protected System.Web.UI.WebControls.TextBox TxtDrawer;
        protected System.Web.UI.WebControls.TextBox TxtMemo;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.SendMessageOfOrder SendMessageOfOrder1;
        /// <summary>
        /// Current admin's name captured at first load; used as the default drawer, as the inputer
        /// and as the message sender on save.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField HdnAdminName;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSaveInvoice;
        protected System.Web.UI.WebControls.Button BtnReturn;

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // In dialog mode the navigation path and return button are hidden.
                if (RequestStringToLower("From") == "floatdivdialog")
                {
                    SmpNavigator.Visible = false;
                    BtnReturn.Visible = false;
                }
                int orderId = RequestInt32("OrderID");
                InvoiceInfo ii = Invoice.GetInvoiceInfoByOrderId(orderId);
                // A null record means the order is missing or needs no invoice; the error then
                // points to the order list, except in dialog mode, where the URL is dropped.
                if (!ii.IsNull)
                {
                    HdnAdminName.Value = PEContext.Current.Admin.AdminName;
                    LblClientName.Text = ii.ClientName;
                    HdnClientId.Value = ii.ClientId.ToString();
                    LblUserName.Text = ii.UserName;
                    LblOrderNum.Text = ii.OrderNum;
                    HdnOrderId.Value = Convert.ToString(orderId);
                    LblMoneyTotal.Text = ii.MoneyTotal.ToString("0.00");
                    LblMoneyReceipt.Text = ii.MoneyReceipt.ToString("0.00");
                    // The invoice date defaults to today and the amount to the money already
                    // received; both stay editable.
                    DpkInvoiceDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    TxtInvoiceNum.Text = ii.InvoiceNum;
                    // Takes the title from the order's invoice text: everything after the 发票抬头：
                    // label to the end of that line. For example, the line 发票抬头：ABC Co gives ABC
                    // Co; with no such line or an empty value, the client name is used.
                    Match m = Regex.Match(ii.InvoiceContent, "发票抬头：(.*)", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                    var strTitle = m.Groups[1].Value.Replace("发票抬头：", "").Trim();
                    TxtInvoiceTitle.Text = string.IsNullOrEmpty(strTitle) ? ii.ClientName : strTitle;
                    TxtInvoiceContent.Text = ii.InvoiceContent;
                    TxtTotalMoney.Text = ii.MoneyReceipt.ToString("0.00");
                    TxtDrawer.Text = HdnAdminName.Value;
                    //Email
                    ViewState["Email"] = ii.Email;
                }
                else
                {
                    WriteErrMsg("找不到指定的订单或此订单不需要开发票！", "OrderList.aspx");
                }
            }
        }

        /// <summary>
        /// 保存发票按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnSaveInvoice_Click(object sender, EventArgs e)
        {
            // Validators must pass before anything is saved.
            if (Page.IsValid)
            {
                var totalMoney = DataConverter.CDecimal(TxtTotalMoney.Text);
                // A zero or negative amount stops the save with an error and no return URL.
                if (totalMoney <= 0)
                {
                    WriteErrMsg("请输入发票总金额！", "");
                    return;
                }
                InvoiceInfo ii = new InvoiceInfo();

                // Client, order and user come from hidden fields and labels filled at first load,
                // not from a fresh lookup.
                int orderID = DataConverter.CLng(HdnOrderId.Value);
                ii.ClientId = Convert.ToInt32(HdnClientId.Value);
                ii.OrderId = orderID;
                ii.UserName = LblUserName.Text;
                // Convert.ToDateTime and Convert.ToInt32 throw on text they cannot parse.
                ii.InvoiceDate = Convert.ToDateTime(DpkInvoiceDate.Text);
                ii.InvoiceType = Convert.ToInt32(DropInvoiceType.SelectedValue);
                ii.InvoiceNum = TxtInvoiceNum.Text;
                ii.InvoiceTitle = TxtInvoiceTitle.Text;
                ii.InvoiceContent = TxtInvoiceContent.Text;
                ii.TotalMoney = Convert.ToDecimal(totalMoney);
                ii.Drawer = TxtDrawer.Text;
                ii.Inputer = HdnAdminName.Value;
                ii.Memo = TxtMemo.Text;
                // All notification and logging happen only after the invoice row is added.
                if (Invoice.Add(ii))
                {
                    StringBuilder strSuccessMsg = new StringBuilder();
                    StringBuilder strErrorMsg = new StringBuilder();

                    string strUserName = "";
                    string strEmail = "";
                    // The order is loaded and changed only when the SendMessageOfOrder control
                    // asks for notification.
                    if (SendMessageOfOrder1.NeedSendMessage)
                    {
                        OrderInfo order = Order.GetOrderById(orderID);

                        strUserName = "";
                        strEmail = "";

                        //型号列表中不保存发票信息
                        order.InvoiceContent = ii.InvoiceContent;
                        // The order's invoice text is overwritten with the text entered here and
                        // saved before the detail HTML is rendered, so messages show the new text.
                        Order.Update(order);
                        StringBuilder strTable = new StringBuilder();
                        // Renders the order detail through the user control to get HTML for site
                        // message and email bodies; SMS bodies get an empty string instead.
                        ShowOrderDetail sod = (ShowOrderDetail)Page.LoadControl("~/Controls/Shop/ShowOrderDetail.ascx");
                        sod.ShowInfo(order);
                        strTable.Append(sod.OrderDetailHtml);
                        string orderDetailHtml = strTable.ToString();

                        // User name and email stay empty when the loaded order is null; they
                        // address the site message, the user email and the contacter email.
                        if (!order.IsNull)
                        {
                            strUserName = order.UserName;
                            strEmail = order.Email;
                        }
                        //发送站内消息
                        if (SendMessageOfOrder1.SendMessageToUser)
                        {
                            AbstractMessageOfOrder mooSendMessage = new MessageOfOrder(HdnAdminName.Value, strUserName);
                            mooSendMessage.Implementor = new OrderInvoiceAdd(order, orderDetailHtml);
                            mooSendMessage.Send();
                            strSuccessMsg.Append(mooSendMessage.SuccessMsgList);
                            strErrorMsg.Append(mooSendMessage.ErrMsgList);
                        }

                        //发送Email
                        if (SendMessageOfOrder1.SendEmailToUser)
                        {
                            AbstractMessageOfOrder oooEmail = new EmailOfOrder(strUserName);
                            oooEmail.Implementor = new OrderInvoiceAdd(order, orderDetailHtml);
                            oooEmail.Send();
                            strSuccessMsg.Append(oooEmail.SuccessMsgList);
                            strErrorMsg.Append(oooEmail.ErrMsgList);
                        }
                        if (SendMessageOfOrder1.SendEmailToContacter)
                        {
                            AbstractMessageOfOrder oooEmailContacter = new EmailOfOrder(SendType.ByContacter, strEmail);
                            oooEmailContacter.Implementor = new OrderInvoiceAdd(order, orderDetailHtml);
                            oooEmailContacter.Send();
                            strSuccessMsg.Append(oooEmailContacter.SuccessMsgList);
                            strErrorMsg.Append(oooEmailContacter.ErrMsgList);
                        }
                        //发送短信
                        if (SendMessageOfOrder1.SendSmsToUser)
                        {
                            // SMS senders are labelled with the current admin's ID and take the
                            // order itself; ByUser and ByContacter choose the recipient.
                            AbstractMessageOfOrder oosSms = new SmsOfOrder("管理员ID：" + PEContext.Current.Admin.AdministratorInfo.AdminId, SendType.ByUser, order);
                            oosSms.Implementor = new OrderInvoiceAdd(order, string.Empty);
                            oosSms.Send();
                            strSuccessMsg.Append(oosSms.SuccessMsgList);
                            strErrorMsg.Append(oosSms.ErrMsgList);
                        }
                        if (SendMessageOfOrder1.SendSmsToContacter)
                        {
                            AbstractMessageOfOrder oosSmsContacter = new SmsOfOrder("管理员ID：" + PEContext.Current.Admin.AdministratorInfo.AdminId, SendType.ByContacter, order);
                            oosSmsContacter.Implementor = new OrderInvoiceAdd(order, string.Empty);
                            oosSmsContacter.Send();
                            strSuccessMsg.Append(oosSmsContacter.SuccessMsgList);
                            strErrorMsg.Append(oosSmsContacter.ErrMsgList);
                        }
                    }
                    // The final message lists successes first, then errors reported by the
                    // senders.
                    string warning = strErrorMsg.ToString();
                    string success = strSuccessMsg.ToString();

                    //记录到订单操作日志
                    OrderHistory.AddOrderHistory(LblOrderNum.Text, "开发票", "发票金额：" + TxtTotalMoney.Text + "元  内部记录：" + TxtMemo.Text);
                    //记录到订单操作日志完毕

                    WriteSuccessMsg("成功开具发票！" + success + warning, "OrderManage.aspx?OrderID=" + orderID);
                }
                else
                {
                    WriteErrMsg("添加发票记录不成功！");
                }
            }
        }

        /// <summary>
        /// 返回按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            // Returns to the order management page for the same OrderID from the query string.
            ResponseRedirect("OrderManage.aspx?OrderID=" + RequestInt32("OrderID"));
        }

        /// <summary>
        /// 弹出提示输入框
        /// </summary>
        /// <param name="errorMessage"></param>
        /// <param name="returnurl"></param>
        public override void WriteErrMsg(string errorMessage, string returnurl)
        {
            // In dialog mode the return URL is dropped so the message does not navigate the dialog
            // elsewhere.
            if (RequestStringToLower("From") == "floatdivdialog")
            {
                base.WriteErrMsg(errorMessage, "");
            }
            else
            {
                base.WriteErrMsg(errorMessage, returnurl);
            }
        }

        /// <summary>
        /// Success counterpart of WriteErrMsg. In dialog mode it can call a parent-window function
        /// named in ReturnJs and alert the message, then shows the message without a return URL.
        /// </summary>
        public override void WriteSuccessMsg(string successMessage, string returnurl)
        {
            string jsFunctionName = RequestString("ReturnJs");
            if (RequestStringToLower("From") == "floatdivdialog")
            {
                //如果有回调函数，要执行注册
                if (!string.IsNullOrEmpty(jsFunctionName) && Regex.IsMatch(jsFunctionName, @"^[A-Za-z_$][\w$]*(\.[A-Za-z_$][\w$]*)*\z"))
                {
                    // Turns <br> into newlines for the alert and JavaScript-encodes the text so it
                    // stays inside the quoted string.
                    string jsclose = "<script type='text/javascript'> parent." + jsFunctionName + "(); alert('" + HttpUtility.JavaScriptStringEncode(successMessage.Replace("<br>", "\n")) + "'); </script>";
                    Response.Write(jsclose);
                }
                base.WriteSuccessMsg(successMessage, "");
            }
            else
            {
                base.WriteSuccessMsg(successMessage, returnurl);
            }
        }

    }
}
