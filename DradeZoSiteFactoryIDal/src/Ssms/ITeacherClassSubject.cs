using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.IDal.Ssms
{
    /// <summary>
    /// 教师带班科目数据访问接口
    /// </summary>
    public interface ITeacherClassSubject
    {
        /// <summary>
        /// 添加带班，新ID写回 teacherClassSubjectInfo
        /// </summary>
        bool Add(TeacherClassSubjectInfo teacherClassSubjectInfo);

        /// <summary>
        /// 更新带班
        /// </summary>
        bool Update(TeacherClassSubjectInfo teacherClassSubjectInfo);

        /// <summary>
        /// 删除带班
        /// </summary>
        bool Delete(int teacherClassSubjectId);

        /// <summary>
        /// 根据ID获取带班
        /// </summary>
        TeacherClassSubjectInfo GetTeacherClassSubjectById(int id);

        /// <summary>
        /// 获取带班分页列表
        /// </summary>
        IList<TeacherClassSubjectInfo> GetList(int startRowIndexId, int maxNumberRows, int teacherId);

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int TotalOfTeacherClassSubject();

        /// <summary>
        /// 班级的科目是否已有带班
        /// </summary>
        bool IsClass(int classId, int subjectId);

        /// <summary>
        /// 根据班级和科目获取带班ID
        /// </summary>
        int GetTeacherClassSubjectIdBy(int classId, int subjectId);
    }
}
