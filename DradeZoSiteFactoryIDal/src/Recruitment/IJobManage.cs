using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Recruitment;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.IDal.Recruitment
{
    /// <summary>
    /// 招聘职位数据访问接口
    /// </summary>
    public interface IJobManage
    {
        /// <summary>
        /// This returns the total from the most recent GetList or GetRecycleList call on this instance, and 0 before either has run.
        /// </summary>
        int GetTotalOfJob();

        /// <summary>
        /// 添加
        /// </summary>
        bool Add(JobInfo jobInfo);

        /// <summary>
        /// 获取最大ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 更新
        /// </summary>
        bool Update(JobInfo jobInfo);

        /// <summary>
        /// 删除
        /// </summary>
        bool Delete(string id);

        /// <summary>
        /// Back
        /// </summary>
        bool Back(string id);

        /// <summary>
        /// RealyDelete
        /// </summary>
        bool RealyDelete(string id);

        /// <summary>
        /// The check has no IsDeleted condition, so a number used by a posting in the recycle bin still counts as taken.
        /// </summary>
        bool CheckExist(string num);

        /// <summary>
        /// This never returns null.
        /// </summary>
        JobInfo GetJobById(int id);

        /// <summary>
        /// 获取RecycleList
        /// </summary>
        IList<JobInfo> GetRecycleList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 上一次获取列表的记录总数
        /// </summary>
        int GetTotalOfJobbyUserName();

        /// <summary>
        /// 上一次获取列表的记录总数
        /// </summary>
        int GetTotalOfJobbySearch();

        /// <summary>
        /// 分页获取列表byUserName
        /// </summary>
        IList<JobInfo> GetListbyUserName(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 获取RecycleListbyUserName
        /// </summary>
        IList<JobInfo> GetRecycleListbyUserName(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 更新
        /// </summary>
        bool Update(JobInfo jobInfo, string userName);
    }
}
