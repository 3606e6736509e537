/*
 * Redeems a recharge card for the signed-in member and credits its value to that member's account.
 * Page_Load checks the member's purview on every request, and on first load it puts the member's
 * record into showUserInfo. BtnSave_Click then looks up the card by number and encoded password
 * and checks its type, owner and expiry. It applies the card according to its ValidUnit: points,
 * days, balance or a group move. It builds a receipt message as it goes and marks the card as used
 * only when the credit call reports success. The static RechargeLock serializes redemptions across
 * all requests in the process.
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
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.UserManage;
 
namespace DradeZo.SiteFactory.WebSite.User.Info
{
    public partial class Recharge : DynamicPage
    {
        /// <summary>
        /// Static, so one lock object is shared by every request in the application domain, which
        /// keeps the lookup, credit and card update from running concurrently for two submissions.
        /// </summary>
        private static readonly object RechargeLock = new object();

        /// <summary>
        /// Runs on every request, postbacks included, so the purview check is repeated before any
        /// button handler runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UserPurviewInfo currentUserPurview = PEContext.Current.User.PurviewInfo;
            // Requires the CheckCode.会员积分增值操作 purview from the current user's PurviewInfo;
            // otherwise the localized purview error is written.
            if (!UserPermissions.CheckPurview(CheckCode.会员积分增值操作, currentUserPurview))
            {
                WriteErrMsg(GetGlobalDynamicPage("User_Info_Rechange_ErrorPurview"));
            }

            // Sets the title and loads the member record only on the first request; BtnSave_Click
            // later reads the record back from showUserInfo.UserInfo.
            if (!IsPostBack)
            {
                Page.Title =GetGlobalDynamicPage("User_Info_Recharge_Page");
                showUserInfo.UserInfo = Users.GetUsersByUserName(PEContext.Current.User.UserName);
            }
        }

        /// <summary>
        /// Runs the whole redemption inside RechargeLock, and only when page validation has passed.
        /// </summary>
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            lock (RechargeLock)
            {
                // The password is Base64-encoded before the lookup, so the card store is matched
                // against the encoded form; the card number is trimmed, but the password is not.
                string PasswordEncryption = StringHelper.Base64StringEncode(TxtPassword.Text);
				CardInfo cardInfo = Cards.GetCardByNumAndPassword(TxtCardNum.Text.Trim(), PasswordEncryption);
                // A card must exist, be of type 充值卡类型.会员卡类型, have no recorded UserName and not be
                // expired; each failure writes its own localized message.
                if (cardInfo.IsNull)
                {
                    WriteErrMsg(GetGlobalDynamicPage("User_Info_Recharge_ErrMsg"));
                }
                else
                {
                    if (cardInfo.CardType != (int)充值卡类型.会员卡类型)
                    {
                        WriteErrMsg(GetGlobalDynamicPage("User_Info_Recharge_ErrCard"));
                    }
                    if (!string.IsNullOrEmpty(cardInfo.UserName))
                    {
                        WriteErrMsg(GetGlobalDynamicPage("User_Info_Recharge_ErrAleadyused"));
                    }
                    // Only an EndDate strictly before today fails, so a card whose EndDate is
                    // today still passes.
                    if (cardInfo.EndDate < DateTime.Today)
                    {
                        WriteErrMsg(GetGlobalDynamicPage("User_Info_Recharge_ErrAbate").Replace("{$EndDate}",
                                                                                           cardInfo.EndDate.ToString(
                                                                                               "yyyy-MM-dd")));
                    }
                }
                // The member being credited is the one held by showUserInfo, not one re-read from
                // PEContext.
                UserInfo info = showUserInfo.UserInfo;
                bool res = false;
                string group = string.Empty;
                var sb = new System.Text.StringBuilder();
                sb.Append(GetGlobalDynamicPage("User_Info_Recharge_SuccessMsg"));
                // For 升级为 cards, ValidNum holds a user group id; the group name is fetched here so
                // the header and the 升级为 case below can both show it.
                if (cardInfo.ValidUnit == (int) 充值卡时间单位.升级为)
                {
                    group = UserGroups.GetUserGroupById(cardInfo.ValidNum).GroupName;
                    sb.Append(GetGlobalDynamicPage("User_Info_Recharge_UpgradeMsg").Replace("{$groupName}", group));
                }
                sb.Append(GetGlobalDynamicPage("User_Info_Recharge_CardNum").Replace("{$CardNum}", cardInfo.CardNum));
                sb.Append(GetGlobalDynamicPage("User_Info_Recharge_Money").Replace("{$Money}", cardInfo.Money.ToString("N2")));
                sb.Append(GetGlobalDynamicPage("User_Info_Recharge_EndDate").Replace("{$EndDate}",
                                                                                cardInfo.EndDate.ToString("yyyy-MM-dd")));

                // Chooses the credit strategy by ValidUnit; for any value not listed, res stays
                // false and the failure message is shown.
                switch (cardInfo.ValidUnit)
                {
                        //积分
                    case (int) 充值卡时间单位.积分:
                        sb.Append(GetGlobalDynamicPage("User_Info_Recharge_ValidNum")
                                      .Replace("{$ValidNum}", cardInfo.ValidNum.ToString())
                                      .Replace("{$GetValidUnitType}", Cards.GetValidUnitType(cardInfo.ValidUnit)));
                        sb.Append(GetGlobalDynamicPage("User_Info_Recharge_PrevenientPoint")
                                      .Replace("{$PointName}", SiteConfig.UserConfig.PointName)
                                      .Replace("{$UserPoint}", info.UserPoint.ToString()));
                        IEncourageStrategy<int> point = new UserPoint();
                        res = point.IncreaseForUsers(info.UserId.ToString(), cardInfo.ValidNum,
                                                     GetGlobalDynamicPage("User_Info_Recharge_CardNum2")
                                                         .Replace("{$CardNum}", cardInfo.CardNum), true, "");
                        // The new total shown to the member is computed locally as UserPoint plus
                        // ValidNum; it is not read back after the increase.
                        sb.Append(GetGlobalDynamicPage("User_Info_Recharge_PointNum")
                                      .Replace("{$PointName}", SiteConfig.UserConfig.PointName)
                                      .Replace("{$PointNum}", (info.UserPoint + cardInfo.ValidNum).ToString()));
                        break;
                        //天  月 年
                    case (int) 充值卡时间单位.天:
                    case (int) 充值卡时间单位.月:
                    case (int) 充值卡时间单位.年:
                        {
                            sb.Append(GetGlobalDynamicPage("User_Info_Recharge_ValidNumType")
                                          .Replace("{$ValidNum}", cardInfo.ValidNum.ToString())
                                          .Replace("{$GetValidUnitType}", Cards.GetValidUnitType(cardInfo.ValidUnit)));
                            // Days left on the membership, measured from today to the date part of
                            // EndTime; for example, an EndTime ten days ahead gives 10, and one
                            // three days past gives -3.
                            TimeSpan ts = DataConverter.CDate(info.EndTime).Date - DateTime.Today.Date;
                            double TotalDays = ts.TotalDays;
                            // The card value is converted to days: months count as 30 days and
                            // years as 365, so ValidNum 2 with 月 becomes 60, while 天 is used
                            // unchanged.
                            int dateTime = cardInfo.ValidNum;
                            IEncourageStrategy<int> date = new UserDate();
                            switch (cardInfo.ValidUnit)
                            {
                                case (int) 充值卡时间单位.月:
                                    dateTime *= 30;
                                    break;
                                case (int) 充值卡时间单位.年:
                                    dateTime *= 365;
                                    break;
                            }
                            // The credit call is the same in both branches; only the receipt text
                            // differs. With 10 days left and 60 added, the message shows 70. For
                            // an expired period, it shows how many days ago it ended and a period
                            // starting today.
                            if (TotalDays > 0)
                            {
                                sb.Append(GetGlobalDynamicPage("User_Info_Recharge_PrevenientValidNum")
                                              .Replace("{$validNum}", TotalDays.ToString()));
                                res = date.IncreaseForUsers(info.UserId.ToString(), dateTime,
                                                            GetGlobalDynamicPage("User_Info_Recharge_CardNum2")
                                                                .Replace("{$CardNum}", cardInfo.CardNum), true, "");
                                sb.Append(GetGlobalDynamicPage("User_Info_Recharge_ValidNumDate")
                                              .Replace("{$validNumDate}", (TotalDays + dateTime).ToString()));
                            }
                            else
                            {
                                sb.Append(GetGlobalDynamicPage("User_Info_Recharge_Abs")
                                              .Replace("{$Abs}", Math.Abs(TotalDays).ToString()));
                                res = date.IncreaseForUsers(info.UserId.ToString(), dateTime,
                                                            GetGlobalDynamicPage("User_Info_Recharge_CardNum2")
                                                                .Replace("{$CardNum}", cardInfo.CardNum), true, "");
                                sb.Append(GetGlobalDynamicPage("User_Info_Recharge_Period")
                                              .Replace("{$date}", dateTime.ToString())
                                              .Replace("{$Today}", (DateTime.Today.ToString("yyyy-MM-dd"))));
                            }
                            break;
                        }
                        //余额
                    case (int) 充值卡时间单位.余额:
                        sb.Append(GetGlobalDynamicPage("User_Info_Recharge_Fund")
                                      .Replace("{$ValidNum}", cardInfo.ValidNum.ToString())
                                      .Replace("{$GetValidUnitType}", Cards.GetValidUnitType(cardInfo.ValidUnit)));
                        sb.Append(GetGlobalDynamicPage("User_Info_Recharge_Balance").Replace("{$Balance}", info.Balance.ToString("N2")));
                        // Balance credits use the decimal strategy; the integer ValidNum is
                        // widened to decimal for the call and for the displayed new balance.
                        IEncourageStrategy<decimal> money = new UserMoney();
                        res = money.IncreaseForUsers(info.UserId.ToString(), cardInfo.ValidNum,
                                                     GetGlobalDynamicPage("User_Info_Recharge_CardNum2")
                                                         .Replace("{$CardNum}", cardInfo.CardNum), true, "");
                        sb.Append(GetGlobalDynamicPage("User_Info_Recharge_BalanceValidNum")
                                      .Replace("{$BalanceValidNum}", (info.Balance + cardInfo.ValidNum).ToString("N2")));
                        break;
                        //升级为
                    case (int) 充值卡时间单位.升级为:
                        sb.Append(GetGlobalDynamicPage("User_Info_Recharge_GroupName").Replace("{$groupName}", group));
                        // Moves the member into the group whose id is ValidNum; its boolean result
                        // decides whether the card is consumed.
                        res = Users.MoveByUserName(info.UserName, cardInfo.ValidNum);
                        break;
                }
                // The card is marked as used, with UserName and UseTime set and then saved, only
                // after a successful credit. Setting UserName is what makes the already-used check
                // reject this card on a later attempt.
                if (res)
                {
                    cardInfo.UserName = info.UserName;
                    cardInfo.UseTime = DateTime.Now;
                    Cards.Update(cardInfo);
                    WriteSuccessMsg(sb.ToString(), AppendUrl("Recharge.aspx"));
                }
                else
                {
                    // Any failed credit, or an unhandled ValidUnit, ends here, and the card is
                    // left unused.
                    WriteErrMsg(GetGlobalDynamicPage("User_Info_Recharge_ErrMsgFund"));
                }
            }
        }
    }
}
