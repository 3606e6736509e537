/*
 * Handles members' requests to withdraw promotion commission. Add checks a requested amount
 * against the site's promotion settings and the member's balance before storing it. The balance is
 * order commission plus sign-up commission minus the amount GetAvailableCommission returns, so
 * this class depends on CommissionDetailManage and RegisterPromotionManage. GetAvailableBalance
 * applies the same minimum and unit settings to suggest how much may be requested. The remaining
 * methods pass listing, state-change and delete calls straight to the data layer.
 */
using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Promotion;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Promotion;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.Bll.Promotion
{
    /// <summary>
    /// ApplyGathering
    /// </summary>
    public sealed class ApplyGathering
    {
        /// <summary>
        /// Created once, when the class is first used, by the DataAccess factory, and shared by
        /// every call in this class. Each database call this class makes directly goes through it.
        /// </summary>
        private static readonly IApplyGathering dal = DataAccess.CreateApplyGathering();
        

        /// <summary>
        /// Has no state of its own. An instance is needed only for the non-static
        /// GetApplyGatheringInfoListByUserName overload that takes a date range.
        /// </summary>
        public ApplyGathering()
            
        {
            
        }

        #region 申请分销佣金

        /// <summary>
        /// 判断申请金额是否符合限制条件
        /// </summary>
        /// <returns></returns>
        public static bool Add(ApplyGatheringInfo applyGatheringInfo,out int msgCode)
        {

            // msgCode starts at 1 and is changed only on failure paths, so a stored request
            // returns true with msgCode 1. The failure codes are: 0 for a zero or too small
            // balance, 2 for below the minimum, 3 for not a whole multiple of the unit, and 4 for
            // a failed insert.
            bool blApplyOK=false;
            msgCode = 1;
            
            decimal currAmount = applyGatheringInfo.Amount;//当前输入申请金额

            //获取配置信息
            decimal minimumAmount = SiteConfig.PromotionConfig.MinimumAmount; //最低兑现金额
            // The settings are read on every call, so a change to the promotion configuration
            // applies to the next request.
            decimal unitAmount = SiteConfig.PromotionConfig.UnitAmount;//单位金额
            bool isEnabledUnitAmount = SiteConfig.PromotionConfig.IsEnabledUnitAmount;//是否启用单位金额

            // Balance is order commission plus sign-up commission, minus the amount already
            // approved or remitted. For example, 120 + 30 - 50 gives 100.
            decimal availableBalance = DataConverter.CDecimal(CommissionDetailManage.GetCommission(applyGatheringInfo.UserName) + RegisterPromotionManage.GetCommission(applyGatheringInfo.UserName)-GetAvailableCommission(applyGatheringInfo.UserName)); //获取用户可用余额

            // A zero balance is rejected with the same code 0 as an insufficient one. A negative
            // balance passes this test and is then handled by the balance comparison below.
            if (availableBalance != 0)
            {
                // The minimum is checked before the balance. An amount that is both below the
                // minimum and above the balance therefore reports 2, not 0.
                if (currAmount < minimumAmount)
                {
                    blApplyOK = false;
                    msgCode = 2;
                }
                else
                {
                    // Equality is allowed. With a balance of 100, a request of 100 goes on, while
                    // 100.01 returns false with code 0.
                    if (availableBalance >= currAmount)
                    {
                        if (isEnabledUnitAmount == true)
                        {
                            // Decimal remainder, so fractions count. With a unit of 50, a request
                            // of 150 is stored, while 120 or 50.5 gives code 3.
                            if ((currAmount % unitAmount) == 0)
                                ReturnAdd(applyGatheringInfo,ref msgCode, ref blApplyOK);
                            else
                            {
                                blApplyOK = false;
                                msgCode = 3;
                            }    
                        }
                        else
                        {
                            ReturnAdd(applyGatheringInfo,ref msgCode, ref blApplyOK);
                        }
                        
                    }
                    else
                    {
                        blApplyOK = false;
                        msgCode = 0;
                    }
                }
            }
            else
            {
                blApplyOK = false;
                msgCode = 0;
            }
            return blApplyOK;
        }

        /// <summary>
        /// Reports back through the caller's ref variables. On success it sets the flag to true and
        /// leaves msg as it was, which is 1 when called from Add. A failed insert sets msg to 4.
        /// </summary>
        private static void ReturnAdd(ApplyGatheringInfo applyGatheringInfo,ref int msg, ref bool bl)
        {
            if (dal.Add(applyGatheringInfo))
            {
                bl = true;
            }
            else
            {
                bl = false;
                msg = 4;
            }
        }
        /// <summary>
        /// 删除分销商提交的付款申请 Id 删除的ID isAll真假是全部更新
        /// </summary>
        public static bool Delete(string id, bool isAll)
        {
            // isAll is passed to the data layer unchanged together with the id string.
            return dal.Delete(id, isAll);
        }
        /// <summary> 获得数据总数 </summary>
        public static int GetTotalOfApplyGathering(string state, string sortType)
        {
            return dal.GetTotalOfApplyGathering();
        }
        /// <summary> 获得数据总数 </summary>
        public static int GetTotalOfApplyGathering(string state, string sortType, string keyWords)
        {
            return dal.GetTotalOfApplyGathering();
        }
        /// <summary>
        /// 获取某用户某时间段处理佣金申请历史记录数量
        /// </summary>
        /// <returns></returns>
        public static int GetTotalOfApplyGatheringByTime(string state, string userName, DateTime startDate, DateTime endDate)
        {
            return dal.GetTotalOfApplyGathering();
        }
        /// <summary>
        /// 获取佣金申请总数
        /// </summary>
        /// <returns></returns>
        public static int GetTotalOfApplyGathering()
        {
            return dal.GetTotalOfApplyGathering();
        }

        /// <summary>
        /// 获得所有的申请记录，按照自由查询查询
        /// </summary>
        public static IList<ApplyGatheringInfo> GetApplyGatheringInfoList(int startRowIndexId, int maxNumberRows, string state, int sortType, string keyWords)
        {
            return dal.GetApplyGatheringInfoList(startRowIndexId, maxNumberRows, state, sortType, keyWords);
        }

        /// <summary>
        /// 获得某用户所有的申请记录
        /// </summary>
        public static IList<ApplyGatheringInfo> GetApplyGatheringInfoListByUserName(string userName, int state, int startRowIndexId, int maxNumberRows)
        {
            return dal.GetApplyGatheringInfoListByUserName(userName, state, startRowIndexId, maxNumberRows);
        }

        /// <summary>
        ///  申请某状态返回相应的中文名称
        /// </summary>
        public static string GetState(int state)
        {
            // Maps the numeric state to its display text: -1 rejected, 0 pending approval, 1
            // approved awaiting payment, 2 remitted. Any other value falls to the default branch
            // and gets the same text as 0.
            string retrunState = "";
            switch (state)
            {
                case -1:
                    retrunState = "已拒绝";
                    break;
                case 0:
                    retrunState = "待审批";

                    break;
                case 1:
                    retrunState = "已审批待支付";
                    break;

                case 2:
                    retrunState = "已汇款";

                    break;
                default:
                    retrunState = "待审批";
                    break;
            }
            return retrunState;
        }
        
        /// <summary>
        /// 拒绝申请
        /// </summary>
        public static bool UpdateState(string id, int state)//拒绝申请
        {
            // The data layer takes the state first and the id second. false marks this as the
            // single-record form.
            return dal.UpdateState(state,id, false);
        }
        public static bool AllUpdateState(string id, int state)//批量处理
        {
            // Same call as UpdateState, but with true, which selects the batch form for the id
            // string.
            return dal.UpdateState(state,id, true);
        }
        /// <summary>
        /// 获取提取申请信息
        /// </summary>
        /// <param name="id">申请id</param>
        /// <returns>实体类</returns>
        public static ApplyGatheringInfo GetApplyGatheringInfoById(string id)
        {
            return dal.GetApplyGatheringInfoById(id);
        }

        /// <summary>
        /// 根据申请金额限制及总余额,获取可用余额 
        /// </summary>
        /// <param name="currentBalance">当前余额</param>
        /// <returns></returns>
        public static decimal GetAvailableBalance(decimal currentBalance)
        {
            // Returns the largest amount the settings allow for the given balance. The result is 0
            // when the balance is below the minimum. Otherwise it is never more than
            // currentBalance.
            decimal availableBalance=0;

            bool IsUnitAmount = SiteConfig.PromotionConfig.IsEnabledUnitAmount;
            decimal minimumAmount = Convert.ToDecimal(SiteConfig.PromotionConfig.MinimumAmount); //最低兑现金额
            decimal unitAmount = Convert.ToDecimal(SiteConfig.PromotionConfig.UnitAmount);//单位金额

            // A balance equal to the minimum is not cut to 0. For example, a minimum of 100 and a
            // balance of 100 go on to the unit rules.
            if (minimumAmount > currentBalance)
            {
                availableBalance = 0;
            }
            else
            {
                if (IsUnitAmount == true)
                {
                    // A balance that is already an exact multiple of the unit is returned whole.
                    // For example, 200 with a unit of 50 returns 200.
                    if (currentBalance % unitAmount == 0)
                        availableBalance = currentBalance;
                    else
                    {
                        // Counts up whole units until the next unit would reach or pass the
                        // balance, then keeps one unit fewer. With a unit of 50 and a balance of
                        // 230, the loop stops at i = 5 (250 ≥ 230) and returns 200.
                        for (int i = 1; true; i++)
                        {
                            if (unitAmount * i >= currentBalance)
                            {
                                availableBalance = unitAmount * (i - 1);
                                // If no whole unit fits, or the rounded amount falls below the
                                // minimum, the minimum is returned instead. With a minimum of 100,
                                // a unit of 300 and a balance of 250, i = 1 gives 0, so the result
                                // is 100. This is still within the balance, because the balance
                                // was already checked against the minimum.
                                if (availableBalance == 0 || availableBalance < minimumAmount)
                                {
                                    availableBalance = minimumAmount;
                                }
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Without unit rounding, the whole balance is available once it meets the
                    // minimum.
                    availableBalance = currentBalance;
                }
            }
            return availableBalance;
        }

        /// <summary>
        /// 获取可用佣金「已申请待审批佣金」
        /// </summary>
        /// <returns></returns>
        public static decimal GetAvailableCommission(string userName)
        {
            // This is the amount already approved or remitted. Both balance calculations
            // subtract it from earnings.
            return dal.GetAvailableCommission(userName);
        }
        /// <summary>
        /// 获取用户余额
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public static decimal GetUserNameBalance(string userName)
        {
            // Same formula Add uses, but called on the data layer directly and without the
            // DataCoverter conversion. No lower bound is applied, so the result is negative when
            // the subtracted amount exceeds the two commission totals.
            return CommissionDetailManage.GetCommission(userName) + RegisterPromotionManage.GetCommission(userName) - dal.GetAvailableCommission(userName);
        }

        /// <summary>
        /// 更新申请
        /// </summary>
        /// <param name="applyGatheringInfo"></param>
        /// <returns></returns>
        public static bool UpdateApply(ApplyGatheringInfo applyGatheringInfo)
        {
            return dal.UpdateApply(applyGatheringInfo);
        }
        /// <summary>
        ///  批量修改状态及备注
        /// </summary>
        public static bool AllUpdate(string id, string remark, int state)//批量修改状态及备注
        {
            return dal.AllUpdate(id,remark,state);
        }
        /// <summary>
        /// 获取某用户某时间段处理佣金申请历史记录
        /// </summary>
        /// <returns></returns>
        public static IList<ApplyGatheringInfo> GetApplyGatheringInfoList(string userName, int startRowIndexId, int maxNumberRows, string state, DateTime startDate, DateTime endDate)
        {
            return dal.GetApplyGatheringInfoList(userName, startRowIndexId, maxNumberRows, state, startDate, endDate);
        }

        /// <summary>
        /// 获取最新增加的申请Id
        /// </summary>
        /// <returns></returns>
        public static int GetMaxId()
        {
            return dal.GetMaxId();
        }
        /// <summary>
        /// 后台往后台添加分销商佣金领取申请记录
        /// </summary>
        public static bool AddGathering(ApplyGatheringInfo applyGatheringInfo)
        {
            // Unlike Add, this stores the record without checking the minimum, the unit or the
            // member's balance.
            return dal.AddGathering(applyGatheringInfo);
        }

        /// <summary>
        /// 分站长获取某用户所有的申请记录
        /// </summary>
        public IList<ApplyGatheringInfo> GetApplyGatheringInfoListByUserName(string userName, int startRowIndexId, int maxNumberRows, DateTime startDate, DateTime endDate)
        {
            // Instance method, so callers must create an ApplyGathering first. It differs from the
            // static overload by filtering on a date range instead of a state.
            return dal.GetApplyGatheringInfoListByUserName(userName, startRowIndexId, maxNumberRows, startDate, endDate);
        }



        /// <summary>
        /// 分销商获取佣金总记录数目「可用佣金」
        /// </summary>
        /// <returns></returns>
        public static int GetTotalOfApplyGathering(string userName)
        {
            return dal.GetTotalOfApplyGathering();
        }



        #endregion

    }

}
