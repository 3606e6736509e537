using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.IDal.Ssms
{
    /// <summary>
    /// 培训课程数据访问接口
    /// </summary>
    public interface ICourse
    {
        /// <summary>
        /// 添加课程，新ID写回 info
        /// </summary>
        bool Add(CourseInfo info);

        /// <summary>
        /// 更新课程
        /// </summary>
        bool Update(CourseInfo info);

        /// <summary>
        /// 删除课程及其报名（ID以逗号分隔）
        /// </summary>
        bool Delete(string condition);

        /// <summary>
        /// 获取课程分页列表；searchType 为 "1" 时只列今天进行中的课程
        /// </summary>
        IList<CourseInfo> GetList(int startRowIndexId, int maxNumberRows, string searchType);

        /// <summary>
        /// 获取最大课程ID
        /// </summary>
        int GetMaxID();

        /// <summary>
        /// 根据ID获取课程
        /// </summary>
        CourseInfo GetInfoByID(int CourseID);

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int getTotal();
    }
}
