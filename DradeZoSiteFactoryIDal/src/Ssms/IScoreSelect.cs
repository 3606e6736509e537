using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.IDal.Ssms
{
    /// <summary>
    /// 成绩查询条件数据访问接口
    /// </summary>
    public interface IScoreSelect
    {
        /// <summary>
        /// 添加查询条件，新ID写回 info
        /// </summary>
        bool Add(ScoreSelectInfo info);

        /// <summary>
        /// 更新查询条件
        /// </summary>
        bool Update(ScoreSelectInfo info);

        /// <summary>
        /// 删除查询条件（ID以逗号分隔）
        /// </summary>
        bool Delete(string condition);

        /// <summary>
        /// 获取查询条件分页列表；owner 为空时列出全部
        /// </summary>
        IList<ScoreSelectInfo> GetList(int startRowIndexId, int maxNumberRows, string owner);

        /// <summary>
        /// 获取最大查询条件ID
        /// </summary>
        int GetMaxID();

        /// <summary>
        /// 根据ID获取查询条件
        /// </summary>
        ScoreSelectInfo GetInfoByID(int selectID);

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int getTotal();
    }
}
