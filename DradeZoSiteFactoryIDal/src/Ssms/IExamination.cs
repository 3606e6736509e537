using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.IDal.Ssms
{
    /// <summary>
    /// 统一考试数据访问接口
    /// </summary>
    public interface IExamination
    {
        /// <summary>
        /// 添加考试，新ID写回 testInfo
        /// </summary>
        bool Add(ExaminationInfo testInfo);

        /// <summary>
        /// 更新考试
        /// </summary>
        bool Update(ExaminationInfo testInfo);

        /// <summary>
        /// 删除考试及其成绩
        /// </summary>
        bool Delete(int testId);

        /// <summary>
        /// 根据ID获取考试
        /// </summary>
        ExaminationInfo GetTestById(int id);

        /// <summary>
        /// 获取考试分页列表
        /// </summary>
        IList<ExaminationInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 获取锁定状态为 true 的考试字典
        /// </summary>
        Dictionary<int, string> GetTestList();

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int GetTotalOfTest();

        /// <summary>
        /// 获取最大考试ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 考试锁定和开放
        /// </summary>
        bool LockedTest(int testId, bool Locked);

        /// <summary>
        /// 根据考试ID获取考试名称
        /// </summary>
        string GetTestNameByTestId(int testId);

        /// <summary>
        /// 考试名称是否存在
        /// </summary>
        bool ExistsExaminationName(string examinationName);
    }
}
