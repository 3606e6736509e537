using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 提案评价数据访问接口
    /// </summary>
    public interface IProposalEvaluation
    {
        /// <summary>
        /// 添加
        /// </summary>
        bool Add(ProposalEvaluationInfo proposalEvaluationInfo);

        /// <summary>
        /// 更新
        /// </summary>
        bool Update(ProposalEvaluationInfo proposalEvaluationInfo);

        /// <summary>
        /// 更新Status
        /// </summary>
        bool UpdateStatus(int id, int status);

        /// <summary>
        /// 更新Status
        /// </summary>
        bool UpdateStatus(string ids, int status);

        /// <summary>
        /// 删除
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 删除
        /// </summary>
        bool Delete(string ids);

        /// <summary>
        /// 获取ProposalEvaluationById
        /// </summary>
        ProposalEvaluationInfo GetProposalEvaluationById(int id);

        /// <summary>
        /// 分页获取列表
        /// </summary>
        IList<ProposalEvaluationInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 分页获取列表
        /// </summary>
        IList<ProposalEvaluationInfo> GetList(int startRowIndexId, int maxNumberRows, int proposalId);

        /// <summary>
        /// Returns the total from the latest GetList on this instance, not a fresh count.
        /// </summary>
        int GetTotalOfProposalEvaluation();

        /// <summary>
        /// 分页获取列表ByUserName
        /// </summary>
        IList<ProposalEvaluationInfo> GetListByUserName(string userName, int startRowIndexId, int maxNumberRows);
    }
}
