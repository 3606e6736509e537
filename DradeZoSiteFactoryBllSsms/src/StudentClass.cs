using System.Collections.Generic;

using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.Bll.Ssms
{
    /// <summary>
    /// 班级系统-班级
    /// </summary>
    public sealed class StudentClass
    {
        private StudentClass() { }
        private static readonly IStudentClass dal = DataAccess.CreateStudentClass();
        /// <summary>
        /// 添加
        /// </summary>
        public static bool Add(StudentClassInfo studentClassInfo)
        {
            return dal.Add(studentClassInfo);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public static bool Update(StudentClassInfo studentClassInfo)
        {
            return dal.Update(studentClassInfo);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public static bool Delete(int classId)
        {
            return dal.Delete(classId);
        }

        /// <summary>
        /// 删除一组班级
        /// </summary>
        public static bool Delete(string classIds)
        {
            return dal.Delete(classIds);
        }

        /// <summary>
        /// 获取对象
        /// </summary>
        public static StudentClassInfo GetStudentClassById(int id)
        {
            return dal.GetStudentClassById(id);
        }

        /// <summary>
        /// 返回年级的班级列表
        /// </summary>
        public static IList<StudentClassInfo> GetList(int startRowIndexId, int maxNumberRows, int gradeId)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, 0, gradeId, Grade.GetStatusByGradeId(gradeId));
        }

        /// <summary>
        /// 返回总数
        /// </summary>
        public static int GetTotalOfStudentClass()
        {
            return dal.GetTotalOfStudentClass();
        }

        /// <summary>
        /// 设置排序Id
        /// </summary>
        public static bool SetOrderId(int classId, int orderId)
        {
            return dal.SetOrderId(classId, orderId);
        }

        /// <summary>
        /// 根据班级Id返回班级名称
        /// </summary>
        public static string GetClassNameByClassId(int classId)
        {
            return dal.GetClassNameByClassId(classId);
        }

        /// <summary>
        /// 根据年级Id返回班级列表
        /// </summary>
        public static IList<StudentClassInfo> GetClassNameByGradeId(int gradeId)
        {
            return dal.GetClassNameByGradeId(gradeId);
        }

        /// <summary>
        /// 根据年级Id返回班级Id列表
        /// </summary>
        public static IList<int> GetClassIdByGradeId(int gradeId)
        {
            return dal.GetClassIdByGradeId(gradeId);
        }

        /// <summary>
        /// 根据班级Id返回班级编号
        /// </summary>
        public static string GetClassCodeByClassId(int classId)
        {
            return dal.GetClassCodeByClassId(classId);
        }

        /// <summary>
        /// 根据班级Id返回年级Id
        /// </summary>
        public static int GetGradeIdByClassId(int classId)
        {
            return dal.GetGradeIdByClassId(classId);
        }

        /// <summary>
        /// 检查年级中班级是否重名
        /// </summary>
        public static bool CheckClassName(string className, int gradeId)
        {
            return dal.CheckClassName(className, gradeId);
        }

        /// <summary>
        /// 年级下是否有班级
        /// </summary>
        public static bool IsClassByGradeId(int gradeId)
        {
            return dal.IsClassByGradeId(gradeId);
        }
    }
}
