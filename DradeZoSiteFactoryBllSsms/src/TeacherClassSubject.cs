using System.Collections.Generic;

using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.Bll.Ssms
{
    /// <summary>
    /// 班级系统-任课（教师、班级、科目）
    /// </summary>
    public sealed class TeacherClassSubject
    {
        private TeacherClassSubject() { }
        private static readonly ITeacherClassSubject dal = DataAccess.CreateTeacherClassSubject();
        /// <summary>
        /// 添加
        /// </summary>
        public static bool Add(TeacherClassSubjectInfo teacherClassSubjectInfo)
        {
            return dal.Add(teacherClassSubjectInfo);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public static bool Update(TeacherClassSubjectInfo teacherClassSubjectInfo)
        {
            return dal.Update(teacherClassSubjectInfo);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public static bool Delete(int teacherClassSubjectId)
        {
            return dal.Delete(teacherClassSubjectId);
        }

        /// <summary>
        /// 获取对象
        /// </summary>
        public static TeacherClassSubjectInfo GetTeacherClassSubjectById(int id)
        {
            return dal.GetTeacherClassSubjectById(id);
        }

        /// <summary>
        /// 返回列表
        /// </summary>
        public static IList<TeacherClassSubjectInfo> GetList(int startRowIndexId, int maxNumberRows, int teacherId)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, teacherId);
        }

        /// <summary>
        /// 返回总数
        /// </summary>
        public static int TotalOfTeacherClassSubject()
        {
            return dal.TotalOfTeacherClassSubject();
        }

        /// <summary>
        /// 班级的科目是否已有任课
        /// </summary>
        public static bool IsClass(int classId, int subjectId)
        {
            return dal.IsClass(classId, subjectId);
        }

        /// <summary>
        /// 根据班级Id和科目Id返回任课Id
        /// </summary>
        public static int GetTeacherClassSubjectIdBy(int classId, int subjectId)
        {
            return dal.GetTeacherClassSubjectIdBy(classId, subjectId);
        }
    }
}
