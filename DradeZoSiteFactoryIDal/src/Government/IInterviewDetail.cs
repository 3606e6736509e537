using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 访谈内容数据访问接口
    /// </summary>
    public interface IInterviewDetail
    {
        /// <summary>
        /// 添加
        /// </summary>
        bool Add(InterviewDetailInfo interviewDetailInfo);

        /// <summary>
        /// 更新
        /// </summary>
        bool Update(InterviewDetailInfo interviewDetailInfo);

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
        /// 获取InterviewDetailById
        /// </summary>
        InterviewDetailInfo GetInterviewDetailById(int id);

        /// <summary>
        /// 获取InterviewDetailByInterviewId
        /// </summary>
        IList<InterviewDetailInfo> GetInterviewDetailByInterviewId(int interviewId, int outputQty, string sort);

        /// <summary>
        /// Pages PE_GV_InterviewDetail through PR_Common_GetList, newest DetailId first.
        /// </summary>
        IList<InterviewDetailInfo> GetList(int startRowIndexId, int maxNumberRows, string filter, int total);

        /// <summary>
        /// 分页获取列表
        /// </summary>
        IList<InterviewDetailInfo> GetList(int startRowIndexId, int maxNumberRows, int interviewId, string searchType, string keyword, int total);

        /// <summary>
        /// 上一次获取列表的记录总数
        /// </summary>
        int GetTotalOfInterviewDetail();
    }
}
