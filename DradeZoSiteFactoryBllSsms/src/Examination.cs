using System.Collections.Generic;

using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.Bll.Ssms
{
    /// <summary>
    /// 班级系统-统一考试
    /// </summary>
    public sealed class Examination
    {
        private Examination() { }
        private static readonly IExamination dal = DataAccess.CreateExamination();
        /// <summary>
        /// 添加
        /// </summary>
        public static bool Add(ExaminationInfo examinationInfo)
        {
            return dal.Add(examinationInfo);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public static bool Update(ExaminationInfo examinationInfo)
        {
            return dal.Update(examinationInfo);
        }

        /// <summary>
        /// 删除考试及其成绩
        /// </summary>
        public static bool Delete(int testId)
        {
            return dal.Delete(testId);
        }

        /// <summary>
        /// 获取对象
        /// </summary>
        public static ExaminationInfo GetTestById(int id)
        {
            return dal.GetTestById(id);
        }

        /// <summary>
        /// 返回列表
        /// </summary>
        public static IList<ExaminationInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            return dal.GetList(startRowIndexId, maxNumberRows);
        }

        /// <summary>
        /// 返回总数
        /// </summary>
        public static int GetTotalOfTest()
        {
            return dal.GetTotalOfTest();
        }

        /// <summary>
        /// 返回考试Id与名称
        /// </summary>
        public static Dictionary<int, string> GetTestList()
        {
            return dal.GetTestList();
        }

        /// <summary>
        /// 返回最大Id
        /// </summary>
        public static int GetMaxId()
        {
            return dal.GetMaxId();
        }

        /// <summary>
        /// 锁定或开放考试
        /// </summary>
        public static bool LockedTest(int testId, bool locked)
        {
            return dal.LockedTest(testId, locked);
        }

        /// <summary>
        /// 根据考试Id返回考试名称
        /// </summary>
        public static string GetTestNameByTestId(int testId)
        {
            return dal.GetTestNameByTestId(testId);
        }

        /// <summary>
        /// 检查考试是否重名
        /// </summary>
        public static bool ExistsExaminationName(string examinationName)
        {
            return dal.ExistsExaminationName(examinationName);
        }
    }
}
