using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.IDal.Ssms
{
    /// <summary>
    /// 课次(时间段)数据访问接口
    /// </summary>
    public interface ISchedulePart
    {
        /// <summary>
        /// 添加课次，新ID写回 schedulePartInfo
        /// </summary>
        bool Add(SchedulePartInfo schedulePartInfo);

        /// <summary>
        /// 更新课次
        /// </summary>
        bool Update(SchedulePartInfo schedulePartInfo);

        /// <summary>
        /// 删除课次及使用它的课表
        /// </summary>
        bool Delete(int partId);

        /// <summary>
        /// 根据ID获取课次，没有时返回 null
        /// </summary>
        SchedulePartInfo GetPartById(int id);

        /// <summary>
        /// 获取课次分页列表
        /// </summary>
        IList<SchedulePartInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 获取最大课次ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 课次名称是否存在
        /// </summary>
        bool ExistsPartName(string PartName);

        /// <summary>
        /// 根据课次ID获取名称
        /// </summary>
        string GetPartNameBy(int partId);

        /// <summary>
        /// 是否设置了课次
        /// </summary>
        bool IsPart();
    }
}
