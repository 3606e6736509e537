using System.Data;

namespace DradeZo.SiteFactory.IDal.Survey
{
    /// <summary>
    /// 问卷调查的答卷数据访问接口
    /// </summary>
    public interface ISurveyRecord
    {
        /// <summary>
        /// 问卷的答卷（PE_SurveyRecord），按答卷ID
        /// </summary>
        DataTable GetRecordList(int surveyId);

        /// <summary>
        /// 问卷各答卷的答案（PE_SurveyAnswer）：RecordID、QuestionID、Content
        /// </summary>
        DataTable GetAnswerList(int surveyId);
    }
}
