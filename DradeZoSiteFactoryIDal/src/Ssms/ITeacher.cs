using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.IDal.Ssms
{
    /// <summary>
    /// 教师数据访问接口
    /// </summary>
    public interface ITeacher
    {
        /// <summary>
        /// 添加教师，新ID写回 teacherInfo
        /// </summary>
        bool Add(TeacherInfo teacherInfo);

        /// <summary>
        /// 更新教师
        /// </summary>
        bool Update(TeacherInfo teacherInfo);

        /// <summary>
        /// 删除教师及其带班
        /// </summary>
        bool Delete(int teacherId);

        /// <summary>
        /// 根据ID获取教师
        /// </summary>
        TeacherInfo GetTeacherById(int id);

        /// <summary>
        /// 获取教师分页列表
        /// </summary>
        IList<TeacherInfo> GetList(int startRowIndexId, int maxNumberRows, int schoolId, string keyword);

        /// <summary>
        /// 按学校（type "school"）或科目获取教师分页表
        /// </summary>
        DataTable GetList2(int startRowIndexId, int maxNumberRows, int ID, string type);

        /// <summary>
        /// 上一次 GetList 或 GetList2 的记录总数
        /// </summary>
        int GetTotalOfTeacher();

        /// <summary>
        /// 根据教师ID获取姓名
        /// </summary>
        string GetTeacherNameByTeacherId(int teacherId);

        /// <summary>
        /// 学校是否有教师
        /// </summary>
        bool IsTeacherBySchoolId(int schoolId);

        /// <summary>
        /// 学校中教师姓名是否存在
        /// </summary>
        bool IsExistTeacherName(int schoolId, string TeacherName);

        /// <summary>
        /// 根据学校和姓名获取教师ID
        /// </summary>
        int GetTeacherIdBy(int schoolId, string teacherName);
    }
}
