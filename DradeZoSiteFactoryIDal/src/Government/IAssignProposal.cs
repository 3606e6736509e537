using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 提案交办数据访问接口
    /// </summary>
    public interface IAssignProposal
    {
        /// <summary>
        /// 增加记录
        /// </summary>
        bool Add(AssignProposalInfo assignProposalInfo);

        /// <summary>
        /// 更新记录
        /// </summary>
        bool Update(AssignProposalInfo assignProposalInfo);

        /// <summary>
        /// 根据Id，删除记录
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 批量删除记录
        /// </summary>
        bool Delete(string arrayId);

        /// <summary>
        /// 根据提案Id，删除分派记录
        /// </summary>
        bool DeleteByProposalId(int proposalId);

        /// <summary>
        /// Returns null when no row has the AssignId.
        /// </summary>
        AssignProposalInfo GetAssignProposalById(int id);

        /// <summary>
        /// 根据部门Id列表获取提案Id列表用于筛选
        /// </summary>
        string GetProposalIdListByDepartmentId(string departmentIdList);

        /// <summary>
        /// filter is plain WHERE text passed into PR_Common_GetList; an empty string means no condition.
        /// </summary>
        IList<AssignProposalInfo> GetList(int startRowIndexId, int maxNumberRows, string filter);

        /// <summary>
        /// 分页获取列表ByProposalId
        /// </summary>
        IList<AssignProposalInfo> GetListByProposalId(int startRowIndexId, int maxNumberRows, int proposalId);

        /// <summary>
        /// searchType -1 skips searching.
        /// </summary>
        IList<AssignProposalInfo> GetList(int startRowIndexId, int maxNumberRows, int searchType, string searchKeyword, string startTime, string endTime, int proposalId);

        /// <summary>
        /// 获取记录总数
        /// </summary>
        int GetTotalOfAssignProposal();

        /// <summary>
        /// 更改办理状态
        /// </summary>
        bool UpdateStatus(int assignId, bool isFinish);

        /// <summary>
        /// 批量更改办理状态
        /// </summary>
        bool BatchUpdateStatus(string arrayId, bool isFinish);

        /// <summary>
        /// 根据提案Id,判断是否存在承办方
        /// </summary>
        bool IsExistContractorsBy(int proposalId);
    }
}
