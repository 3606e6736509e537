using System;
using System.Collections.Generic;

using DradeZo.Framework.Common;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.Bll.Ssms
{
    /// <summary>
    /// 班级系统-教师
    /// </summary>
    public sealed class Teacher
    {
        private Teacher() { }
        private static readonly ITeacher dal = DataAccess.CreateTeacher();
        /// <summary>
        /// 添加
        /// </summary>
        public static bool Add(TeacherInfo teacherInfo)
        {
            return dal.Add(teacherInfo);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public static bool Update(TeacherInfo teacherInfo)
        {
            return dal.Update(teacherInfo);
        }

        /// <summary>
        /// 删除教师及其任课
        /// </summary>
        public static bool Delete(int teacherId)
        {
            return dal.Delete(teacherId);
        }

        /// <summary>
        /// 删除一组教师
        /// </summary>
        public static bool Delete(string id)
        {
            if (!DataValidator.IsValidId(id))
            {
                return false;
            }
            foreach (string s in id.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!Delete(DataConverter.CLng(s)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 获取对象
        /// </summary>
        public static TeacherInfo GetTeacherById(int id)
        {
            return dal.GetTeacherById(id);
        }

        /// <summary>
        /// 返回列表
        /// </summary>
        public static IList<TeacherInfo> GetList(int startRowIndexId, int maxNumberRows, int schoolId, string keyword)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, schoolId, keyword);
        }

        /// <summary>
        /// 返回总数
        /// </summary>
        public static int GetTotalOfTeacher()
        {
            return dal.GetTotalOfTeacher();
        }

        /// <summary>
        /// 根据教师Id返回教师姓名
        /// </summary>
        public static string GetTeacherNameByTeacherId(int teacherId)
        {
            return dal.GetTeacherNameByTeacherId(teacherId);
        }

        /// <summary>
        /// 学校是否有教师
        /// </summary>
        public static bool IsTeacherBySchoolId(int schoolId)
        {
            return dal.IsTeacherBySchoolId(schoolId);
        }
    }
}
