/*
 * Records one shipment for a single order from the admin shop pages. On first load, binding the
 * order items to the repeater runs RptSendGoods_ItemDataBound once per row. That handler works out
 * the stock, the already-sent count and the pending count, and gathers short-stock product names
 * into outOfStockProduct, which Page_Load then reads to choose the save button's confirm prompt.
 * On save, the click handler adds a delivery record and ships each row with a positive send count:
 * it writes a detail line, adjusts stock and order counts, and queues a stock-out item under one
 * shared stock id. It then sets the delivered status, awards credit-product experience, writes the
 * stock-out sheet, sends the chosen notifications and, for Alipay trades, calls the gateway to
 * confirm shipment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Promotion;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.SiteFactory.WebSite.Shop;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 发货
    /// </summary>
    public partial class SendGoods : AdminPage
    {
        /// <summary>
        /// Filled only by RptSendGoods_ItemDataBound while the repeater binds, and read afterwards
        /// in Page_Load. Names are appended back to back, and the page instance is new on each
        /// request, so the list never carries over between requests.
        /// </summary>
        private StringBuilder outOfStockProduct = new StringBuilder("");

        /// <summary>
        /// Set from the order kind on first load only. As a plain field it is not kept across
        /// postbacks, so it stays false during the save handler.
        /// </summary>
        protected bool m_IsCreditProduct;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // The same "floatdivdialog" test is repeated in both message overrides below, so
                // the page behaves consistently when it is opened inside a dialog.
                if (RequestStringToLower("From") == "floatdivdialog")
                {
                    SmpNavigator.Visible = false;
                    BtnReturn.Visible = false;
                }
                int intOrderId = RequestInt32("OrderID");
                OrderInfo tmpOrderInfo = Order.GetOrderById(intOrderId);
                m_IsCreditProduct = tmpOrderInfo.OrderKind == OrderKind.CreditOrder;
                DeliverItemInfo info = DeliverItem.GetDeliverItemByOrderId(intOrderId);
                // DataBind fires RptSendGoods_ItemDataBound for every row, and that handler fills
                // outOfStockProduct. This binding must therefore run before the check further down
                // that reads the builder.
                RptSendGoods.DataSource = OrderItem.GetInfoListByOrderId(intOrderId);
                RptSendGoods.DataBind();
                // The lookup returns an object flagged IsNull rather than null when no delivery
                // data exists for the order. In that case the page shows an error that points back
                // to the order list.
                if (!info.IsNull)
                {
                    // The admin name is kept in a hidden field so that the save postback can use
                    // it as the inputer and as the sender of order messages.
                    HdnAdminName.Value = PEContext.Current.Admin.AdminName;
                    LblClientName.Text = info.ClientName;
                    LblUserName.Text = info.UserName;
                    LblOrderNum.Text = info.OrderNum;
                    // The save handler reads the order id from this hidden field instead of the
                    // query string.
                    HdnOrderId.Value = Convert.ToString(intOrderId);
                    LblContacterName.Text = info.ContacterName;
                    LblMoneyTotal.Text = info.MoneyTotal.ToString("0.00");
                    LblMoneyReceipt.Text = info.MoneyReceipt.ToString("0.00");
                    LblDeliverType.Text = info.DeliverTypeName;
                    DpkDeliverItemDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    TxtHandlerName.Text = HdnAdminName.Value;
                    ViewState["Email"] = info.Email;
                    LblTradeNo.Text = PaymentLog.GetTradeNumByOrderId(intOrderId);
                    dropExpressCompany.DataSource = DradeZo.SiteFactory.Bll.Shop.Courier.GetEnableCourierList();
                    this.dropExpressCompany.DataTextField = "ShortName";
                    dropExpressCompany.DataValueField = "CourierId";
                    dropExpressCompany.DataBind();
                    // A blank first entry means no courier is chosen by default. The save handler
                    // leaves CourierId unset when the selected value is empty.
                    dropExpressCompany.Items.Insert(0, String.Empty);
                    bool isAlipay = PaymentLog.IsAlipay(intOrderId);
                    // Stored as the string "True" or "False". It is compared as text further down
                    // and parsed with CBoolean in the save handler to decide on the gateway call.
                    HdnIsAliay.Value = isAlipay.ToString();
                    BtnSaveDeliverItem.Attributes.Add("onclick",
                        "javascript:Page_ClientValidate();if(Page_IsValid){return confirm('确定录入的发货信息都正确无误了吗？');}");
                    // Each later Add on "onclick" replaces the earlier script, so the last
                    // matching prompt wins. For example, a total of 100.00 with 80.00 received on
                    // a non-Alipay order shows the unpaid prompt, unless a short-stock product
                    // later replaces it.
                    if (info.MoneyTotal > info.MoneyReceipt && !isAlipay)
                    {
                        BtnSaveDeliverItem.Attributes.Add("onclick",
                            "javascript:Page_ClientValidate();if(Page_IsValid){return confirm('该订单未付清，继续录入发货信息吗？');}");
                    }
                    if (!string.IsNullOrEmpty(outOfStockProduct.ToString()))
                    {
                        // The short-stock prompt has the highest precedence and lists the names
                        // gathered during binding.
                        BtnSaveDeliverItem.Attributes.Add("onclick", "javascript:Page_ClientValidate();if(Page_IsValid){return confirm('该订单中，" + outOfStockProduct.ToString() + "库存数量不足，继续部分发货吗？');}");
                    }
                }
                else
                {
                    WriteErrMsg("找不到指定的订单！", "OrderList.aspx");
                }
                // Alipay confirmation sends the express number to the gateway, so that field
                // becomes required here.
                if (HdnIsAliay.Value == "True")
                {
                    //支付宝交易，快递单号必须填写
                    ValrExpressNumber.Enabled = true;
                    ValrExpressNumber.Visible = true;
                }
            }
        }

        protected void BtnSaveDeliverItem_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                DeliverItemInfo info = new DeliverItemInfo();

                // The order id is taken from the hidden field set on first load, because the query
                // string is not reread here.
                int intOrderId = DataConverter.CLng(HdnOrderId.Value);

                // The next id is taken as the current maximum plus one before the insert. The same
                // id then links every detail row added below.
                info.DeliverId = (DeliverItem.GetMaxID() + 1);
                info.OrderId = intOrderId;
                info.DeliverDate = Convert.ToDateTime(DpkDeliverItemDate.Text);
                info.DeliverDirection = 1;
                info.OrderNum = LblOrderNum.Text;
                info.HandlerName = TxtHandlerName.Text;
                // With the blank courier entry selected, CourierId keeps its default value.
                if (!String.IsNullOrEmpty(dropExpressCompany.SelectedValue))
                {
                    info.CourierId = DataConverter.CLng(dropExpressCompany.SelectedValue);
                }
                info.ExpressNumber = TxtExpressNumber.Text;
                info.Inputer = HdnAdminName.Value;
                info.Remark = TxtRemark.Text;
                info.Memo = TxtMemo.Text;

                // Detail rows, stock changes, status, experience, stock sheet and notifications
                // all run only if this delivery record was saved.
                bool blnIsSuccess = DeliverItem.Add(info);

                if (blnIsSuccess)
                {
                    //更新出库明细
                    bool isExecuteAddStockManage = true; //是否执行出库管理
                    int intStockId = 0;
                    bool isAllDelivery = true;//是否发货完全
                    IList<StockItemInfo> stockItemInfoList = new List<StockItemInfo>();

                    // Adds up the experience earned from credit-product presents shipped in this
                    // delivery.
                    int intExp = 0; //应增加经验值=0
                    foreach (RepeaterItem rptItem in RptSendGoods.Items)
                    {
                        TextBox txtSendNum = rptItem.FindControl("TxtSendNum") as TextBox;
                        // LabNeedSend is a TextBox that holds the pending count written during
                        // binding.
                        TextBox LabNeedSend = rptItem.FindControl("LabNeedSend") as TextBox;
                        Label LblAlreadySend = rptItem.FindControl("LblAlreadySend") as Label;
                        int intSendNum = DataConverter.CLng(txtSendNum.Text);
                        int intItemId = DataConverter.CLng((rptItem.FindControl("ItemID") as HiddenField).Value);
                        OrderItemInfo orderItem = OrderItem.GetInfoByItemId(intItemId);

                        // Every row that shows its input is compared; a row showing the "not sent"
                        // label needs no shipping. Any compared row sending fewer than its pending
                        // count marks the order as only partly delivered.
                        if (txtSendNum.Visible && DataConverter.CLng(txtSendNum.Text) < DataConverter.CLng(LabNeedSend.Text)) isAllDelivery = false;
                        // Rows hidden during binding have their count forced to "0", so this
                        // condition skips them as well as any row where the admin entered zero.
                        if (txtSendNum.Enabled && intSendNum > 0)
                        {
                            int intSNumber = DataConverter.CLng(txtSendNum.Text);
                            // The negative count goes to the Add calls, so sending 3 passes -3.
                            // Math.Abs turns it back into 3 for the stock item amount.
                            int intMinusSNumber = 0 - intSNumber;

                            #region 增加发货明细

                            //增加发货明细
                            DeliverItemDetailsInfo diInfo = new DeliverItemDetailsInfo
                            {
                                ProductNum = intSNumber,
                                DeliverID = info.DeliverId,
                                OrderID = orderItem.OrderId,
                                ProductID = orderItem.ProductId,
                                Property = orderItem.Property
                            };
                            // The detail row is tied to this delivery through the DeliverId set at
                            // the start of the handler.
                            DeliverItem.AddDeliverItemDetails(diInfo);

                            #endregion

                            #region 更新库存和销售数量,记录出库明细

                            //已发数量
                            int intOldBuyTimes = DataConverter.CLng(LblAlreadySend.Text);

                            //赠品
                            if (String.IsNullOrEmpty(orderItem.TableName))
                            {
                                Bll.Shop.Present.AddStocks(orderItem.ProductId, intMinusSNumber);
                                Bll.Shop.Present.AddOrderNum(orderItem.ProductId, intMinusSNumber);
                                //增加积分商品的经验值
                                if (orderItem.SaleType == (int)SaleType.CreditProduct)
                                {
                                    // For example, PresentExp 5 with 2 sent adds 10.
                                    intExp = intExp + (orderItem.PresentExp*intSendNum);
                                }
                                if (intOldBuyTimes == 0) Bll.Shop.Present.UpdateBuyTimes(orderItem.ProductId, 1);
                            }
                            else //普通商品
                            {
                                Product.AddStocks(orderItem.ProductId, intMinusSNumber, orderItem.Property);
                                Product.AddOrderNum(orderItem.ProductId, orderItem.TableName, orderItem.Property, intMinusSNumber);
                                if (intOldBuyTimes == 0) Product.AddBuyTimes(orderItem.ProductId, orderItem.TableName, orderItem.Property);
                            }
                            if (isExecuteAddStockManage)
                            {
                                // The stock id is allocated once, on the first shipped row, and
                                // shared by every stock item from this delivery.
                                intStockId = Bll.Shop.StockManage.GetMaxId() + 1;
                                isExecuteAddStockManage = false;
                            }

                            //记录出库明细
                            var stockItemInfo = new StockItemInfo
                            {
                                Amount = Math.Abs(intMinusSNumber),
                                ItemId = (StockItem.GetMaxId() + 1),
                                Price = orderItem.TruePrice,
                                ProductId = orderItem.ProductId,
                                TableName = orderItem.TableName,
                                Property = orderItem.Property,
                                ProductName = orderItem.ProductName,
                                ProductNum = "",
                                StockId = intStockId,
                                Unit = orderItem.Unit
                            };
                            stockItemInfoList.Add(stockItemInfo);

                            #endregion
                        }
                    }

                    // Any row shipped short leaves isAllDelivery false, which gives the
                    // PartiallyDelivered status.
                    if (isAllDelivery)
                    {
                        Order.UpdateDeliverStatus(info.OrderId, DeliverStatus.Delivered);
                    }
                    else
                    {
                        Order.UpdateDeliverStatus(info.OrderId, DeliverStatus.PartiallyDelivered);
                    }

                    //添加经验值
                    if (intExp > 0 && DradeZo.SiteFactory.Bll.Shop.DeliverItem.GetDeliverItemByOrderId(intOrderId, (int)DeliverDirection.Output).IsNull == false)
                    {
                        var userExpLogInfo = new UserExpLogInfo(info.OrderId, intExp, (int)ExpAccountType.CreditProductPackage, LblUserName.Text, "积分商品换购，订单号：" + info.OrderNum, true);
                        Users.UpdateUserExp(userExpLogInfo);
                    }

                    //记录出库单
                    if (isExecuteAddStockManage == false)
                    {
                        var stockInfo = new StockInfo
                               {
                                   Inputer = info.HandlerName,
                                   InputTime = info.DeliverDate,
                                   StockId = intStockId,
                                   StockNum = StockItem.GetShipmentNum(),
                                   StockType = StockType.Shipment,
                                   Remark = "订单" + info.OrderNum + "发货"
                               };
                        // The queued items are saved under the sheet's id only after the sheet
                        // itself is added.
                        if (Bll.Shop.StockManage.Add(stockInfo))
                        {
                            StockItem.Add(stockItemInfoList, stockInfo.StockId);
                        }
                    }
                }

                // alipayRun stays empty unless the gateway reply is "T" or "F".
                string successMsgList = string.Empty, errMsgList = string.Empty, alipayRun = string.Empty;
                if (blnIsSuccess)
                {
                    StringBuilder successMsgListSb = new StringBuilder();
                    StringBuilder errMsgListSb = new StringBuilder();

                    #region 通知买家

                    // Every notification channel below is switched on by options the admin sets in
                    // the message control.
                    if (SendMessageOfOrder1.NeedSendMessage)
                    {
                        // The order is read again here so that the messages reflect the delivery
                        // status just updated.
                        OrderInfo tmpOrderInfo = Order.GetOrderById(intOrderId);

                        #region Deliver
                        //创建Deliver
                        string username = "", userEmail = "";
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        // Renders the order detail control to HTML. That HTML is passed as
                        // shipment info to the message and email channels, while the SMS channels
                        // receive an empty string.
                        Controls.ShowOrderDetail showOrderDetail = (ShowOrderDetail)Page.LoadControl("~/Controls/Shop/ShowOrderDetail.ascx");
                        showOrderDetail.ShowInfo(tmpOrderInfo);
                        sb.Append(showOrderDetail.OrderDetailHtml);

                        string shipInfo = sb.ToString();
                        var courierInfo = Courier.GetCourier(info.CourierId);
                        if (!tmpOrderInfo.IsNull)
                        {
                            username = tmpOrderInfo.UserName;
                            userEmail = tmpOrderInfo.Email;
                        }
                        #endregion

                        //用户短信/短信模板
                        if (SendMessageOfOrder1.SendMessageToUser)
                        {
                            // Each channel pairs a sender with a Deliver implementor, sends, and
                            // appends its success and error text for the final message.
                            AbstractMessageOfOrder abstractMessageOfOrder = new MessageOfOrder(HdnAdminName.Value, username);
                            abstractMessageOfOrder.Implementor = new Deliver(tmpOrderInfo, shipInfo, courierInfo.FullName, info.ExpressNumber);
                            abstractMessageOfOrder.Send();
                            successMsgListSb.Append(abstractMessageOfOrder.SuccessMsgList);
                            errMsgListSb.Append(abstractMessageOfOrder.ErrMsgList);
                        }

                        //用户邮件/邮件模板
                        if (SendMessageOfOrder1.SendEmailToUser)
                        {
                            AbstractMessageOfOrder abstractMessageOfOrder = new EmailOfOrder(username);
                            abstractMessageOfOrder.Implementor = new Deliver(tmpOrderInfo, shipInfo, courierInfo.FullName, info.ExpressNumber);
                            abstractMessageOfOrder.Send();
                            successMsgListSb.Append(abstractMessageOfOrder.SuccessMsgList);
                            errMsgListSb.Append(abstractMessageOfOrder.ErrMsgList);
                        }

                        //联系人邮件/邮件模板
                        if (SendMessageOfOrder1.SendEmailToContacter)
                        {
                            AbstractMessageOfOrder abstractMessageOfOrder = new EmailOfOrder(SendType.ToContacter, userEmail);
                            abstractMessageOfOrder.Implementor = new Deliver(tmpOrderInfo, shipInfo, courierInfo.FullName, info.ExpressNumber);
                            abstractMessageOfOrder.Send();
                            successMsgListSb.Append(abstractMessageOfOrder.SuccessMsgList);
                            errMsgListSb.Append(abstractMessageOfOrder.ErrMsgList);
                        }

                        //用户短信/预设消息
                        if (SendMessageOfOrder1.SendSmsToUser)
                        {
                            // Both SMS channels identify the sender by administrator id and leave
                            // out the order HTML.
                            AbstractMessageOfOrder abstractMessageOfOrder = new SmsOfOrder("管理员ID：" + PEContext.Current.Admin.AdministratorInfo.AdminId, SendType.ToUser, tmpOrderInfo);
                            abstractMessageOfOrder.Implementor = new Deliver(tmpOrderInfo, String.Empty, courierInfo.FullName, info.ExpressNumber);
                            abstractMessageOfOrder.Send();
                            successMsgListSb.Append(abstractMessageOfOrder.SuccessMsgList);
                            errMsgListSb.Append(abstractMessageOfOrder.ErrMsgList);
                        }

                        //联系人短信/预设消息
                        if (SendMessageOfOrder1.SendSmsToContacter)
                        {
                            AbstractMessageOfOrder abstractMessageOfOrder = new SmsOfOrder("管理员ID：" + PEContext.Current.Admin.AdministratorInfo.AdminId, SendType.ToContacter, tmpOrderInfo);
                            abstractMessageOfOrder.Implementor = new Deliver(tmpOrderInfo, String.Empty, courierInfo.FullName, info.ExpressNumber);
                            abstractMessageOfOrder.Send();
                            successMsgListSb.Append(abstractMessageOfOrder.SuccessMsgList);
                            errMsgListSb.Append(abstractMessageOfOrder.ErrMsgList);
                        }
                    }
                    #endregion

                    #region alipay

                    errMsgList = errMsgListSb.ToString();
                    successMsgList = successMsgListSb.ToString();
                    // The redirect target falls back to OrderManage.aspx, and "?OrderID=" plus the
                    // id is appended when the success message is written.
                    string retrunModel = RequestString("ReturnUrl");
                    if (string.IsNullOrEmpty(retrunModel))//如果不存在
                    {
                        retrunModel = "OrderManage.aspx";
                    }
                    if (DataConverter.CBoolean(HdnIsAliay.Value))
                    {
                        //得到相关参数 
                        IList<PaymentLogInfo> paymentLog = PaymentLog.GetListByOrderId(intOrderId);
                        // The platform settings come from the first payment log of the order.
                        PayPlatformInfo payPlatformInfo = PayPlatform.GetPayPlatformById(paymentLog[0].PlatformId);
                        string url = "https://www.alipay.com/cooperate/gateway.do?";
                        string service = "send_goods_confirm_by_platform";
                        // The stored value must split on '|' into exactly two parts: the first
                        // becomes MD5 and the second becomes key. Any other count leaves both
                        // empty.
                        string[] strArray = payPlatformInfo.MD5.Split('|');
                        string MD5 = string.Empty, key = "";
                        if (strArray.Length == 2)
                        {
                            MD5 = strArray[0].ToString();
                            key = strArray[1].ToString();
                        }
                        // With the blank entry selected, this sends an empty logistics name.
                        string logisticsName = dropExpressCompany.SelectedItem != null ? dropExpressCompany.SelectedItem.Text.Trim() : string.Empty;
                        string _input_charset = "MD5", sign_type = "UTF-8", trade_no = LblTradeNo.Text, logistics_name = logisticsName,
                            invoice_no = TxtExpressNumber.Text.Trim(), transport_type = AliayTransportBy(LblDeliverType.Text.Trim());
                        // The gateway URL is built from these fields plus the express number and
                        // the transport type mapped from the delivery type label.
                        string urlCreate = AliPay.CreatSendGoodUrl(url, service, key, _input_charset, trade_no, logistics_name, invoice_no, transport_type, MD5, sign_type);


                        //获得返回信息
                        WebRequest request = HttpWebRequest.Create(urlCreate);
                        // The request is synchronous and has no exception handling here, so a
                        // network failure ends the handler after the delivery has already been
                        // saved.
                        WebResponse response = request.GetResponse();
                        Stream stream = response.GetResponseStream();
                        XmlDocument xmlDoc = new XmlDocument();
                        // With no resolver, loading the reply will not fetch any external
                        // resources it refers to.
                        xmlDoc.XmlResolver = null;
                        xmlDoc.Load(stream);
                        string success = string.Empty;
                        // The result is read from the first child of the root alipay element. "T"
                        // and "F" set a message, and any other text leaves alipayRun empty.
                        if (xmlDoc.SelectSingleNode("alipay").FirstChild.InnerText != null)
                        {
                            success = xmlDoc.SelectSingleNode("alipay").FirstChild.InnerText;
                        }
                        switch (success)
                        {
                            case "T":
                                alipayRun = "支付宝确认发货成功!";
                                break;
                            case "F":
                                alipayRun = "支付宝确认发货失败!";
                                break;
                        }
                    }
                    // The history entry is written only on the successful path, after the Alipay
                    // step.
                    DradeZo.SiteFactory.Bll.Shop.OrderHistory.AddOrderHistory(LblOrderNum.Text, "发货", TxtRemark.Text);
                    // The final message joins the save notice, the gateway result and each
                    // channel's success and error text.
                    WriteSuccessMsg("保存发货信息成功！" + alipayRun + successMsgList + errMsgList, retrunModel + "?OrderID=" + intOrderId);
                    #endregion
                }
                else
                {
                    WriteErrMsg("添加发货记录不成功！" + alipayRun, "");
                }
            }
        }

        /// <summary>
        /// 将支付宝发货确认中运输类型的值替换为标准名称
        /// </summary>
        /// <param name="transport_type"></param>
        /// <returns>返回的是支付宝的标准名称</returns>
        private string AliayTransportBy(string transport_type)
        {
            string str = string.Empty;
            // Anything other than the two matched labels falls to "EXPRESS". For example, "EMS快递"
            // becomes "EMS" and an empty label becomes "EXPRESS".
            switch (transport_type)
            {
                case "邮政平邮":
                    str = "POST";
                    break;
                case "EMS快递":
                    str = "EMS";
                    break;
                default:
                    str = "EXPRESS";
                    break;
            }
            return str;
        }

        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            // The order id is reread from the query string here, unlike the save path, which uses
            // the hidden field.
            ResponseRedirect("OrderManage.aspx?OrderID=" + RequestInt32("OrderID"));
        }

        public override void WriteErrMsg(string errorMessage, string returnurl)
        {
            // Inside the dialog no return URL is passed, so the message does not navigate away.
            if (RequestStringToLower("From") == "floatdivdialog") base.WriteErrMsg(errorMessage, "");
            else base.WriteErrMsg(errorMessage, returnurl);
        }

        public override void WriteSuccessMsg(string successMessage, string returnurl)
        {
            string returnJs = RequestString("ReturnJs");
            // Inside the dialog, a script is written first that calls the parent's ReturnJs
            // function and alerts the message, with each <br> turned into \n.
            if (RequestStringToLower("From") == "floatdivdialog")
            {
                // ReturnJs must look like a dotted identifier (letters, digits, '_' or '$', not
                // starting with a digit) before it is placed into the script. "list.refresh"
                // passes, while "a();b" is skipped.
                if (!string.IsNullOrEmpty(returnJs) && Regex.IsMatch(returnJs, @"^[A-Za-z_$][\w$.]*$"))
                {
                    string strJs = "<script type='text/javascript'> parent." + returnJs + "(); alert('" + successMessage.Replace("<br>", "\\n") + "'); </script>";
                    Response.Write(strJs);//先写一个脚本回去
                }
                base.WriteSuccessMsg(successMessage, "");
            }
            else base.WriteSuccessMsg(successMessage, returnurl);
        }

        protected void RptSendGoods_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                OrderItemInfo info = ((OrderItemInfo)e.Item.DataItem);
                // Rows with zero amount are hidden but still go through the rest of this handler,
                // so they can still add to the short-stock list.
                if (info.Amount == 0) e.Item.Visible = false;
                Label lblAlreadySend = (e.Item.FindControl("LblAlreadySend") as Label);
                // The already-sent count comes from the delivery records for this order, product
                // and property, with the order id read from the query string.
                lblAlreadySend.Text = DeliverItem.GetAlreadySendNum(RequestInt32("OrderID"), info.ProductId, info.Property).ToString();
                Label labStocks = (e.Item.FindControl("LabStocks") as Label);
                // Stock is read from the present when TableName is empty, from the product when
                // there is no property, and otherwise from that property's stock.
                if (String.IsNullOrEmpty(info.TableName))
                {
                    labStocks.Text = Bll.Shop.Present.GetPresentById(info.ProductId).Stocks.ToString();
                }
                else
                {
                    if (String.IsNullOrEmpty(info.Property))
                    {
                        labStocks.Text = Product.GetProductById(info.ProductId).Stocks.ToString();
                    }
                    else
                    {
                        labStocks.Text = Product.GetStockByProperty(info.ProductId, info.Property).ToString();
                    }
                }
                TextBox labNeedSend = (e.Item.FindControl("LabNeedSend") as TextBox);
                TextBox txtSendNum = (e.Item.FindControl("TxtSendNum") as TextBox);
                Label labNOSend = (e.Item.FindControl("LabNOSend") as Label);
                RequiredFieldValidator vlSendNum = (e.Item.FindControl("ValSendNum") as RequiredFieldValidator);
                var vlcStocks = (CompareValidator)e.Item.FindControl("ValcStocks");
                // The row's send-count validator compares against the stock shown for the row.
                vlcStocks.ValueToCompare = labStocks.Text;

                // Pending is the ordered amount minus the amount already sent. For example, 5
                // ordered with 2 sent gives 3, which becomes the default send count.
                int intPSent = DataConverter.CLng(((e.Item.FindControl("LabAmount") as Label).Text)) - DataConverter.CLng(((e.Item.FindControl("LblAlreadySend") as Label).Text));
                txtSendNum.Text = intPSent.ToString(); //默认为待发数量
                // Rows with nothing pending, or products whose character lacks Real, get "0", a
                // hidden input, the "not sent" label and no required validator. The save handler
                // then skips these rows both for shipping and for the short-delivery check.
                if (intPSent < 1 || (!Product.CharacterIsExists(info.ProductCharacter, ProductCharacter.Real)))
                {
                    txtSendNum.Text = "0";
                    txtSendNum.Visible = false;
                    labNOSend.Visible = true;
                    vlSendNum.Visible = false;
                }
                labNeedSend.Text = intPSent.ToString();

                // Stock below pending adds the row's name, with the property in parentheses when
                // there is one. For example, stock 1 against 3 pending lists the product.
                if (DataConverter.CLng(labStocks.Text) < intPSent)
                {
                    if (String.IsNullOrEmpty(info.Property))
                    {
                        outOfStockProduct.Append(info.ProductName);
                    }
                    else
                    {
                        outOfStockProduct.Append(info.ProductName);
                        outOfStockProduct.Append("(");
                        outOfStockProduct.Append(info.Property);
                        outOfStockProduct.Append(")");
                    }
                }
            }
        }
    }
}
