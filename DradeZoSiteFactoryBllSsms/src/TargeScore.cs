using System.Collections;

using DradeZo.Framework.Common;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.Bll.Ssms
{
    /// <summary>
    /// 班级系统-目标分数
    /// </summary>
    public sealed class TargeScore
    {
        private TargeScore() { }
        private static readonly ITargeScore dal = DataAccess.CreateTargeScore();
        /// <summary>
        /// 添加
        /// </summary>
        public static bool Add(TargeScoreInfo targeScoreInfo)
        {
            return dal.Add(targeScoreInfo);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public static bool Update(TargeScoreInfo targeScoreInfo)
        {
            return dal.Update(targeScoreInfo);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public static bool Delete(int targeScoreId)
        {
            return dal.Delete(targeScoreId);
        }

        /// <summary>
        /// 删除，Id 以字符串给出
        /// </summary>
        public static bool Delete(string id)
        {
            return Delete(DataConverter.CLng(id));
        }

        /// <summary>
        /// 学生的科目是否已有目标分数
        /// </summary>
        public static bool FindTargeScore(int subjectId, int studentId)
        {
            return dal.FindTargeScore(subjectId, studentId);
        }

        /// <summary>
        /// 返回学生的科目目标分数
        /// </summary>
        public static float GetTargetScore(int subjectId, int studentId)
        {
            return dal.GetTargetScore(subjectId, studentId);
        }

        /// <summary>
        /// 根据学生Id和科目Id返回目标分数Id
        /// </summary>
        public static int GetTargetScoreIddBy(int studentId, int subjectId)
        {
            return dal.GetTargetScoreIddBy(studentId, subjectId);
        }

        /// <summary>
        /// 创建数据源：key 为 "none" 时列出班级的学生，否则在学校中按学号查找
        /// </summary>
        public static ICollection CreateDataSource(string key, int classId, string subjectstrs, string subjectstrname)
        {
            return dal.CreateDataSource(key, 2, classId, subjectstrs, subjectstrname);
        }
    }
}
