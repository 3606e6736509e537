using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.Promotion;

namespace DradeZo.SiteFactory.IDal.Promotion
{
    /// <summary>
    /// 订单佣金数据访问接口
    /// </summary>
    public interface ICommissionDetail
    {
        /// <summary>
        /// 增加一条订单佣金记录（编号为最大编号加一）
        /// </summary>
        bool Add(CommissionDetailInfo commissionDetailInfo);

        /// <summary>
        /// 把佣金记录结算到提款申请
        /// </summary>
        bool UpdateGatheringID(int gatheringID, string commissionDetailId);

        /// <summary>
        /// 某类订单的佣金总额
        /// </summary>
        decimal GetCommission(int orderType);

        /// <summary>
        /// 会员的佣金总额
        /// </summary>
        decimal GetCommission(string userName);

        /// <summary>
        /// 会员某状态（99 为全部）订单的佣金总额
        /// </summary>
        decimal GetCommission(string userName, int orderType);

        /// <summary>
        /// 会员从一个订单得到的佣金
        /// </summary>
        decimal GetOrderCommission(string userName, int orderId);

        /// <summary>
        /// 所列佣金记录的佣金之和
        /// </summary>
        decimal GetSumCommissionById(string id);

        /// <summary>
        /// 会员某时间段内未结算的佣金列表（longfiled、id）
        /// </summary>
        DataTable GetCommissionByUserName(string userName, DateTime starTime, DateTime overTime);

        /// <summary>
        /// 会员未结算的佣金列表（longfiled、id）
        /// </summary>
        DataTable GetCommissionByUserName(string userName);

        /// <summary>
        /// 分页取得所有推广会员的佣金明细
        /// </summary>
        DataTable GetCommissionInfoList(int startRowIndexId, int maxNumberRows, int commissionStatus, int listType, string keyWord);

        /// <summary>
        /// 分页取得当前会员的佣金明细
        /// </summary>
        DataTable GetUserCommissionInfoList(int startRowIndexId, int maxNumberRows, int commissionStatus, int listType, DateTime startDate, DateTime endDate);

        /// <summary>
        /// 按结算状态分页取得会员的佣金记录
        /// </summary>
        IList<CommissionDetailInfo> GetCommissionInfoListByUserName(string userName, int stateType, int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 上一次佣金明细分页查询的记录总数
        /// </summary>
        int GetTotalOfCommission();

        /// <summary>
        /// 某结算状态的佣金总额
        /// </summary>
        decimal GetTotalOfCommission(int commissionStatus);

        /// <summary>
        /// 会员某结算状态的佣金总额
        /// </summary>
        decimal GetTotalOfCommission(string userName, int commissionStatus);

        /// <summary>
        /// 上一次会员佣金记录分页查询的记录总数
        /// </summary>
        int TotalOfCommissionDetailInfo();
    }
}
