using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 委员会数据访问接口
    /// </summary>
    public interface ICommittee
    {
        /// <summary>
        /// 增加记录
        /// </summary>
        bool Add(CommitteeInfo committeeInfo);

        /// <summary>
        /// 更新记录
        /// </summary>
        bool Update(CommitteeInfo committeeInfo);

        /// <summary>
        /// 验证某成员是否重复录入非常会相同会议的参会人
        /// </summary>
        bool Exist(int meetingId, string userName);

        /// <summary>
        /// 根据ID，删除记录
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 根据ID列表批量删除
        /// </summary>
        bool Delete(string idList);

        /// <summary>
        /// Returns null when no row has the CommitteeId.
        /// </summary>
        CommitteeInfo GetCommitteeById(int id);

        /// <summary>
        /// 根据Ids获取
        /// </summary>
        IList<CommitteeInfo> GetCommitteeByIds(string ids);

        /// <summary>
        /// 获取记录列表
        /// </summary>
        IList<CommitteeInfo> GetList(int meetingId, int memberType, string userName, string trueName, int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// Lists from PE_GV_Committee alone, with no join and no filter.
        /// </summary>
        IList<CommitteeInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 获取记录总数
        /// </summary>
        int GetTotalOfCommittee();
    }
}
