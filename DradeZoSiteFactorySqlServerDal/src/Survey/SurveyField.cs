using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Survey;
using DradeZo.SiteFactory.Model.Survey;

namespace DradeZo.SiteFactory.SqlServerDal.Survey
{
    /// <summary>
    /// 问卷调查的问题（PE_SurveyField）的数据访问；选项以换行分隔保存在 Settings 中
    /// </summary>
    public class SurveyField : ISurveyField
    {
        #region ISurveyField 成员

        public IList<SurveyFieldInfo> GetFieldList(int surveyId)
        {
            List<SurveyFieldInfo> list = new List<SurveyFieldInfo>();
            string sql = "SELECT QuestionID, QuestionContent, QuestionType, Settings FROM PE_SurveyField WHERE SurveyID = @SurveyID ORDER BY OrderID, QuestionID";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, new Parameters("@SurveyID", DbType.Int32, surveyId)))
            {
                while (rdr.Read())
                {
                    SurveyFieldInfo info = new SurveyFieldInfo();
                    info.QuestionId = rdr.GetInt32("QuestionID");
                    info.QuestionContent = rdr.GetString("QuestionContent");
                    info.QuestionType = rdr.GetInt32("QuestionType");
                    info.Settings = new List<string>(rdr.GetString("Settings").Split(new[] { "\r\n", "\n" }, StringSplitOptions.None));
                    list.Add(info);
                }
            }
            return list;
        }

        #endregion
    }
}
