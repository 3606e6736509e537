/*
 * Exposes grade records of a school through static methods. Each method passes its arguments to
 * one shared IGrade data-access object and returns that object's result unchanged, with no checks
 * or caching of its own. The object is built once, when the class is first used, so every caller
 * in the process goes through the same instance. SsmsAdminCache uses two of these lookups, the
 * grade list of a school and the school of a grade, to expand an administrator's rights into rows.
 * No call here depends on another having run first.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.Bll.Ssms
{
    /// <summary>
    /// 班级系统-年级
    /// </summary>
    public sealed class Grade
    {
        /// <summary>
        /// The private constructor and all-static members mean the class is never instantiated; it
        /// is only used as Grade.Method(...).
        /// </summary>
        private Grade() { }
        /// <summary>
        /// Assigned by the static initializer on first use of Grade; if DataAccess.CreateGrade
        /// throws, the type fails to initialize and every later call to any method here throws
        /// TypeInitializationException.
        /// </summary>
        private static readonly IGrade dal = DataAccess.CreateGrade();
        /// <summary>
        /// 添加
        /// </summary>
        public static bool Add(GradeInfo gradeInfo)
        {
            return dal.Add(gradeInfo);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public static bool Update(GradeInfo gradeInfo)
        {
            return dal.Update(gradeInfo);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public static bool Delete(int gradeId)
        {
            return dal.Delete(gradeId);
        }

        /// <summary>
        /// 获取对象
        /// </summary>
        public static GradeInfo GetGradeById(int id)
        {
            return dal.GetGradeById(id);
        }

        /// <summary>
        /// 返回列表
        /// </summary>
        public static IList<GradeInfo> GetList(int startRowIndexId, int maxNumberRows, int schoolId)
        {
            // The fourth DAL argument is fixed at 0, so callers of this method choose the page
            // start, page size and school but never that value.
            return dal.GetList(startRowIndexId, maxNumberRows, schoolId, 0);
        }

        /// <summary>
        /// 返回列表按年级排序
        /// </summary>
        public static IList<GradeInfo> GetListOrderByEnrollYear(int schoolId)
        {
            return dal.GetListOrderByEnrollYear(schoolId);
        }

        /// <summary>
        /// 返回总数
        /// </summary>
        public static int GetTotalOfGrade()
        {
            return dal.GetTotalOfGrade();
        }


        /// <summary>
        /// 设置排序Id
        /// </summary>
        public static bool SetOrderId(int gradeId, int orderId)
        {
            return dal.SetOrderId(gradeId, orderId);
        }

        /// <summary>
        /// 设置年级状态
        /// </summary>
        public static int DisableGrade(int gradeId, int status)
        {
            // Returns the DAL's int result as is, unlike SetOrderId, which reports a bool.
            return dal.DisableGrade(gradeId, status);
        }


        /// <summary>
        /// 获取年级列表
        /// </summary>
        public static Dictionary<int, string> GetGradeListByGradeId()
        {
            return dal.GetGradeListByGradeId();
        }

        /// <summary>
        /// 根据学校Id获取年级列表
        /// </summary>
        /// <returns>Dictionary</returns>
        public static Dictionary<int, string> GetGradeListBySchoolId(int schoolId, string status)
        {
            // The status string reaches the DAL unchanged; SsmsAdminCache passes "毕业或在读" here when
            // it lists every grade of a school.
            return dal.GetGradeListBySchoolId(schoolId, status);
        }

        /// <summary>
        /// 根据年级Id返回年级名称
        /// </summary>
        /// <param name="gradeId">年级Id</param>
        public static string GetGradeNameByGradeId(int gradeId)
        {
            return dal.GetGradeNameByGradeId(gradeId);
        }

        /// <summary>
        /// 根据年级Id返回学校ID
        /// </summary>
        /// <param name="gradeId">年级Id</param>
        public static int GetSchoolIdByGradeId(int gradeId)
        {
            // SsmsAdminCache calls this to climb from a granted grade, or from the grade of a
            // granted class, to the school above it.
            return dal.GetSchoolIdByGradeId(gradeId);
        }

        /// <summary>
        /// 根据年级Id返回年级编号
        /// </summary>
        /// <param name="gradeId">年级Id</param>
        /// <returns>年级编号</returns>
        public static string GetGradeCodeByGradeId(int gradeId)
        {
            return dal.GetGradeCodeByGradeId(gradeId);
        }
        /// <summary>
        /// 根据学校Id返回年级名称
        /// </summary>
        /// <param name="schoolId">学校ID</param>
        public static IList<GradeInfo> GetGradeNameBySchoolId(int schoolId)
        {
            return dal.GetGradeNameBySchoolId(schoolId);
        }

        /// <summary>
        /// 检查年级是否重名
        /// </summary>
        public static bool CheckGradeName(string gradeName, int schoolId)
        {
            return dal.CheckGradeName(gradeName, schoolId);
        }

        /// <summary>
        ///根据GradeId返回年级毕业状态
        /// </summary>
        public static int GetStatusByGradeId(int GradeId)
        {
            return dal.GetStatusByGradeId(GradeId);
        }

        /// <summary>
        /// 根据学校Id和入学年份判断是否存在
        /// </summary>
        public static bool CheckEnrollYearBySchoolId(int SchoolId, DateTime EnrollYear)
        {
            return dal.CheckEnrollYearBySchoolId(SchoolId, EnrollYear);
        }
        /// <summary>
        /// 返回年级总数
        /// </summary>
        public static int GradeNum(int status, int schoolId)
        {
            return dal.GradeNum(status, schoolId);
        }
        /// <summary>
        /// 根据序列返回年级名称
        /// </summary>
        /// <param name="index">序列</param>
        /// <param name="schoolId">学校id</param>
        public static string GetGradeNameByIndex(int index, int schoolId)
        {
            return dal.GetGradeNameByIndex(index, schoolId);
        }

        /// <summary>
        /// 根据年份获取年级编号
        /// </summary>
        public static int GetIdByEnrollYear(string enrollYear, int schoolId)
        {
            // The enrollment year is taken here as a string, whereas CheckEnrollYearBySchoolId
            // takes a DateTime; neither method converts it before the DAL call.
            return dal.GetIdByEnrollYear(enrollYear, schoolId);
        }
        /// <summary>
        /// 根据年级编号获取年级时间
        /// </summary>
        public static DateTime GetEnrollYearByGradeId(int gradeId)
        {
            return dal.GetEnrollYearByGradeId(gradeId);
        }      
    }
}
