using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.IDal.Ssms
{
    /// <summary>
    /// 课表数据访问接口
    /// </summary>
    public interface ISchedule
    {
        /// <summary>
        /// 添加课表，新ID写回 scheduleInfo
        /// </summary>
        bool Add(ScheduleInfo scheduleInfo);

        /// <summary>
        /// 添加临时课表，新ID写回 temporaryScheduleInfo
        /// </summary>
        bool AddTemporary(TemporaryScheduleInfo temporaryScheduleInfo);

        /// <summary>
        /// 更新课表
        /// </summary>
        bool Update(ScheduleInfo scheduleInfo);

        /// <summary>
        /// 更新临时课表
        /// </summary>
        bool UpateTemporary(TemporaryScheduleInfo temporaryScheduleInfo);

        /// <summary>
        /// 删除课表
        /// </summary>
        bool Delete(int scheduleId);

        /// <summary>
        /// 删除临时课表
        /// </summary>
        bool DeleteTemporary(int temporaryScheduleID);

        /// <summary>
        /// 获取班级在学期中的课表
        /// </summary>
        ScheduleInfo GetScheduleById(int classId, int termId);

        /// <summary>
        /// 获取班级在学期中某星期某课次的临时课表，没有时返回 null
        /// </summary>
        TemporaryScheduleInfo GetTemporaryScheduleById(int classId, string weekDay, int partId, int termId);

        /// <summary>
        /// 获取课表分页列表
        /// </summary>
        IList<ScheduleInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 获取最大课表ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 按班级（type 1）、教师（type 2）或星期、课次、科目（type 3）获取课表
        /// </summary>
        DataTable GetScheduleBy(int termId, int classId, int teacherId, int partId, int subjectId, string weekDay, int type, bool isShowTemporary);

        /// <summary>
        /// 获取学期中今天有效的临时课表
        /// </summary>
        DataTable GetTemporaryScheduleBy(int termId);

        /// <summary>
        /// 班级在学期中是否有课表
        /// </summary>
        bool IsExists(int classId, int termId);

        /// <summary>
        /// 根据班级、星期、课次和学期获取课表ID
        /// </summary>
        int GetScheduleIdBy(int classId, string weekDay, int partId, int termId);
    }
}
