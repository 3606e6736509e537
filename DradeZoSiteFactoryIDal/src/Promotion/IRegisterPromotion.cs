using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.Promotion;

namespace DradeZo.SiteFactory.IDal.Promotion
{
    /// <summary>
    /// 推广注册数据访问接口
    /// </summary>
    public interface IRegisterPromotion
    {
        /// <summary>
        /// 增加一条推广注册记录（编号为最大编号加一）
        /// </summary>
        bool Add(RegisterPromotionInfo registerPromotionInfo);

        /// <summary>
        /// 更新推广注册记录
        /// </summary>
        bool Update(RegisterPromotionInfo registerPromotionInfo);

        /// <summary>
        /// 删除一条或多条未结算的推广注册记录
        /// </summary>
        bool Delete(string id);

        /// <summary>
        /// 按ID取得推广注册记录，没有时为空记录
        /// </summary>
        RegisterPromotionInfo GetRegisterPromotionById(int id);

        /// <summary>
        /// 分页取得推广注册记录
        /// </summary>
        IList<RegisterPromotionInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 按推广会员与注册时间分页取得推广注册记录
        /// </summary>
        IList<RegisterPromotionInfo> GetList(int startRowIndexId, int maxNumberRows, string userName, DateTime startTime, DateTime endTime);

        /// <summary>
        /// 按查询条件分页取得推广注册记录（后台）
        /// </summary>
        IList<RegisterPromotionInfo> GetList(int startRowIndexId, int maxNumberRows, string filed, int listType, int searchType, DateTime startTime, DateTime endTime);

        /// <summary>
        /// 按结算状态与注册时间分页取得推广会员已审核的记录
        /// </summary>
        IList<RegisterPromotionInfo> GetList(int startRowIndexId, int maxNumberRows, int commissionStatus, string userName, int listType, DateTime startTime, DateTime endTime);

        /// <summary>
        /// 分页取得已审核的注册佣金记录（后台）
        /// </summary>
        IList<RegisterPromotionInfo> GetRegisterCommissionInfoList(int startRowIndexId, int maxNumberRows, int commissionStatus, int listType, string keyWord);

        /// <summary>
        /// 上一次分页查询的记录总数
        /// </summary>
        int GetTotalOfRegisterPromotion();

        /// <summary>
        /// 审核或取消审核推广注册记录
        /// </summary>
        bool RegisterApproval(string id, bool approvalState);

        /// <summary>
        /// 记录是否已结算到提款申请
        /// </summary>
        bool IsExsitGatheringID(int id);

        /// <summary>
        /// 某结算状态的注册佣金总额
        /// </summary>
        decimal GetTotalOfCommission(int commissionStatus);

        /// <summary>
        /// 推广会员某结算状态的注册佣金总额
        /// </summary>
        decimal GetTotalOfCommission(string userName, int commissionStatus);

        /// <summary>
        /// 推广会员已审核未结算的注册佣金列表（longfiled、id）
        /// </summary>
        DataTable GetCommissionByUserName(string userName);

        /// <summary>
        /// 推广会员某时间段内已审核未结算的注册佣金列表（longfiled、id）
        /// </summary>
        DataTable GetCommissionByUserName(string userName, DateTime starTime, DateTime overTime);

        /// <summary>
        /// 所列记录的注册佣金之和
        /// </summary>
        decimal GetSumCommissionById(string id);

        /// <summary>
        /// 把注册佣金记录结算到提款申请
        /// </summary>
        bool UpdateGatheringID(int gatheringID, string commissionDetailId);

        /// <summary>
        /// 最近若干小时内是否有此IP的推广注册
        /// </summary>
        bool isExistRecordAtDate(double hours, string registerIP);

        /// <summary>
        /// 会员是否已被推荐过
        /// </summary>
        bool isExistRegister(string registerUserName);

        /// <summary>
        /// 推广会员的注册佣金总额
        /// </summary>
        decimal GetCommission(string userName);
    }
}
