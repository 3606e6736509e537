using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 访谈话题数据访问接口
    /// </summary>
    public interface IInterviewTopic
    {
        /// <summary>
        /// 添加
        /// </summary>
        bool Add(InterviewTopicInfo interviewTopicInfo);

        /// <summary>
        /// 更新
        /// </summary>
        bool Update(InterviewTopicInfo interviewTopicInfo);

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
        /// 删除ByInterviewId
        /// </summary>
        bool DeleteByInterviewId(int interviewId);

        /// <summary>
        /// 删除
        /// </summary>
        bool Delete(string ids);

        /// <summary>
        /// 删除ByInterviewId
        /// </summary>
        bool DeleteByInterviewId(string interviewIds);

        /// <summary>
        /// 获取InterviewTopicById
        /// </summary>
        InterviewTopicInfo GetInterviewTopicById(int id);

        /// <summary>
        /// 获取InterviewTopicByInterviewId
        /// </summary>
        IList<InterviewTopicInfo> GetInterviewTopicByInterviewId(int interviewId);

        /// <summary>
        /// 分页获取列表
        /// </summary>
        IList<InterviewTopicInfo> GetList(int startRowIndexId, int maxNumberRows, string filter, int total);

        /// <summary>
        /// 分页获取列表
        /// </summary>
        IList<InterviewTopicInfo> GetList(int startRowIndexId, int maxNumberRows, int interviewId, string searchType, string keyword, int total);

        /// <summary>
        /// 上一次获取列表的记录总数
        /// </summary>
        int GetTotalOfInterviewTopic();
    }
}
