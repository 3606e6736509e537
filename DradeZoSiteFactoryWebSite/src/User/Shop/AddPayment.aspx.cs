/*
 * Lets a signed-in member pay an order out of their prepaid account balance. On the first request,
 * Page_Load checks the order id from the query string, who owns the order, and the member's
 * balance plus overdraft limit. It then fills the read-only fields and a suggested amount, and
 * stores the order in ViewState. BtnSave_Click takes only the order id from ViewState and reloads
 * the order. It checks the amount, pay password and partial-pay rules, and when the payment
 * settles the order it assigns cards and sets the delivery status. It then raises the order's
 * received money, deducts the balance, writes history and a bankroll entry, and redirects to the
 * order page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;

using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.WebSite.Controls.Shop;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public class AddPayment : DynamicPage
    {
        protected DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected HtmlForm form1;
        protected Localize Localize1;
        protected Localize Localize2;
        protected TextBox TxtUserName;
        protected Localize Localize3;
        protected TextBox TxtClientName;
        protected Localize Localize4;
        protected TextBox TxtBalance;
        protected Localize Localize5;
        protected TextBox TxtOverdraft;
        protected Localize Localize6;
        protected Localize Localize7;
        protected TextBox TxtOrderNum;
        protected Localize Localize8;
        protected TextBox TxtMoneyTotal;
        protected Localize Localize9;
        protected TextBox TxtMoneyReceipt;
        protected Localize Localize10;
        protected TextBox TxtMoney;
        protected Localize Localize11;
        protected DradeZo.Framework.Controls.RegexValidator Vmoney;
        protected Localize Localize12;
        protected System.Web.UI.WebControls.Label lblPartPayAge;
        protected Localize Localize14;
        protected HtmlTableRow trPayPassword;
        protected Panel panPayPassword;
        protected Localize Localize15;
        protected TextBox TxtPayPassword;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblHrefSetPayPassword;
        protected System.Web.UI.WebControls.Button BtnSave;
        protected System.Web.UI.WebControls.Label LabMessage;

        /// <summary>
        /// Checks and form filling run only on the first request; on postback the controls keep
        /// their values and BtnSave_Click works from ViewState["OrderInfo"].
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Page.Title = GetGlobalDynamicPage("User_Shop_AddPayment_Page");

                int orderId = RequestInt32("OrderId");
                // Any order id of zero or less sends the member back to the order list.
                if (orderId <= 0)
                {
                    WriteErrMsg(GetGlobalDynamicPage("User_Shop_AddPayment_PointOrder"), "OrderList.aspx");
                    return;
                }
                // AddOrder=success marks a visit made straight after placing an order; its message
                // is then merged into later error or success texts through the {$addOrderMsg}
                // placeholder.
                string addOrder = RequestString("AddOrder");
                string addOrderMsg = "";//添加订单后的付款提示
                if (addOrder == "success")
                {
                    addOrderMsg = GetGlobalDynamicPage("User_Shop_AddPayment_SuccessMsg");
                }
                ShopConfig shopConfig = SiteConfig.ShopConfig;
                //是否允许使用分次付款
                if (shopConfig.EnablePartPay)
                {
                    lblPartPayAge.Visible = true;
                    // Shows the minimum share that must be paid; for example, a PartPayAge of 30
                    // yields the label text followed by "30%".
                    lblPartPayAge.Text = GetGlobalDynamicPage("User_Shop_AddPayment_PartPayAge")  + shopConfig.PartPayAge + "%";
                }
                // With pay passwords off, the whole password row is hidden. With them on but none
                // set, only the input panel and the save button are hidden, and a link to set a
                // password opens in a new window.
                if (shopConfig.IsPayPassword == false)
                {
                    trPayPassword.Visible = false;
                }
                else if (string.IsNullOrEmpty(PEContext.Current.User.UserInfo.PayPassword))
                {
                    panPayPassword.Visible = false;
                    LblHrefSetPayPassword.Text = "<a href='" + AppendUrl("../Info/PayPassword.aspx") + "' Target='_Blank'>" + GetGlobalDynamicPage("User_Shop_AddPayment_PayPwd") + "</a>";
                    BtnSave.Visible = false;

                }

                // Balance and overdraft limit come from a fresh lookup by user name; if that
                // lookup returns a null object, nothing below runs and the fields stay empty.
                UserInfo userInfo = Users.GetUsersByUserName(PEContext.Current.User.UserName);
                if (!userInfo.IsNull)
                {
                    decimal Overdraft = DataConverter.CDecimal(userInfo.UserPurview.Overdraft);//允许透支的额度
                    // Rejects the visit when balance plus overdraft is zero or less; for example,
                    // a balance of -20 with an overdraft of 20 gives 0 and is rejected.
                    if (userInfo.Balance + Overdraft <= 0)
                    {
                        WriteErrMsg(GetGlobalDynamicPage("User_Shop_AddPayment_ErrFoundMsg").Replace("{$addOrderMsg}", addOrderMsg), "ShowOrder.aspx?OrderID=" + orderId);
                    }

                    OrderInfo modelOrder = Order.GetOrderById(orderId);

                    // The owner match ignores case, so an order stored under "ABC" matches user
                    // "abc"; another member's order is reported as not found.
                    if (modelOrder.IsNull || !string.Equals(modelOrder.UserName, PEContext.Current.User.UserName, StringComparison.OrdinalIgnoreCase))
                    {
                        WriteErrMsg(GetGlobalDynamicPage("User_Shop_AddPayment_ErrNoFindOrder"), "OrderList.aspx");

                    }

                    else if (modelOrder.MoneyTotal <= modelOrder.MoneyReceipt)
                    {
                        // A fully paid order right after placing it is reported as success with
                        // the new-order message, not as an already-paid error.
                        if (addOrder == "success")
                        {
                            WriteSuccessMsg(addOrderMsg, AppendUrl("ShowOrder.aspx?OrderID=" + orderId));
                        }
                        else
                        {
                            WriteErrMsg(GetGlobalDynamicPage("User_Shop_AddPayment_MsgPayoff"), "ShowOrder.aspx?OrderID=" + orderId);
                        }
                    }
                    // Kept so the click handler can read the order id on postback.
                    ViewState["OrderInfo"] = modelOrder;

                    // Suggests the unpaid remainder capped at the balance: with a total of 100 and
                    // 30 received, the remainder is 70, so a balance of 50 suggests 50 and a
                    // balance of 80 suggests 70.
                    decimal payValue = modelOrder.MoneyTotal - modelOrder.MoneyReceipt;//按未支付金额来进行
                    //如果账户余额少于支付金额,则按账户余额来进行
                    if (userInfo.Balance <= payValue)
                    {
                        payValue = userInfo.Balance;
                    }

                    TxtUserName.Text = modelOrder.UserName;
                    TxtClientName.Text = modelOrder.ClientName;
                    TxtBalance.Text = userInfo.Balance.ToString("0.00");
                    TxtOverdraft.Text = Overdraft.ToString("0.00");
                    TxtOrderNum.Text = modelOrder.OrderNum;
                    TxtMoneyTotal.Text = modelOrder.MoneyTotal.ToString("0.00");
                    TxtMoneyReceipt.Text = modelOrder.MoneyReceipt.ToString("0.00");
                    // A suggestion of zero or less, such as for an empty or negative balance,
                    // falls back to showing the full order total.
                    TxtMoney.Text = payValue > 0 ? payValue.ToString("0.00") : modelOrder.MoneyTotal.ToString("0.00");

                    // Without partial pay, balance plus overdraft must cover the whole remainder;
                    // a remainder of 70 against a balance of 40 and an overdraft of 20 (total 60)
                    // disables saving and shows a message.
                    if (!SiteConfig.ShopConfig.EnablePartPay && userInfo.Balance + Overdraft < (modelOrder.MoneyTotal - modelOrder.MoneyReceipt))
                    {
                        BtnSave.Enabled = false;
                        LabMessage.Text = GetGlobalDynamicPage("User_Shop_AddPayment_ErrPayMsg");
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when the page validators pass. Checks come in order: positive amount, pay
        /// password, funds including overdraft, partial-pay minimum, then no more than the
        /// remainder. Delivery state is settled next, then the payment is recorded.
        /// </summary>
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                decimal shipMoney = DataConverter.CDecimal(TxtMoney.Text);
                ShopConfig shopConfig = SiteConfig.ShopConfig;
                // Only the id is taken from view state; the amounts come from a fresh load, so
                // receipts recorded since the page was shown are counted.
                OrderInfo modelOrder = Order.GetOrderById(((OrderInfo)ViewState["OrderInfo"]).OrderId);
                if (shipMoney <= 0)
                {
                    WriteErrMsg(GetGlobalDynamicPage("User_Shop_AddPayment_PayMoney"));
                }
                UserInfo userInfo = Users.GetUsersByUserName(PEContext.Current.User.UserName);
                if (SiteConfig.ShopConfig.IsPayPassword)
                {
                    if (string.IsNullOrEmpty(TxtPayPassword.Text))
                    {
                        WriteErrMsg(GetGlobalDynamicPage("User_Shop_AddPayment_Password"));
                    }
                    // The stored pay password is compared with the MD5 of the trimmed input, so
                    // leading or trailing spaces do not matter.
                    if (StringHelper.MD5(TxtPayPassword.Text.Trim()) != userInfo.PayPassword)
                    {
                        WriteErrMsg(GetGlobalDynamicPage("User_Shop_AddPayment_ErrPwd"));
                    }
                }
                // The funds check counts the overdraft limit, so the balance may end below zero.
                if (userInfo.Balance + DataConverter.CDecimal(userInfo.UserPurview.Overdraft) < shipMoney)
                {
                    WriteErrMsg(GetGlobalDynamicPage("User_Shop_AddPayment_OverMoney"));
                }
                if (shopConfig.EnablePartPay)
                {
                    // An amount under PartPayAge percent of the total is refused only if it is
                    // also under the remainder, which lets a small last instalment through; with a
                    // total of 200 at 30% the minimum is 60, yet paying 50 when 150 is received
                    // passes.
                    if (shipMoney < modelOrder.MoneyTotal * (Convert.ToDecimal(shopConfig.PartPayAge.ToString()) / 100) && shipMoney < modelOrder.MoneyTotal - modelOrder.MoneyReceipt)
                    {
                        WriteErrMsg(GetGlobalDynamicPage("User_Shop_AddPayment_Subscription").Replace("{$PartPayAge}", shopConfig.PartPayAge.ToString()));
                    }
                }
                // Overpaying is refused: the amount may not exceed the total minus what was
                // received.
                if (shipMoney > modelOrder.MoneyTotal - modelOrder.MoneyReceipt)
                {
                    WriteErrMsg(GetGlobalDynamicPage("User_Shop_AddPayment_PayMoney"));
                }

                // Delivery handling runs only when this payment settles the order; for example, a
                // total of 100 with 60 received and 40 paid now reaches 100 and enters here.
                if (modelOrder.MoneyReceipt + shipMoney >= modelOrder.MoneyTotal)
                {
                    //检查发货方式
                    bool isShip = false;//是否含有 实物
                    bool isVirtual = false;//是否含有 虚拟
                    bool enableDownload = false;//是否含有 下载
                    bool isSendCard = false;//是否含有卡
                    bool isNoStock = false;//卡是否缺量
                    modelOrder.EnableDownload = true;
                    IList<OrderItemInfo> orderItemList = OrderItem.GetInfoListByOrderId(modelOrder.OrderId);

                    // isStock stays true until the first card item is filled. From then on, one
                    // StockId, one above the current maximum, is shared by the stock items of
                    // every card item in the order.
                    bool isStock = true;//是否不用生成出库
                    int StockId = 0;
                    foreach (OrderItemInfo modelOrderItem in orderItemList)
                    {
                        // Cards are assigned only to items that have none linked yet. If fewer
                        // unsold cards exist than the item amount, none are assigned and isNoStock
                        // keeps the order from counting as delivered.
                        if (Product.CharacterIsExists(modelOrderItem.ProductCharacter, ProductCharacter.SendCard))
                        {
                            //检查获取订单子项点卡
                            var orderItemCard = Cards.GetCardByOrderItemId(modelOrderItem.ProductId, modelOrderItem.TableName, modelOrderItem.ItemId);
                            //如果点卡未生成
                            if (orderItemCard.IsNull)
                            {
                                //查找未售的足够的已生成卡
                                IList<CardInfo> unsoldCardList = Cards.GetUnsoldCard(modelOrderItem.TableName, modelOrderItem.ProductId, modelOrderItem.Amount);
                                if (unsoldCardList.Count >= modelOrderItem.Amount)
                                {
                                    foreach (var card in unsoldCardList)
                                    {
                                        card.OrderItemId = modelOrderItem.ItemId;
                                        Cards.Update(card);
                                    }
                                    if (isStock)
                                    {
                                        StockId = StockManage.GetMaxId() + 1;
                                        isStock = false;
                                    }
                                    Order.AddStockItemBySendCard(StockId, modelOrderItem);
                                }
                                else
                                {
                                    isNoStock = true;
                                }

                            }
                            isSendCard = true;
                        }

                        if (Product.CharacterIsExists(modelOrderItem.ProductCharacter, ProductCharacter.Show))
                        {
                            isShip = true;
                        }
                        if (Product.CharacterIsExists(modelOrderItem.ProductCharacter, ProductCharacter.Virtual))
                        {
                            isVirtual = true;
                        }
                        if (Product.CharacterIsExists(modelOrderItem.ProductCharacter, ProductCharacter.Down))
                        {
                            enableDownload = true;
                        }
                    }
                    // When at least one card item was filled, one outbound stock record is added
                    // for them.
                    if (!isStock)
                    {
                        StockManage.Add(new StockInfo()
                        {
                            Inputer = PEContext.Current.Admin.AdminName,
                            InputTime = DateTime.Now,
                            Remark = GetGlobalDynamicPage("User_Shop_AddPayment_StockInfoRemark"),
                            StockId = StockManage.GetMaxId() + 1,
                            StockNum = StockItem.GetShipmentNum(),
                            StockType = StockType.Out
                        });
                    }

                    // Orders with no physical goods and no card shortage count as delivered at
                    // once; the next test then sets download-only orders, with no physical,
                    // virtual or card items, back to unshipped.
                    if (!isShip && !isNoStock)
                    {
                        modelOrder.DeliverStatus = DeliverStatus.Complete;
                    }
                    if (enableDownload && !isShip && !isVirtual && !isSendCard)
                    {
                        modelOrder.DeliverStatus = DeliverStatus.UnShipped;
                    }
                }
                else if (!shopConfig.EnablePartPay)
                {
                    // With partial pay off, a payment that leaves a remainder is refused; with it
                    // on, the payment simply adds to the received amount.
                    WriteErrMsg(GetGlobalDynamicPage("User_Shop_AddPayment_ErrClose"));
                }
                modelOrder.MoneyReceipt += shipMoney;
                // Status is raised to Payment only if it is lower, and is never lowered, so an
                // order already past that stage keeps its status.
                modelOrder.Status = modelOrder.Status < OrderStatus.Payment ? OrderStatus.Payment : modelOrder.Status;

                // The order is saved first, then the member's balance, then a bankroll entry that
                // records the payment as a negative amount.
                Order.Update(modelOrder);
                // The history entry uses the amount text as typed in TxtMoney, not the parsed
                // value.
                OrderHistory.AddOrderHistory(modelOrder.OrderNum, "使用预付款支付订单", "会员支出" + TxtMoney.Text + "元");
                // For example, a balance of 30 with an overdraft of 50 allows paying 70, which
                // leaves -40.
                userInfo.Balance = userInfo.Balance - shipMoney;

                //扣款
                Users.Update(userInfo);
                //资金流水
                BankrollItem.Add(new BankrollItemInfo()
                {
                    Inputer = "System",
                    UserName = PEContext.Current.User.UserName,
                    ClientId = modelOrder.ClientId,
                    Money = -Math.Abs(shipMoney),
                    MoneyType = 4,
                    CurrencyType = 1,
                    OrderId = modelOrder.OrderId,
                    Remark = GetGlobalDynamicPage("User_Shop_AddPayment_Remark").Replace("{$OrderNum}", modelOrder.OrderNum),
                    DateAndTime = DateTime.Now,
                    LogTime = DateTime.Now
                });

                // Redirects to the updated order, whether it is now fully or only partly paid.
                DynamicResponseRedirect("ShowOrder.aspx?OrderId=" + modelOrder.OrderId);
            }
        }


    }
}
