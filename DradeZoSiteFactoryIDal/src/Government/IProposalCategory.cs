using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 提案类别数据访问接口
    /// </summary>
    public interface IProposalCategory
    {
        /// <summary>
        /// 获取Id最大值
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 添加一条记录
        /// </summary>
        bool Add(ProposalCategoryInfo proposalCategoryInfo);

        /// <summary>
        /// 修改一条记录
        /// </summary>
        bool Update(ProposalCategoryInfo proposalCategoryInfo);

        /// <summary>
        /// 删除一条记录
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 根据记录Id获取记录对象
        /// </summary>
        ProposalCategoryInfo GetProposalCategoryById(int id);

        /// <summary>
        /// 查询提案类别列表
        /// </summary>
        IList<ProposalCategoryInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 获取记录总数
        /// </summary>
        int GetTotalOfProposalCategory();
    }
}
