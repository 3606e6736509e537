/*
 * Backs an admin page that builds or edits stock-in and shipment documents. On first load the
 * Action query value picks the mode, sets the document number, type and shipment flag, and seeds
 * the item list. That list lives in view state and is rebound to the grid after every change.
 * Items arrive either through a partial postback aimed at the update panel or through the
 * replenishment ID list, and AddProduct parses both. Saving a new document writes the header, then
 * its items, then adjusts product or present stock, and can notify customers who logged an
 * out-of-stock request; saving a modified one updates only the header.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Web.UI.WebControls;

using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Components.SmtpMail;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 商品出入库处理
    /// </summary>
    public partial class Stock : AdminPage
    {
        /// <summary>
        /// Read by row and header binding to choose shipment or stock-in behaviour. It is assigned
        /// only during the first, non-postback load, and is kept in view state for postbacks.
        /// </summary>
        bool s_IsShipment
        {
            // A missing view state entry reads as false, so a page whose Action matched no mode
            // behaves as stock-in.
            get { return ViewState["IsShipment"] != null && (bool)ViewState["IsShipment"]; }
            set { ViewState["IsShipment"] = value; }
        }

        /// <summary>
        /// Holds the document's line items in view state, so StockItemInfo must be serializable.
        /// When nothing is stored, the getter returns a new empty list without saving it, so every
        /// method that changes the list assigns it back through the setter.
        /// </summary>
        private IList<StockItemInfo> StockItemInfoList
        {
            get
            {
                if (ViewState["InfoList"] == null)
                {
                    return new List<StockItemInfo>();
                }
                return ViewState["InfoList"] as IList<StockItemInfo>;
            }
            set { ViewState["InfoList"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Action defaults to InStock when absent. A value that matches no case leaves the
                // title and number unset and the grid bound to an empty list.
                var ctrlValue = RequestString("Action", "InStock");
                var id = RequestInt32("ID");
                switch (ctrlValue)
                {
                    case "InStock":
                        LblTitle.Text = "添加入库单";
                        LblStockNum.Text = StockItem.GetInStockNum();
                        DpkInputTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        // The hidden field carries the enum name into the postback, where BtnSave
                        // parses it back into StockType.
                        HdnStockType.Value = StockType.InStock.ToString();
                        s_IsShipment = false;
                        break;
                    case "Shipment":
                        LblTitle.Text = "添加出库单";
                        LblStockNum.Text = StockItem.GetShipmentNum();
                        DpkInputTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        HdnStockType.Value = StockType.Shipment.ToString();
                        s_IsShipment = true;
                        panMsg.Visible = false;
                        break;
                    // Replenishment is a stock-in document that starts with the products named in
                    // the URL-decoded IDList, which uses the same format AddProduct takes.
                    case "Replenishment":
                        LblTitle.Text = "添加入库单";
                        LblStockNum.Text = StockItem.GetInStockNum();
                        DpkInputTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        HdnStockType.Value = StockType.InStock.ToString();
                        s_IsShipment = false;
                        var idList = Server.UrlDecode(RequestString("IDList"));
                        if (!string.IsNullOrEmpty(idList))
                        {
                            AddProduct(idList);
                        }
                        break;
                    case "Modify":
                        LblTitle.Text = "修改单据记录";
                        // Modify reloads a saved document and shows its header and items. It locks
                        // the input time, inputer, product picker and notification checkboxes;
                        // RowDataBound also locks each item's amount, price and delete link.
                        if (id > 0)
                        {
                            var stockInfo = DradeZo.SiteFactory.Bll.Shop.StockManage.GetStockInfoById(id);
                            if (!stockInfo.IsNull)
                            {
                                LblStockNum.Text = stockInfo.StockNum;
                                DpkInputTime.Text = stockInfo.InputTime.ToString("yyyy-MM-dd HH:mm:ss");
                                TxtInpter.Text = stockInfo.Inputer;
                                TxtRemark.Text = stockInfo.Remark;
                                HdnStockType.Value = stockInfo.StockType.ToString();
                                StockItemInfoList = StockItem.GetListByStockId(id);
                                s_IsShipment = (stockInfo.StockType == StockType.Shipment);

                                DpkInputTime.Enabled = false;
                                TxtInpter.Enabled = false;
                                FdAddProduct.Visible = false;

                                chkEmail.Checked = chkMessage.Checked = chkMobile.Checked = false;
                                chkEmail.Enabled = chkMessage.Enabled = chkMobile.Enabled = false;
                            }
                        }
                        // A Type of Shipment hides the notification panel, as for a new shipment.
                        if (RequestString("Type") == "Shipment")
                        {
                            panMsg.Visible = false;
                        }
                        break;
                }

                EgvStockItem.DataSource = StockItemInfoList;
                EgvStockItem.DataBind();
                // Client-side CheckLength runs on both onpropertychange (older Internet Explorer)
                // and oninput (other browsers); BtnSave still cuts the remark to 200 characters.
                TxtRemark.Attributes.Add("onpropertychange", "CheckLength(this)");
                TxtRemark.Attributes.Add("oninput", "CheckLength(this)");
            }
        }

        /// <summary>
        /// 添加出入库商品时执行
        /// </summary>
        /// <param name="eventArgument">添加的商品信息</param>
        private void AddProduct(string eventArgument)
        {
            // Entries are separated by "$" and fields by commas. Field 0 is the id, field 2 the
            // property, field 3 equal to "1" marks a present, and an optional field 4 is the
            // amount; field 1 is not read. For "12,a,Red,0,5$7,b,,1", product 12 is added with
            // property Red and amount 5, and present 7 is added with no amount set. Each entry
            // needs at least four fields.
            string[] entries = eventArgument.Split(new[] { "$" }, StringSplitOptions.RemoveEmptyEntries);
            IList<StockItemInfo> infoListTemp = StockItemInfoList;
            foreach (string info in entries)
            {
                string[] sTemp = info.Split(',');
                int id = DataConverter.CLng(sTemp[0]);
                if (sTemp[3] == "1")
                {
                    // Presents get no TableName; AddProductStock and RowDataBound use that empty
                    // TableName to tell them from regular products. Ids that resolve to no record
                    // are skipped.
                    PresentInfo present = Bll.Shop.Present.GetPresentById(id);
                    if (!present.IsNull)
                    {
                        StockItemInfo stockItemInfo = new StockItemInfo();
                        stockItemInfo.ProductId = present.PresentId;
                        stockItemInfo.ProductName = present.PresentName;
                        stockItemInfo.ProductNum = present.PresentNum;
                        stockItemInfo.Price = present.Price;
                        stockItemInfo.Unit = present.Unit;
                        infoListTemp.Add(stockItemInfo);
                    }
                }
                else
                {
                    ProductInfo product = Product.GetProductById(id);
                    if (!product.IsNull)
                    {
                        StockItemInfo stockItemInfo = new StockItemInfo();
                        stockItemInfo.ProductId = product.ProductId;
                        stockItemInfo.TableName = product.TableName;
                        stockItemInfo.ProductName = product.ProductName;
                        stockItemInfo.ProductNum = product.ProductNum;
                        stockItemInfo.Property = sTemp[2];
                        stockItemInfo.Price = product.PriceInfo.Price;
                        stockItemInfo.Unit = product.Unit;
                        if (sTemp.Length >= 5)
                        {
                            stockItemInfo.Amount = DataConverter.CLng(sTemp[4]);
                        }
                        infoListTemp.Add(stockItemInfo);
                    }
                }
            }
            // Assigning back stores the list in view state, which is needed because the getter may
            // have returned an unsaved new list.
            StockItemInfoList = infoListTemp;
            EgvStockItem.DataSource = infoListTemp;
            EgvStockItem.DataBind();
        }

        protected void EgvStockItem_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Grid edits are copied into the list first; otherwise rebinding after the removal
            // would discard amounts and prices typed into the remaining rows.
            UpdateStockItemInfoList();
            IList<StockItemInfo> infoList = StockItemInfoList;
            // The grid was bound from this same list in the same order, so the row index is also
            // the list index.
            infoList.RemoveAt(e.RowIndex);
            StockItemInfoList = infoList;
            EgvStockItem.DataSource = StockItemInfoList;
            EgvStockItem.DataBind();
        }

        /// <summary>
        /// 用于更新列表中已经过修改的数据
        /// </summary>
        private void UpdateStockItemInfoList()
        {
            IList<StockItemInfo> infoList = StockItemInfoList;
            foreach (GridViewRow row in EgvStockItem.Rows)
            {
                // Rows map to list positions one to one. Each row's TxtAmount and TxtPrice text
                // are converted with DataConverter and overwrite the stored values.
                infoList[row.RowIndex].Amount = DataConverter.CLng(((TextBox)row.FindControl("TxtAmount")).Text);
                infoList[row.RowIndex].Price = DataConverter.CDecimal(((TextBox)row.FindControl("TxtPrice")).Text);
            }
            StockItemInfoList = infoList;
        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            //更新单据信息
            StockInfo stockInfo = new StockInfo();
            stockInfo.Inputer = TxtInpter.Text.Trim();
            stockInfo.InputTime = DpkInputTime.Date;
            stockInfo.Remark = StringHelper.SubString(TxtRemark.Text, 200, "");
            stockInfo.StockNum = LblStockNum.Text;
            // Enum.Parse throws if the hidden field holds anything other than a StockType member
            // name.
            stockInfo.StockType = (StockType)Enum.Parse(typeof(StockType), HdnStockType.Value);

            var stockItemInforList = new List<StockItemInfo>();
            var logMessage = string.Empty;
            var result = false;

            // Modify saves only the header fields; item rows and stock levels are left as they
            // were.
            if (RequestString("Action") == "Modify")
            {
                stockInfo.StockId = RequestInt32("ID");
                result = DradeZo.SiteFactory.Bll.Shop.StockManage.Update(stockInfo);
            }
            else
            {
                // For a new document the grid edits are read in first. Only items with a positive
                // amount are kept, so a row with amount 0 is dropped rather than saved.
                UpdateStockItemInfoList();
                foreach (var item in StockItemInfoList)
                {
                    if (item.Amount > 0)
                    {
                        stockItemInforList.Add(item);
                        // Notifications go out only when Action is not Shipment, only for regular
                        // products (non-empty TableName), and only when at least one channel
                        // checkbox is ticked. Each qualifying item overwrites logMessage, so the
                        // success page shows the text for the last one.
                        if (RequestString("Action") != "Shipment" && !string.IsNullOrEmpty(item.TableName))
                        {
                            if (chkEmail.Checked || chkMobile.Checked || chkMessage.Checked)
                            {
                                var list = OutOfStockLog.GetOutOfStockLogByProductId(item.ProductId);
                                logMessage = "商品：" + Product.GetProductById(item.ProductId).ProductName +
                                             "缺货登记信息发送：" + SendToOutOfLogStockMsg(list);
                            }
                        }
                    }
                }

                if (stockItemInforList.Count == 0)
                {
                    this.WriteErrMsg("单据不能没有商品！");
                }
                // The new id is one more than the current maximum, for example 41 when the highest
                // stored id is 40. It is set before Add so the items can be tied to it.
                stockInfo.StockId = DradeZo.SiteFactory.Bll.Shop.StockManage.GetMaxId() + 1;
                result = DradeZo.SiteFactory.Bll.Shop.StockManage.Add(stockInfo);
                if (result)
                {
                    // Items are saved and stock is changed only after the header was added. op
                    // turns each amount into a signed change, so a shipment of 4 becomes −4.
                    StockItem.Add(stockItemInforList, stockInfo.StockId);
                    var op = (stockInfo.StockType == StockType.Shipment) ? -1 : 1;
                    AddProductStock(stockItemInforList, op);
                }
            }

            if (result)
            {
                // The success text follows Action; an Action that matches none of these cases
                // writes no message here.
                switch (RequestString("Action"))
                {
                    case "InStock":
                    case "Replenishment":
                        this.WriteSuccessMsg("添加入库单成功！<br/>" + logMessage, "StockManage.aspx");
                        break;
                    case "Shipment":
                        this.WriteSuccessMsg("添加出库单成功！", "StockManage.aspx");
                        break;
                    case "Modify":
                        this.WriteSuccessMsg("库单修改成功！<br/>" + logMessage, "StockManage.aspx");
                        break;
                }
            }
            else
            {
                this.WriteErrMsg("保存失败！");
            }
        }
        /// <summary>
        /// 给缺货登记商品发送消息
        /// </summary>
        private string SendToOutOfLogStockMsg(IList<OutOfStockLogInfo> lstOutOfStockLog)
        {
            int AllEmailCount = 0;
            int AllMobileCount = 0;
            int AllMsgCount = 0;
            var MailAddressList = new List<MailAddress>();
            // One sender object serves every log entry. Its body, subject and recipient list are
            // reset on each pass, so no earlier recipient carries over.
            var smtp = new SmtpMailSender();
            foreach (var outOfStockLog in lstOutOfStockLog)
            {
                var product = Product.GetProductById(outOfStockLog.ProductId);
                // The {$productName}, {$productExplain} and {$Url} placeholders in the configured
                // template are filled in for each entry; the link is the site URL plus
                // /Item/{id}.aspx.
                smtp.MailBody =
                    SiteConfig.ShopConfig.EmailOfSendOutOfStockLog
                        .Replace("{$productName}", product.ProductName)
                        .Replace("{$productExplain}", product.ProductExplain)
                        .Replace("{$Url}", SiteConfig.SiteInfo.SiteUrl + "/Item/" + product.ProductId + ".aspx");
                smtp.Subject = "商品到货通知";
                smtp.IsBodyHtml = true;
                string msg = string.Empty;
                // Each channel is guarded by its checkbox and the entry's own contact data and has
                // its own catch, so a failure on one channel or entry does not stop the others.
                if (chkEmail.Checked && !string.IsNullOrEmpty(outOfStockLog.Email) && DataValidator.IsEmail(outOfStockLog.Email))
                {
                    try
                    {
                        MailAddressList.Clear();
                        MailAddressList.Add(new MailAddress(outOfStockLog.Email));
                        smtp.MailToAddressList = MailAddressList;
                        // An email counts, and the entry's email status is set to 1, only when
                        // Send reports MailState.Success.
                        if (smtp.Send() == MailState.Success)
                        {
                            AllEmailCount++;
                            OutOfStockLog.UpdateOutOfStockEmailStatus(outOfStockLog.ID, 1);
                        }

                    }
                    catch { }
                }
                if (chkMobile.Checked && !string.IsNullOrEmpty(outOfStockLog.Mobile))
                {
                    try
                    {
                        string sender = SiteConfig.SmsConfig.AdminPhoneNumber;
                        string content = SiteConfig.SmsConfig.OutOfStockMessage.Replace("{$productName}", product.ProductName).Replace("{$Url}",
                                                                                SiteConfig.SiteInfo.VirtualPath + "Item/" +
                                                                                product.ProductId + ".aspx");
                        // An SMS counts, and the mobile status is set to 1, whenever SendMessage
                        // returns without throwing.
                        SmsMessage.SendMessage(sender, content, "0", DateTime.Now.ToString(), outOfStockLog.Mobile);
                        AllMobileCount++;
                        OutOfStockLog.UpdateOutOfStockMobileStatus(outOfStockLog.ID, 1);
                    }
                    catch
                    {
                    }
                }
                if (chkMessage.Checked && outOfStockLog.UserId > 0)
                {
                    // The site message goes to the logged user's user name and is sent from the
                    // current admin's user name, with {$UserName} filled with the receiver.
                    var receiver = DradeZo.SiteFactory.Bll.UserManage.Users.GetUserById(outOfStockLog.UserId).UserName;
                    var model = new MessageInfo();
                    model.Title = "商品到货通知";
                    model.Incept = receiver;
                    model.Sender = PEContext.Current.User.UserName;
                    model.Content =
                        SiteConfig.SmsConfig.OutOfStockMessage.Replace("{$productName}", product.ProductName)
                            .Replace("{$UserName}", receiver);
                    model.SendTime = DateTime.Now;
                    model.IsSend = 1;

                    try
                    {
                        AllMsgCount++;
                        msg += Product.GetProductById(DataConverter.CLng(outOfStockLog.ProductId)).ProductName + ",";
                        Message.Add(model);
                    }
                    catch { }
                }
            }
            // The summary has one line per ticked channel with that channel's success count;
            // unticked channels add nothing, so with no boxes ticked it is empty.
            string OpMessage = string.Empty;
            if (chkEmail.Checked)
            {
                OpMessage += "<br/>成功发送了：" + AllEmailCount + "封邮件"; ;
            }
            if (chkMobile.Checked)
            {
                OpMessage += "<br/>成功发送了：" + AllMobileCount + "个手机短信";
            }
            if (chkMessage.Checked)
            {
                OpMessage += "<br/>成功发送了：" + AllMsgCount + "封站内信";
            }
            return OpMessage;

        }

        /// <summary>
        /// 更新产品的库存
        /// </summary>
        /// <param name="op">操作，1表示入库，-1表示出库</param>
        private void AddProductStock(IList<StockItemInfo> stockItemInfoList, int op)
        {
            // Each item's amount is multiplied by op, so 5 units with op −1 lowers stock by 5.
            // Presents change their own stock, and regular products change stock for the item's
            // property.
            foreach (StockItemInfo st in stockItemInfoList)
            {
                //赠品
                if (string.IsNullOrEmpty(st.TableName))
                {
                    Bll.Shop.Present.AddStocks(st.ProductId, op * st.Amount);
                }
                //常规商品
                else
                {
                    Product.AddStocks(st.ProductId, op * st.Amount, st.Property);
                }
            }
        }

        protected void EgvStockItem_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Label LblProductName = (Label)e.Row.FindControl("LblProductName");
                Label LblStock = ((Label)e.Row.FindControl("LblStock"));
                Label LblAfterStock = ((Label)e.Row.FindControl("LblAfterStock"));
                TextBox TxtAmount = ((TextBox)e.Row.FindControl("TxtAmount"));
                TextBox TxtPrice = ((TextBox)e.Row.FindControl("TxtPrice"));
                var LbtnDelete = (LinkButton)e.Row.FindControl("LbtnDelete");
                StockItemInfo item = (StockItemInfo)e.Row.DataItem;
                // The stock shown is read live: by property when the item has one, from the
                // present when TableName is empty, and otherwise from the product's total.
                int stock;
                if (!string.IsNullOrEmpty(item.Property))
                {
                    LblProductName.Text = item.ProductName + "（" + item.Property + "）";
                    stock = Product.GetStockByProperty(item.ProductId, item.Property);
                }
                else if (string.IsNullOrEmpty(item.TableName))
                {
                    var present = Bll.Shop.Present.GetPresentById(item.ProductId);
                    if (present.PresentType == PresentType.Integral)
                    {
                        LblProductName.Text = item.ProductName + "（积分商品）";
                    }
                    else
                    {
                        LblProductName.Text = item.ProductName + "（促销）";
                    }
                    stock = present.Stocks;
                }
                else
                {
                    LblProductName.Text = item.ProductName;
                    stock = Product.GetProductById(item.ProductId).Stocks;
                }
                // Action is compared without regard to case.
                bool isEdit = (string.Compare("modify", RequestString("Action"), true) == 0);
                if (s_IsShipment)
                {
                    RangeValidator valrangecompTxtAmount = ((RangeValidator)e.Row.FindControl("ValcAmount"));
                    if (isEdit)
                    {
                        // When editing, the saved document's effect is already in the current
                        // stock, so it is undone for display. A shipment of 3 with 8 left shows
                        // 11, and a stock-in of 3 with 8 now shows 5.
                        stock = stock + item.Amount;
                    }
                    // The validator's upper bound is the available stock. A stock of 1 gives a
                    // maximum of 1; zero or less disables the amount box and its validator; 6
                    // gives a maximum of 6.
                    if (stock == 1)
                    {
                        valrangecompTxtAmount.MaximumValue = "1";
                        valrangecompTxtAmount.ErrorMessage = "现有存库量只有1 ！";
                    }
                    else if (stock <= 0)
                    {
                        valrangecompTxtAmount.Enabled = false;
                        TxtAmount.Text = "库存已空！";
                        TxtAmount.Enabled = false;
                    }
                    else
                    {
                        valrangecompTxtAmount.MaximumValue = stock.ToString();
                        valrangecompTxtAmount.ErrorMessage = "请输入1～" + valrangecompTxtAmount.MaximumValue + "（库存量）的数量！";
                    }
                }
                else
                {
                    if (isEdit) stock = stock - item.Amount;
                }
                LblStock.Text = stock.ToString();

                // For Modify, the after-stock column follows the Type query value instead of
                // Action, so Type shipment with 11 before and 3 shipped shows 8. If Type is
                // missing or unrecognised, the label is left unset.
                string opType = RequestStringToLower("Action");

                if (opType == "modify")
                {
                    opType = RequestStringToLower("Type");
                }

                switch (opType)
                {
                    case "replenishment":
                    case "instock":
                        LblAfterStock.Text = (item.Amount + DataConverter.CLng(LblStock.Text)).ToString();
                        break;
                    case "shipment":
                        LblAfterStock.Text = (DataConverter.CLng(LblStock.Text) - item.Amount).ToString();
                        break;
                }

                if (isEdit)
                {
                    //不让修改
                    TxtAmount.Enabled = false;
                    TxtPrice.Enabled = false;
                    LbtnDelete.Enabled = false;
                }
            }
        }

        protected void UpdatePanel1_Load(object sender, EventArgs e)
        {
            // Only an async postback whose __EVENTTARGET is the update panel's client id, and
            // which carries an argument, adds products. The argument uses AddProduct's "$" and
            // comma format.
            if (ScriptManager1.IsInAsyncPostBack)
            {
                var eventName = Request.Params.Get("__EVENTTARGET");
                var eventArgument = Request.Params.Get("__EVENTARGUMENT");
                if (eventName == UpdatePanel1.ClientID && !string.IsNullOrEmpty(eventArgument))
                {
                    AddProduct(eventArgument);
                }
            }
        }

        protected void EgvStockItem_DataBound(object sender, EventArgs e)
        {
            // Header cells 3, 4 and 5 get the before-stock, amount and after-stock titles,
            // prefixed with 出 for a shipment or 入 for a stock-in.
            if (EgvStockItem.Rows.Count > 0)
            {
                string name = s_IsShipment ? "出" : "入";
                EgvStockItem.HeaderRow.Cells[3].Text = name + "库前库存";
                EgvStockItem.HeaderRow.Cells[4].Text = name + "库数量";
                EgvStockItem.HeaderRow.Cells[5].Text = name + "库后库存";
            }
        }
    }
}
