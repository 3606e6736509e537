using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.IDal.Ssms
{
    /// <summary>
    /// 教师-科目数据访问接口
    /// </summary>
    public interface ITeacherSubject
    {
        /// <summary>
        /// 添加教师-科目，新ID写回 teacherSubjectInfo
        /// </summary>
        bool Add(TeacherSubjectInfo teacherSubjectInfo);

        /// <summary>
        /// 更新教师-科目
        /// </summary>
        bool Update(TeacherSubjectInfo teacherSubjectInfo);

        /// <summary>
        /// 删除学校中某科目的全部教师-科目
        /// </summary>
        bool Delete(int schoolId, int subjectId);

        /// <summary>
        /// 根据ID获取教师-科目，没有时返回 null
        /// </summary>
        TeacherSubjectInfo GetTeacherSubjectById(int id);

        /// <summary>
        /// 获取教师-科目分页列表
        /// </summary>
        IList<TeacherSubjectInfo> GetList(int startRowIndexId, int maxNumberRows, int teacherId);

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int TotalOfTeacherSubject();

        /// <summary>
        /// 获取学校中某科目的教师姓名（以空格分隔）
        /// </summary>
        string GetTeacherNameById(int schoolId, int subjectId);

        /// <summary>
        /// 获取教师的科目名称（以空格分隔）
        /// </summary>
        string GetSubjectNameBy(int teacherId);

        /// <summary>
        /// 获取学校中某科目的教师字典
        /// </summary>
        Dictionary<int, string> GetTeacherDic(int subjectId, int schoolId);

        /// <summary>
        /// 学校是否已设置教师-科目
        /// </summary>
        bool IsTeacherSubjectBy(int schoolId);
    }
}
