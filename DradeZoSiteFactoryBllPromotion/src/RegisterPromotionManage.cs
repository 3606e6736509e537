/*
 * Records which member referred each newly registered user and manages the sign-up commission that
 * follows. Add builds the record and applies the promotion settings: a referred user may be
 * recorded only once, commission is granted at once unless admin approval is switched on, and a
 * repeated IP inside a set time window blocks the record. The other methods list, count, approve,
 * update and sum these records through one shared data-access object. GetCommission(userName) is
 * one of the two earnings totals ApplyGathering uses to work out a withdrawable balance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.Promotion;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.IDal.Promotion;
using DradeZo.SiteFactory.DalFactory;

namespace DradeZo.SiteFactory.Bll.Promotion
{
    /// <summary>
    /// RegisterPromotion
    /// </summary>
    public sealed class RegisterPromotionManage
    {
        /// <summary>
        /// Created once by the DataAccess factory and shared by every call in this class.
        /// </summary>
        private static readonly IRegisterPromotion dal = DataAccess.CreateRegisterPromotionManage();
        /// <summary>
        /// Needed only for the non-static GetList overload that filters by commission status and
        /// user name.
        /// </summary>
        public RegisterPromotionManage()


        {
            
        }
        /// <summary>检查被推荐用户是否有ators账户
        /// 返回0已存在相同被推荐对像
        /// 返回1已存在相同IP
        /// 返回2成功注册推广会员
        /// </summary>
        public static int Add(string registerUserName,string userName,string userIP)
        {
            // The return codes are: 0 when the referred user is already recorded, 1 when the same
            // IP already registered inside the window, 2 when the record was stored, and 3 when
            // the insert failed.
            RegisterPromotionInfo registerPromotionInfo=new RegisterPromotionInfo();

            registerPromotionInfo.UserName = userName;
            registerPromotionInfo.RegisterUserName = registerUserName;
            // Local server time. The IP window check below measures its hours against stored
            // registration times.
            registerPromotionInfo.RegisterTime = System.DateTime.Now;
            registerPromotionInfo.RegisterIP = userIP;
            // Every new record starts with a gathering id of 0. UpdateGatheringID can set a real
            // id on it later.
            registerPromotionInfo.GatheringId = 0;

            //获取推广设置信息
            decimal registerCommission = SiteConfig.PromotionConfig.RegisterCommission; //注册佣金
            // The value 2 is always replaced on every path below, because each branch sets result
            // explicitly.
            int result = 2;

            // The duplicate check on the referred user comes first. When it matches, nothing is
            // written and no other setting is read.
            if (isExistRegister(registerUserName) != true )//检查是否存在相同被推荐人
            {
                //检查管理员是否开启审核
                if (SiteConfig.PromotionConfig.IsAdminApproval == "true")
                {
                    registerPromotionInfo.State = 0;
                }
                else
                {
                    registerPromotionInfo.State = 1;
                    registerPromotionInfo.Commission = registerCommission;
                }

                // Also an exact lowercase "true" check. When it is off, the IP is stored but never
                // compared.
                if (SiteConfig.PromotionConfig.IsExistIP == "true")//检查是否一定时间范围内存在相同IP
                {
                    // The window is turned into hours before the lookup. For example, 2 with the
                    // unit "day" becomes 48 hours. Any unit text not listed below leaves the
                    // number as it is, which treats it as hours.
                    double intervalHours = SiteConfig.PromotionConfig.IPIntervalTime;//获取时间范围
                    switch (SiteConfig.PromotionConfig.DateUnits)//获取时间单位
                    {
                        case "hours":
                            intervalHours = intervalHours * 1;
                            break;
                        case "day":
                            intervalHours = intervalHours * 24;
                            break;
                        case "month":
                            // Months count as 30 days and years as 365 days, so 1 month is 720
                            // hours and 1 year is 8760 hours.
                            intervalHours = intervalHours * 24 * 30;
                            break;
                        case "year":
                            intervalHours = intervalHours * 24 * 365;
                            break;
                    }
                    // A match returns 1 without writing the record, so a referral from an IP seen
                    // inside the window is not recorded at all.
                    if (isExistRecordAtDate(intervalHours, userIP) == true)//检查当前时间范围内是否存在相同IP
                    {
                        result = 1;
                        
                    }
                    else
                    {
                        if (dal.Add(registerPromotionInfo)==true)
                        {
                            result = 2;
                        }
                        else
                        {
                            result = 3;
                        }
                    }
                }
                else
                {
                    // Same insert as in the IP branch, reached when the IP check is turned off.
                    if (dal.Add(registerPromotionInfo) == true)
                    {
                        result = 2;
                    }
                    else
                    {
                        result = 3;
                    }
                }
            }
            else
            {
                result = 0;
            }
            return result;
            
        }
        /// <summary>
        /// 更新一个内容信息
        /// </summary>
        public static bool Update(RegisterPromotionInfo registerPromotionInfo)
        {
            return dal.Update(registerPromotionInfo);
        }

        /// <summary>
        /// 根据ID 删除数据
        /// </summary>
        public static bool Delete(string id)
        {
            return dal.Delete(id);
        }
        /// <summary> 
        /// 获取一个注册对像信息
        /// </summary>
        public static RegisterPromotionInfo GetRegisterPromotionById(int id)
        {
            return dal.GetRegisterPromotionById(id);
        }
        /// <summary> 
        /// 获取注册对像列表
        /// </summary>
        public static IList<RegisterPromotionInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            return dal.GetList(startRowIndexId, maxNumberRows);
        }

        public static IList<RegisterPromotionInfo> GetList(int startRowIndexId, int maxNumberRows,string userName,DateTime startTime,DateTime endTime)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, userName,startTime,endTime);
        }
        /// <summary>获得数据总数 </summary>
        public static int GetTotalOfRegisterPromotion()
        {
            return dal.GetTotalOfRegisterPromotion();
        }
        /// <summary> 
        /// 获取注册对像列表
        /// </summary>
        public static  IList<RegisterPromotionInfo> GetList(int startRowIndexId, int maxNumberRows, string filed, int listType, int searchType, DateTime startTime, DateTime endTime)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, filed, listType, searchType, startTime, endTime);
        }
        ///<summary> 获得数据总数 </summary>
        public static int GetTotalOfRegisterPromotion(string filed, int listType, int searchType, DateTime startTime, DateTime endTime)
        {
            return dal.GetTotalOfRegisterPromotion();
        }
        /// <summary>
        /// 注册审核佣金
        /// </summary>
        public static bool RegisterApproval(string id, bool approvalState)
        {
            // Approval is a bool: true and false are both passed to the data layer with the record
            // ids for it to handle.
            return dal.RegisterApproval(id, approvalState);
        }
        /// <summary>
        /// 是否存在流水ID
        /// </summary>
        public static bool IsExsitGatheringID(int id)
        {
            return dal.IsExsitGatheringID(id);
        }

       


        /// <summary>
        /// 获取分销商注册成功分销详细列表
        /// </summary>
        public static IList<RegisterPromotionInfo> GetRegisterCommissionInfoList(int startRowIndexId, int maxNumberRows, int commissionStatus, int listType, string keyWord)
        {
            return dal.GetRegisterCommissionInfoList(startRowIndexId, maxNumberRows, commissionStatus, listType, keyWord);
        }
        /// <summary>
        /// 获取分销商注册分销详细总数 
        /// </summary>
        public static decimal GetTotalOfCommission(int commissionStatus)
        {
            return dal.GetTotalOfCommission(commissionStatus);
        }

        ///<summary>
        /// 获取分销商注册成功分销详细列表(搜索)
        /// </summary>
        public  IList<RegisterPromotionInfo> GetList(int startRowIndexId, int maxNumberRows, int commissionStatus, string userName, int listType, DateTime startTime, DateTime endTime)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, commissionStatus, userName, listType, startTime, endTime);
        }
        /// <summary>
        /// 获取分销商注册分销详细总数 
        /// </summary>
        public static decimal GetTotalOfCommission(string userName, int commissionStatus)
        {
            return dal.GetTotalOfCommission(userName, commissionStatus);
        }
        /// <summary> 
        /// 获取分销商佣金列表
        /// </summary>
        public static DataTable GetCommissionByUserName(string userName)
        {
            return dal.GetCommissionByUserName(userName);
        }
        /// <summary> 
        /// 获取分销商佣金列表
        /// </summary>
        public static DataTable GetCommissionByUserName(string userName, DateTime starTime, DateTime overTime)
        {
            return dal.GetCommissionByUserName(userName, starTime, overTime);
        }
        /// <summary>
        /// 获取佣金总和
        /// </summary>
        /// <returns></returns>
        public static decimal GetSumCommissionById(string id)
        {
            return dal.GetSumCommissionById(id);
        }
        /// <summary>
        /// 修改GatheringID
        /// </summary>
        public static bool UpdateGatheringID(int gatheringID, string commissionDetailId)
        {
            // Same argument order as the matching method in CommissionDetailManage: gathering id
            // first, then the record id string.
            return dal.UpdateGatheringID(gatheringID, commissionDetailId);
        }
        /// <summary>
        /// 检查是否一定时间范围内存在相同IP
        /// </summary>
        public static bool isExistRecordAtDate(double hours,string registerIP)
        {
            // The hours come from Add, already converted from the configured time unit.
            return dal.isExistRecordAtDate(hours,registerIP);
        }
        /// <summary>
        /// 检查是否存在相同被推荐人
        /// </summary>
        public static bool isExistRegister(string registerUserName)
        {
            return dal.isExistRegister(registerUserName);
        }
        /// <summary>
        /// 计算推广会员注册佣金
        /// </summary>
        public static decimal GetCommission(string userName)
        {
            // Total sign-up commission for one user. ApplyGathering adds this to the order
            // commission when working out the balance.
            return dal.GetCommission(userName);
        }

    }
}
