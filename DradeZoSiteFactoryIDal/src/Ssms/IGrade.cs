using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.IDal.Ssms
{
    /// <summary>
    /// 年级数据访问接口
    /// </summary>
    public interface IGrade
    {
        /// <summary>
        /// 添加年级，新ID写回 gradeInfo
        /// </summary>
        bool Add(GradeInfo gradeInfo);

        /// <summary>
        /// 更新年级
        /// </summary>
        bool Update(GradeInfo gradeInfo);

        /// <summary>
        /// 删除年级及其班级、学生、成绩和课表
        /// </summary>
        bool Delete(int gradeId);

        /// <summary>
        /// 根据ID获取年级，没有时返回 null
        /// </summary>
        GradeInfo GetGradeById(int id);

        /// <summary>
        /// 获取年级分页列表；schoolId、status 不大于 0 时不筛选
        /// </summary>
        IList<GradeInfo> GetList(int startRowIndexId, int maxNumberRows, int schoolId, int status);

        /// <summary>
        /// 获取按入学年份倒序的年级列表
        /// </summary>
        IList<GradeInfo> GetListOrderByEnrollYear(int schoolId);

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int GetTotalOfGrade();

        /// <summary>
        /// 保存排序
        /// </summary>
        bool SetOrderId(int gradeId, int orderId);

        /// <summary>
        /// 禁用年级
        /// </summary>
        int DisableGrade(int gradeId, int status);

        /// <summary>
        /// 根据年级ID获取年级名称
        /// </summary>
        string GetGradeNameByGradeId(int gradeId);

        /// <summary>
        /// 获取学校的年级列表
        /// </summary>
        IList<GradeInfo> GetGradeNameBySchoolId(int schoolId);

        /// <summary>
        /// 获取在读年级的ID与名称字典
        /// </summary>
        Dictionary<int, string> GetGradeListByGradeId();

        /// <summary>
        /// 获取学校中指定状态（"在读"、"毕业或在读"、"毕业或其它"）的年级字典
        /// </summary>
        Dictionary<int, string> GetGradeListBySchoolId(int schoolId, string status);

        /// <summary>
        /// 根据年级ID获取学校ID
        /// </summary>
        int GetSchoolIdByGradeId(int gradeId);

        /// <summary>
        /// 根据年级ID获取年级代码
        /// </summary>
        string GetGradeCodeByGradeId(int gradeId);

        /// <summary>
        /// 检查学校中年级名称是否存在
        /// </summary>
        bool CheckGradeName(string gradeName, int schoolId);

        /// <summary>
        /// 根据年级ID获取状态
        /// </summary>
        int GetStatusByGradeId(int GradeId);

        /// <summary>
        /// 检查学校中入学年份是否存在
        /// </summary>
        bool CheckEnrollYearBySchoolId(int SchoolId, DateTime EnrollYear);

        /// <summary>
        /// 计算学校中指定状态的年级数
        /// </summary>
        int GradeNum(int status, int schoolId);

        /// <summary>
        /// 根据在读年级的序号获取年级名称
        /// </summary>
        string GetGradeNameByIndex(int index, int schoolId);

        /// <summary>
        /// 根据入学年份获取年级ID
        /// </summary>
        int GetIdByEnrollYear(string enrollYear, int schoolId);

        /// <summary>
        /// 根据年级ID获取入学年份
        /// </summary>
        DateTime GetEnrollYearByGradeId(int gradeId);

        /// <summary>
        /// 获取毕业年级ID
        /// </summary>
        int GetFirstgraduateGradeId();
    }
}
