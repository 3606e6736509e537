using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Survey;

namespace DradeZo.SiteFactory.SqlServerDal.Survey
{
    /// <summary>
    /// 问卷调查的答卷（PE_SurveyRecord）和答案（PE_SurveyAnswer）的数据访问
    /// </summary>
    public class SurveyRecord : ISurveyRecord
    {
        #region ISurveyRecord 成员

        public DataTable GetRecordList(int surveyId)
        {
            return DBHelper.ExecuteDataSetSql("SELECT RecordID, UserName, IP, SubmitTime FROM PE_SurveyRecord WHERE SurveyID = @SurveyID ORDER BY RecordID",
                new Parameters("@SurveyID", DbType.Int32, surveyId)).Tables[0];
        }

        public DataTable GetAnswerList(int surveyId)
        {
            return DBHelper.ExecuteDataSetSql("SELECT a.RecordID, a.QuestionID, a.Content FROM PE_SurveyAnswer a INNER JOIN PE_SurveyRecord r ON r.RecordID = a.RecordID WHERE r.SurveyID = @SurveyID",
                new Parameters("@SurveyID", DbType.Int32, surveyId)).Tables[0];
        }

        #endregion
    }
}
