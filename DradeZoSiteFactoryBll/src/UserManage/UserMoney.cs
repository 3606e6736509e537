/*
 * Adds to or subtracts from user balances for a comma-separated list of IDs, one user at a time.
 * It can write a fund item for each changed user through BankrollItem.Add.
 */
using System;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.Bll.UserManage
{
    /// <summary>
    /// 会员的资金：增减 PE_Users.Balance，明细记入资金明细（PE_BankrollItem，MoneyType 4 资金余额，Money 为负即支出）
    /// </summary>
    public class UserMoney : IEncourageStrategy<decimal>
    {
        /// <summary>
        /// 给会员增加资金（money 为负时扣除）；明细的录入者为当前管理员，不是管理员时为当前会员
        /// </summary>
        public bool IncreaseForUsers(string userIds, decimal money, string remark, bool isRecord, string memo)
        {
            bool success = true;
            foreach (string userId in userIds.Split(','))
            {
                UserInfo userInfo = Users.GetUserById(DataConverter.CLng(userId));
                // A missing user or a failed AddBalance makes the result false and skips the
                // record. Later IDs are still processed, and earlier changes stay.
                if (userInfo.IsNull || !Users.AddBalance(money, userInfo.UserName))
                {
                    success = false;
                    continue;
                }
                if (isRecord)
                {
                    BankrollItemInfo item = new BankrollItemInfo();
                    item.UserName = userInfo.UserName;
                    item.ClientId = userInfo.ClientId;
                    // Unlike the point and validity logs, the amount stays signed, so a deduction
                    // of 50 is stored as -50.
                    item.Money = money;
                    item.MoneyType = 4;
                    item.CurrencyType = 1;
                    // DateAndTime and LogTime both get the current time.
                    item.DateAndTime = DateTime.Now;
                    item.LogTime = DateTime.Now;
                    item.Remark = remark;
                    item.Memo = memo;
                    item.IP = PEContext.Current.UserHostAddress;
                    // Falls back to the current user's name when the admin name is null.
                    item.Inputer = PEContext.Current.Admin.AdminName ?? PEContext.Current.User.UserName;
                    BankrollItem.Add(item);
                }
            }
            return success;
        }
    }
}
