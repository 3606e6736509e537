using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 任务分派数据访问接口
    /// </summary>
    public interface IDistributeTasks
    {
        /// <summary>
        /// 添加
        /// </summary>
        bool Add(DistributeTasksInfo distributeTasksInfo);

        /// <summary>
        /// 更新
        /// </summary>
        bool Update(DistributeTasksInfo distributeTasksInfo);

        /// <summary>
        /// 删除
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 删除
        /// </summary>
        bool Delete(string idList);

        /// <summary>
        /// 根据ID获得信息信息
        /// </summary>
        DistributeTasksInfo GetDistributeTasksById(int id);

        /// <summary>
        /// 获得分发任务列表（分页）.
        /// </summary>
        IList<DistributeTasksInfo> GetList(int proposalId, string departmentIdList, string inputer, string beginInputTime, string endInputTime, string contractorsOffice, string partnerOffice, string leaderCharge, string contractors, string beginTimelimit, string endTimelimit, string telphone, string remark, int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 获得分发任务列表（分页）.
        /// </summary>
        IList<DistributeTasksInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// GetList返回的totalCount
        /// </summary>
        int GetTotalOfDistributeTasks();
    }
}
