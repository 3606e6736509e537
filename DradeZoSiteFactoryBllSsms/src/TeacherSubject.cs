/*
 * Business-layer entry point for teacher-subject links: a private constructor and static methods
 * that each pass one call to an ITeacherSubject object and return its result unchanged. The
 * DataAccess factory creates that object once. Several methods take a school ID and a subject ID
 * together, and the argument order differs between them, so callers must follow each signature
 * exactly. No checks or caching happen in this layer.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.DalFactory;

namespace DradeZo.SiteFactory.Bll.Ssms
{
	/// <summary>
	/// 教师课程数据访问类。
	/// </summary>
	public sealed class TeacherSubject 
	{
		//抽象工厂模式创建IDataAccess
        private static readonly ITeacherSubject dal = DataAccess.CreateTeacherSubject();
        /// <summary>
        /// Prevents instances, so all access goes through the static members.
        /// </summary>
        private TeacherSubject()
        { }
        
        #region Public 方法
            #region Add 增加教师课程
            /// <summary>
            /// 增加教师课程
            /// </summary>
            public static bool Add(TeacherSubjectInfo teacherSubjectInfo)
            {
                return dal.Add(teacherSubjectInfo);
            }
            #endregion

            #region Update 更新教师课程
            /// <summary>
            /// 更新教师课程
            /// </summary>
            public static bool Update(TeacherSubjectInfo teacherSubjectInfo)
            {
                return dal.Update(teacherSubjectInfo);
            }
            #endregion

            #region Delete 删除教师课程
            /// <summary>
            /// 删除教师课程
            /// </summary>
            public static bool Delete(int schoolId, int subjectId)
            {
                // Deletes by the school and subject pair, in that order, rather than by a single
                // link ID.
                return dal.Delete(schoolId, subjectId);
            }
            #endregion

            #region GetTeacherSubjectById 根据ID获取教师课程
            /// <summary>
            /// 根据ID获取教师课程
            /// </summary>
            public static TeacherSubjectInfo GetTeacherSubjectById(int id)
            {
                // Takes one int ID, unlike Delete, which takes a pair.
                return dal.GetTeacherSubjectById(id);
            }
            #endregion

            #region GetList 教师课程列表
            /// <summary>
            /// 教师课程列表
            /// </summary>
            public static IList<TeacherSubjectInfo> GetList(int startRowIndexId, int maxNumberRows, int teacherId)
            {
                // Adds a teacher filter to the usual paging values; all three pass through
                // unchanged.
                return dal.GetList(startRowIndexId ,maxNumberRows, teacherId);
            }
            #endregion

            #region GetTotalOfTeacherSubject 获取教师课程总数
            /// <summary>
            /// 教师课程总数
            /// </summary>
            public static int GetTotalOfTeacherSubject()
            {
                // The public name differs from the data-layer method it calls,
                // TotalOfTeacherSubject.
                return dal.TotalOfTeacherSubject();
            }
            #endregion

            #region GetTeacherNameById 根据科目ID获取教师姓名

            /// <summary>
            /// 根据科目ID获取教师姓名
            /// </summary>
            public static string GetTeacherNameById(int schoolId, int subjectId)
            {
                // Uses the same school-then-subject order as Delete, and returns a single name
                // string.
                return dal.GetTeacherNameById(schoolId, subjectId);
            }

            #endregion

            #region GetSubjectNameBy 根据教师ID获取科目名称
            /// <summary>
            /// 根据教师ID获取科目名称
            /// </summary>
            public static string GetSubjectNameBy(int teacherId)
            {
                return dal.GetSubjectNameBy(teacherId);
            }
            #endregion

            #region GetTeacherDic 根据ID获取字典
            /// <summary>
            /// 根据ID获取字典
            /// </summary>
            public static Dictionary<int, string> GetTeacherDic(int subjectId,int schoolId)
            {
                // Arguments go subject first, then school, the reverse of Delete and
                // GetTeacherNameById. Swapped arguments would still compile because both are int.
                return dal.GetTeacherDic(subjectId,schoolId);
            }

            #endregion

            #region IsTeacherSubjectBy 判断是否有教师课程关联
            /// <summary>
            /// 判断是否有教师课程关联
            /// </summary>
            public static bool IsTeacherSubjectBy(int schoolId)
            {
                // Checks by school ID alone, with no teacher or subject filter.
                return dal.IsTeacherSubjectBy(schoolId);
            }

            #endregion
        #endregion
	}
}
