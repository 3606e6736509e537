using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 提案人数据访问接口
    /// </summary>
    public interface IProposer
    {
        /// <summary>
        /// 添加
        /// </summary>
        bool Add(ProposerInfo proposerInfo);

        /// <summary>
        /// 更新
        /// </summary>
        bool Update(ProposerInfo proposerInfo);

        /// <summary>
        /// 删除
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// Returns a list because several rows may share one ProposalId.
        /// </summary>
        IList<ProposerInfo> GetProposerById(int id);

        /// <summary>
        /// Unfiltered page of all proposers.
        /// </summary>
        IList<ProposerInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 上一次获取列表的记录总数
        /// </summary>
        int GetTotalOfProposer();
    }
}
