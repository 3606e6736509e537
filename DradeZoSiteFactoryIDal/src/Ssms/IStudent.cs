using System;
using System.Collections;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.IDal.Ssms
{
    /// <summary>
    /// 学生数据访问接口
    /// </summary>
    public interface IStudent
    {
        /// <summary>
        /// 添加学生，新ID写回 studentInfo
        /// </summary>
        bool Add(StudentInfo studentInfo);

        /// <summary>
        /// 更新学生
        /// </summary>
        bool Update(StudentInfo studentInfo);

        /// <summary>
        /// 删除学生
        /// </summary>
        bool Delete(int studentId);

        /// <summary>
        /// 根据ID获取学生
        /// </summary>
        StudentInfo GetStudentById(int id);

        /// <summary>
        /// 获取学生分页列表
        /// </summary>
        IList<StudentInfo> GetList(int startRowIndexId, int maxNumberRows, int schoolId, int gradeId, int classId, int type, string keyword);

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int GetTotalOfStudent();

        /// <summary>
        /// 获取新的学生ID
        /// </summary>
        int GetNewStudentId();

        /// <summary>
        /// 根据学生ID获取姓名
        /// </summary>
        string GetStudentNameByStudentId(int studentId);

        /// <summary>
        /// 获取班级的学生字典（学号 | 姓名）
        /// </summary>
        Dictionary<int, string> GetStudentListByClassId(int classId);

        /// <summary>
        /// 获取班级的学生ID集合
        /// </summary>
        ArrayList GetStudentIdByClassId(int classId);

        /// <summary>
        /// 获取班级的学号集合
        /// </summary>
        ArrayList GetStudentNumberByClassId(int classId);

        /// <summary>
        /// 根据学生ID获取学号
        /// </summary>
        string GetStudentNumberByStudentId(int studentId);

        /// <summary>
        /// 检查学号是否存在
        /// </summary>
        bool CheckStudentNumber(string studentNumber);

        /// <summary>
        /// 获取班级最后添加的学生的学号
        /// </summary>
        string GetMaxStudentNum(int classId);

        /// <summary>
        /// 按姓名（type 1）或学号（type 2）关键词获取学生字典
        /// </summary>
        Dictionary<int, string> GetStudentListByKeyword(string keyword, int schoolId, int type);

        /// <summary>
        /// 按学号关键词获取学生ID集合
        /// </summary>
        ArrayList GetStudentIdByKeyword(string keyword, int schoolId);

        /// <summary>
        /// 根据学号和班级ID获取学生ID
        /// </summary>
        int GetStudentIdByStudentNumClassId(string studentNumber, int classId);

        /// <summary>
        /// 根据学号、姓名和出生日期检查学生是否存在
        /// </summary>
        bool IsStudentByNumNameBirthday(string studentNum, string studentName, DateTime birthday);

        /// <summary>
        /// 更改学生所属班级
        /// </summary>
        bool ChangeClass(int studentId, int schoolId, int gradeId, int classId);
    }
}
