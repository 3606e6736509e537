using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Government;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 在线访谈数据访问接口
    /// </summary>
    public interface IInterview
    {
        /// <summary>
        /// 添加
        /// </summary>
        bool Add(InterviewInfo interviewInfo);

        /// <summary>
        /// 更新
        /// </summary>
        bool Update(InterviewInfo interviewInfo);

        /// <summary>
        /// 更新接访预约状态
        /// </summary>
        bool UpdateStatus(int id, GVInterviewType status);

        /// <summary>
        /// 更新接访预约状态.
        /// </summary>
        bool UpdateStatus(string ids, GVInterviewType status);

        /// <summary>
        /// 删除
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 删除
        /// </summary>
        bool Delete(string ids);

        /// <summary>
        /// 根据ID获得上一个信息
        /// </summary>
        InterviewInfo GetPrevInfo(int id);

        /// <summary>
        /// 根据ID获得下一个信息
        /// </summary>
        InterviewInfo GetNextInfo(int id);

        /// <summary>
        /// 获得信息
        /// </summary>
        InterviewInfo GetInterviewById(int id);

        /// <summary>
        /// 获得单条记录或多条预约记录
        /// </summary>
        IList<InterviewInfo> GetList(int id, GVInterviewType status);

        /// <summary>
        /// 获得所有的接访列表.
        /// </summary>
        IList<InterviewInfo> GetAllList();

        /// <summary>
        /// 新ID（最大ID加1）
        /// </summary>
        int GetNewId();

        /// <summary>
        /// 获得接访列表（分页）.
        /// </summary>
        IList<InterviewInfo> GetList(int startRowIndexId, int maxNumberRows, string filter, int total);

        /// <summary>
        /// 获取接访查询列表.
        /// </summary>
        IList<InterviewInfo> GetList(int startRowIndexId, int maxNumberRows, GVInterviewType status, string searchType, string keyword, int total);

        /// <summary>
        /// GetList返回的totalCount
        /// </summary>
        int GetTotalOfInterview();
    }
}
