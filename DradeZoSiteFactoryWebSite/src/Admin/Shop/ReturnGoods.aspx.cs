/*
 * Records returned or exchanged goods against one order from an admin page. On the first request
 * Page_Load loads the order and its delivery details into labels and the hidden fields HdnOrderId
 * and HdnAdminName, then binds the order items to the repeater, and RptReturnGoods_ItemDataBound
 * fills each row's shipped count, stock and return controls. RdbReturn_SelectedIndexChanged shows
 * a row's property list when exchange is chosen. On postback the save handler reads those hidden
 * fields and every row, writes a delivery record, then adjusts order lines, stock, buy counts,
 * points, a stock-in document and the order's status and history. The message overrides change
 * where the page goes afterwards when it runs inside a floating dialog.
 */
namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    using DradeZo.Framework.Common;
    using DradeZo.Framework.Components;
    using DradeZo.SiteFactory.Bll.Shop;
    using DradeZo.SiteFactory.Bll.UserManage;
    using DradeZo.SiteFactory.Enumerations;
    using DradeZo.SiteFactory.ExtendedControls;
    using DradeZo.SiteFactory.Model;
    using DradeZo.SiteFactory.Model.Shop;
    using DradeZo.SiteFactory.Model.UserManage;
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Admin page for one order, chosen by the OrderID query value; From=floatdivdialog switches it
    /// to dialog mode.
    /// </summary>
    public class ReturnGoods : AdminPage
    {
        protected Button BtnReturn;
        protected ExtendedButton BtnSaveDeliverItem;
        protected DradeZo.Framework.Controls.DatePicker DpkDeliverItemDate;
        /// <summary>
        /// Filled with the logged-in admin's name on first load and saved as the delivery record's
        /// Inputer.
        /// </summary>
        protected HiddenField HdnAdminName;
        /// <summary>
        /// Set from OrderID on first load and read back on save, so the save works on the order
        /// that was shown.
        /// </summary>
        protected HiddenField HdnOrderId;
        protected Label LblClientName;
        protected Label LblContacterName;
        protected Label LblDeliverType;
        protected Label LblMoneyReceipt;
        protected Label LblMoneyTotal;
        protected Label LblOrderNum;
        protected Label LblUserName;
        protected DradeZo.Framework.Controls.RegexValidator VdateDeliverItemDate;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrDeliverItemDate;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrHandlerName;
        protected UpdatePanel UpdatePanel2;
        protected ScriptManager ScriptManager1;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        /// <summary>
        /// Shown only when the order is a product order.
        /// </summary>
        protected HtmlTableRow TdCreditProdut;
        protected TextBox TxtHandlerName;
        protected TextBox TxtMemo;
        protected TextBox TxtRemark;
        protected Repeater RptReturnGoods;

        /// <summary>
        /// Goes back to order management for the OrderID in the query string.
        /// </summary>
        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            ResponseRedirect("OrderManage.aspx?OrderID=" + RequestInt32("OrderID").ToString());
        }

        protected void BtnSaveDeliverItem_Click(object sender, EventArgs e)
        {
            int index;
            TextBox box;
            // If any enabled validator failed, nothing is written.
            if (!base.IsValid)
            {
                return;
            }
            // With more than one row, Page_Load disables the per-row validators, so this loop is
            // the check that not every row is zero. Example: rows reading 0, 0 and 1 give
            // zeroCount 1, not 3, so the save goes on. Only text that trims to exactly "0" is
            // counted.
            if (RptReturnGoods.Items.Count > 1)
            {
                int zeroCount = 0;
                for (index = 0; index < RptReturnGoods.Items.Count; index++)
                {
                    box = RptReturnGoods.Items[index].FindControl("TxtReturnNum") as TextBox;
                    if (box.Text.Trim() == "0")
                    {
                        zeroCount++;
                    }
                }
                if (zeroCount == RptReturnGoods.Items.Count)
                {
                    this.WriteErrMsg("退货商品数量不能全为零！", "ReturnGoods.aspx");
                }
            }
            int stockId = 0;
            decimal returnedMoney = 0M;
            int intPresentExps = 0;
            IList<StockItemInfo> stockItemInfos = new List<StockItemInfo>();
            DeliverItemInfo deliveryItem = new DeliverItemInfo();
            int orderId = DataConverter.CLng(this.HdnOrderId.Value);
            // isFullReturn stays true only while every row's return text equals its shipped text,
            // and noExchange goes false on any exchange row; both decide the order's status at the
            // end.
            bool isFullReturn = true;
            bool noExchange = true;
            bool noStockYet = true;
            // The order is loaded from the hidden id, not from the query string.
            OrderInfo orderById = DradeZo.SiteFactory.Bll.Shop.Order.GetOrderById(orderId);
            deliveryItem.OrderId = orderId;
            deliveryItem.OrderNum = this.LblOrderNum.Text;
            deliveryItem.DeliverDate = Convert.ToDateTime(this.DpkDeliverItemDate.Text);
            deliveryItem.DeliverDirection = 2;
            deliveryItem.HandlerName = this.TxtHandlerName.Text;
            deliveryItem.Inputer = this.HdnAdminName.Value;
            deliveryItem.Remark = this.TxtRemark.Text;
            deliveryItem.Memo = this.TxtMemo.Text;
            // The delivery record is written first and all row work depends on it. If Add fails,
            // returnedMoney and intPresentExps stay 0 and noStockYet stays true, so the blocks
            // after the loop do nothing and the error message is shown.
            bool isDeliverItemAdded = DradeZo.SiteFactory.Bll.Shop.DeliverItem.Add(deliveryItem);
            if (isDeliverItemAdded)
            {
                // The buyer's account is loaded once and used to price exchanged products.
                UserInfo userInfo = Users.GetUsersByUserName(orderById.UserName);
                for (index = 0; index < RptReturnGoods.Items.Count; index++)
                {
                    ConcreteProductInfo concreteProduct;
                    decimal price;
                    OrderItemInfo exchangeItem;
                    RepeaterItem repeaterItem = RptReturnGoods.Items[index];
                    // Each row's order line is loaded again by the ItemID in its hidden field, so
                    // amounts come from the store, not from the page.
                    int itemID = DataConverter.CLng((repeaterItem.FindControl("ItemID") as HiddenField).Value);
                    OrderItemInfo infoByItemId = DradeZo.SiteFactory.Bll.Shop.OrderItem.GetInfoByItemId(itemID);
                    RadioButtonList list = repeaterItem.FindControl("RdbReturn") as RadioButtonList;
                    Label label = repeaterItem.FindControl("Labproperty") as Label;
                    TextBox returnNumBox = repeaterItem.FindControl("TxtReturnNum") as TextBox;
                    TextBox alreadySendBox = repeaterItem.FindControl("TxtAlreadySend") as TextBox;
                    int returnNum = DataConverter.CLng(returnNumBox.Text);
                    // The raw texts are compared. Example: shipped 3 and return 3 keep
                    // isFullReturn true, while return 2 makes it false. A row left at its default
                    // keeps it true, because ItemDataBound copies the shipped count into the
                    // return box.
                    if (returnNumBox.Text != alreadySendBox.Text)
                    {
                        isFullReturn = false;
                    }
                    // Rows with a quantity of 0 or less get no delivery detail and no stock item.
                    if (returnNum > 0)
                    {
                        StockItemInfo stockItem;
                        // The new stock document id is taken only once, on the first row with a
                        // positive quantity. noStockYet going false also means a StockInfo must be
                        // written after the loop.
                        if (noStockYet)
                        {
                            stockId = DradeZo.SiteFactory.Bll.Shop.StockManage.GetMaxId() + 1;
                            noStockYet = false;
                        }
                        // The first option means exchange. Exchanged goods go back into stock but
                        // add nothing to returnedMoney, so the order total stays the same. Setting noExchange false
                        // lets the order be marked as Change.
                        if (list.Items[0].Selected)
                        {
                            noExchange = false;
                            DropDownList propertyList = repeaterItem.FindControl("DropProperty") as DropDownList;
                            // The line is moved to another property only when the property list is
                            // shown and its choice differs from the row's current property label.
                            if (propertyList.Visible && (propertyList.SelectedItem.Text != label.Text))
                            {
                                DradeZo.SiteFactory.Bll.Shop.ProductData.GetProductDataByPropertyValue(infoByItemId.ProductId, infoByItemId.TableName, propertyList.SelectedItem.Text);
                                ProductInfo product = DradeZo.SiteFactory.Bll.Shop.Product.GetProductById(infoByItemId.ProductId, infoByItemId.TableName);
                                // The price comes from ConcreteProductInfo, built for the returned
                                // quantity, the original property, the buyer and the wholesale
                                // flag kept in ViewState, after GetItemInfo has run.
                                concreteProduct = new ConcreteProductInfo(returnNum, infoByItemId.Property, product, userInfo, false, false, Convert.ToBoolean(base.ViewState["HaveWholesalePurview"]));
                                price = product.PriceInfo.TruePrice;
                                concreteProduct.GetItemInfo();
                                price = concreteProduct.Price;
                                // ExistsItem returns a line object either way; ItemId above 0
                                // means the order already has a line with the new property, and
                                // otherwise the same object is filled in as a new line.
                                exchangeItem = DradeZo.SiteFactory.Bll.Shop.OrderItem.ExistsItem(infoByItemId.OrderId, infoByItemId.ProductId, propertyList.SelectedItem.Text);
                                if (exchangeItem.ItemId > 0)
                                {
                                    // Example: an existing line of 1 unit that takes 2 units at
                                    // price 20 becomes 3 units with 40 more in SubTotal.
                                    exchangeItem.Amount += returnNum;
                                    exchangeItem.SubTotal += price * returnNum;
                                    DradeZo.SiteFactory.Bll.Shop.OrderItem.Update(exchangeItem);
                                }
                                else
                                {
                                    exchangeItem.OrderId = infoByItemId.OrderId;
                                    exchangeItem.Property = propertyList.SelectedItem.Text;
                                    exchangeItem.Amount = returnNum;
                                    exchangeItem.Price = price;
                                    exchangeItem.ProductId = product.ProductId;
                                    exchangeItem.ProductCharacter = product.ProductCharacter;
                                    exchangeItem.ProductName = product.ProductName;
                                    exchangeItem.Unit = product.Unit;
                                    exchangeItem.BeginDate = DateTime.Now;
                                    exchangeItem.SaleType = concreteProduct.SaleType;
                                    exchangeItem.TableName = infoByItemId.TableName;
                                    exchangeItem.Weight = product.Weight * returnNum;
                                    exchangeItem.TruePrice = price;
                                    exchangeItem.SubTotal = price * returnNum;
                                    DradeZo.SiteFactory.Bll.Shop.OrderItem.Add(exchangeItem);
                                }
                                // The original line loses the same quantity at the same new price,
                                // so in the example above 40 moves from one line to the other and
                                // the order total is unchanged. A line that reaches 0 units is
                                // deleted rather than updated.
                                infoByItemId.Amount -= returnNum;
                                infoByItemId.SubTotal -= price * returnNum;
                                if (infoByItemId.Amount == 0)
                                {
                                    DradeZo.SiteFactory.Bll.Shop.OrderItem.DeleteByItemId(infoByItemId.ItemId, false);
                                }
                                else
                                {
                                    DradeZo.SiteFactory.Bll.Shop.OrderItem.Update(infoByItemId);
                                }
                                // Stock and the buy count go back for the original property.
                                DradeZo.SiteFactory.Bll.Shop.Product.AddStocks(infoByItemId.ProductId, returnNum, infoByItemId.Property);
                                DradeZo.SiteFactory.Bll.Shop.Product.MinusBuyTimes(infoByItemId.ProductId, infoByItemId.TableName, infoByItemId.Property);
                            }
                            else if (string.IsNullOrEmpty(infoByItemId.Property))
                            {
                                if (orderById.OrderKind == OrderKind.Product)
                                {
                                    DradeZo.SiteFactory.Bll.Shop.Product.AddStocks(infoByItemId.ProductId, returnNum);
                                    DradeZo.SiteFactory.Bll.Shop.Product.MinusBuyTimes(infoByItemId.ProductId, infoByItemId.TableName, infoByItemId.Property);
                                }
                                else
                                {
                                    DradeZo.SiteFactory.Bll.Shop.Present.AddStocks(infoByItemId.ProductId, returnNum);
                                    DradeZo.SiteFactory.Bll.Shop.Present.UpdateBuyTimes(infoByItemId.ProductId, -1);
                                    if (orderById.OrderKind == OrderKind.Plan)
                                    {
                                        // In this exchange branch present points are added only
                                        // for Plan orders.
                                        intPresentExps += infoByItemId.PresentExp * returnNum;
                                    }
                                }
                            }
                            else
                            {
                                // An exchange that keeps the same property on a line that has one
                                // restocks that property.
                                DradeZo.SiteFactory.Bll.Shop.Product.AddStocks(infoByItemId.ProductId, returnNum, infoByItemId.Property);
                                DradeZo.SiteFactory.Bll.Shop.Product.MinusBuyTimes(infoByItemId.ProductId, infoByItemId.TableName, infoByItemId.Property);
                            }
                        }
                        else
                        {
                            // Return branch: product orders restock the property's stock, and any
                            // other kind is handled as a present, with its points added for every
                            // such order.
                            if (orderById.OrderKind == OrderKind.Product)
                            {
                                DradeZo.SiteFactory.Bll.Shop.Product.AddStocks(infoByItemId.ProductId, returnNum, infoByItemId.Property);
                                DradeZo.SiteFactory.Bll.Shop.Product.MinusBuyTimes(infoByItemId.ProductId, infoByItemId.TableName, infoByItemId.Property);
                            }
                            else
                            {
                                DradeZo.SiteFactory.Bll.Shop.Present.AddStocks(infoByItemId.ProductId, returnNum);
                                DradeZo.SiteFactory.Bll.Shop.Present.UpdateBuyTimes(infoByItemId.ProductId, -1);
                                intPresentExps += infoByItemId.PresentExp * returnNum;
                            }
                            // Only returns reach returnedMoney. Example: 2 units at TruePrice 15 add 30, and
                            // after the loop 30 comes off MoneyGoods and MoneyTotal.
                            returnedMoney += returnNum * infoByItemId.TruePrice;
                            // Unlike the exchange branch, a line whose amount reaches 0 here is
                            // updated and kept, not deleted.
                            infoByItemId.SubTotal -= returnNum * infoByItemId.TruePrice;
                            infoByItemId.Amount -= returnNum;
                            DradeZo.SiteFactory.Bll.Shop.OrderItem.Update(infoByItemId);
                        }
                        // A detail row with a negative ProductNum is written for every row with a
                        // positive quantity, exchanges included, under the delivery record added
                        // above.
                        DradeZo.SiteFactory.Bll.Shop.DeliverItem.AddDeliverItemDetails(new DeliverItemDetailsInfo
                        {
                            DeliverID = deliveryItem.DeliverId,
                            OrderID = infoByItemId.OrderId,
                            ProductID = infoByItemId.ProductId,
                            ProductNum = -returnNum,
                            Property = infoByItemId.Property
                        });
                        // Each stock item takes the shared stockId and the line's TruePrice;
                        // ItemId is the current maximum plus 1, read again for each row. The items
                        // are collected here and saved only after the stock document exists.
                        stockItem = new StockItemInfo {
                            Amount = Math.Abs(returnNum),
                            ItemId = DradeZo.SiteFactory.Bll.Shop.StockItem.GetMaxId() + 1,
                            Price = infoByItemId.TruePrice,
                            ProductId = infoByItemId.ProductId,
                            TableName = infoByItemId.TableName,
                            Property = infoByItemId.Property,
                            ProductName = infoByItemId.ProductName,
                            ProductNum = "",
                            StockId = stockId,
                            Unit = infoByItemId.Unit
                        };
                        stockItemInfos.Add(stockItem);
                    }
                }
            }
            // Exchanges never reach this block, so the order's totals change only for returned
            // goods.
            if (returnedMoney > 0M)
            {
                orderById.MoneyGoods -= returnedMoney;
                orderById.MoneyTotal -= returnedMoney;
            }
            if (intPresentExps > 0)
            {
                // The summed present points go back to the buyer with a log entry naming the order
                // number.
                UserExpLogInfo logInfo = new UserExpLogInfo(orderById.OrderId, intPresentExps, 1, orderById.UserName, "订单" + orderById.OrderNum + "退货，返还积分。", true);
                Users.UpdateUserExp(logInfo);
            }
            // A stock-in document is made only if at least one row had a positive quantity. Its
            // items are saved only when the document itself was added.
            if (!noStockYet)
            {
                StockInfo stock = new StockInfo {
                    Inputer = deliveryItem.HandlerName,
                    InputTime = deliveryItem.DeliverDate,
                    Remark = "退货",
                    StockId = stockId,
                    StockNum = DradeZo.SiteFactory.Bll.Shop.StockItem.GetInStockNum(),
                    StockType = StockType.ReturnProduct
                };
                // The fixed remark is replaced by one that names the order number.
                stock.Remark = "订单" + deliveryItem.OrderNum + "退货";
                if (DradeZo.SiteFactory.Bll.Shop.StockManage.Add(stock))
                {
                    DradeZo.SiteFactory.Bll.Shop.StockItem.Add(stockItemInfos, stock.StockId);
                }
            }
            string returnUrl = RequestString("ReturnUrl");
            // Without a ReturnUrl query value the page goes to order management, and the order id
            // is added in both cases.
            if (string.IsNullOrEmpty(returnUrl))
            {
                returnUrl = "OrderManage.aspx";
            }
            if (isDeliverItemAdded)
            {
                // A full return takes precedence: when every row was fully returned the order
                // becomes ModifyOrder with DeliverStatus Return, even if some rows were exchanges.
                // Change is set only for partial returns that include an exchange.
                if (isFullReturn)
                {
                    orderById.Status = OrderStatus.ModifyOrder;
                    orderById.DeliverStatus = DeliverStatus.Return;
                }
                else if (!noExchange)
                {
                    orderById.DeliverStatus = DeliverStatus.Change;
                }
                // This single update saves both the money changes from above and the new status.
                // The history entry then records the handler, the reason and the internal memo.
                DradeZo.SiteFactory.Bll.Shop.Order.Update(orderById);
                DradeZo.SiteFactory.Bll.Shop.OrderHistory.AddOrderHistory(this.LblOrderNum.Text, "客户退货", "经手人:" + this.TxtHandlerName.Text + "。退/换货原因:" + this.TxtRemark.Text + "。内部记录:" + this.TxtMemo.Text);
                this.WriteSuccessMsg("保存退/换货信息成功！", returnUrl + "?OrderID=" + orderId);
                return;
            }
            this.WriteErrMsg("添加退/换货记录不成功！", "");
        }

        /// <summary>
        /// Adds the property in full-width brackets. Example: "Shirt" and "Red" give "Shirt（Red）",
        /// and an empty or null property leaves the name alone.
        /// </summary>
        protected string GetProductName(string productName, string property)
        {
            property = string.IsNullOrEmpty(property) ? string.Empty : ("（" + property + "）");
            return (productName + property);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Everything here runs on the first request only; on postback the controls keep their
            // values through ViewState.
            if (!base.IsPostBack)
            {
                // Dialog mode hides navigation and the back button; the message overrides below
                // use the same test.
                if (RequestStringToLower("From") == "floatdivdialog")
                {
                    this.SmpNavigator.Visible = false;
                    this.BtnReturn.Visible = false;
                }
                int orderId = RequestInt32("OrderID");
                OrderInfo orderInfo = DradeZo.SiteFactory.Bll.Shop.Order.GetOrderById(orderId);
                this.TdCreditProdut.Visible = orderInfo.OrderKind == OrderKind.Product;
                // An IsNull result means no order was found for the id, and then the labels and
                // HdnOrderId stay empty.
                DeliverItemInfo info = DradeZo.SiteFactory.Bll.Shop.DeliverItem.GetDeliverItemByOrderId(orderId);
                if (!info.IsNull)
                {
                    this.HdnAdminName.Value = PEContext.Current.Admin.AdminName;
                    this.LblClientName.Text = info.ClientName;
                    this.LblUserName.Text = info.UserName;
                    this.LblOrderNum.Text = info.OrderNum;
                    this.HdnOrderId.Value = Convert.ToString(orderId);
                    this.LblContacterName.Text = info.ContacterName;
                    this.LblMoneyTotal.Text = info.MoneyTotal.ToString("0.00");
                    this.LblMoneyReceipt.Text = info.MoneyReceipt.ToString("0.00");
                    this.LblDeliverType.Text = info.DeliverTypeName;
                    this.DpkDeliverItemDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    this.TxtHandlerName.Text = this.HdnAdminName.Value;
                }
                else
                {
                    this.WriteErrMsg("找不到指定的订单！", "OrderList.aspx");
                }
                // Every line of the order is bound, and RptReturnGoods_ItemDataBound runs once for
                // each of them.
                this.RptReturnGoods.DataSource = DradeZo.SiteFactory.Bll.Shop.OrderItem.GetInfoListByOrderId(orderId);
                this.RptReturnGoods.DataBind();
                // With more than one row each row's VSReturnNum validator is turned off so single
                // rows may be 0; the save handler then checks that not all rows are zero. A single
                // row keeps its validator.
                if (this.RptReturnGoods.Items.Count > 1)
                {
                    for (int i = 0; i < this.RptReturnGoods.Items.Count; i++)
                    {
                        RegularExpressionValidator t = this.RptReturnGoods.Items[i].FindControl("VSReturnNum") as RegularExpressionValidator;
                        t.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the clicked row through the list's parent and shows the property list only when
        /// the first option, exchange, is selected and the row has a property.
        /// </summary>
        protected void RdbReturn_SelectedIndexChanged(object sender, EventArgs e)
        {
            RepeaterItem parent = (sender as RadioButtonList).Parent as RepeaterItem;
            RadioButtonList list = parent.FindControl("RdbReturn") as RadioButtonList;
            DropDownList propertyList = parent.FindControl("dropProperty") as DropDownList;
            Label label = parent.FindControl("Labproperty") as Label;
            propertyList.Visible = (list.SelectedIndex == 0) && !string.IsNullOrEmpty(label.Text);
        }

        protected void RptReturnGoods_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only data rows are handled; header, footer and separator rows are skipped.
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                OrderItemInfo dataItem = (OrderItemInfo)e.Item.DataItem;
                // Lines with 0 units are hidden but stay in Items, so they still count in the save
                // handler's loops.
                if (dataItem.Amount == 0)
                {
                    e.Item.Visible = false;
                }
                TextBox box = e.Item.FindControl("TxtAlreadySend") as TextBox;
                // The shipped count is capped at the line amount. Example: 5 shipped against an
                // amount of 3 shows 3.
                int alreadySendNum = DradeZo.SiteFactory.Bll.Shop.DeliverItem.GetAlreadySendNum(RequestInt32("OrderID"), dataItem.ProductId, dataItem.Property);
                if (alreadySendNum > dataItem.Amount)
                {
                    alreadySendNum = dataItem.Amount;
                }
                box.Text = alreadySendNum.ToString();
                Label label = e.Item.FindControl("LabStocks") as Label;
                DropDownList list = e.Item.FindControl("DropProperty") as DropDownList;
                // The stock label reads a present's stock when the line has no table name, the
                // product stock when it has no property, and otherwise the stock for that
                // property.
                if (string.IsNullOrEmpty(dataItem.TableName))
                {
                    label.Text = DradeZo.SiteFactory.Bll.Shop.Present.GetPresentById(dataItem.ProductId).Stocks.ToString();
                }
                else if (string.IsNullOrEmpty(dataItem.Property))
                {
                    label.Text = DradeZo.SiteFactory.Bll.Shop.Product.GetProductById(dataItem.ProductId).Stocks.ToString();
                }
                else
                {
                    label.Text = DradeZo.SiteFactory.Bll.Shop.Product.GetStockByProperty(dataItem.ProductId, dataItem.Property).ToString();
                }
                TextBox returnNumBox = e.Item.FindControl("TxtReturnNum") as TextBox;
                int shippedNum = DataConverter.CLng(box.Text);
                RadioButtonList returnChoice = e.Item.FindControl("RdbReturn") as RadioButtonList;
                // When nothing was shipped, or the product lacks the Allowrenew character, the row
                // cannot be returned: the choice and the list are hidden and the quantity box is
                // disabled.
                if (shippedNum < 1 || !DradeZo.SiteFactory.Bll.Shop.Product.CharacterIsExists(dataItem.ProductCharacter, ProductCharacter.Allowrenew))
                {
                    returnChoice.Visible = false;
                    list.Visible = false;
                    returnNumBox.Enabled = false;
                }
                else if (!string.IsNullOrEmpty(dataItem.Property))
                {
                    // Lines with a property get the product's property list, preselected to the
                    // current property.
                    list.DataSource = DradeZo.SiteFactory.Bll.Shop.ProductData.GetProperties(dataItem.ProductId);
                    list.DataBind();
                    list.Text = dataItem.Property;
                }
                else
                {
                    list.Visible = false;
                }
                // The return box starts at the shipped count, so an untouched row counts as a full
                // return when saved.
                returnNumBox.Text = box.Text;
            }
        }

        /// <summary>
        /// In dialog mode the message shows with no return address; otherwise the given one is
        /// used.
        /// </summary>
        public override void WriteErrMsg(string errorMessage, string returnurl)
        {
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
        /// In dialog mode, after a success message, the script named by ReturnJs may be called on
        /// the parent window, followed by an alert, and the base message gets no return address.
        /// </summary>
        public override void WriteSuccessMsg(string successMessage, string returnurl)
        {
            string returnJs = RequestString("ReturnJs");
            if (RequestStringToLower("From") == "floatdivdialog")
            {
                // ReturnJs is added only after IsScriptName accepts it, because it is joined
                // straight into script text.
                if (!string.IsNullOrEmpty(returnJs) && IsScriptName(returnJs))
                {
                    // The message is run through JavaScriptStringEncode so quotes in it cannot end
                    // the single-quoted literal.
                    string script = "<script type='text/javascript'> parent." + returnJs + "(); alert('" + HttpUtility.JavaScriptStringEncode(successMessage) + "'); </script>";
                    base.Response.Write(script);
                }
                base.WriteSuccessMsg(successMessage, "");
            }
            else
            {
                base.WriteSuccessMsg(successMessage, returnurl);
            }
        }

        /// <summary>
        /// Accepts only letters, digits, '_', '$' and '.'. Example: "window.reloadList" passes, and
        /// "a();b" fails at '('. An empty name returns true, but the caller rejects empty names
        /// first.
        /// </summary>
        private static bool IsScriptName(string name)
        {
            foreach (char c in name)
            {
                if (!char.IsLetterOrDigit(c) && c != '_' && c != '$' && c != '.')
                {
                    return false;
                }
            }
            return true;
        }
    }
}
