using System.Collections;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.IDal.Ssms
{
    /// <summary>
    /// 目标分数数据访问接口
    /// </summary>
    public interface ITargeScore
    {
        /// <summary>
        /// 添加目标分数，新ID写回 TargeScoreInfo
        /// </summary>
        bool Add(TargeScoreInfo TargeScoreInfo);

        /// <summary>
        /// 更新目标分数
        /// </summary>
        bool Update(TargeScoreInfo TargeScoreInfo);

        /// <summary>
        /// 删除目标分数
        /// </summary>
        bool Delete(int TargeScoreId);

        /// <summary>
        /// 根据ID获取目标分数
        /// </summary>
        TargeScoreInfo GetTargeScoreById(int id);

        /// <summary>
        /// 获取目标分数分页列表
        /// </summary>
        IList<TargeScoreInfo> GetList(int startRowIndexId, int maxNumberRows, int testId);

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int GetTotalOfTargeScore();

        /// <summary>
        /// 学生某科目的目标分数是否存在
        /// </summary>
        bool FindTargeScore(int subjectId, int studentId);

        /// <summary>
        /// 获取学生某科目的目标分数
        /// </summary>
        float GetTargetScore(int subjectId, int studentId);

        /// <summary>
        /// 根据学生和科目获取目标分数ID
        /// </summary>
        int GetTargetScoreIddBy(int studentId, int subjectId);

        /// <summary>
        /// 导出目标分数（每个学生一行，每科一列）
        /// </summary>
        ICollection CreateDataSource(string key, int type, int classId, string subjectstrs, string subjectstrname);
    }
}
