/*
 * Stores satisfaction ratings for service-center questions in PE_SC_SatisfactionDegree and counts
 * them per admin. Every write goes through GetParameters, which maps each field of an info object
 * to a named parameter. Every read goes through GetInfoFromReader, which turns the current reader
 * row back into an info object. The class keeps no fields, so its methods can be called in any
 * order. Add inserts the ID it is handed, so callers set info.Id first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DradeZo.Framework.Database;
using System.Data;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.IDal.ServiceCenter;
using DradeZo.Framework.Components.Cache;
using DradeZo.SiteFactory.Model.ServiceCenter;
using DradeZo.Framework.Common;
namespace DradeZo.SiteFactory.SqlServerDal.ServiceCenter
{
    public class SatisfactionDegree : ISatisfactionDegree
    {
        public bool Add(SatisfactionDegreeInfo info)
        {
            // ID is written from info.Id rather than generated by the insert, so the value must be
            // set before this call.
            const string sql = "INSERT INTO [PE_SC_SatisfactionDegree](ID,QuestionID,Grader,AdminName,CreateTime,Score,Opinion) VALUES(@ID,@QuestionID,@Grader,@AdminName,@CreateTime,@Score,@Opinion)";
            return DBHelper.ExecuteSql(sql, GetParameters(info));
        }
        public SatisfactionDegreeInfo GetInfoByQuestionId(int questionId)
        {
            // TOP 1 has no ORDER BY, so when a question has several ratings the row returned is
            // not fixed; GetListByQuestionId returns them all.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT TOP 1  * FROM PE_SC_SatisfactionDegree WHERE QuestionID=@QuestionID", new Parameters("@QuestionID", DbType.Int32, questionId)))
            {
                if (rdr.Read())
                    return GetInfoFromReader(rdr);
                // With no matching row, an object built by the bool constructor with true is
                // returned instead of null.
                return new SatisfactionDegreeInfo(true);
            }

        }
        public void DeleteByQuestion(int questionId)
        {
            // Removes every rating of the question and reports nothing, so a question with no
            // ratings behaves the same as one that had some.
            DBHelper.ExecuteSql("DELETE FROM PE_SC_SatisfactionDegree WHERE QuestionID=@QuestionID", new Parameters("@QuestionID", DbType.Int32, questionId));
        }
        public IList<SatisfactionDegreeInfo> GetListByQuestionId(int questionId)
        {
            // Stays empty when the question has no ratings, so callers get an empty list rather
            // than null.
            IList<SatisfactionDegreeInfo> list = new List<SatisfactionDegreeInfo>();
            using (
                NullableDataReader rdr =
                    DBHelper.ExecuteReaderSql("SELECT * FROM PE_SC_SatisfactionDegree WHERE QuestionID=@QuestionID",
                                              new Parameters("@QuestionID", DbType.Int32, questionId)))
            {
                while (rdr.Read())
                {
                    list.Add(GetInfoFromReader(rdr));
                }
            }
            return list;
        }

        /// <summary>
        /// Builds a cross-tab with one row per AdminName and one column per key of items, each cell
        /// counting that admin's ratings with that score; only the keys are read, never the values.
        /// With keys 1 and 2, an admin scored 1, 1 and 2 gets 2 under "1" and 1 under "2".
        /// </summary>
        public DataTable GetStatistic(IDictionary<int,string> items)
        {
            DataTable table = new DataTable();
            table.Columns.Add("AdminName");
            StringBuilder sb = new StringBuilder(" SELECT AdminName,");
            foreach (KeyValuePair<int, string> item in items)
            {
                // The key's decimal text is used both as the DataTable column name and as the SQL
                // alias, so the read at the inner loop finds each count by the same string.
                table.Columns.Add(item.Key.ToString());
                sb.Append("SUM(CASE WHEN SCORE=").Append(item.Key).Append(" THEN 1 ELSE 0 END) AS [").Append(item.Key).Append("],");
            }

            // TrimEnd drops the comma after the last SUM; with an empty items it drops the one
            // after AdminName, leaving just a grouped list of names.
            string sql = sb.ToString().TrimEnd(',') + " FROM PE_SC_SatisfactionDegree GROUP BY AdminName";
            using(NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql))
            {
                while (rdr.Read())
                {
                    DataRow row = table.NewRow();
                    row["AdminName"] = rdr.GetString("AdminName");
                    foreach (KeyValuePair<int, string> item in items)
                    {
                        row[item.Key.ToString()] = rdr.GetInt32(item.Key.ToString());
                    }
                    table.Rows.Add(row);
                }
            }
            return table;
        }

        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_SC_SatisfactionDegree", "ID");
        }
        /// <summary>
        /// Reads columns by name, so the SELECT * queries above must return all seven of them.
        /// </summary>
        private static SatisfactionDegreeInfo GetInfoFromReader(NullableDataReader rdr)
        {
            SatisfactionDegreeInfo info = new SatisfactionDegreeInfo();
            info.Id = rdr.GetInt32("ID");
            info.AdminName = rdr.GetString("AdminName");
            info.Grader = rdr.GetString("Grader");
            info.CreateTime = rdr.GetDateTime("CreateTime");
            info.Opinion = rdr.GetString("Opinion");
            info.QuestionId = rdr.GetInt32("QuestionID");
            info.Score = rdr.GetInt32("Score");
            return info;
        }
        private static Parameters GetParameters(SatisfactionDegreeInfo info)
        {
            Parameters ps = new Parameters();
            ps.AddInParameter("@ID", DbType.Int32, info.Id);
            ps.AddInParameter("@QuestionID", DbType.Int32, info.QuestionId);
            ps.AddInParameter("@AdminName", DbType.String, info.AdminName);
            ps.AddInParameter("@Grader", DbType.String, info.Grader);
            ps.AddInParameter("@CreateTime", DbType.DateTime, info.CreateTime);
            ps.AddInParameter("@Score", DbType.Int32, info.Score);
            ps.AddInParameter("@Opinion", DbType.String, info.Opinion);
            return ps;
        }
    }
}
