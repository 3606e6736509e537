using System.Collections;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.IDal.Ssms
{
    /// <summary>
    /// 统一考试科目数据访问接口
    /// </summary>
    public interface IExaminationSubject
    {
        /// <summary>
        /// 添加考试科目，新ID写回 testSubjectInfo
        /// </summary>
        bool Add(ExaminationSubjectInfo testSubjectInfo);

        /// <summary>
        /// 更新考试科目
        /// </summary>
        bool Update(ExaminationSubjectInfo testSubjectInfo);

        /// <summary>
        /// 删除某个考试的全部科目
        /// </summary>
        bool Delete(int testId);

        /// <summary>
        /// 根据ID获取考试科目
        /// </summary>
        ExaminationSubjectInfo GetTestSubjectById(int id);

        /// <summary>
        /// 获取考试科目分页列表
        /// </summary>
        IList<ExaminationSubjectInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 获取考试与其科目的联合列表
        /// </summary>
        IList<ExaminationviewInfo> GetJionList();

        /// <summary>
        /// 根据考试ID获取科目ID集合
        /// </summary>
        ArrayList GetSubjectIdByTestId(int testId);

        /// <summary>
        /// 根据考试ID获取科目字典
        /// </summary>
        Dictionary<int, string> GetSubjectDicByExamination(int examinationId);

        /// <summary>
        /// 根据科目ID获取考试ID集合
        /// </summary>
        ArrayList GetTestIdIdBySubjectId(int subjectId);

        /// <summary>
        /// 查看考试科目（同 GetSubjectIdByTestId）
        /// </summary>
        ArrayList get(int testId);

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int GetTotalOfTestSubject();

        /// <summary>
        /// 获取最大考试科目ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 获取考试某科目的满分
        /// </summary>
        int GetFullScore(int subjectId, int examinationId);
    }
}
