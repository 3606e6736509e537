using System.Collections;
using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.IDal.Ssms
{
    /// <summary>
    /// 成绩数据访问接口
    /// </summary>
    public interface IScore
    {
        /// <summary>
        /// 添加成绩，新ID写回 scoreInfo
        /// </summary>
        bool Add(ScoreInfo scoreInfo);

        /// <summary>
        /// 更新成绩
        /// </summary>
        bool Update(ScoreInfo scoreInfo);

        /// <summary>
        /// 删除成绩
        /// </summary>
        bool Delete(int scoreId);

        /// <summary>
        /// 根据ID获取成绩
        /// </summary>
        ScoreInfo GetScoreById(int id);

        /// <summary>
        /// 获取成绩分页列表
        /// </summary>
        IList<ScoreInfo> GetList(int startRowIndexId, int maxNumberRows, int testId);

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int GetTotalOfScore();

        /// <summary>
        /// 获取某个学生某考试某科目的成绩
        /// </summary>
        float GetScoreBStudentId(int testId, int subjectId, int studentId);

        /// <summary>
        /// 某考试某科目某学生的成绩是否存在
        /// </summary>
        bool FindScore(int testId, int subjectId, int studentId);

        /// <summary>
        /// 根据考试ID获取学生ID集合
        /// </summary>
        ArrayList GetStudentIdByTestId(int testId);

        /// <summary>
        /// 根据学生ID查询成绩中的学校ID
        /// </summary>
        int GetSchoolIdByTestId(int studentId);

        /// <summary>
        /// 根据考试、学生和科目获取成绩ID
        /// </summary>
        int GetScoreIddBy(int testId, int studentId, int subjectId);

        /// <summary>
        /// 获取新的成绩ID
        /// </summary>
        int GetNewScoreId();

        /// <summary>
        /// 为成绩表格创建数据源（每个学生一行，每科一列）
        /// </summary>
        ICollection CreateDataSource(int testId, int type, string key, int schoolId, string subjectstrs, string subjectstrname);

        /// <summary>
        /// 学生成绩统计
        /// </summary>
        DataTable CreateDataSource2(int testId, int gradeId, int classId, string type);

        /// <summary>
        /// 班级的考试分数统计
        /// </summary>
        DataSet getscoreOfClass(int testId, string classid, string subjectID);

        /// <summary>
        /// 单个学生成绩统计
        /// </summary>
        DataTable CreateDataSourceBySubject(int studentId, int subjectId);

        /// <summary>
        /// 科目或考试是否已有成绩
        /// </summary>
        bool IsExistsScore(int subjectId, int examinationId);

        /// <summary>
        /// 班级成绩分段统计
        /// </summary>
        object getSurveyOfClass(int testid, float beginScore, float endScore, int classid, int subjectid);

        /// <summary>
        /// 获取考试中有成绩的班级
        /// </summary>
        DataTable BindClass(int testid, int schoolid, int gradeid);
    }
}
