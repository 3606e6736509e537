/*
 * Records a shipment against an order and can notify the customer. On the first request Page_Load
 * shows the order's delivery details, fills the courier list and sets a client-side confirmation
 * on the save button. Hidden fields keep the order id and admin name for the postback.
 * BtnSaveDeliverItem_Click builds a ship-direction DeliverItemInfo and saves it through
 * DeliverItem.Add. When the SendMessageOfOrder control asks for it, the handler then sends site
 * messages, e-mails and SMS built from the order, and finally shows a combined success page.
 */
using System;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.SiteFactory.WebSite.Controls.Shop;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class SendGoods : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                int orderId = RequestInt32("OrderID");
                DeliverItemInfo model = DeliverItem.GetDeliverItemByOrderId(orderId);
                if (!model.IsNull)
                {
                    HdnAdminName.Value = PEContext.Current.Admin.AdminName;
                    LblClientName.Text = model.ClientName;
                    LblUserName.Text = model.UserName;
                    LblOrderNum.Text = model.OrderNum;
                    HdnOrderId.Value = Convert.ToString(orderId);
                    LblContacterName.Text = model.ContacterName;
                    LblMoneyTotal.Text = model.MoneyTotal.ToString("0.00");
                    LblMoneyReceipt.Text = model.MoneyReceipt.ToString("0.00");
                    LblDeliverType.Text = model.DeliverTypeName;
                    DpkDeliverItemDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    TxtHandlerName.Text = HdnAdminName.Value;
                    ViewState["Email"] = model.Email;

                    dropExpressCompany.DataSource = Courier.GetCourierList();
                    dropExpressCompany.DataTextField = "ShortName";
                    dropExpressCompany.DataValueField = "CourierId";
                    dropExpressCompany.DataBind();
                    // The blank first item leaves no courier chosen by default, and the save
                    // handler treats an empty selection as no courier.
                    dropExpressCompany.Items.Insert(0, string.Empty);

                    // Each later Attributes.Add for onclick replaces this text, so the
                    // out-of-stock prompt wins over the unpaid prompt, which wins over this
                    // default. Every version runs client validation first and asks for
                    // confirmation only if it passes.
                    BtnSaveDeliverItem.Attributes.Add("onclick", "javascript:Page_ClientValidate();if(Page_IsValid){return confirm('确定录入的发货信息都正确无误了吗？');}");

                    // For example, MoneyTotal 100.00 with MoneyReceipt 80.00 counts as unpaid.
                    if (model.MoneyTotal > model.MoneyReceipt)
                    {
                        BtnSaveDeliverItem.Attributes.Add("onclick", "javascript:Page_ClientValidate();if(Page_IsValid){return confirm('该订单未付清，继续录入发货信息吗？');}");
                    }

                    string outofStockProductName = DeliverItem.GetOutOfStockProduct(orderId);
                    if (!string.IsNullOrEmpty(outofStockProductName))
                    {
                        // Product names go through EncodeJsString because they sit inside a
                        // single-quoted script string within an HTML attribute.
                        BtnSaveDeliverItem.Attributes.Add("onclick", "javascript:Page_ClientValidate();if(Page_IsValid){return confirm('该订单中，" + EncodeJsString(outofStockProductName) + "库存数量不足，继续录入发货信息吗？');}");
                    }
                }
                else
                {
                    this.WriteErrMsg("找不到指定的订单！", "OrderList.aspx");
                }
            }
        }

        /// <summary>
        /// 保存发货信息
        /// </summary>
        protected void BtnSaveDeliverItem_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                DeliverItemInfo deliverItem = new DeliverItemInfo();
                // The order id comes from the hidden field set on the first request, not from the
                // query string.
                int orderId = DataConverter.CLng(HdnOrderId.Value);
                deliverItem.OrderId = orderId;
                deliverItem.DeliverDate = Convert.ToDateTime(DpkDeliverItemDate.Text);
                deliverItem.DeliverDirection = (int)DeliverDirectionEnum.发货;
                deliverItem.OrderNum = LblOrderNum.Text;
                deliverItem.HandlerName = TxtHandlerName.Text;
                // Without a selected courier, CourierId keeps whatever default DeliverItemInfo
                // gives it.
                if (!string.IsNullOrEmpty(dropExpressCompany.SelectedValue))
                {
                    deliverItem.CourierId = DataConverter.CLng(dropExpressCompany.SelectedValue);
                }
                deliverItem.ExpressNumber = TxtExpressNumber.Text;
                deliverItem.Inputer = HdnAdminName.Value;
                deliverItem.Remark = TxtRemark.Text;
                deliverItem.Memo = TxtMemo.Text;

                bool isSuccess = DeliverItem.Add(deliverItem);
                if (isSuccess)
                {
                    StringBuilder strSuccessMsg = new StringBuilder();
                    StringBuilder strErrMsg = new StringBuilder();

                    // Nothing is sent unless the control reports that messages are wanted. Each of
                    // the five flags below then adds one channel on its own.
                    if (SendMessageOfOrder1.NeedSendMessage)
                    {
                        OrderInfo model = Order.GetOrderById(orderId);
                        string userName = string.Empty;
                        string orderEmail = string.Empty;

                        //加载订单详细信息视图控件
                        string orderDetail = string.Empty;
                        ShowOrderDetail showOrderDetail;

                        StringBuilder str = new StringBuilder();
                        // The order detail HTML is rendered once from the user control and reused
                        // by the site message and both e-mail channels. The SMS channels pass an
                        // empty detail instead.
                        showOrderDetail = (ShowOrderDetail)Page.LoadControl("~/Controls/ShowOrderDetail.ascx");
                        showOrderDetail.ShowInfo(model);
                        str.Append(showOrderDetail.OrderDetailHtml);
                        orderDetail = str.ToString();

                        //发货
                        CourierInfo courier = Courier.GetCourier(deliverItem.CourierId);

                        // If the order is not found, userName and orderEmail stay empty and are
                        // passed on that way.
                        if (!model.IsNull)
                        {
                            userName = model.UserName;
                            orderEmail = model.Email;
                        }

                        if (SendMessageOfOrder1.SendMessageToUser)
                        {
                            // Each channel pairs a sender with a Deliver implementor holding the
                            // content, sends, and then appends its success and error lists to the
                            // shared builders.
                            AbstractMessageOfOrder message = new MessageOfOrder(HdnAdminName.Value, userName);
                            message.Implementor = new Deliver(model, orderDetail, courier.FullName, deliverItem.ExpressNumber);
                            message.Send();
                            strSuccessMsg.Append(message.SuccessMsgList);
                            strErrMsg.Append(message.ErrMsgList);
                        }

                        if (SendMessageOfOrder1.SendEmailToUser)
                        {
                            AbstractMessageOfOrder email = new EmailOfOrder(userName);
                            email.Implementor = new Deliver(model, orderDetail, courier.FullName, deliverItem.ExpressNumber);
                            email.Send();
                            strSuccessMsg.Append(email.SuccessMsgList);
                            strErrMsg.Append(email.ErrMsgList);
                        }

                        if (SendMessageOfOrder1.SendEmailToContacter)
                        {
                            // This e-mail goes to the order's contact address rather than to the
                            // member name.
                            AbstractMessageOfOrder email = new EmailOfOrder(DradeZo.SiteFactory.Bll.Shop.SendType.发送给收货人, orderEmail);
                            email.Implementor = new Deliver(model, orderDetail, courier.FullName, deliverItem.ExpressNumber);
                            email.Send();
                            strSuccessMsg.Append(email.SuccessMsgList);
                            strErrMsg.Append(email.ErrMsgList);
                        }

                        if (SendMessageOfOrder1.SendSmsToUser)
                        {
                            // The first argument identifies the sending admin by id, and the
                            // SendType chooses member or consignee. The next block repeats this
                            // for the consignee.
                            AbstractMessageOfOrder sms = new SmsOfOrder("管理员ID：" + PEContext.Current.Admin.AdministratorInfo.AdminId, DradeZo.SiteFactory.Bll.Shop.SendType.发送给会员, model);
                            sms.Implementor = new Deliver(model, string.Empty, courier.FullName, deliverItem.ExpressNumber);
                            sms.Send();
                            strSuccessMsg.Append(sms.SuccessMsgList);
                            strErrMsg.Append(sms.ErrMsgList);
                        }

                        if (SendMessageOfOrder1.SendSmsToContacter)
                        {
                            AbstractMessageOfOrder sms = new SmsOfOrder("管理员ID：" + PEContext.Current.Admin.AdministratorInfo.AdminId, DradeZo.SiteFactory.Bll.Shop.SendType.发送给收货人, model);
                            sms.Implementor = new Deliver(model, string.Empty, courier.FullName, deliverItem.ExpressNumber);
                            sms.Send();
                            strSuccessMsg.Append(sms.SuccessMsgList);
                            strErrMsg.Append(sms.ErrMsgList);
                        }
                    }

                    string strMsg = strErrMsg.ToString();
                    string strBtnMsg = strSuccessMsg.ToString();

                    string returnUrl = RequestString("ReturnUrl");
                    if (string.IsNullOrEmpty(returnUrl))
                        returnUrl = "OrderManage.aspx";

                    // The success text and then the error text are appended after the main
                    // message, so notification failures still show on the success page.
                    this.WriteSuccessMsg("保存发货信息成功！" + strBtnMsg + strMsg, returnUrl + "?OrderID=" + orderId);
                }
                else
                {
                    this.WriteErrMsg("添加发货记录不成功！", "");
                }
            }
        }

        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            // Uses the OrderID from the query string, which stays the same across postbacks.
            ResponseRedirect("OrderManage.aspx?OrderID=" + RequestInt32("OrderID"));
        }

        private static string EncodeJsString(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < 0x20 || c == '\u2028' || c == '\u2029')
                {
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
