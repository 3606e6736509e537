/*
 * Reads and writes service-center questions in SQL Server: the main PE_SC_Question row, its
 * PE_SC_QuestionText row of custom fields, per-admin favorites, and paged lists and statistics.
 * List and statistic methods build a SQL text and pass it to the PR_CommonPage stored procedure
 * through GetlistCommon or their own copy of that code. They map each row with one of the reader
 * helpers and store the procedure's @Total output in m_TotalOfQuestion. GetTotalByServiceCenter,
 * GetTotalOfQuestion and GetOverTimeReplyStatisticCount only return that stored value, so on the
 * same instance they must be called after the list they count. Several filters read the current
 * admin or user from PEContext.Current.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Text;

using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Database;

using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.ServiceCenter;
using DradeZo.SiteFactory.Model.ServiceCenter;
using DradeZo.SiteFactory.SqlServerDal.Contents;

using Microsoft.Practices.EnterpriseLibrary.Data;


namespace DradeZo.SiteFactory.SqlServerDal.ServiceCenter
{
    /// <summary>
    /// Implements IQuestion. The instance holds one piece of state, the last page total, so the
    /// total getters are only correct on the same instance that ran the list query.
    /// </summary>
    public class Question : IQuestion
    {
        /// <summary>
        /// Table that holds the title, content and custom fields of each question, one row per
        /// question keyed by the same ID as PE_SC_Question.
        /// </summary>
        private static readonly string QuestionOptionTableName = "PE_SC_QuestionText";
        /// <summary>
        /// Total row count reported by PR_CommonPage for the most recent paged call on this
        /// instance. GetListByUser leaves it unchanged when there is no user name.
        /// </summary>
        private int m_TotalOfQuestion;
        #region IQuestion Members

        /// <summary>
        /// Inserts only the PE_SC_Question row; the text row is written separately by
        /// AddQuestionOption or UpdateQuestionOption with the same Id. The caller supplies the Id,
        /// for example from GetMaxId.
        /// </summary>
        public bool Add(QuestionInfo info)
        {
            // 不含title content字段
            string strSql = @"INSERT INTO PE_SC_Question(ID,TypeID,LevelID,QuestionCreateTime,QuestionCreator,IsPublic,IP,IsReply,IsSolved,IsGrade,LastUpdateTime,AdminName)
                           VALUES(@ID,@TypeID,@LevelID,@QuestionCreateTime, @QuestionCreator, @IsPublic, @IP,@IsReply,@IsSolved,@IsGrade,@LastUpdateTime,@AdminName) ";
         
            // The twelve values come from GetParameters; LastReplyCreator and LastReplyTime are
            // not part of this insert.
            return DBHelper.ExecuteSql(strSql,GetParameters(info));
        }

        /// <summary>
        /// Builds an INSERT for PE_SC_QuestionText from the field metadata in info.Fields, using
        /// only rows with FieldLevel &gt;= 0, and always appends the ID column.
        /// </summary>
        public bool AddQuestionOption(QuestionInfo info)
        {
            DataRow[] drMetaData = Query.GetDataRows(info.Fields, "FieldLevel >= 0");
            string fieldList = Query.GetFieldSting(drMetaData);
            // ID is appended to the field list; if no field qualifies, the column list is just ID
            // and the value list is just @ID.
            fieldList += (string.IsNullOrEmpty(fieldList) ? "ID" : ", ID");
            string fieldParameterList = Query.GetParametersString(drMetaData);
            fieldParameterList += (string.IsNullOrEmpty(fieldParameterList) ? "@ID" : ", @ID");

            string strSql = Query.GetInsertTableSql(QuestionOptionTableName, fieldList, fieldParameterList);

            // The field parameters come first, then @ID is added, matching the order of the lists
            // built above.
            Parameters parameters = GetQuestionOptionParameter(info);
            parameters.AddInParameter("@ID", DbType.Int32, info.Id);
            return DBHelper.ExecuteSql(strSql, parameters);
        }

        /// <summary>
        /// 判断记录是否存在（通过ID）
        /// </summary>
        /// <returns></returns>
        private static bool QuestionOptionExists(int id)
        {
            // Existence check used by UpdateQuestionOption to choose between UPDATE and INSERT.
            return DBHelper.ExistsSql(string.Format("SELECT * FROM {0} WHERE [id]=@ID", QuestionOptionTableName), new Parameters("@ID", DbType.Int32, id));
        }

        private static Parameters GetQuestionOptionParameter(QuestionInfo info)
        {
            Parameters parameters = new Parameters();
            Parameters dynamicParameters = Query.GetParameters(info.Fields, "FieldLevel >= 0");
            foreach (Parameter dbParameter in dynamicParameters.Entries)
            {
                parameters.AddInParameter(dbParameter.Name, dbParameter.DBType, dbParameter.Value);
            }
            return parameters;
        }

        /// <summary>
        /// 更新指定问题的自定义属性
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool UpdateQuestionOption(QuestionInfo info)
        {
            if (QuestionOptionExists(info.Id))
            {
                System.Text.StringBuilder strSql = new StringBuilder();
                strSql.Append(string.Format("UPDATE {0} SET ", QuestionOptionTableName));

                DataRow[] drMetaData = Query.GetDataRows(info.Fields, "FieldLevel >= 0");
                // With no qualifying field there is nothing to SET, so the method returns false
                // without touching the database.
                if (drMetaData.Length > 0)
                {
                    strSql.Append(Query.GetUpdateFieldList(drMetaData));
                    // The ID is written into the SQL as an integer, so the parameter set from
                    // GetQuestionOptionParameter holds only the field values and no @ID.
                    strSql.Append(" WHERE ID = " + info.Id.ToString());
                    return DBHelper.ExecuteSql(strSql.ToString(), GetQuestionOptionParameter(info));
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // No text row yet, so this update becomes an insert; the return value is then the
                // insert's result.
                return AddQuestionOption(info);
            }
        }

        /// <summary>
        /// Returns whatever DBHelper.GetMaxId reports for the ID column of PE_SC_Question.
        /// </summary>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_SC_Question", "ID");
        }

        /// <summary>
        /// Row mapper signature, so GetlistCommon can build full questions or the short
        /// knowledge-base form.
        /// </summary>
        private delegate QuestionInfo GetQuestionDelegate(NullableDataReader rdr);

        /// <summary>
        /// Runs a SELECT through the PR_CommonPage procedure for one page and maps each row with
        /// getInfoMethod. The page number is startRowIndex / maximumRows + 1, so start 40 with size
        /// 20 gives page 3. A maximumRows of 0 throws DivideByZeroException.
        /// </summary>
        private IList<QuestionInfo> GetlistCommon(int startRowIndex, int maximumRows, string sql, GetQuestionDelegate getInfoMethod)
        {
            Database database = DatabaseFactory.CreateDatabase();
            IList<QuestionInfo> list = new List<QuestionInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_CommonPage");
            int pageIndex = startRowIndex / maximumRows + 1;
            database.AddInParameter(dbCommand, "@StrSql", DbType.String, sql);
            database.AddInParameter(dbCommand, "@CurrentPage", DbType.Int32, pageIndex);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maximumRows);
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    list.Add(getInfoMethod(rdr));
                }

                // Rows from a second result set, if the procedure returns one, are appended with
                // the same mapper.
                if (rdr.NextResult())
                {
                    while (rdr.Read())
                    {
                        list.Add(getInfoMethod(rdr));
                    }
                }
            }

            // The @Total output is read after the reader is disposed, because ADO.NET fills output
            // parameters only once the reader is closed.
            m_TotalOfQuestion = Convert.ToInt32(database.GetParameterValue(dbCommand, "@Total"));
            return list;
        }

        /// <summary>
        /// Admin-side question list. It joins each question to its title, narrows it by showType
        /// and, only when keyword is non-empty, by searchType. Results are sorted newest-updated
        /// first.
        /// </summary>
        public IList<QuestionInfo> GetListByServiceCenter(int startRowIndex, int maximumRows, int showType, int searchType, string keyword)
        {
            // WHERE 1=1 lets every filter below start with AND. The join means a question with no
            // PE_SC_QuestionText row is not listed.
            StringBuilder strSql = new StringBuilder("SELECT Q.*, T.QuestionTitle FROM PE_SC_Question Q INNER JOIN PE_SC_QuestionText T ON Q.ID=T.ID WHERE 1=1 ");

            // A showType matching no case adds no filter, so all questions are listed.
            switch (showType)
            {
                case (int)ShowType.已解决问题:
                    strSql.Append(" AND Q.IsSolved = 1 ");
                    break;
                case (int)ShowType.未解决问题:
                    strSql.Append(" AND Q.IsSolved = 0 ");
                    break;
                case (int)ShowType.未回复问题:
                    strSql.Append(" AND Q.IsReply = 0 AND Q.IsSolved = 0 ");
                    break;
                case (int)ShowType.最近提问:
                    strSql.Append(" AND Q.LastReplyCreator=Q.QuestionCreator AND Q.IsSolved = 0 AND Q.IsReply = 1 ");
                    break;
            }


            // Every searchType filter, including the date and current-admin ones that ignore the
            // keyword's text, is applied only when keyword is non-empty.
            if (!string.IsNullOrEmpty(keyword))
            {
                switch (searchType)
                {
                    case (int)SearchFieldEnum.按周:
                        // In SQL Server, DATEDIFF of 0 means the same calendar week (or month,
                        // below) as today. A difference of 1 in months means the previous calendar
                        // month.
                        strSql.Append("AND DATEDIFF(wk, Q.QuestionCreateTime, GETDATE())=0 ");
                        break;
                    case (int)SearchFieldEnum.按月:
                        strSql.Append("AND DATEDIFF(mm, Q.QuestionCreateTime, GETDATE())=0 ");
                        break;
                    case (int)SearchFieldEnum.月:
                        strSql.Append("AND DATEDIFF(mm, Q.QuestionCreateTime, GETDATE())=1 ");
                        break;
                    case (int)SearchFieldEnum.按我的问题类型:
                        // Matches questions whose type is assigned to the current admin in
                        // PE_SC_QuestionAllot, or whose AdminName is the current admin's name.
                        strSql.Append(" AND ( Q.TypeId IN(SELECT TypeId FROM PE_SC_QuestionAllot WHERE AdminID = ").Append(PEContext.Current.Admin.AdministratorInfo.AdminId).Append(") OR Q.AdminName='").Append(DBHelper.FilterBadChar(PEContext.Current.Admin.AdminName)).Append("') ");
                        break;
                    case (int)SearchFieldEnum.我参与的问题:
                        strSql.Append(" AND Q.ID IN (SELECT DISTINCT QuestionID FROM PE_SC_Reply WHERE ReplyCreator = '").Append(DBHelper.FilterBadChar(PEContext.Current.Admin.AdminName)).Append("')");
                        break;
                    case (int)SearchFieldEnum.我关注的问题:
                        strSql.Append(" AND Q.ID IN (SELECT QuestionID FROM PE_SC_QuestionFavorite WHERE AdminID=").Append(PEContext.Current.Admin.AdministratorInfo.AdminId.ToString() + ")");
                        break;
                    case (int)SearchFieldEnum.按问题标题搜索:
                        strSql.Append(" AND T.QuestionTitle LIKE '%").Append(DBHelper.FilterBadChar(keyword)).Append("%'");
                        break;
                    case (int)SearchFieldEnum.按提问人搜索:
                        strSql.Append(" AND Q.QuestionCreator = '").Append(DBHelper.FilterBadChar(keyword)).Append("'");
                        break;
                    case (int)SearchFieldEnum.按最终回复人搜索:
                        strSql.Append(" AND Q.ID IN (SELECT DISTINCT QuestionID FROM PE_SC_Reply WHERE ReplyCreator = '").Append(DBHelper.FilterBadChar(keyword)).Append("')");
                        break;
                    case (int)SearchFieldEnum.综合搜索:
                        // For this case keyword is not a search term but a '|'-separated list of
                        // filter slots, decoded by GetComplexSearch.
                        strSql.Append(GetComplexSearch(keyword));
                        break;
                }
            }
            strSql.Append(" ORDER BY Q.LastUpdateTime DESC");

            // GetInfoByUserFromReader is used because this SELECT returns Q.* plus QuestionTitle.
            return GetlistCommon(startRowIndex, maximumRows, strSql.ToString(), GetInfoByUserFromReader);
        }

        /// <summary>
        /// Turns a positional filter string into AND clauses. keyword must split on '|' into at
        /// least 11 slots, or indexing throws IndexOutOfRangeException. Example:
        /// "3,5|0|2|0|2|2||,|,||" gives only a TypeID IN clause from slot 0 and " AND Q.IsSolved
        /// =0" from slot 3. Slot 1 is 0, which is not &gt; 0, and the other slots are 2, empty or a
        /// lone comma, so they are skipped.
        /// </summary>
        protected static string GetComplexSearch(string keyword)
        {

            string sqlWhere = string.Empty;
            string[] strArray = keyword.Split('|');

            // Slot 0 is a type-id list, passed through DBHelper.ToValidId before going into IN
            // (...).
            if (!string.IsNullOrEmpty(strArray[0].ToString()))
            {
                sqlWhere = sqlWhere + " AND Q.TypeID IN(" + DBHelper.ToValidId(strArray[0].ToString()) + ")";
            }


            // Slot 1 is a level id, applied only when it converts to a value above 0.
            if (!string.IsNullOrEmpty(strArray[1].ToString()) && DataConverter.CLng(strArray[1].ToString()) > 0)
            {
                sqlWhere = sqlWhere + " AND Q.LevelID =" + DataConverter.CLng(strArray[1].ToString()).ToString();
            }


            // In slots 2 to 5, the value 2 means no filter; any other number is compared directly.
            if (!string.IsNullOrEmpty(strArray[2].ToString()) && DataConverter.CLng(strArray[2].ToString()) != 2)
            {
                sqlWhere = sqlWhere + " AND Q.IsReply =" + DataConverter.CLng(strArray[2].ToString()).ToString();
            }

            if (!string.IsNullOrEmpty(strArray[3].ToString()) && DataConverter.CLng(strArray[3].ToString()) != 2)
            {
                sqlWhere = sqlWhere + " AND Q.IsSolved =" + DataConverter.CLng(strArray[3].ToString()).ToString();
            }

            if (!string.IsNullOrEmpty(strArray[4].ToString()) && DataConverter.CLng(strArray[4].ToString()) != 2)
            {
                sqlWhere = sqlWhere + " AND Q.IsPublic =" + DataConverter.CLng(strArray[4].ToString()).ToString();
            }

            if (!string.IsNullOrEmpty(strArray[5].ToString()) && DataConverter.CLng(strArray[5].ToString()) != 2)
            {

                // Slot 5 set to 1 keeps types assigned to the current admin. Any other value
                // except 2 keeps types assigned to some admin other than the current one.
                string str = DataConverter.CLng(strArray[5]) == 1 ? "=" : "!=";
                sqlWhere = sqlWhere + " AND Q.TypeID IN ( SELECT DISTINCT TypeID FROM PE_SC_QuestionAllot WHERE AdminID " + str + " " + PEContext.Current.Admin.AdministratorInfo.AdminId.ToString() + " ) ";
            }
            // Slot 6 is a prefix match on title or content. It is skipped when empty or when
            // DataConverter.CLng of its text gives 2.
            if (!string.IsNullOrEmpty(strArray[6].ToString()) && DataConverter.CLng(strArray[6].ToString()) != 2)
            {
                sqlWhere = sqlWhere + " AND (T.QuestionTitle like '" + DataSecurity.FilterBadChar(strArray[6].ToString()) + "%' OR T.QuestionContent like '" + DataSecurity.FilterBadChar(strArray[6].ToString()) + "%')";
            }

            // Slot 7 is "from,to" for the creation time, and either side may be empty. A non-empty
            // value must contain a comma, or t1[1] throws IndexOutOfRangeException.
            if (!string.IsNullOrEmpty(strArray[7].ToString()) && strArray[7] != ",")
            {

                string[] t1 = strArray[7].Split(',');
                if (!string.IsNullOrEmpty(t1[0]))
                {
                    sqlWhere = sqlWhere + " AND Q.QuestionCreateTime >= '" + DataSecurity.FilterBadChar(t1[0].ToString()) + "' ";
                }
                if (!string.IsNullOrEmpty(t1[1]))
                {
                    sqlWhere = sqlWhere + " AND Q.QuestionCreateTime <= '" + DataSecurity.FilterBadChar(t1[1].ToString()) + "' ";
                }

            }

            // Slot 8 is the same "from,to" form for LastReplyTime, with the same comma
            // requirement.
            if (!string.IsNullOrEmpty(strArray[8].ToString()) && strArray[8] != ",")
            {

                string[] t2 = strArray[8].Split(',');
                if (!string.IsNullOrEmpty(t2[0]))
                {
                    sqlWhere = sqlWhere + " AND Q.LastReplyTime >= '" + DataSecurity.FilterBadChar(t2[0].ToString()) + "' ";
                }
                if (!string.IsNullOrEmpty(t2[1]))
                {
                    sqlWhere = sqlWhere + " AND Q.LastReplyTime <= '" + DataSecurity.FilterBadChar(t2[1].ToString()) + "' ";
                }
            }

            // Slots 9 and 10 are exact matches on the asker and on the last replier.
            if (!string.IsNullOrEmpty(strArray[9].ToString()))
            {
                sqlWhere = sqlWhere + " AND Q.QuestionCreator = '" + DataSecurity.FilterBadChar(strArray[9].ToString()) + "' ";
            }


            if (!string.IsNullOrEmpty(strArray[10].ToString()))
            {
                sqlWhere = sqlWhere + " AND Q.LastReplyCreator = '" + DataSecurity.FilterBadChar(strArray[10].ToString()) + "' ";
            }


            return sqlWhere;
        }

        /// <summary>
        /// Returns the total stored by the last paged call on this instance, normally
        /// GetListByServiceCenter.
        /// </summary>
        public int GetTotalByServiceCenter()
        {
            return m_TotalOfQuestion;
        }

        /// <summary>
        /// Loads only the PE_SC_Question columns, without title or content. When no row matches, it
        /// returns the object from new QuestionInfo(true) rather than null.
        /// </summary>
        public QuestionInfo GetInfoById(int questionId)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_SC_Question WHERE ID=@ID", new Parameters("@ID", DbType.Int32, questionId)))
            {
                if (rdr.Read())
                {
                    return GetInfoFromReader(rdr);
                }
                else
                {
                    return new QuestionInfo(true);
                }
            }
        }

        /// <summary>
        /// Returns the PE_SC_QuestionText row for the question as a DataTable. The table is empty
        /// when no row exists; when the DataSet has no table, a new empty DataTable is returned.
        /// </summary>
        public DataTable GetQuestionOptionById(int questionId)
        {
            using (DataSet ds = DBHelper.ExecuteDataSetSql("SELECT * FROM PE_SC_QuestionText WHERE ID=@ID", new Parameters("@ID", DbType.Int32, questionId)))
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
                else
                {
                    return new DataTable();
                }
            }
        }

        /// <summary>
        /// Removes only the PE_SC_Question row. Text and favorite rows are removed by
        /// DeleteOptionTextByQuestionId and DeleteFavoriteById.
        /// </summary>
        public bool Delete(int questionId)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_SC_Question WHERE ID = @ID", new Parameters("@ID", DbType.Int32, questionId));
        }

        public bool Delete(string questionIdList)
        {
            // The comma-separated list is passed through DBHelper.ToValidId before being placed in
            // IN (...).
            return DBHelper.ExecuteSql("DELETE FROM PE_SC_Question WHERE ID IN (" + DBHelper.ToValidId(questionIdList) + ")");
        }

        /// <summary>
        /// Removes the text rows for a comma-separated id list, mirroring Delete(string).
        /// </summary>
        public void DeleteOptionTextByQuestionId(string questionIdList)
        {
            DBHelper.ExecuteNonQuerySql("DELETE FROM PE_SC_QuestionText WHERE ID IN (" + DBHelper.ToValidId(questionIdList) + ")");
        }

        public void DeleteOptionTextByQuestionId(int questionId)
        {
            DBHelper.ExecuteNonQuerySql("DELETE FROM PE_SC_QuestionText WHERE ID = @ID", new Parameters("@ID", DbType.Int32, questionId));
        }

        /// <summary>
        /// Updates type, level, visibility and solved state in one statement; reply fields and
        /// LastUpdateTime are left unchanged.
        /// </summary>
        public bool SaveQuestionSetting(int questionId, int typeId, int levelId, bool isPublic, bool isSolved)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@IsPublic", DbType.Boolean, isPublic);
            parameters.AddInParameter("@IsSolved", DbType.Boolean, isSolved);
            parameters.AddInParameter("@Score", DbType.Int32, levelId);
            parameters.AddInParameter("@TypeID", DbType.Int32, typeId);
            parameters.AddInParameter("@LevelID", DbType.Int32, levelId);
            parameters.AddInParameter("@ID", DbType.Int32, questionId);

            return DBHelper.ExecuteSql("UPDATE PE_SC_Question SET TypeID = @TypeID, IsPublic = @IsPublic, IsSolved = @IsSolved, LevelID = @LevelID WHERE ID = @ID", parameters);
        }

        /// <summary>
        /// Same stored total as GetTotalByServiceCenter; it reflects whichever paged method ran
        /// last on this instance.
        /// </summary>
        public int GetTotalOfQuestion()
        {
            return m_TotalOfQuestion;
        }

        /// <summary>
        /// One row per asker with their question count and how many were replied to and solved,
        /// largest count first. For example, an asker with 3 questions, 2 replied and 1 solved
        /// gives 3, 2, 1. MIN(ID) gives each group an ID value.
        /// </summary>
        public DataTable GetQuestionStatistic(int startRowIndex, int maximumRows)
        {
            // IsReply and IsSolved are bit columns, so they are converted to int before SUM counts
            // the true ones.
            string strSql = @"SELECT MIN(ID) AS ID, QuestionCreator, COUNT(*) AS QuestionCount, SUM(CONVERT(int, IsReply)) AS IsReply, SUM(CONVERT(int, IsSolved)) AS IsSolved FROM  PE_SC_Question GROUP BY QuestionCreator ORDER BY QuestionCount DESC";


            Database database = DatabaseFactory.CreateDatabase();
            // The columns are declared up front to match the names and types that
            // AddQuestionStatisticRow writes.
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("QuestionCreator", typeof(string));
            table.Columns.Add("QuestionCount", typeof(int));
            table.Columns.Add("IsReply", typeof(int));
            table.Columns.Add("IsSolved", typeof(int));

            DbCommand dbCommand = database.GetStoredProcCommand("PR_CommonPage");
            // Same page arithmetic as GetlistCommon, so maximumRows of 0 throws
            // DivideByZeroException here too.
            int pageIndex = startRowIndex / maximumRows + 1;
            database.AddInParameter(dbCommand, "@StrSql", DbType.String, strSql);
            database.AddInParameter(dbCommand, "@CurrentPage", DbType.Int32, pageIndex);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maximumRows);
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    AddQuestionStatisticRow(table, rdr);
                }

                if (rdr.NextResult())
                {
                    while (rdr.Read())
                    {
                        AddQuestionStatisticRow(table, rdr);
                    }
                }
            }

            // Overwrites the shared total, which GetTotalOfQuestion then reports.
            m_TotalOfQuestion = Convert.ToInt32(database.GetParameterValue(dbCommand, "@Total"));
            return table;
        }

        /// <summary>
        /// Copies one grouped row into the table; the reader must expose exactly the five aliased
        /// columns of the statistic query.
        /// </summary>
        private static void AddQuestionStatisticRow(DataTable dt, NullableDataReader rdr)
        {
            DataRow dr = dt.NewRow();
            dr["ID"] = rdr.GetInt32("ID");
            dr["QuestionCreator"] = rdr.GetString("QuestionCreator");
            dr["QuestionCount"] = rdr.GetInt32("QuestionCount");
            dr["IsReply"] = rdr.GetInt32("IsReply");
            dr["IsSolved"] = rdr.GetInt32("IsSolved");
            dt.Rows.Add(dr);
        }

        /// <summary>
        /// Returns the stored total, valid after GetOverTimeReplyStatistic on this instance.
        /// </summary>
        public int GetOverTimeReplyStatisticCount()
        {
            return m_TotalOfQuestion;
        }

        /// <summary>
        /// Counts, per replied question, the replies that count as late. A reply is late when it is
        /// the first admin reply (lowest ID with IsAdmin = 1) and came more than minute*60 seconds
        /// after the question was created. It is also late when it is the asker's own message and
        /// the next non-asker reply came more than that many seconds later. For example, 30 minutes
        /// becomes 1800 seconds.
        /// </summary>
        public DataTable GetOverTimeReplyStatistic(int startRowIndex, int maximumRows, int minute)
        {
            int seconds = minute * 60;

            // The second branch also needs the reply right after the asker's message to come from
            // someone else, so only the last of several consecutive asker messages is measured.
            string strSql = @"SELECT R.QuestionID, T.QuestionTitle, Q.QuestionCreator, Q.QuestionCreateTime, COUNT(R.ID) AS OvertimeCount
                            FROM  PE_SC_Question Q INNER JOIN PE_SC_Reply R ON Q.ID = R.QuestionID INNER JOIN PE_SC_QuestionText T ON T.ID=Q.ID
                            WHERE (q.IsReply = 1) 
                            AND (
	                            R.ID = (
		                            SELECT ID FROM PE_SC_Reply 
		                            WHERE ID=(SELECT TOP 1 ID FROM PE_SC_Reply WHERE IsAdmin=1 AND QuestionID=Q.ID ORDER BY ID)                  
			                              AND DATEDIFF(s, Q.QuestionCreateTime, ReplyTime) > " + seconds.ToString() + @"
	                            )OR(
		                            (r.replyCreator = q.QuestionCreator) 
		                            AND (r.replyCreator <> (SELECT TOP 1 replyCreator FROM PE_SC_Reply AS r3 WHERE QuestionID = q.ID AND ID > r.ID ORDER BY ID)) 
		                            AND (DATEDIFF(s, r.replyTime,(SELECT  TOP 1 replyTime FROM PE_SC_Reply AS r2 WHERE  QuestionID = q.ID AND (replyCreator <> q.QuestionCreator) AND (ID > r.ID) ORDER BY ID)) > " + seconds.ToString() + @"))
	                            )
                            GROUP BY R.QuestionID, Q.QuestionCreator, Q.QuestionCreateTime,T.QuestionTitle
                            ORDER BY OvertimeCount DESC";

            Database database = DatabaseFactory.CreateDatabase();
            DataTable table = new DataTable();
            table.Columns.Add("QuestionID", typeof(int));
            table.Columns.Add("QuestionTitle", typeof(string));
            table.Columns.Add("QuestionCreator", typeof(string));
            table.Columns.Add("QuestionCreateTime", typeof(DateTime));
            table.Columns.Add("OvertimeCount", typeof(int));

            DbCommand dbCommand = database.GetStoredProcCommand("PR_CommonPage");
            // Unlike the other paged methods, a page size of 0 or less falls back to 20 here,
            // which keeps the division below safe.
            if (maximumRows <= 0)
                maximumRows = 20;
            int pageIndex = startRowIndex / maximumRows + 1;
            database.AddInParameter(dbCommand, "@StrSql", DbType.String, strSql);
            database.AddInParameter(dbCommand, "@CurrentPage", DbType.Int32, pageIndex);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maximumRows);
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    AddOvertimeReplyStatisticRow(table, rdr);
                }

                if (rdr.NextResult())
                {
                    while (rdr.Read())
                    {
                        AddOvertimeReplyStatisticRow(table, rdr);
                    }
                }
            }

            m_TotalOfQuestion = Convert.ToInt32(database.GetParameterValue(dbCommand, "@Total"));
            return table;
        }

        /// <summary>
        /// Copies one row of the overtime query into the table; the column names must match the
        /// SELECT aliases.
        /// </summary>
        private static void AddOvertimeReplyStatisticRow(DataTable dt, NullableDataReader rdr)
        {
            DataRow dr = dt.NewRow();
            dr["QuestionID"] = rdr.GetInt32("QuestionID");
            dr["QuestionTitle"] = rdr.GetString("QuestionTitle");
            dr["QuestionCreator"] = rdr.GetString("QuestionCreator");
            dr["QuestionCreateTime"] = rdr.GetDateTime("QuestionCreateTime");
            dr["OvertimeCount"] = rdr.GetInt32("OvertimeCount");
            dt.Rows.Add(dr);
        }

        /// <summary>
        /// Maps a full PE_SC_Question row. The reader must contain every column read here, which
        /// SELECT * or Q.* provides. LastReplyTime is read as nullable because a question may have
        /// no reply yet.
        /// </summary>
        private static QuestionInfo GetInfoFromReader(NullableDataReader rdr)
        {
            QuestionInfo info = new QuestionInfo();
            info.Id = rdr.GetInt32("ID");
            info.QuestionCreator = rdr.GetString("QuestionCreator");
            info.QuestionCreateTime = rdr.GetDateTime("QuestionCreateTime");
            info.IP = rdr.GetString("IP");
            info.TypeId = rdr.GetInt32("TypeID");
            info.LevelId = rdr.GetInt32("LevelID");
            info.IsReply = rdr.GetBoolean("IsReply");
            info.IsSolved = rdr.GetBoolean("IsSolved");
            info.IsGrade = rdr.GetBoolean("IsGrade");
            info.IsPublic = rdr.GetBoolean("IsPublic");
            info.LastReplyCreator = rdr.GetString("LastReplyCreator");
            info.LastReplyTime = rdr.GetNullableDateTime("LastReplyTime");
            info.LastUpdateTime = rdr.GetDateTime("LastUpdateTime");
            info.AdminName = rdr.GetString("AdminName");
            return info;
        }

        /// <summary>
        /// Parameters shared by Add and Update(QuestionInfo); it does not include LastReplyCreator
        /// or LastReplyTime.
        /// </summary>
        private static Parameters GetParameters(QuestionInfo info)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ID", DbType.Int32, info.Id);
            parameters.AddInParameter("@TypeId", DbType.Int32, info.TypeId);
            parameters.AddInParameter("@LevelId", DbType.Int32, info.LevelId);
            parameters.AddInParameter("@QuestionCreateTime", DbType.DateTime, info.QuestionCreateTime);
            parameters.AddInParameter("@QuestionCreator", DbType.String, info.QuestionCreator);
            parameters.AddInParameter("@IP", DbType.String, info.IP);
            parameters.AddInParameter("@IsSolved", DbType.Boolean, info.IsSolved);
            parameters.AddInParameter("@IsPublic", DbType.Boolean, info.IsPublic);
            parameters.AddInParameter("@IsReply", DbType.Boolean, info.IsReply);
            parameters.AddInParameter("@IsGrade", DbType.Boolean, info.IsGrade);
            parameters.AddInParameter("@LastUpdateTime", DbType.DateTime, info.LastUpdateTime);
            parameters.AddInParameter("@AdminName", DbType.String, info.AdminName);
            return parameters;
        }

        /// <summary>
        /// Records a new reply: LastReplyTime and LastUpdateTime both get the same time. The stored
        /// name is what DBHelper.FilterBadChar returns, not the raw argument.
        /// </summary>
        public bool Update(int questionId, string replyCreator, DateTime time)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ReplyCreator", DbType.String, DBHelper.FilterBadChar(replyCreator));
            parameters.AddInParameter("@Time", DbType.DateTime, time);
            parameters.AddInParameter("@ID", DbType.Int32, questionId);

            return DBHelper.ExecuteSql("UPDATE PE_SC_Question SET LastReplyCreator=@ReplyCreator, LastReplyTime=@Time,LastUpdateTime=@Time WHERE ID = @ID", parameters);
        }

        /// <summary>
        /// Saves the state after a reply. IsReply is always set to true, and LastUpdateTime is set
        /// to lastReplyTime.
        /// </summary>
        public bool Update(int questionId, string lastReplyCreator, DateTime lastReplyTime, bool isPublic, bool isSolved, int levelId,string adminName)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@IsPublic", DbType.Boolean, isPublic);
            parameters.AddInParameter("@LastReplyCreator", DbType.String, lastReplyCreator);
            parameters.AddInParameter("@LastReplyTime", DbType.DateTime, lastReplyTime);
            parameters.AddInParameter("@IsReply", DbType.Boolean, true);
            parameters.AddInParameter("@IsSolved", DbType.Boolean, isSolved);
            parameters.AddInParameter("@levelID", DbType.Int32, levelId);
            parameters.AddInParameter("@ID", DbType.Int32, questionId);
            parameters.AddInParameter("@LastUpdateTime", DbType.DateTime, lastReplyTime);
            parameters.AddInParameter("@AdminName", DbType.String, adminName);
            return DBHelper.ExecuteSql("UPDATE PE_SC_Question SET IsPublic = @IsPublic, LastReplyCreator = @LastReplyCreator, LastReplyTime = @LastReplyTime, IsReply = @IsReply, IsSolved = @IsSolved, LevelID = @levelID,LastUpdateTime=@LastUpdateTime,AdminName=@AdminName WHERE ID = @ID", parameters);
        }

        /// <summary>
        /// Overwrites every column of the row, including creator, creation time and IP, with the
        /// values in info.
        /// </summary>
        public bool Update(QuestionInfo info)
        {
            Parameters parameters = GetParameters(info);
            parameters.AddInParameter("@LastReplyCreator", DbType.String, info.LastReplyCreator);
            parameters.AddInParameter("@LastReplyTime", DbType.DateTime, info.LastReplyTime);
            
            return DBHelper.ExecuteSql(@"UPDATE PE_SC_Question SET TypeID = @TypeId,LevelID=@LevelId, LastUpdateTime = @LastUpdateTime
                                , QuestionCreator = @QuestionCreator, IsPublic = @IsPublic, [IP]=@IP, LastReplyCreator = @LastReplyCreator
                                , LastReplyTime = @LastReplyTime, IsReply = @IsReply, IsSolved = @IsSolved ,IsGrade=@IsGrade
                                ,QuestionCreateTime=@QuestionCreateTime,AdminName=@AdminName WHERE ID = @ID", parameters);
        }

        /// <summary>
        /// Changes only the IsGrade flag of one question.
        /// </summary>
        public void SetGrade(int questionId, bool isGrade)
        {
            string strSql = "UPDATE PE_SC_Question SET IsGrade=@IsGrade WHERE ID=@ID";
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@IsGrade", DbType.Boolean, isGrade);
            parameters.AddInParameter("@ID", DbType.Int32, questionId);
            DBHelper.ExecuteNonQuerySql(strSql,parameters);
        }

        /// <summary>
        /// Adds a favorite for the current admin. The IF NOT EXISTS check keeps at most one row per
        /// question and admin, so repeated calls do nothing.
        /// </summary>
        public void AddFavorite(int questionId)
        {
            string strSql = "IF NOT EXISTS (SELECT * FROM PE_SC_QuestionFavorite WHERE QuestionID=@QuestionID AND AdminID=@AdminID) INSERT INTO PE_SC_QuestionFavorite ([QuestionID],[AdminID]) VALUES (@QuestionID, @AdminID)";
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@QuestionID", DbType.Int32, questionId);
            parameters.AddInParameter("@AdminID", DbType.Int32, PEContext.Current.Admin.AdministratorInfo.AdminId);
           
            DBHelper.ExecuteNonQuerySql(strSql, parameters);
        }

        /// <summary>
        /// Removes the listed favorites of the current admin only.
        /// </summary>
        public bool DeleteFavorites(string questionIdList)
        {
            string strSql = "DELETE FROM PE_SC_QuestionFavorite WHERE AdminID=" + PEContext.Current.Admin.AdministratorInfo.AdminId.ToString() + " AND QuestionID IN (" + DBHelper.ToValidId(questionIdList) + ")";
            return DBHelper.ExecuteSql(strSql);
        }

        /// <summary>
        /// Removes the listed questions from every admin's favorites, not just the current admin's.
        /// </summary>
        public void DeleteFavoriteById(string questionIdList)
        {
            DBHelper.ExecuteNonQuerySql("DELETE FROM PE_SC_QuestionFavorite WHERE QuestionID IN(" + DBHelper.ToValidId(questionIdList) + ")");
        }

        /// <summary>
        /// True when the given admin has the question in PE_SC_QuestionFavorite.
        /// </summary>
        public bool ExistsFavorite(int questionId, int adminId)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@QuestionID", DbType.Int32, questionId);
            parameters.AddInParameter("@AdminID", DbType.Int32, adminId);

            return DBHelper.ExistsSql(@"SELECT QuestionID FROM PE_SC_QuestionFavorite WHERE QuestionID=@QuestionID AND AdminID=@AdminID", parameters);
        }


        /// <summary>
        /// 把指定问题批量转移到另一个类别
        /// </summary>
        public bool ChangeQuestionType(int typeID, string questionID)
        {
            // questionID is a comma-separated list, passed through DBHelper.ToValidId.
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@TypeID", DbType.Int32, typeID);
            return DBHelper.ExecuteSql("UPDATE PE_SC_Question SET TypeID=@TypeID WHERE ID IN ("+DBHelper.ToValidId(questionID)+")", parameters);
        }

        /// <summary>
        /// 获取指定用户当前占用的财富值，问题未解决，财富值会锁定
        /// </summary>
        public int GetInUserPointByUserName(string username)
        {
            // Adds up the Value of each unsolved question's level. SUM returns NULL when the user
            // has no unsolved question, and that value goes through DataConverter.CLng.
            string strSql = @"SELECT SUM(L.[Value]) FROM PE_SC_Question Q INNER JOIN PE_SC_QuestionLevel L ON Q.LevelID=L.LevelID 
                                                    WHERE Q.QuestionCreator=@QuestionCreator AND Q.IsSolved = 0";
            object value = DBHelper.ExecuteScalarSql(strSql,new Parameters("@QuestionCreator", DbType.String, username));
            return DataConverter.CLng(value);
        }

        /// <summary>
        /// 获取用户最新回复（即提问后尚未回复）的问题数量
        /// </summary>
        public int GetUserReplyJustNow()
        {
            // Counts, across all askers, unsolved questions whose latest reply came from the
            // asker.
            string strSql = "SELECT COUNT(ID) FROM PE_SC_Question WHERE IsSolved=0 AND IsReply=1 AND LastReplyCreator=QuestionCreator";
            object scalar = DBHelper.ExecuteScalarSql(strSql);
            return DataConverter.CLng(scalar);
        }

        /// <summary>
        /// 获取最近一次回复者
        /// </summary>
        public string GetLastAdminName()
        {
            // ExecuteScalar returns the first column of the first row, so this is the AdminName on
            // the highest-ID question that has a non-empty one.
            object scalar = DBHelper.ExecuteScalarSql("SELECT AdminName FROM PE_SC_Question WHERE AdminName<>'' AND AdminName IS NOT NULL ORDER BY ID DESC");
            if (scalar != null && scalar != DBNull.Value)
            {
                return scalar.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 获取当前用户即提问者发出的问题列表
        /// </summary>
        public IList<QuestionInfo> GetListByUser(int startRowIndex, int maximumRows, int showType, int searchType, string keyword)
        {
            // With no logged-in user name, an empty list is returned without querying, and
            // m_TotalOfQuestion keeps its previous value.
            string userName = PEContext.Current.User.UserName;
            if (string.IsNullOrEmpty(userName))
            {
                return new List<QuestionInfo>();
            }
            string strSql = "SELECT Q.*,T.QuestionTitle FROM PE_SC_Question Q INNER JOIN PE_SC_QuestionText T ON Q.ID=T.ID WHERE ";
            string strOrder = " ORDER BY Q.LastUpdateTime DESC";
            string strWhere = "Q.QuestionCreator = '" + DBHelper.FilterBadChar(userName) + "' ";
            // Any other showType value leaves only the asker filter, listing all of the user's
            // questions.
            switch (showType)
            {
                case (int)UserShowTypeEnum.已回复问题:
                    strWhere += " AND Q.IsReply=1 AND Q.IsSolved=0 ";
                    break;
                case (int)UserShowTypeEnum.已解决问题:
                    strWhere += " AND Q.IsSolved=1 ";
                    break;
            }
            if (!string.IsNullOrEmpty(keyword))
            {
                // Only the title search is handled; other searchType values add no filter.
                switch (searchType)
                {
                    case (int)UserSearchTypeEnum.按问题标题搜索:
                        strWhere = strWhere + " AND T.QuestionTitle LIKE '%" + DBHelper.FilterBadChar(keyword) + "%'";
                        break;
                }
            }
            return GetlistCommon(startRowIndex, maximumRows, strSql + strWhere + strOrder, GetInfoByUserFromReader);
        }

        /// <summary>
        /// 获取指定类型的问题列表，用于分类显示知识库
        /// </summary>
        public IList<QuestionInfo> GetKnowledgeList(int startRowIndex, int maximumRows, int typeId, int searchType, string keyword)
        {
            // Only public, solved questions appear.
            string strSql = @"SELECT Q.ID,Q.TypeID,Q.QuestionCreateTime,T.QuestionTitle,T.QuestionContent FROM PE_SC_Question Q INNER JOIN PE_SC_QuestionText T ON Q.ID=T.ID
                           WHERE Q.IsPublic=1 AND Q.IsSolved=1 ";

            string strOrder = " ORDER BY Q.LastUpdateTime DESC";

            // A typeId of 0 or less means all types.
            if (typeId > 0)
            { strSql = strSql + " AND TypeID=" + typeId.ToString(); }

            // This filter does not check that keyword is non-empty; an empty keyword gives LIKE
            // '%%', which matches every non-null title.
            switch (searchType)
            {
                case (int)KnowledgeSearchTypeEnum.按问题标题搜索:
                    strSql = strSql + " AND T.QuestionTitle LIKE '%" + DBHelper.FilterBadChar(keyword) + "%' ";
                    break;
            }
            // GetQuestionFromrdr maps only ID, TypeID, creation time and title.
            return GetlistCommon(startRowIndex, maximumRows, strSql + strOrder, GetQuestionFromrdr);
        }

        /// <summary>
        /// 获取用户最新即等待用户回复的问题数量
        /// </summary>
        public int GetAdminReplyJustNow()
        {
            // Counts the current user's unsolved questions whose latest reply came from someone
            // other than the asker.
            string strSql = "SELECT COUNT(ID) FROM PE_SC_Question WHERE IsSolved=0 AND IsReply=1  AND QuestionCreator=@QuestionCreator AND LastReplyCreator!=QuestionCreator";
            //save this variable to avoid release userinfo object
            string userName = PEContext.Current.User.UserName;

            if (string.IsNullOrEmpty(userName))
            {
                // With no user name, returns 0 without querying.
                return 0;
            }
            object scalar = DBHelper.ExecuteScalarSql(strSql, new Parameters("@QuestionCreator", DbType.String, userName));
            return DataConverter.CLng(scalar);
        }

        /// <summary>
        /// Short mapper for the knowledge list; other properties keep the defaults set by new
        /// QuestionInfo().
        /// </summary>
        private static QuestionInfo GetQuestionFromrdr(NullableDataReader rdr)
        {
            QuestionInfo info = new QuestionInfo();
            info.Id = rdr.GetInt32("ID");
            info.TypeId = rdr.GetInt32("TypeID");
            info.QuestionCreateTime = rdr.GetDateTime("QuestionCreateTime");
            info.QuestionTitle = rdr.GetString("QuestionTitle");
            return info;
        }

        /// <summary>
        /// Full mapping plus the QuestionTitle column from the joined PE_SC_QuestionText table.
        /// </summary>
        private static QuestionInfo GetInfoByUserFromReader(NullableDataReader rdr)
        {
            QuestionInfo info = GetInfoFromReader(rdr);
            info.QuestionTitle = rdr.GetString("QuestionTitle");
            return info;
        }
        #endregion
    }
}
