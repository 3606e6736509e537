using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.IDal.Ssms
{
    /// <summary>
    /// 班级(基础数据)数据访问接口
    /// </summary>
    public interface IStudentClass
    {
        /// <summary>
        /// 添加班级，新ID写回 studentClassInfo
        /// </summary>
        bool Add(StudentClassInfo studentClassInfo);

        /// <summary>
        /// 更新班级
        /// </summary>
        bool Update(StudentClassInfo studentClassInfo);

        /// <summary>
        /// 删除班级及其学生、成绩、带班和课表
        /// </summary>
        bool Delete(int ClassId);

        /// <summary>
        /// 批量删除班级
        /// </summary>
        bool Delete(string ClassIds);

        /// <summary>
        /// 根据ID获取班级
        /// </summary>
        StudentClassInfo GetStudentClassById(int id);

        /// <summary>
        /// 获取班级分页列表
        /// </summary>
        IList<StudentClassInfo> GetList(int startRowIndexId, int maxNumberRows, int schoolId, int gradeId, int status);

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int GetTotalOfStudentClass();

        /// <summary>
        /// 设置排序
        /// </summary>
        bool SetOrderId(int classId, int orderId);

        /// <summary>
        /// 根据班级ID获取班级名称
        /// </summary>
        string GetClassNameByClassId(int classId);

        /// <summary>
        /// 获取年级的班级列表
        /// </summary>
        IList<StudentClassInfo> GetClassNameByGradeId(int gradeId);

        /// <summary>
        /// 获取年级的班级ID列表
        /// </summary>
        IList<int> GetClassIdByGradeId(int gradeId);

        /// <summary>
        /// 根据班级ID获取班级编号
        /// </summary>
        string GetClassCodeByClassId(int classId);

        /// <summary>
        /// 根据班级ID获取年级ID
        /// </summary>
        int GetGradeIdByClassId(int classId);

        /// <summary>
        /// 检查年级中班级名称是否存在
        /// </summary>
        bool CheckClassName(string className, int gradeId);

        /// <summary>
        /// 检查年级下是否还有班级
        /// </summary>
        bool IsClassByGradeId(int gradeId);

        /// <summary>
        /// 创建了班级之后的url
        /// </summary>
        string GetOneClassUrl();

        /// <summary>
        /// 获取班级的学生人数
        /// </summary>
        object GetStudentNum(int classId);
    }
}
