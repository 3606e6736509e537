/*
 * Gives the business layer access to order-commission records. It reads totals per user, per order
 * type or per status, lists details as DataTable or typed lists, and sets the gathering id on
 * records. Every method passes its call to one data-access object and returns the result
 * unchanged. GetCommission(userName) is one of the two earnings totals that ApplyGathering adds up
 * to work out a member's withdrawable balance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.Promotion;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Promotion;

namespace DradeZo.SiteFactory.Bll.Promotion
{
    /// <summary>
    /// CommissionDetail
    /// </summary>
    public sealed class CommissionDetailManage
    {
        /// <summary>
        /// Built once per application domain by the DataAccess factory and shared by every static
        /// method below.
        /// </summary>
        private static readonly ICommissionDetail dal = DataAccess.CreateCommissionDetail();
        

        /// <summary>
        /// Has no state. Every member of this class is static, so creating an instance gives access
        /// to nothing extra.
        /// </summary>
        public CommissionDetailManage()
            
        {
            
        }

        /// <summary>
        /// 添加一个订单佣金到账记录
        /// </summary>
        public static bool Add(CommissionDetailInfo commissionDetailInfo)
        {
            return dal.Add(commissionDetailInfo);
        }
        /// <summary>
        /// 获取某时间段内佣金总收入 
        /// </summary>
        /// <returns></returns>
        public static decimal GetCommission(string userName)
        {
            // Total order commission for one user. ApplyGathering adds this to the sign-up
            // commission from RegisterPromotionManage before subtracting what has already been
            // requested.
            return dal.GetCommission(userName);
        }
        /// <summary>
        /// 获取某时间段内某类型收入总数
        /// </summary>
        /// <returns></returns>
        public static decimal GetCommission(int orderType)
        {
            // C# picks this overload only for an int argument. A string argument selects the
            // per-user total above, so passing the wrong type silently returns a different total.
            return dal.GetCommission(orderType);
        }
        /// <summary> 获取某类型收入总数 </summary>
        public static decimal GetCommission(string userName,int orderType)
        {
            return dal.GetCommission(userName,orderType);
        }
        /// <summary>
        /// 获取某订单分佣金额详情
        /// </summary>
        /// <returns></returns>
        public static decimal GetOrderCommission(string userName, int orderId)
        {
            return dal.GetOrderCommission(userName, orderId);
        }

        /// <summary>
        /// 修改GatheringID
        /// </summary>
        public static bool UpdateGatheringID(int gatheringID, string commissionDetailId)
        {
            // The data layer receives the gathering id first and the detail id string second.
            return dal.UpdateGatheringID(gatheringID,commissionDetailId);
        }
        /// <summary> 
        /// 获取佣金列表
        /// </summary>
        public static DataTable GetCommissionByUserName(string userName, DateTime starTime, DateTime overTime)
        {
            // Returns an ADO.NET DataTable, so callers read columns by name instead of through a
            // typed model.
            return dal.GetCommissionByUserName(userName, starTime, overTime);
        }

        /// <summary> 
        /// 获取分销商佣金列表
        /// </summary>
        public static DataTable GetCommissionByUserName(string userName)
        {
            return dal.GetCommissionByUserName(userName);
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
        /// 获取收入详细信息
        /// </summary>
        public static IList<CommissionDetailInfo> GetCommissionInfoListByUserName(string userName, int stateType, int startRowIndexId, int maxNumberRows)
        {
            return dal.GetCommissionInfoListByUserName(userName, stateType, startRowIndexId, maxNumberRows);
        }
        /// <summary>
        /// 获取收入详细信息记录数目
        /// </summary>
        public static int TotalOfCommissionDetailInfo(string userName,int stateType)
        {
            return dal.TotalOfCommissionDetailInfo();
        }
        /// <summary>
        /// 获取所有推广会员的佣金分销详细
        /// </summary>
        public static DataTable GetCommissionInfoList(int startRowIndexId, int maxNumberRows, int commissionStatus, int listType, string keyWord)
        {
            // Start row and page size select one page of the list. The status, list type and
            // keyword are passed through unchanged as filters.
            return dal.GetCommissionInfoList(startRowIndexId, maxNumberRows, commissionStatus, listType, keyWord);
        }

        /// <summary>
        /// 获取某个用户推广会员的佣金分销详细
        /// </summary>
        public static DataTable GetUserCommissionInfoList(int startRowIndexId, int maxNumberRows, int commissionStatus, int listType, DateTime startDate, DateTime endDate)
        {
            return dal.GetUserCommissionInfoList(startRowIndexId, maxNumberRows, commissionStatus, listType, startDate, endDate);
        }
        /// <summary> 获取推广会员的佣金分销总数 </summary>
        public static int GetTotalOfCommission(int commissionStatus, int listType, DateTime startDate, DateTime endDate)
        {
            return dal.GetTotalOfCommission();
        }
        /// <summary> 获取推广会员的佣金分销总数 </summary>
        public static int GetTotalOfCommission(int commissionStatus, int listType, string keyWord)
        {
            return dal.GetTotalOfCommission();
        }
        /// <summary> 获取推广会员的佣金分销总数 </summary>
        public static decimal GetTotalOfCommission(int commissionStatus)
        {
            // Overloads taking only a status return a decimal, while the overloads taking date
            // ranges or keywords return an int.
            return dal.GetTotalOfCommission(commissionStatus);
        }
        /// <summary> 获取推广会员的佣金分销总数 </summary>
        public static decimal GetTotalOfCommission(string userName, int commissionStatus)
        {
            return dal.GetTotalOfCommission(userName, commissionStatus);
        }

    }

}
