/*
 * Redeems a card for the signed-in user: on a valid post it finds the card by trimmed number and
 * Base64-encoded password, checks it, then applies its value by ValidUnit: 0 adds points, 1 to 3
 * extend the validity period, 4 adds to the balance and 5 moves the user into group ValidNum. A
 * message with before and after figures is built up as it goes. When that call succeeds, the card
 * is stamped with the user name and time, saved, and the user is sent on.
 */
using System;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.User.Info
{
	public partial class Recharge : UserPage
	{
		/// <summary>
		/// Static, so one lock object is shared by every request in the worker process; redemptions
		/// run one at a time, which keeps the unused-card check and the Cards.Update that marks the
		/// card used from interleaving between two submissions.
		/// </summary>
		private static readonly object RechargeLock = new object();

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
                Page.Title = Resources.DynamicPageResources.User_Info_Recharge_Page;
				// BtnSave_Click later reads the user back from this control instead of reloading
				// it.
				showUserInfo.UserInfo = Users.GetUsersByUserName(PEContext.Current.User.UserName);
			}
		}

		protected void BtnSave_Click(object sender, EventArgs e)
		{
			if (IsValid)
			lock (RechargeLock)
			{
				// Only the number is trimmed; the password is compared in its Base64 form.
				var password = StringHelper.Base64StringEncode(TxtPassword.Text);
				var card = Cards.GetCardByNumAndPassword(TxtCardNum.Text.Trim(), password);
                if (card.IsNull) WriteErrMsg(Resources.DynamicPageResources.User_Info_Recharge_ErrMsg);
				else
				{
					// A card passes these checks only with type 0, no user name recorded, and an
					// end date of today or later.
					if (card.CardType != 0) WriteErrMsg(Resources.DynamicPageResources.User_Info_Recharge_ErrCard);
					if (!String.IsNullOrEmpty(card.UserName)) WriteErrMsg(Resources.DynamicPageResources.User_Info_Recharge_ErrAleadyused);
					if (card.EndDate < DateTime.Today) WriteErrMsg(Resources.DynamicPageResources.User_Info_Recharge_ErrAbate.Replace("{$EndDate}", card.EndDate.ToString("yyyy-MM-dd")));
				}
				UserInfo user = showUserInfo.UserInfo;
				bool result = false;
				string userGroupName = String.Empty;
				var sb = new StringBuilder();
                sb.Append(Resources.DynamicPageResources.User_Info_Recharge_SuccessMsg);
				// For a group card ValidNum holds the group id; the name is fetched here so both
				// the upgrade line and case 5 can show it.
				if (card.ValidUnit == 5)
				{
					userGroupName = UserGroups.GetUserGroupById(card.ValidNum).GroupName;
                    sb.Append(Resources.DynamicPageResources.User_Info_Recharge_UpgradeMsg.Replace("{$groupName}", userGroupName));
				}
                sb.Append(Resources.DynamicPageResources.User_Info_Recharge_CardNum.Replace("{$CardNum}", card.CardNum));
                sb.Append(Resources.DynamicPageResources.User_Info_Recharge_Money.Replace("{$Money}", card.Money.ToString("N2")));
                sb.Append(Resources.DynamicPageResources.User_Info_Recharge_EndDate.Replace("{$EndDate}", card.EndDate.ToString("yyyy-MM-dd")));
				switch (card.ValidUnit)
				{
					case 0:
                        sb.Append(Resources.DynamicPageResources.User_Info_Recharge_ValidNum.Replace("{$ValidNum}", card.ValidNum.ToString()).Replace("{$GetValidUnitType}", Cards.GetValidUnitType(card.ValidUnit)));
                        sb.Append(Resources.DynamicPageResources.User_Info_Recharge_PrevenientPoint.Replace("{$PointName}", SiteConfig.UserConfig.PointName).Replace("{$UserPoint}", user.UserPoint.ToString()));
						IEncourageStrategy<int> dceStint = new UserPoint();
						result = dceStint.IncreaseForUsers(user.UserId.ToString(), card.ValidNum,
                                                                 Resources.DynamicPageResources.User_Info_Recharge_CardNum2.Replace("{$CardNum}", card.CardNum), true, "");
                        // The new total is computed here, not re-read: 100 points plus a 50-point
                        // card shows 150.
                        sb.Append(Resources.DynamicPageResources.User_Info_Recharge_PointNum.Replace("{$PointName}", SiteConfig.UserConfig.PointName).Replace("{$PointNum}", (user.UserPoint + card.ValidNum).ToString()));
						break;
					case 1:
					case 2:
					case 3:
                        sb.Append(Resources.DynamicPageResources.User_Info_Recharge_ValidNumType.Replace("{$ValidNum}", card.ValidNum.ToString()).Replace("{$GetValidUnitType}", Cards.GetValidUnitType(card.ValidUnit)));
						// Remaining whole days on the account; an end date 10 days away with a
						// 2-month card adds 60 days and shows 70.
						var tsp = DataConverter.CDate(user.EndTime).Date - DateTime.Today.Date;
						var userDate = tsp.TotalDays;
						var ValidNumDate = card.ValidNum;
						IEncourageStrategy<int> dceDate = new UserDate();
						// Unit 1 is used as is; units 2 and 3 convert to days at 30 and 365 per
						// unit.
						switch (card.ValidUnit)
						{
							case 2:
								ValidNumDate *= 30;
								break;
							case 3:
								ValidNumDate *= 365;
								break;
						}
                        // Both branches make the same increase call and differ only in the
                        // message, which for a lapsed or same-day end shows the days overdue and a
                        // period counted from today.
                        if (userDate > 0.0)
                        {
                            sb.Append(Resources.DynamicPageResources.User_Info_Recharge_PrevenientValidNum.Replace("{$validNum}", userDate.ToString()));
							result = dceDate.IncreaseForUsers(user.UserId.ToString(), ValidNumDate, Resources.DynamicPageResources.User_Info_Recharge_CardNum2.Replace("{$CardNum}", card.CardNum), true, "");
							sb.Append(Resources.DynamicPageResources.User_Info_Recharge_ValidNumDate.Replace("{$validNumDate}", (userDate + ValidNumDate).ToString()));
						}
						else
						{
                            sb.Append(Resources.DynamicPageResources.User_Info_Recharge_Abs.Replace("{$Abs}", Math.Abs(userDate).ToString()));
							result = dceDate.IncreaseForUsers(user.UserId.ToString(), ValidNumDate, Resources.DynamicPageResources.User_Info_Recharge_CardNum2.Replace("{$CardNum}", card.CardNum), true, "");
                            sb.Append(Resources.DynamicPageResources.User_Info_Recharge_Period.Replace("{$date}", ValidNumDate.ToString()).Replace("{$Today}", DateTime.Today.ToString("yyyy-MM-dd")));
						}
						break;
					case 4:
                        sb.Append(Resources.DynamicPageResources.User_Info_Recharge_Fund.Replace("{$ValidNum}", card.ValidNum.ToString()).Replace("{$GetValidUnitType}", Cards.GetValidUnitType(card.ValidUnit)));
                        sb.Append(Resources.DynamicPageResources.User_Info_Recharge_Balance.Replace("{$Balance}", user.Balance.ToString("N2")));
						IEncourageStrategy<decimal> dceMoney = new UserMoney();
                        result = dceMoney.IncreaseForUsers(user.UserId.ToString(), card.ValidNum, Resources.DynamicPageResources.User_Info_Recharge_CardNum2.Replace("{$CardNum}", card.CardNum), true, "");
                        sb.Append(Resources.DynamicPageResources.User_Info_Recharge_BalanceValidNum.Replace("{$BalanceValidNum}", (user.Balance + card.ValidNum).ToString("N2")));
						break;
					case 5:
                        sb.Append(Resources.DynamicPageResources.User_Info_Recharge_GroupName.Replace("{$groupName}", userGroupName));
						result = Users.ChangeGroupByUserName(user.UserName, card.ValidNum);
						break;
				}

				// The card is marked used only after the increase or group change reports success.
				if (result)
				{
					card.UserName = user.UserName;
					card.UseTime = DateTime.Now;
					Cards.Update(card);
					// A group change sends the user to the login page; other cards return to the
					// card list.
					if (card.ValidUnit == 5)
                        WriteSuccessMsg(sb.ToString(), AppendUrl("../Login.aspx"));
					else
                        WriteSuccessMsg(sb.ToString(), AppendUrl("CardList.aspx"));
				}
                else WriteErrMsg(Resources.DynamicPageResources.User_Info_Recharge_ErrMsgFund);
			}
		}
	}
}
