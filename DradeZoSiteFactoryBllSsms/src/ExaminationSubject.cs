using System.Collections;

using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.Bll.Ssms
{
    /// <summary>
    /// 班级系统-考试科目
    /// </summary>
    public sealed class ExaminationSubject
    {
        private ExaminationSubject() { }
        private static readonly IExaminationSubject dal = DataAccess.CreateExaminationSubject();
        /// <summary>
        /// 添加
        /// </summary>
        public static bool Add(ExaminationSubjectInfo examinationSubjectInfo)
        {
            return dal.Add(examinationSubjectInfo);
        }

        /// <summary>
        /// 删除考试的科目
        /// </summary>
        public static bool Delete(int testId)
        {
            return dal.Delete(testId);
        }

        /// <summary>
        /// 根据考试Id返回科目Id列表
        /// </summary>
        public static ArrayList GetSubjectIdByTestId(int testId)
        {
            return dal.GetSubjectIdByTestId(testId);
        }
    }
}
