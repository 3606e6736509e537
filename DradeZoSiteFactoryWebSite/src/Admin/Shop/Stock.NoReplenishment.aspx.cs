/*
 * Builds, edits and saves a stock slip for goods in or goods out. The slip's item rows live in
 * view state as a list. Products picked in a client dialog arrive as a postback argument and are
 * appended to that list, and the grid is rebound after each change. Before the list changes,
 * amounts and prices typed into the grid are copied back by row index, so grid rows and list
 * entries must keep the same order. Saving writes the slip and its items, then moves product or
 * present stock, and a goods-in slip can notify shoppers listed in the out-of-stock log.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.Framework.Components;
using DradeZo.Framework.Components.SmtpMail;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;
using System.Net.Mail;
namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class Stock : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected Label LblTitle;
        protected Label LblStockNum;
        protected DradeZo.Framework.Controls.DatePicker DpkInputTime;
        protected TextBox TxtInpter;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrUnit;
        protected TextBox TxtRemark;
        protected FloatingDialog FdAddProduct;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvStockItem;
        protected Panel panMsg;
        protected CheckBox chkMessage;
        protected CheckBox chkEmail;
        protected CheckBox chkMobile;
        protected Button BtnSave;
        protected HiddenField HdnStockType;

        /// <summary>
        /// 单据明细列表信息
        /// </summary>
        private IList<StockItemInfo> StockItemInfoList
        {
            get
            {
                // A missing view-state entry yields a fresh empty list that is not stored, so
                // callers that add to the result must assign it back through the setter, as
                // AddProduct and the row handlers do.
                if (ViewState["InfoList"] != null)
                    return ViewState["InfoList"] as IList<StockItemInfo>;

                return new List<StockItemInfo>();
            }
            set { ViewState["InfoList"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Action picks the page mode and falls back to InStock when it is absent; any
                // other value skips the setup below.
                string type = RequestString("Action", "InStock");
                int id = RequestInt32("ID");
                switch (type)
                {
                    case "InStock":
                        {
                            LblTitle.Text = "添加入库单";
                            // New slips get their number from StockItem, and the hidden field
                            // records the stock type that saving and row binding read later.
                            LblStockNum.Text = StockItem.GetInStockNum();
                            DpkInputTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            HdnStockType.Value = StockType.In.ToString();
                        }//入库
                        break;
                    case "Shipment":
                        {
                            LblTitle.Text = "添加出库单";
                            LblStockNum.Text = StockItem.GetShipmentNum();
                            DpkInputTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            HdnStockType.Value = StockType.Out.ToString();
                            // The out-of-stock notice panel is hidden for goods-out slips, because
                            // notices are only sent when goods come in.
                            panMsg.Visible = false;

                        }//出库
                        break;
                    case "Modify":
                        {
                            {
                                LblTitle.Text = "修改单据记录";
                                if (id > 0)
                                {
                                    //修改stockId的货品
                                    StockInfo info = DradeZo.SiteFactory.Bll.Shop.StockManage.GetStockInfoById(id);

                                    if (!info.IsNull)
                                    {
                                        LblStockNum.Text = info.StockNum;
                                        DpkInputTime.Text = info.InputTime.ToString("yyyy-MM-dd HH:mm:ss");
                                        TxtInpter.Text = info.Inputer;
                                        TxtRemark.Text = info.Remark;
                                        // Edited slips set the stock type from the stored slip,
                                        // so row binding limits amounts by stock only for
                                        // goods-out slips.
                                        HdnStockType.Value = info.StockType.ToString();
                                        // The stored items seed the view-state list that the grid
                                        // and later postbacks work on.
                                        StockItemInfoList = StockItem.GetListByStockId(id);
                                    }
                                }
                                // Type=Shipment marks an edited goods-out slip; it hides the
                                // notice panel here and also stops notices on save.
                                if (RequestString("Type") == "Shipment")
                                {
                                    panMsg.Visible = false;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
                // The grid is bound here only on first load; on later requests the handlers that
                // change the list rebind it.
                EgvStockItem.DataSource = StockItemInfoList;
                EgvStockItem.DataBind();
                // Both events call the client CheckLength script, so the remark length is checked
                // in browsers that raise either one.
                TxtRemark.Attributes.Add("onpropertychange", "CheckLength(this)");
                TxtRemark.Attributes.Add("oninput", "CheckLength(this)");
            }

            // Runs on every request: the product dialog posts back with target AddProductButton
            // and the chosen products packed in the event argument.
            string eventArgument = Request.Params.Get("__EVENTARGUMENT");
            if (Request.Params.Get("__EVENTTARGET") == "AddProductButton" && !string.IsNullOrEmpty(eventArgument))
            {
                AddProduct(eventArgument);
            }
        }

        /// <summary>
        /// Splits the argument into entries on '$' and each entry into fields on ','. Field 0 is
        /// the id, field 2 the property and field 3 the kind flag. For example "12,a,Red,0$7,b,,1"
        /// appends product 12 with property Red, then present 7. Ids that match nothing are
        /// skipped, and an item already in the list is appended again rather than merged.
        /// </summary>
        private void AddProduct(string eventArgument)
        {
            string[] productList = eventArgument.Split(new string[] { "$" }, StringSplitOptions.RemoveEmptyEntries);
            IList<StockItemInfo> infoList = StockItemInfoList;
            foreach (string product in productList)
            {
                string[] product1 = product.Split(new char[] { ',' });
                int id = DataConverter.CLng(product1[0]);

                if (product1[3]=="1")//CommType为1表示商品是促销,0表示商品是普通商品
                {
                    PresentInfo present = Present.GetPresentById(id);
                    if (!present.IsNull)
                    {
                        // Present rows leave TableName empty, and stock updates and row display
                        // use that empty value to treat a row as a present.
                        StockItemInfo stockItemInfo = new StockItemInfo();
                        stockItemInfo.ProductId = present.PresentId;
                        stockItemInfo.ProductName = present.PresentName;
                        stockItemInfo.ProductNum = present.PresentNum;
                        stockItemInfo.Price = present.Price;
                        stockItemInfo.Unit = present.Unit;
                        infoList.Add(stockItemInfo);
                    }
                }
                else
                {
                    ProductInfo info = Product.GetProductById(id);
                    if (!info.IsNull)
                    {
                        StockItemInfo stockItemInfo = new StockItemInfo();
                        stockItemInfo.ProductId = info.ProductId;
                        stockItemInfo.TableName = info.TableName;
                        stockItemInfo.ProductName = info.ProductName;
                        stockItemInfo.ProductNum = info.ProductNum;
                        // The chosen property (field 2) is kept so that stock is later read and
                        // changed for that property.
                        stockItemInfo.Property = product1[2];
                        stockItemInfo.Price = info.PriceInfo.Price;
                        stockItemInfo.Unit = info.Unit;
                        infoList.Add(stockItemInfo);
                    }
                }
                
            }

            // Stored back because the getter may have returned an unsaved new list.
            StockItemInfoList = infoList;
            EgvStockItem.DataSource = infoList;
            EgvStockItem.DataBind();
        }

        /// <summary>
        /// Typed amounts are saved into the list first; otherwise the rebind after the removal
        /// would lose edits made in the remaining rows.
        /// </summary>
        protected void EgvStockItem_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            UpdateStockItemInfoList();

            IList<StockItemInfo> infoList = StockItemInfoList;
            // The grid row index matches the list index because the grid is always bound to this
            // list in the same order.
            infoList.RemoveAt(e.RowIndex);
            StockItemInfoList = infoList;
            EgvStockItem.DataSource = StockItemInfoList;
            EgvStockItem.DataBind();
        }

        /// <summary>
        /// Copies the TxtAmount and TxtPrice text of each grid row into the list entry at the same
        /// index, converting it with DataConverter.
        /// </summary>
        private void UpdateStockItemInfoList()
        {
            IList<StockItemInfo> infoList = StockItemInfoList;
            foreach (GridViewRow r in EgvStockItem.Rows)
            {
                infoList[r.RowIndex].Amount = DataConverter.CLng(((TextBox)r.FindControl("TxtAmount")).Text);
                infoList[r.RowIndex].Price = DataConverter.CDecimal(((TextBox)r.FindControl("TxtPrice")).Text);
            }
            StockItemInfoList = infoList;
        }

        /// <summary>
        /// Builds the slip header from the form and refreshes item amounts from the grid. It keeps
        /// only rows with a positive amount, then inserts or updates the slip and adjusts stock.
        /// </summary>
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            StockInfo info = new StockInfo();
            info.Inputer = TxtInpter.Text.Trim();
            info.InputTime = DpkInputTime.Date;
            info.Remark = StringHelper.SubString(TxtRemark.Text, 200, "");
            info.StockNum = LblStockNum.Text;
            // The hidden field holds In or Out as set on load, and Enum.Parse turns it back into
            // StockType.
            info.StockType = (StockType)Enum.Parse(typeof(StockType), HdnStockType.Value);

            UpdateStockItemInfoList();
            List<StockItemInfo> stockItems = new List<StockItemInfo>();
            //发送信息
            string sendResult = string.Empty;
            foreach (StockItemInfo item in StockItemInfoList)
            {
                // Rows whose amount is zero or below are not saved and do not move stock.
                if (item.Amount > 0)
                {
                    stockItems.Add(item);
                    // Notices go out only for product rows (TableName set) on slips that are
                    // neither new nor edited goods-out slips, and only when at least one channel
                    // is ticked.
                    if (RequestString("Action") != "Shipment" && RequestString("Type") != "Shipment" && !string.IsNullOrEmpty(item.TableName))
                    {
                        if (chkEmail.Checked || chkMobile.Checked || chkMessage.Checked)
                        {
                            IList<OutOfStockLogInfo> list = OutOfStockLog.GetOutOfStockLogByProductId(item.ProductId);
                            // Each matching row replaces sendResult, and the success message later
                            // shows its value.
                            sendResult = "商品：" + Product.GetProductById(item.ProductId).ProductName + "缺货登记信息发送：" + SendToOutOfLogStockMsg(list);
                        }
                    }
                }
            }

            if (stockItems.Count == 0)
            {

                WriteErrMsg("单据不能没有商品！");
            }

            bool success = false;
            if (RequestString("Action") == "Modify")
            {
                info.StockId = RequestInt32("ID");
                success = DradeZo.SiteFactory.Bll.Shop.StockManage.Update(info);
                //先减存库
                if (success)
                {
                    IList<StockItemInfo> oldStockItems = StockItem.GetListByStockId(info.StockId);
                    // An edit first reverses the stored items and then applies the new ones. For a
                    // goods-in slip op is -1, so old amounts are taken off and new ones added; for
                    // goods-out op is 1, the reverse. Example: a goods-in row changed from 5 to 8
                    // units gives -5 then +8, a net +3.
                    int op = HdnStockType.Value == StockType.In.ToString() ? -1 : 1;
                    AddProductStock(oldStockItems, op);

                    //删除所有明细
                    StockItem.DeleteByStockIds(info.StockId.ToString(),false);
                    //增加
                    StockItem.Add(stockItems, info.StockId);
                    AddProductStock(stockItems, -1 * op);
                }
            }
            else
            {
                // A new slip takes the highest stored id plus one, and its items are saved under
                // that id.
                info.StockId = DradeZo.SiteFactory.Bll.Shop.StockManage.GetMaxId() + 1;
                success = DradeZo.SiteFactory.Bll.Shop.StockManage.Add(info);

                if (success)
                {
                    StockItem.Add(stockItems, info.StockId);
                    // Goods-out subtracts each amount from stock, and goods-in adds it.
                    int op = info.StockType == StockType.Out ? -1 : 1;
                    AddProductStock(stockItems, op);
                }
            }

            if (success)
            {
                // The message depends on Action; for any other value nothing is shown, even on
                // success.
                switch (RequestString("Action"))
                {
                    case "InStock":
                        WriteSuccessMsg("添加入库单成功！<br/>" + sendResult.ToString(), "StockManage.aspx");
                        break;
                    case "Shipment":
                        WriteSuccessMsg("添加出库单成功！", "StockManage.aspx");
                        break;
                    case "Modify":
                        WriteSuccessMsg("库单修改成功！<br/>" + sendResult.ToString(), "StockManage.aspx");
                        break;
                    default:
                        break;
                }
            }
            else
            {
                WriteErrMsg("保存失败！");
            }

        }

        /// <summary>
        /// Walks the out-of-stock log entries and sends a notice on each ticked channel the entry
        /// qualifies for, then marks the entry. It returns one summary line per ticked channel with
        /// its count. Exceptions inside each channel are caught, so the loop goes on to the next
        /// entry.
        /// </summary>
        private string SendToOutOfLogStockMsg(IList<OutOfStockLogInfo> lstOutOfStockLog)
        {
            //发送邮件
            int success = 0;
            //发送手机短信
            int MobileSuccess = 0;
            //发送站内短信
            int MessageSuccess = 0;
            // Shared across loop passes and cleared before each send, so each mail goes to one
            // address only.
            IList<MailAddress> lstMailAddress = new List<MailAddress>();
            SmtpMailSender mailSender = new SmtpMailSender();
            foreach (OutOfStockLogInfo item in lstOutOfStockLog)
            {
                ProductInfo product = Product.GetProductById(item.ProductId);
                // The mail body is the shop template with the product name, explanation and item
                // page URL filled in, then HTML-decoded.
                mailSender.MailBody = DataSecurity.HtmlDecode(SiteConfig.ShopConfig.EmailOfSendOutOfStockLog.Replace("{$productName}", product.ProductName).Replace("{$productExplain}", product.ProductExplain).Replace("{$Url}", SiteConfig.SiteInfo.SiteUrl + "/Item/" + product.ProductId + ".aspx"));
                mailSender.Subject = "商品到货通知";
                mailSender.IsBodyHtml = true;
                string strSuccessProductName = string.Empty;
                // Email needs the box ticked and an address that passes DataValidator.IsEmail;
                // only a Success state is counted and sets the email status to 1.
                if (chkEmail.Checked && !string.IsNullOrEmpty(item.Email) && DataValidator.IsEmail(item.Email))
                {
                    try
                    {
                        lstMailAddress.Clear();
                        lstMailAddress.Add(new MailAddress(item.Email));
                        mailSender.MailToAddressList = lstMailAddress;
                        MailState result = mailSender.Send();
                        if (result == MailState.Success)
                        {
                            success++;
                            OutOfStockLog.UpdateOutOfStockEmailStatus(item.ID, 1);
                        }
                    }
                    catch
                    {
                    }
                }
                // A phone message is counted, and its status set, whenever SendMessage returns
                // without throwing.
                if (chkMobile.Checked && !string.IsNullOrEmpty(item.Mobile))
                {
                    try
                    {
                        // 发送的手机号码
                        string recipientNumbers = SiteConfig.SmsConfig.AdminPhoneNumber;

                        // 最终发送的短信内容
                        string msgContent = SiteConfig.SmsConfig.OutOfStockMessage.Replace("{$productName}", product.ProductName).Replace("{$Url}", SiteConfig.SiteInfo.VirtualPath + "Item/" + product.ProductId + ".aspx");

                        SmsMessage.SendMessage(recipientNumbers, msgContent, "0", DateTime.Now.ToString(), item.Mobile);
                        MobileSuccess++;
                        OutOfStockLog.UpdateOutOfStockMobileStatus(item.ID, 1);
                    }
                    catch
                    {
                    }
                }
                // Site messages go only to entries with a user id above zero; the recipient is
                // that user's name and the sender is the signed-in admin.
                if (chkMessage.Checked && item.UserId > 0)
                {

                    string incept = Users.GetUserById(item.UserId).UserName;
                    MessageInfo messageInfo = new MessageInfo();
                    messageInfo.Title = "商品到货通知";
                    messageInfo.Incept = incept;
                    messageInfo.Sender = PEContext.Current.User.UserName;
                    messageInfo.Content = SiteConfig.SmsConfig.OutOfStockMessage.Replace("{$productName}", product.ProductName).Replace("{$UserName}", incept);
                    messageInfo.SendTime = DateTime.Now;
                    messageInfo.IsSend = 1;

                    try
                    {
                        MessageSuccess++;
                        strSuccessProductName += Product.GetProductById(DataConverter.CLng(item.ProductId)).ProductName + ",";
                        DradeZo.SiteFactory.Bll.Accessories.Message.Add(messageInfo);
                    }
                    catch
                    {
                    }
                }
            }
            // Example: with email and site message ticked and 2 and 1 sends, the result has two
            // lines, one per channel; unticked channels add nothing.
            string strSuccess = string.Empty;
            if (chkEmail.Checked)
            {
                strSuccess += "<br/>成功发送了：" + success.ToString() + "封邮件";
            }
            if (chkMobile.Checked)
            {
                strSuccess += "<br/>成功发送了：" + MobileSuccess.ToString() + "个手机短信";
            }
            if (chkMessage.Checked)
            {
                strSuccess += "<br/>成功发送了：" + MessageSuccess.ToString() + "封站内信";
            }
            return strSuccess;
        }

        /// <summary>
        /// Adds op times each amount to stock. Rows without TableName change present stock, and the
        /// rest change product stock for the row's property. An op of -1 subtracts.
        /// </summary>
        private void AddProductStock(IList<StockItemInfo> stockItemInfoList, int op)
        {
            foreach (StockItemInfo item in stockItemInfoList)
            {
                if (string.IsNullOrEmpty(item.TableName))
                {
                    //操作促销库存
                    Present.AddStocks(item.ProductId, op * item.Amount);
                }
                else
                {
                    Product.AddStocks(item.ProductId, op * item.Amount, item.Property);
                }
            }
        }

        /// <summary>
        /// Shows each row's name with a suffix for its property or present mark, and its current
        /// stock. For goods-out slips it also caps the amount input at the available stock.
        /// </summary>
        protected void EgvStockItem_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Label lblProductName = ((Label)e.Row.FindControl("LblProductName"));
                Label lblStock = ((Label)e.Row.FindControl("LblStock"));
                StockItemInfo itemInfo = (StockItemInfo)e.Row.DataItem;
                int stock;
                if (!string.IsNullOrEmpty(itemInfo.Property))
                {
                    lblProductName.Text = itemInfo.ProductName + "（" + itemInfo.Property + "）";
                    stock = Product.GetStockByProperty(itemInfo.ProductId, itemInfo.Property);
                }
                else if (string.IsNullOrEmpty(itemInfo.TableName))
                {
                    lblProductName.Text = itemInfo.ProductName + "（促销）";
                    stock = Present.GetPresentById(itemInfo.ProductId).Stocks;
                }
                else
                {
                    lblProductName.Text = itemInfo.ProductName;
                    stock = Product.GetProductById(itemInfo.ProductId).Stocks;
                }
                if (HdnStockType.Value == StockType.Out.ToString())
                {
                    RangeValidator val = ((RangeValidator)e.Row.FindControl("ValcAmount"));
                    if (string.Compare("modify", RequestString("Action"), true) == 0)
                    {
                        // On an edit this slip's own amount was already taken from stock, so it is
                        // added back: a stock of 3 and a stored amount of 2 allow up to 5.
                        stock += itemInfo.Amount;
                    }
                    // A stock of exactly 1 gets its own message. A stock of 0 or less disables
                    // both the input and its validator.
                    if (stock == 1)
                    {
                        val.MaximumValue = "1";
                        val.ErrorMessage = "现有存库量只有1 ！";
                    }
                    else if (stock <= 0)
                    {
                        TextBox amountTextBox = ((TextBox)e.Row.FindControl("TxtAmount"));
                        val.Enabled = false;
                        amountTextBox.Text = "库存已空！";
                        amountTextBox.Enabled = false;
                    }
                    else
                    {
                        val.MaximumValue = stock.ToString();
                        val.ErrorMessage = "请输入1～" + val.MaximumValue + "（库存量）的数量！";
                    }
                }
                // The label shows the stock including any add-back for an edit.
                lblStock.Text = stock.ToString();
            }
        }
    }
}
