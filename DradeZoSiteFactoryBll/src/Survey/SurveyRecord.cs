/*
 * Builds one table of survey answers in which each submission is a row and each question is a
 * column. The answers come from a separate query and are placed into that table.
 */
using System.Data;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Survey;
using DradeZo.SiteFactory.Model.Survey;

namespace DradeZo.SiteFactory.Bll.Survey
{
    /// <summary>
    /// 问卷调查的答卷
    /// </summary>
    public sealed class SurveyRecord
    {
        private SurveyRecord() { }

        private static readonly ISurveyRecord dal = DataAccess.CreateSurveyRecord();

        /// <summary>
        /// 问卷的答卷，每份一行：RecordID、UserName、IP、SubmitTime，之后每个问题一列“Q”加问题ID，
        /// 为此答卷对这个问题的答案（没有回答时为空）
        /// </summary>
        public static DataTable GetRecordList(int surveyId)
        {
            DataTable records = dal.GetRecordList(surveyId);
            foreach (SurveyFieldInfo field in SurveyField.GetFieldList(surveyId))
            {
                // One string column is added per question, for example "Q12" for question 12.
                records.Columns.Add("Q" + field.QuestionId, typeof(string));
            }
            // A primary key is required for Rows.Find; RecordID must be unique in the record list.
            records.PrimaryKey = new[] { records.Columns["RecordID"] };
            foreach (DataRow answer in dal.GetAnswerList(surveyId).Rows)
            {
                DataRow record = records.Rows.Find(answer["RecordID"]);
                string column = "Q" + answer["QuestionID"];
                // Answers for unknown records or for questions not in the field list are skipped.
                // If there are two answers to the same question on one record, the later one wins.
                if (record != null && records.Columns.Contains(column))
                {
                    record[column] = answer["Content"];
                }
            }
            return records;
        }
    }
}
