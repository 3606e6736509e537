/*
 * Records and reports satisfaction ratings for questions in PE_SC_SatisfactionDegree. Single rows
 * are written through GetParameters and read back through GetInfoFromReader, both keyed by column
 * name. GetInfoByQuestionId returns one rating or a placeholder object, while GetListByQuestionId
 * returns every rating of a question. GetStatistic counts, for each administrator, how many
 * ratings had each score value. It shapes both its SQL and its result DataTable from the same
 * dictionary keys.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using DradeZo.SiteFactory.IDal.ServiceCenter;
using DradeZo.SiteFactory.Model.ServiceCenter;

namespace DradeZo.SiteFactory.SqlServerDal.ServiceCenter
{
    /// <summary>
    /// 满意度
    /// </summary>
    public class SatisfactionDegree : ISatisfactionDegree
    {
        /// <summary>
        /// 新增满意度
        /// </summary>
        public bool Add(SatisfactionDegreeInfo info)
        {
            // ID is taken from the object as given; GetMaxId exposes the table maximum, but Add
            // does not call it.
            const string strSql = @"INSERT INTO [PE_SC_SatisfactionDegree](ID,QuestionID,Grader,AdminName,CreateTime,Score,Opinion) VALUES(@ID,@QuestionID,@Grader,@AdminName,@CreateTime,@Score,@Opinion)";

            return DBHelper.ExecuteSql(strSql, GetParameters(info));
        }

        /// <summary>
        /// 根据问题获取满意度
        /// </summary>
        public SatisfactionDegreeInfo GetInfoByQuestionId(int questionId)
        {
            // TOP 1 limits the read to a single row even when the question has several ratings.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT TOP 1  * FROM PE_SC_SatisfactionDegree WHERE QuestionID=@QuestionID"
                , new Parameters("@QuestionID", DbType.Int32, questionId)))
            {
                if (rdr.Read())
                {
                    // Returning inside the using block still disposes the reader before the value
                    // reaches the caller.
                    return GetInfoFromReader(rdr);
                }
            }
            // When nothing matches, an object built with true is returned instead of null.
            return new SatisfactionDegreeInfo(true);
        }

        /// <summary>
        /// 按问题id删除
        /// </summary>
        public void DeleteByQuestion(int questionId)
        {
            // The helper's result is dropped, so no count or success flag reaches the caller.
            DBHelper.ExecuteSql(
                "DELETE FROM PE_SC_SatisfactionDegree WHERE QuestionID=@QuestionID"
                , new Parameters("@QuestionID", DbType.Int32, questionId));
        }

        /// <summary>
        /// 获取满意度集合
        /// </summary>
        public IList<SatisfactionDegreeInfo> GetListByQuestionId(int questionId)
        {
            IList<SatisfactionDegreeInfo> infoCollection = new List<SatisfactionDegreeInfo>();

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_SC_SatisfactionDegree WHERE QuestionID=@QuestionID"
                , new Parameters("@QuestionID", DbType.Int32, questionId)))
            {
                // A question with no ratings leaves the list empty rather than null.
                while (rdr.Read())
                {
                    infoCollection.Add(GetInfoFromReader(rdr));
                }
            }
            return infoCollection;
        }

        /// <summary>
        /// 满意度统计
        /// </summary>
        public DataTable GetStatistic(IDictionary<int,string> items)
        {
            DataTable table = new DataTable();
            // The table gets AdminName plus one column per dictionary key, named by the key's
            // text, which is also the SQL alias read back below.
            table.Columns.Add("AdminName");
            StringBuilder strSql = new StringBuilder(" SELECT AdminName,");
            foreach (KeyValuePair<int, string> item in items)
            {
                table.Columns.Add(item.Key.ToString());
                // With keys 1 and 5 the finished query is SELECT AdminName,SUM(CASE WHEN SCORE=1
                // THEN 1 ELSE 0 END) AS [1],SUM(CASE WHEN SCORE=5 THEN 1 ELSE 0 END) AS [5] FROM
                // PE_SC_SatisfactionDegree GROUP BY AdminName. It yields one row per administrator
                // with a count for each score.
                strSql.Append("SUM(CASE WHEN SCORE=").Append(item.Key).Append(" THEN 1 ELSE 0 END) AS [").Append(item.Key).Append("],");
            }
            // TrimEnd drops the trailing comma left by the last SUM. With an empty dictionary it
            // trims the comma after AdminName instead, so the query returns only the grouped
            // names.
            string sql = strSql.ToString().TrimEnd(',') + " FROM PE_SC_SatisfactionDegree GROUP BY AdminName";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql))
            {
                while (rdr.Read())
                {
                    DataRow row = table.NewRow();
                    row["AdminName"] = rdr.GetString("AdminName");
                    foreach (KeyValuePair<int, string> item in items)
                    {
                        // Values are matched by column name on both sides, so the two loops over
                        // items need not enumerate in the same order.
                        row[item.Key.ToString()] = rdr.GetInt32(item.Key.ToString());
                    }
                    table.Rows.Add(row);
                }
            }
            return table;
        }

        /// <summary>
        /// 获取表的最大id
        /// </summary>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_SC_SatisfactionDegree", "ID");
        }

        /// <summary>
        /// 根据DataReader获取对象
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

        /// <summary>
        /// 根据对象获取参数集
        /// </summary>
        private static Parameters GetParameters(SatisfactionDegreeInfo info)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@ID", DbType.Int32, info.Id);
            parms.AddInParameter("@QuestionID", DbType.Int32, info.QuestionId);
            parms.AddInParameter("@AdminName", DbType.String, info.AdminName);
            parms.AddInParameter("@Grader", DbType.String, info.Grader);
            parms.AddInParameter("@CreateTime", DbType.DateTime, info.CreateTime);
            parms.AddInParameter("@Score", DbType.Int32, info.Score);
            parms.AddInParameter("@Opinion", DbType.String,info.Opinion);
            return parms;
        }


    }
}
