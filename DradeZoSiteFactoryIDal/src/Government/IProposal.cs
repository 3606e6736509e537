using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Government;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 提案数据访问接口
    /// </summary>
    public interface IProposal
    {
        /// <summary>
        /// 获取ProposalNumberMaxNum
        /// </summary>
        int GetProposalNumberMaxNum();

        /// <summary>
        /// 添加一条记录
        /// </summary>
        bool Add(ProposalInfo proposalInfo);

        /// <summary>
        /// 修改一条记录
        /// </summary>
        bool Update(ProposalInfo proposalInfo);

        /// <summary>
        /// 删除一条记录
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 删除
        /// </summary>
        bool Delete(string arrayId);

        /// <summary>
        /// 根据记录Id获取记录对象
        /// </summary>
        ProposalInfo GetProposalById(int id);

        /// <summary>
        /// 根据提案ID列表，获取列表
        /// </summary>
        IList<ProposalInfo> GetListByProposalIdList(string proposalIdList);

        /// <summary>
        /// 根据查询条件获取一页记录
        /// </summary>
        IList<ProposalInfo> GetList(int startRowIndexId, int maxNumberRows, string filter);

        /// <summary>
        /// 搜索记录
        /// </summary>
        IList<ProposalInfo> GetList(int startRowIndexId, int maxNumberRows, int categoryId, int meetingId, int type, string keyWord, int status, string proposalIdList);

        /// <summary>
        /// 获取记录总数
        /// </summary>
        int GetTotalOfProposal(int categoryId, int meetingId, int type, string keyWord, int status);

        /// <summary>
        /// 更新Status
        /// </summary>
        bool UpdateStatus(int proposalId, GVProposalStatus status);

        /// <summary>
        /// 批量UpdateStatus
        /// </summary>
        bool BatchUpdateStatus(string arrayId, GVProposalStatus status);

        /// <summary>
        /// 根据用户名获取提案
        /// </summary>
        IList<ProposalInfo> GetListByUseName(int startRowIndexId, int maxNumberRows, string userName);
    }
}
