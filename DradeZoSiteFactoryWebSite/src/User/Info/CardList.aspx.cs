/*
 * Shows the signed-in user's purchased, unused cards in a grid and redeems a chosen card.
 * GetCardListInfo gathers the user's card orders, loads each order's cards and keeps only those
 * with an empty UserName. Page_Load binds that list, and RowCommand calls it again to check the
 * posted id, so the grid and the ownership check come from the same query. RowCommand applies the
 * card's value as points, days, funds or a group change, builds a message from resource templates,
 * and marks the card as used when the increase reports success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.Framework.Common;
using System.Collections;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.WebSite.User.Info
{
    public partial class CardList : UserPage
    {
        /// <summary>
        /// The grid is bound only on the first request, so a postback that raises RowCommand does
        /// not rebind the rows first.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Title = Resources.DynamicPageResources.User_Info_CardList_Page;
                EgvCardList.DataSource = GetCardListInfo();
                EgvCardList.DataBind();
            }
        }

        protected void EgvCardList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The data item is the CardListInfo built in GetCardListInfo, so CardType here is
                // the display text from Cards.GetCardType and not the numeric type.
                CardListInfo card = e.Row.DataItem as CardListInfo;
                LinkButton lb = (LinkButton)e.Row.FindControl("lbtnSubmit");
                // The Submit button is made visible only for rows whose card-type text equals this
                // literal; this handler never hides it for other rows.
                if (card.CardType == "本站充值卡")
                {
                    lb.Visible = true;
                }
            }
        }

        protected void EgvCardList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Submit")
            {
                int id = Convert.ToInt32(e.CommandArgument);
                // The list is rebuilt for the current user, so a posted id is accepted only if it
                // is one of that user's unused purchased cards.
                if (!GetCardListInfo().Any(item => item.CardID == id))
                {
                    WriteErrMsg(Resources.DynamicPageResources.User_Info_Recharge_ErrMsg);
                    return;
                }
                // The card is loaded by id and then looked up again by its number and stored
                // password, and IsNull on the second result decides whether it is treated as
                // found.
                CardInfo cardInfo = Cards.GetCardById(id);
                CardInfo card = Cards.GetCardByNumAndPassword(cardInfo.CardNum, cardInfo.Password);
                if (card.IsNull)
                {
                    WriteErrMsg(Resources.DynamicPageResources.User_Info_Recharge_ErrMsg);
                }
                else
                {
                    if (card.CardType != 0)
                    {
                        WriteErrMsg(Resources.DynamicPageResources.User_Info_Recharge_ErrCard);
                    }
                    if (!string.IsNullOrEmpty(card.UserName))
                    {
                        WriteErrMsg(Resources.DynamicPageResources.User_Info_Recharge_ErrAleadyused);
                    }
                    if (card.EndDate < DateTime.Today)
                    {
                        WriteErrMsg(Resources.DynamicPageResources.User_Info_Recharge_ErrAbate.Replace("{$EndDate}",card.EndDate.ToString("yyyy-MM-dd")));
                    }
                }
                // The user record is read once before the increase, and the "previous" and "new
                // total" figures below are computed from this snapshot plus the card value. For
                // example, 100 points plus a 50-point card shows 150.
                UserInfo userinfo = Users.GetUsersByUserName(PEContext.Current.User.UserName);
                bool isOk = false;
                string groupName = string.Empty;
                StringBuilder sb = new StringBuilder();
                sb.Append(Resources.DynamicPageResources.User_Info_Recharge_SuccessMsg);
                // The group name is read before the switch because both the upgrade line here and
                // case 5 below use it.
                if (card.ValidUnit == 5)
                {
                    groupName = UserGroups.GetUserGroupById(card.ValidNum).GroupName;
                    sb.Append(Resources.DynamicPageResources.User_Info_Recharge_UpgradeMsg.Replace("{$groupName}", groupName));
                }
                sb.Append(Resources.DynamicPageResources.User_Info_Recharge_CardNum.Replace("{$CardNum}", card.CardNum));
                sb.Append(Resources.DynamicPageResources.User_Info_Recharge_Money.Replace("{$Money}", card.Money.ToString("N2")));
                sb.Append(Resources.DynamicPageResources.User_Info_Recharge_EndDate.Replace("{$EndDate}", card.EndDate.ToString("yyyy-MM-dd")));
                // ValidUnit selects the effect: 0 adds points, 1 to 3 add time, 4 adds funds and 5
                // changes the group. Any other value leaves isOk false, which ends in the error
                // message at the bottom.
                switch (card.ValidUnit)
                {
                    case 0:// 点
                        sb.Append(Resources.DynamicPageResources.User_Info_Recharge_ValidNum.Replace("{$ValidNum}",card.ValidNum.ToString()).Replace("{$GetValidUnitType}",Cards.GetValidUnitType(card.ValidUnit)));
                        sb.Append(Resources.DynamicPageResources.User_Info_Recharge_PrevenientPoint.Replace("{$PointName}",SiteConfig.UserConfig.PointName).Replace("{$UserPoint}",userinfo.UserPoint.ToString()));
                        IEncourageStrategy<int> up = new UserPoint();
                        isOk = up.IncreaseForUsers(userinfo.UserId.ToString(), card.ValidNum, Resources.DynamicPageResources.User_Info_Recharge_CardNum2.Replace("{$CardNum}",card.CardNum), true, "");
                        sb.Append(Resources.DynamicPageResources.User_Info_Recharge_PointNum.Replace("{$PointName}", SiteConfig.UserConfig.PointName).Replace("{$PointNum}", (userinfo.UserPoint + card.ValidNum).ToString()));
                        break;
                    case 1:
                    case 2:
                    case 3://时间
                        sb.Append(Resources.DynamicPageResources.User_Info_Recharge_ValidNumType.Replace("{$ValidNum}",card.ValidNum.ToString()).Replace("{$GetValidUnitType}",Cards.GetValidUnitType(card.ValidUnit)));
                        // This is the number of whole days between today and the user's current
                        // EndTime. It is positive while time remains and zero or negative once
                        // expired. For example, an end date ten days ahead gives 10.
                        TimeSpan ts = DataConverter.CDate(userinfo.EndTime).Date - DateTime.Today.Date;
                        double validNum = ts.TotalDays;
                        int time = card.ValidNum;
                        // The card count is converted to days. Unit 2 multiplies it by 30, so 3
                        // becomes 90, and unit 3 multiplies it by 365. Unit 1 passes through
                        // unchanged.
                        switch (card.ValidUnit)
                        {
                            case 2:
                                time *= 30;
                                break;
                            case 3:
                                time *= 365;
                                break;
                        }

                        IEncourageStrategy<int> ud = new UserDate();
                        // With days remaining, the message shows the old count and the old count
                        // plus the added days, for example 10 + 90 = 100. Otherwise it shows how
                        // many days have passed since expiry and the added period counted from
                        // today.
                        if (validNum > 0)
                        {
                            sb.Append(Resources.DynamicPageResources.User_Info_Recharge_PrevenientValidNum.Replace("{$validNum}",validNum.ToString()));
                            isOk = ud.IncreaseForUsers(userinfo.UserId.ToString(), time, Resources.DynamicPageResources.User_Info_Recharge_CardNum2.Replace("{$CardNum}",card.CardNum), true, "");
                            sb.Append(Resources.DynamicPageResources.User_Info_Recharge_ValidNumDate.Replace("{$validNumDate}",(validNum + time).ToString()));
                        }
                        else
                        {
                            sb.Append(Resources.DynamicPageResources.User_Info_Recharge_Abs.Replace("{$Abs}",Math.Abs(validNum).ToString()));
                            isOk = ud.IncreaseForUsers(userinfo.UserId.ToString(), time, Resources.DynamicPageResources.User_Info_Recharge_CardNum2.Replace("{$CardNum}",card.CardNum), true, "");
                            sb.Append(Resources.DynamicPageResources.User_Info_Recharge_Period.Replace("{$date}",time.ToString()).Replace("{$Today}",DateTime.Today.ToString("yyyy-MM-dd")));
                        }

                        break;
                    case 4://资金
                        sb.Append(Resources.DynamicPageResources.User_Info_Recharge_Fund.Replace("{$ValidNum}",card.ValidNum.ToString()).Replace("{$GetValidUnitType}",Cards.GetValidUnitType(card.ValidUnit)));
                        sb.Append(Resources.DynamicPageResources.User_Info_Recharge_Balance.Replace("{$Balance}",userinfo.Balance.ToString("N2")));
                        IEncourageStrategy<decimal> um = new UserMoney();
                        // ValidNum is an int, so it converts implicitly to the decimal amount this
                        // strategy expects.
                        isOk = um.IncreaseForUsers(userinfo.UserId.ToString(), card.ValidNum, Resources.DynamicPageResources.User_Info_Recharge_CardNum2.Replace("{$CardNum}",card.CardNum), true, "");
                        sb.Append(Resources.DynamicPageResources.User_Info_Recharge_BalanceValidNum.Replace("{$BalanceValidNum}",(userinfo.Balance + card.ValidNum).ToString("N2")));
                        break;
                    case 5://用户组
                        sb.Append(Resources.DynamicPageResources.User_Info_Recharge_GroupName.Replace("{$groupName}",groupName));
                        // ValidNum holds the target group id here, the same id used to look up
                        // groupName above.
                        isOk = Users.ChangeGroupByUserName(userinfo.UserName, card.ValidNum);
                        break;
                }

                // The card is stamped with the user's name and use time only after a successful
                // increase. Because GetCardListInfo skips cards with a non-empty UserName, a
                // redeemed card drops out of the grid.
                if (isOk)
                {
                    card.UserName = userinfo.UserName;
                    card.UseTime = DateTime.Now;
                    Cards.Update(card);
                    // A group change sends the user to the login page, while every other
                    // successful redemption returns to this list.
                    if (card.ValidUnit == 5)
                    {
                        WriteSuccessMsg(sb.ToString(), AppendUrl("../Login.aspx"));
                        return;
                    }
                    WriteSuccessMsg(sb.ToString(), AppendUrl("CardList.aspx"));
                    return;
                }
                WriteErrMsg(Resources.DynamicPageResources.User_Info_Recharge_ErrMsgFund);
                return;
            }
        }

        /// <summary>
        /// The result lists the current user's card orders. Each order's cards are fetched by the
        /// order's table name, product id and order item id, and only cards with no UserName are
        /// kept. An empty order list yields an empty list.
        /// </summary>
        private IList<CardListInfo> GetCardListInfo()
        {
            IList<CardListInfo> list = new List<CardListInfo>();
            IList<UserOrderCommonInfo> orderList = Order.GetCardList(PEContext.Current.User.UserName);
            foreach (UserOrderCommonInfo order in orderList)
            {
               IList<CardInfo> infolist= Cards.GetCardList(order.TableName, order.ProductId, order.OrderItemId);
               foreach (CardInfo card in infolist)
               {
                   if (string.IsNullOrEmpty(card.UserName))
                   {
                       CardListInfo info = new CardListInfo();
                       info.CardID = card.CardId;
                       info.ProductName = order.ProductName;
                       info.CardType = Cards.GetCardType(card.CardType);
                       info.CardNum = card.CardNum;
                       // The stored password is Base64-decoded for display, while RowCommand
                       // passes the stored form straight to GetCardByNumAndPassword.
                       info.CardPassword = StringHelper.Base64StringDecode(card.Password);
                       info.Money = card.Money.ToString("N2");
                       info.Unit = GetCardKind(card.ValidNum, card.ValidUnit);
                       info.EndDate = card.EndDate.ToString("yyyy-MM-dd");
                       list.Add(info);
                   }
               }
            }
            return list;
          
        }

        /// <summary>
        /// For unit 5 the value is a group id, so the group's name is shown. Otherwise the number
        /// is concatenated with the unit text from Cards.GetValidUnitType, for example 30 followed
        /// by that text.
        /// </summary>
        private string GetCardKind(int validNum, int validUnit)
        {
            if (validUnit == 5)
            {
                return UserGroups.GetUserGroupById(validNum).GroupName;
            }
            return validNum + Cards.GetValidUnitType(validUnit);
        }
    }
}
