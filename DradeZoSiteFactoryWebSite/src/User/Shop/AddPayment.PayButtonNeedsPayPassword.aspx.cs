/*
 * Lets the current user pay an order from their account balance, within an overdraft limit taken
 * from their user purview. InitAddPayment, on first load, checks the OrderId query value, the
 * pay-password setup, the available funds and that the order belongs to the user. It then fills
 * the read-only fields, proposes an amount and stores the order in ViewState. BtnSave_Click
 * re-reads that order by id, clamps and validates the amount, pay password and funds, and on full
 * payment assigns unsold cards and sets the delivery status. Finally it adds the amount to the
 * order's receipt, deducts it from the balance, logs a bankroll entry and redirects to
 * ShowOrder.aspx.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Api;
using ICSharpCode.SharpZipLib.Zip;
using DradeZo.SiteFactory.Bll.CommonModel;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public partial class AddPayment : DynamicPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                
                Page.Title = BasePage.GetGlobalDynamicPage("User_Shop_AddPayment_Page");
               
                InitAddPayment();  
            }

        }
        private void InitAddPayment()
        {
            // A missing or non-positive OrderId sends the user back to OrderList.aspx.
            int orderId = BasePage.RequestInt32("OrderId");
            if (orderId <= 0)
            {
                WriteErrMsg(BasePage.GetGlobalDynamicPage("User_Shop_AddPayment_PointOrder"), BasePage.AppendUrl("OrderList.aspx"));
                return;
            }
            string AddOrder = BasePage.RequestString("AddOrder");
            string SuccessMsg = "";
            // An AddOrder value of success means the user arrived straight after placing the
            // order. The success text is then either shown on its own or inserted into later
            // messages.
            if (AddOrder == "success")
            {
                SuccessMsg = BasePage.GetGlobalDynamicPage("User_Shop_AddPayment_SuccessMsg");
            }
            ShopConfig ShopConfig = SiteConfig.ShopConfig;
            if (ShopConfig.EnablePartPay)
            {
                lblPartPayAge.Visible = true;
                // Shows the minimum share as a percent; for example, PartPayAge 30 gives the
                // resource text followed by 30%.
                lblPartPayAge.Text = BasePage.GetGlobalDynamicPage("User_Shop_AddPayment_PartPayAge") + ShopConfig.PartPayAge.ToString() + "%";
            }
            // BtnSave stays visible only when the shop requires a pay password and the user has
            // already set one.
            if (ShopConfig.IsPayPassword == false)
            {
                trPayPassword.Visible = false;
                BtnSave.Visible = false;
            }
            else
            {

                // A user with no pay password sees, instead of the password panel, a link to the
                // pay password page that opens in a new window.
                if (string.IsNullOrEmpty(PEContext.Current.User.UserInfo.PayPassword))
                {
                    panPayPassword.Visible = false;
                    LblHrefSetPayPassword.Text = "<a href='" + AppendUrl("../Info/PayPassword.aspx") + "' Target='_Blank'>" + BasePage.GetGlobalDynamicPage("User_Shop_AddPayment_PayPwd") + "</a>";
                    BtnSave.Visible = false;
                }
            }
            UserInfo curUserInfo = Bll.UserManage.Users.GetUsersByUserName(PEContext.Current.User.UserName);
            if (!curUserInfo.IsNull)
            {
                // Available funds are the balance plus the overdraft. For example, a balance of 0
                // with an overdraft of 0 triggers this error, and {$addOrderMsg} in the message is
                // replaced by the success text, which is empty unless AddOrder was success.
                decimal Overdraft = DataConverter.CDecimal(curUserInfo.UserPurview.Overdraft);
                if (curUserInfo.Balance + Overdraft <= 0)
                {
                    WriteErrMsg(BasePage.GetGlobalDynamicPage("User_Shop_AddPayment_ErrFoundMsg").Replace("{$addOrderMsg}", SuccessMsg), BasePage.AppendUrl("ShowOrder.aspx?OrderID=" + orderId));
                }
                OrderInfo orderInfo = Bll.Shop.Order.GetOrderById(orderId);
                // The order must exist and belong to the current user, with names compared
                // ignoring case.
                if (orderInfo.IsNull || !string.Equals(orderInfo.UserName, PEContext.Current.User.UserName, StringComparison.OrdinalIgnoreCase))
                {
                    WriteErrMsg(BasePage.GetGlobalDynamicPage("User_Shop_AddPayment_ErrNoFindOrder"), BasePage.AppendUrl("OrderList.aspx"));
                }
                else if (orderInfo.MoneyTotal <= orderInfo.MoneyReceipt)
                {
                    if (AddOrder == "success")
                    {
                        WriteSuccessMsg(SuccessMsg, BasePage.AppendUrl("ShowOrder.aspx?OrderID=" + orderId));
                    }
                    else
                    {
                        WriteErrMsg(BasePage.GetGlobalDynamicPage("User_Shop_AddPayment_MsgPayoff"), BasePage.AppendUrl("ShowOrder.aspx?OrderID=" + orderId));
                    }
                }
                // BtnSave_Click reads the order id back from this ViewState entry, so OrderInfo
                // must be serializable for ViewState to hold it.
                ViewState["OrderInfo"] = orderInfo;
                // The suggested amount is the outstanding sum capped at the balance: a total of
                // 100 with 30 received and a balance of 50 gives 70, capped to 50.
                decimal MoneyDeference = orderInfo.MoneyTotal - orderInfo.MoneyReceipt;
                if (curUserInfo.Balance <= MoneyDeference)
                {
                    MoneyDeference = curUserInfo.Balance;
                }
                TxtUserName.Text = orderInfo.UserName;
                TxtClientName.Text = orderInfo.ClientName;
                TxtBalance.Text = curUserInfo.Balance.ToString("0.00");
                TxtOverdraft.Text = Overdraft.ToString("0.00");
                TxtOrderNum.Text = orderInfo.OrderNum;
                TxtMoneyTotal.Text = orderInfo.MoneyTotal.ToString("0.00");
                TxtMoneyReceipt.Text = orderInfo.MoneyReceipt.ToString("0.00");
                // If the balance is zero or negative, the suggestion becomes the order total
                // instead; BtnSave_Click later cuts any amount down to the outstanding sum.
                TxtMoney.Text = MoneyDeference > 0 ? MoneyDeference.ToString("0.00") : orderInfo.MoneyTotal.ToString("0.00");
                if (!SiteConfig.ShopConfig.EnablePartPay)
                {
                    // Without part payment, the funds must cover the whole outstanding sum. For
                    // example, a balance of 20 plus an overdraft of 10 against 40 outstanding
                    // disables the button and shows the message.
                    if (curUserInfo.Balance + Overdraft < (orderInfo.MoneyTotal - orderInfo.MoneyReceipt))
                    {
                        BtnSave.Enabled = false;
                        LabMessage.Text = BasePage.GetGlobalDynamicPage("User_Shop_AddPayment_ErrPayMsg");
                    }
                }
            }
        }
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                decimal PayMoney = DataConverter.CDecimal(TxtMoney.Text);
                ShopConfig ShopConfig = SiteConfig.ShopConfig;
                // The order is re-read by the id kept in ViewState, so its totals include any
                // payments made since the page was shown.
                OrderInfo orderInfo = Bll.Shop.Order.GetOrderById(((OrderInfo) ViewState["OrderInfo"]).OrderId);
                if (orderInfo.MoneyTotal <= orderInfo.MoneyReceipt)
                {
                    WriteErrMsg(BasePage.GetGlobalDynamicPage("User_Shop_AddPayment_MsgPayoff"), BasePage.AppendUrl("ShowOrder.aspx?OrderID=" + orderInfo.OrderId));
                }
                // An amount above the outstanding sum is cut down to it: with 70 outstanding and
                // 100 typed, 70 is paid.
                if (PayMoney > orderInfo.MoneyTotal - orderInfo.MoneyReceipt)
                {
                    PayMoney = orderInfo.MoneyTotal - orderInfo.MoneyReceipt;
                }

                if (PayMoney <= 0)
                {
                    WriteErrMsg(BasePage.GetGlobalDynamicPage("User_Shop_AddPayment_PayMoney"));
                }
                UserInfo UserInfo = Bll.UserManage.Users.GetUsersByUserName(PEContext.Current.User.UserName);
                if (SiteConfig.ShopConfig.IsPayPassword)
                {
                    if (string.IsNullOrEmpty(TxtPayPassword.Text))
                    {
                        WriteErrMsg(BasePage.GetGlobalDynamicPage("User_Shop_AddPayment_Password"));
                    }
                    // The stored pay password is compared with the MD5 of the trimmed input, so it
                    // must be kept in that same MD5 form.
                    if (StringHelper.MD5(TxtPayPassword.Text.Trim()) != UserInfo.PayPassword)
                    {
                        WriteErrMsg(BasePage.GetGlobalDynamicPage("User_Shop_AddPayment_ErrPwd"));
                    }
                }
                // This check counts the overdraft, so a payment may leave the balance below zero
                // by up to the overdraft limit.
                if (UserInfo.Balance + DataConverter.CDecimal(UserInfo.UserPurview.Overdraft) < PayMoney)
                {
                    WriteErrMsg(BasePage.GetGlobalDynamicPage("User_Shop_AddPayment_OverMoney"));
                }
                if (ShopConfig.EnablePartPay)                 //判断是否采用了订单的部分付款
                {
                    // With part payment on, an amount below PartPayAge percent of the order total
                    // is refused unless it settles the rest. For example, a total of 200 at 30
                    // percent sets a minimum of 60, yet paying the last 40 when 40 is outstanding
                    // is accepted.
                    if (PayMoney < (orderInfo.MoneyTotal*(Convert.ToDecimal(ShopConfig.PartPayAge.ToString())/100)) && PayMoney < orderInfo.MoneyTotal - orderInfo.MoneyReceipt)
                    {
                        WriteErrMsg(BasePage.GetGlobalDynamicPage("User_Shop_AddPayment_Subscription").Replace("{$PartPayAge}",ShopConfig.PartPayAge.ToString()));
                    }
                }
                // Only a payment that completes the order enables downloads, assigns cards and may
                // change the delivery status.
                if (orderInfo.MoneyReceipt + PayMoney >= orderInfo.MoneyTotal)
                {
                    bool IsExitsDownload = false;
                    bool IsExitsSendCard = false;
                    bool IsExitsDownloadCard = false;
                    bool IsExitsSendContent = false;
                     bool IsExitsUnCard = false;
                    orderInfo.EnableDownload = true;
                    IList<OrderItemInfo> list = OrderItem.GetInfoListByOrderId(orderInfo.OrderId);
                    bool IsCreateExpress = true;
                    int StockId = 0;
                    foreach (OrderItemInfo item in list)  //Gets order of information column .
                    {
                        #region 卡卷处理订单设置时调用
                        // For a card product with no card yet linked to this item, unsold cards
                        // for the item's amount are fetched and each returned card is linked to
                        // the item. If fewer exist than needed, IsExitsUnCard is set and no cards
                        // are linked.
                        if (Product.CharacterIsExists(item.ProductCharacter, ProductCharacter.SendCard))
                        {
                            CardInfo cardInfo = Cards.GetCardByOrderItemId(item.ProductId, item.TableName, item.ItemId);
                            if (cardInfo.IsNull)
                            {
                                IList<CardInfo> listCard = Cards.GetUnsoldCard(item.TableName, item.ProductId, item.Amount);
                                if (listCard.Count >= item.Amount)
                                {
                                    foreach (CardInfo info in listCard)
                                    {
                                        info.OrderItemId = item.ItemId;
                                        Cards.Update(info);
                                    }
                                    // The first item that receives cards picks the stock id shared
                                    // by every stock item of this payment. Clearing
                                    // IsCreateExpress also tells the code below to add a stock
                                    // record.
                                    if (IsCreateExpress)
                                    {
                                        StockId = StockManage.GetMaxId() + 1;
                                        IsCreateExpress = false;
                                    }
                                    Order.AddStockItemBySendCard(StockId, item);
                                }
                                else
                                {
                                    IsExitsUnCard = true;
                                }
                            }
                            // This flag is set for every card product, whether its cards were just
                            // assigned or were already linked.
                            IsExitsSendCard = true;
                        }
                        #endregion
                        if (Product.CharacterIsExists(item.ProductCharacter, ProductCharacter.Download))
                        {
                            IsExitsDownload = true;
                        }
                        if (Product.CharacterIsExists(item.ProductCharacter, ProductCharacter.DownloadCard))
                        {
                            IsExitsDownloadCard = true;
                        }
                        if (Product.CharacterIsExists(item.ProductCharacter, ProductCharacter.Content))
                        {
                            IsExitsSendContent = true;
                        }
                    }
                    if (!IsCreateExpress)
                    {
                        StockManage.Add(new StockInfo()
                        {
                            Inputer = PEContext.Current.Admin.AdminName,
                            InputTime = DateTime.Now,
                            Remark = BasePage.GetGlobalDynamicPage("User_Shop_AddPayment_StockInfoRemark"),
                            StockId = StockManage.GetMaxId() + 1,
                            StockNum = StockItem.GetShipmentNum(),
                            StockType = StockType.Output
                        });
                    }
                    // The order counts as shipped when it has no download products and no card
                    // product ran short of cards.
                    if (!IsExitsDownload && !IsExitsUnCard)
                    {
                        orderInfo.DeliverStatus = DeliverStatus.Shipmentted;
                    }
                    // An order with content products and no download, download-card or card
                    // products goes straight to ConfirmReceipt, replacing any shipped status set
                    // just above.
                    if (IsExitsSendContent && (!IsExitsDownload && !IsExitsDownloadCard && !IsExitsSendCard))
                    {
                        orderInfo.DeliverStatus = DeliverStatus.ConfirmReceipt;
                    }
                }
                else
                {
                    // A payment that leaves money outstanding is refused when part payment is off.
                    if (!ShopConfig.EnablePartPay)
                    {
                        WriteErrMsg(BasePage.GetGlobalDynamicPage("User_Shop_AddPayment_ErrClose"));
                    }
                }
                orderInfo.MoneyReceipt += PayMoney;
                // The status only moves forward: any status below Confirm is raised to Confirm,
                // and higher ones stay as they are.
                if (orderInfo.Status < OrderStatus.Confirm)
                {
                    orderInfo.Status = OrderStatus.Confirm;
                }
                // The order, the user's balance and the bankroll log are written by three separate
                // calls, in that order.
                Order.Update(orderInfo);
                UserInfo.Balance -= PayMoney;
                Bll.UserManage.Users.Update(UserInfo);
                // The log entry records the payment as a negative amount; for example, paying 50
                // is stored as -50 for this order and client.
                Bll.Accessories.BankrollItem.Add(new BankrollItemInfo()
                {
                    Inputer = "System",
                    UserName = PEContext.Current.User.UserName,
                    ClientId = orderInfo.ClientId,
                    Money = -1 * Math.Abs(PayMoney),
                    MoneyType = 4,
                    CurrencyType = 1,
                    OrderId = orderInfo.OrderId,
                    Remark = BasePage.GetGlobalDynamicPage("User_Shop_AddPayment_Remark").Replace("{$OrderNum}", orderInfo.OrderNum),
                    DateAndTime = DateTime.Now,
                    LogTime=DateTime.Now
                });

                // After saving, the user is sent to the order's detail page.
                BasePage.ResponseRedirect(BasePage.AppendUrl("ShowOrder.aspx?OrderId=" + orderInfo.OrderId.ToString()));

            }
        }
    }
}
