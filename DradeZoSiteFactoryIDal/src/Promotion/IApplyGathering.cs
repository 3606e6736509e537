using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Promotion;

namespace DradeZo.SiteFactory.IDal.Promotion
{
    /// <summary>
    /// 会员提取佣金申请数据访问接口
    /// </summary>
    public interface IApplyGathering
    {
        /// <summary>
        /// 增加一个会员的提款申请（编号为最大编号加一）
        /// </summary>
        bool Add(ApplyGatheringInfo applyGatheringInfo);

        /// <summary>
        /// 后台增加一个已处理的提款记录（编号由调用者给出）
        /// </summary>
        bool AddGathering(ApplyGatheringInfo applyGatheringInfo);

        /// <summary>
        /// 删除一个或（isAll 时）多个申请
        /// </summary>
        bool Delete(string id, bool isAll);

        /// <summary>
        /// 更新申请的审批、汇款信息
        /// </summary>
        bool UpdateApply(ApplyGatheringInfo applyGatheringInfo);

        /// <summary>
        /// 更改一个或（isAll 时）多个申请的状态
        /// </summary>
        bool UpdateState(int state, string id, bool isAll);

        /// <summary>
        /// 批量更改申请的状态与备注
        /// </summary>
        bool AllUpdate(string id, string remark, int state);

        /// <summary>
        /// 按ID取得申请，没有时为空记录
        /// </summary>
        ApplyGatheringInfo GetApplyGatheringInfoById(string id);

        /// <summary>
        /// 申请的最大编号
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 会员已审批或已汇款的实际支付金额之和
        /// </summary>
        decimal GetAvailableCommission(string userName);

        /// <summary>
        /// 按状态（-2 为全部）、排序方式与会员名关键字分页取得申请
        /// </summary>
        IList<ApplyGatheringInfo> GetApplyGatheringInfoList(int startRowIndexId, int maxNumberRows, string state, int sortType, string keywords);

        /// <summary>
        /// 按会员、状态与汇款时间分页取得申请
        /// </summary>
        IList<ApplyGatheringInfo> GetApplyGatheringInfoList(string userName, int startRowIndexId, int maxNumberRows, string state, DateTime startDate, DateTime endDate);

        /// <summary>
        /// 按会员与状态分页取得申请
        /// </summary>
        IList<ApplyGatheringInfo> GetApplyGatheringInfoListByUserName(string userName, int state, int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 按会员与申请时间分页取得申请
        /// </summary>
        IList<ApplyGatheringInfo> GetApplyGatheringInfoListByUserName(string userName, int startRowIndexId, int maxNumberRows, DateTime startDate, DateTime endDate);

        /// <summary>
        /// 上一次分页查询的记录总数
        /// </summary>
        int GetTotalOfApplyGathering();
    }
}
