using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 任务进度数据访问接口
    /// </summary>
    public interface ITaskProgress
    {
        /// <summary>
        /// 添加任务进度
        /// </summary>
        bool Add(TaskProgressInfo taskProgressInfo);

        /// <summary>
        /// 更新任务进度
        /// </summary>
        bool Update(TaskProgressInfo taskProgressInfo);

        /// <summary>
        /// 删除任务进度
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 删除多个任务进度，用"，"连接
        /// </summary>
        bool Delete(string idList);

        /// <summary>
        /// 根据编号获得任务进度
        /// </summary>
        TaskProgressInfo GetTaskProgressById(int id);

        /// <summary>
        /// 获取任务进度列表
        /// </summary>
        IList<TaskProgressInfo> GetList(int proposalId, string departmentIdList, string title, string description, string inputer, string beginInputeTime, string endInputtime, int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 获取任务进度列表
        /// </summary>
        IList<TaskProgressInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 获取记录总数
        /// </summary>
        int GetTotalOfTaskProgress();
    }
}
