using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 访谈关联信息数据访问接口
    /// </summary>
    public interface IInterviewRelation
    {
        /// <summary>
        /// 添加
        /// </summary>
        bool Add(InterviewRelationInfo interviewRelationInfo);

        /// <summary>
        /// 更新
        /// </summary>
        bool Update(InterviewRelationInfo interviewRelationInfo);

        /// <summary>
        /// Removes every relation row of the given interview, not a single RelationID.
        /// </summary>
        bool Delete(int interviewId);

        /// <summary>
        /// Removes only the links whose GeneralId and InterviewId both match.
        /// </summary>
        bool DeleteCorrelativeItem(int generalId, int interviewId);

        /// <summary>
        /// 获取InterviewRelationById
        /// </summary>
        InterviewRelationInfo GetInterviewRelationById(int id);

        /// <summary>
        /// 获取InterviewRelatioListById
        /// </summary>
        IList<InterviewRelationInfo> GetInterviewRelatioListById(int interviewId);

        /// <summary>
        /// Pages every relation, newest RelationID first, with an empty filter.
        /// </summary>
        IList<InterviewRelationInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 上一次获取列表的记录总数
        /// </summary>
        int GetTotalOfInterviewRelation();
    }
}
