/*
 * Manages school records through static methods that hand their arguments to one shared ISchool
 * data-access object and return its answer untouched. They add no validation, caching or ordering
 * rules of their own. The object is made once, on first use of the class.
 */
using System.Collections;
using System.Collections.Generic;

using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.Bll.Ssms
{
    /// <summary>
    /// 班级系统-学校
    /// </summary>
    public sealed class School
    {
        private School() { }
        /// <summary>
        /// Built by the static initializer when School is first touched; every thread and request
        /// shares this single instance.
        /// </summary>
        private static readonly ISchool dal = DataAccess.CreateSchool();
        /// <summary>
        /// 添加
        /// </summary>
        public static bool Add(SchoolInfo schoolInfo)
        {
            return dal.Add(schoolInfo);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public static bool Update(SchoolInfo schoolInfo)
        {
            return dal.Update(schoolInfo);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public static bool Delete(int schoolId)
        {
            return dal.Delete(schoolId);
        }

        /// <summary>
        /// 获取对象
        /// </summary>
        public static SchoolInfo GetSchoolById(int id)
        {
            return dal.GetSchoolById(id);
        }

        /// <summary>
        /// 返回列表
        /// </summary>
        public static IList<SchoolInfo> GetList(int startRowIndexId, int maxNumberRows, string Disabled)
        {
            // The Disabled filter is a string passed through unchanged; it is not parsed into a
            // bool here, unlike the flag that DisableSchool takes.
            return dal.GetList(startRowIndexId, maxNumberRows, Disabled);
        }

        /// <summary>
        /// 返回总数
        /// </summary>
        public static int GetTotalOfSchool()
        {
            return dal.GetTotalOfSchool();
        }


        /// <summary>
        /// 设置排序Id
        /// </summary>
        public static bool SetOrderId(int schoolId, int orderId)
        {
            return dal.SetOrderId(schoolId, orderId);
        }

        /// <summary>
        /// 设置禁用状态
        /// </summary>
        public static bool DisableSchool(int schooId, bool isDisabled)
        {
            return dal.DisableSchool(schooId, isDisabled);
        }

        /// <summary>
        /// 根据学校Id返回学校名称
        /// </summary>
        /// <param name="schoolId">学校Id</param>
        public static string GetSchoolNameById(int schoolId)
        {
            return dal.GetSchoolNameById(schoolId);
        }

        /// <summary>
        /// 返回学校
        /// </summary>
        public static Dictionary<int, string> GetSchoolList()
        {
            // Takes no arguments, so any filtering of the returned Id-to-name dictionary is
            // decided inside the DAL.
            return dal.GetSchoolList();
        }

        /// <summary>
        /// 根据学校Id返回学校编号
        /// </summary>
        /// <param name="schoolId">学校Id</param>
        /// <returns>学校编号</returns>
        public static string GetSchoolCodeBySchoolId(int schoolId)
        {
            return dal.GetSchoolCodeBySchoolId(schoolId);
        }


        /// <summary>
        /// 检查学校是否重复
        /// </summary>
        public static bool CheckSchoolName(string schoolName)
        {
            // Only the name is passed, so the check cannot exclude a given school's own record by
            // Id.
            return dal.CheckSchoolName(schoolName);
        }

       
    }
}
