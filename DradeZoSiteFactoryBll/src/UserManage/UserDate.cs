/*
 * Extends or shortens user validity for a comma-separated list of IDs, one user at a time, and can
 * write a validity log entry for each changed user.
 */
using System;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.Bll.UserManage
{
    /// <summary>
    /// 会员的有效期：把 PE_Users.EndTime 延后若干天（已过期或没有截止时间时从今天算起），明细记入有效期记录（PE_UserValidLog，IncomePayOut 1 为增加，2 为扣除）
    /// </summary>
    public class UserDate : IEncourageStrategy<int>
    {
        /// <summary>
        /// 给会员增加有效天数（days 为负时扣除）；明细的录入者为当前管理员，不是管理员时为当前会员
        /// </summary>
        public bool IncreaseForUsers(string userIds, int days, string remark, bool isRecord, string memo)
        {
            bool success = true;
            // The string is split on commas without dropping empty entries. A failed user sets the
            // result to false, but the loop goes on and earlier changes stay.
            foreach (string userId in userIds.Split(','))
            {
                UserInfo userInfo = Users.GetUserById(DataConverter.CLng(userId));
                if (userInfo.IsNull)
                {
                    success = false;
                    continue;
                }
                // The base date is the current end time only if it lies in the future. For
                // example, an end time 10 days ahead plus 30 days gives 40 days from now, while an
                // expired or missing end time gives now plus 30.
                DateTime from = userInfo.EndTime.HasValue && userInfo.EndTime.Value > DateTime.Now ? userInfo.EndTime.Value : DateTime.Now;
                if (!Users.UpdateEndTime(from.AddDays(days), userInfo.UserName))
                {
                    success = false;
                    continue;
                }
                if (isRecord)
                {
                    UserValidLogInfo log = new UserValidLogInfo();
                    log.UserName = userInfo.UserName;
                    // The log stores size and direction separately, and days 0 is logged as an
                    // increase of 0.
                    log.ValidNum = Math.Abs(days);
                    log.IncomePayOut = days < 0 ? 2 : 1;
                    log.LogTime = DateTime.Now;
                    log.Remark = remark;
                    log.IP = PEContext.Current.UserHostAddress;
                    // When the admin name is null, the current user's name is used.
                    log.Inputer = PEContext.Current.Admin.AdminName ?? PEContext.Current.User.UserName;
                    log.Memo = memo;
                    UserValidLog.Add(log);
                }
            }
            return success;
        }
    }
}
