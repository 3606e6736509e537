/*
 * Adds or subtracts points for users given as comma-separated IDs, and can log each change through
 * UserPointLog.Add.
 */
using System;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.Bll.UserManage
{
    /// <summary>
    /// 会员的点券：增减 PE_Users.UserPoint，明细记入点券记录（PE_UserPointLog，IncomePayOut 1 为收入，2 为支出）
    /// </summary>
    public class UserPoint : IEncourageStrategy<int>
    {
        /// <summary>
        /// 给会员增加点券（point 为负时扣除）；明细的录入者为当前管理员，不是管理员时为当前会员
        /// </summary>
        public bool IncreaseForUsers(string userIds, int point, string remark, bool isRecord, string memo)
        {
            bool success = true;
            foreach (string userId in userIds.Split(','))
            {
                UserInfo userInfo = Users.GetUserById(DataConverter.CLng(userId));
                // A failure marks the result false without stopping the loop or undoing changes
                // already made.
                if (userInfo.IsNull || !Users.AddPoint(point, userInfo.UserName))
                {
                    success = false;
                    continue;
                }
                if (isRecord)
                {
                    UserPointLogInfo log = new UserPointLogInfo();
                    log.UserName = userInfo.UserName;
                    // The amount is logged as an absolute value, with IncomePayOut giving the
                    // direction. For example, -20 is stored as Point 20 with IncomePayOut 2.
                    log.Point = Math.Abs(point);
                    log.IncomePayOut = point < 0 ? 2 : 1;
                    log.LogTime = DateTime.Now;
                    log.Remark = remark;
                    log.IP = PEContext.Current.UserHostAddress;
                    log.Inputer = PEContext.Current.Admin.AdminName ?? PEContext.Current.User.UserName;
                    log.Memo = memo;
                    UserPointLog.Add(log);
                }
            }
            return success;
        }
    }
}
