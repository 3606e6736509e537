/*
 * Reads and writes service-center questions in SQL Server, where a PE_SC_Question row holds status
 * and bookkeeping columns and a PE_SC_QuestionText row with the same ID holds the title, content
 * and other dynamic fields taken from QuestionInfo.Fields. List and statistic methods build a
 * SELECT string and pass it, with a page number and a page size, to the PR_CommonPage stored
 * procedure. Each returned row goes through a reader mapper, and the procedure's @Total output is
 * stored in the instance field m_TotalOfQuestion. The count getters only return that field, so on
 * one instance they must be called after the list or statistic call whose total they report. Text
 * filters from keywords or from the current user are concatenated as quoted literals after
 * FilterBadChar and EscapeQuotes, numbers are appended as digits, and fixed-shape statements use
 * named parameters.
 */
namespace DradeZo.SiteFactory.SqlServerDal.ServiceCenter
{
	using System;
	using System.Data;
	using System.Data.Common;
	using System.Collections;
	using System.Collections.Generic;
	using System.Text;
	using Microsoft.Practices.EnterpriseLibrary.Data;

	using DradeZo.Framework.Common;
	using DradeZo.Framework.Components;

	using DradeZo.SiteFactory.Model.ServiceCenter;
	using DradeZo.SiteFactory.Enumerations.ServiceCenter;
    using DradeZo.SiteFactory.SqlServerDal.Contents;

    public class Question : DradeZo.SiteFactory.IDal.ServiceCenter.IQuestion
    {
        /// <summary>
        /// Table of per-question dynamic fields, read by AddQuestionOption, UpdateQuestionOption
        /// and QuestionOptionExists; other queries spell PE_SC_QuestionText out, so renaming the
        /// table means changing both places.
        /// </summary>
        private static readonly string QuestionOptionTableName = "PE_SC_QuestionText";

        /// <summary>
        /// Show-type codes understood only by GetListByUser: 1 keeps replied but unsolved questions
        /// of the current user, 2 keeps solved ones, and any other value adds no status filter.
        /// </summary>
        private const int UserShowReplyQuestion = 1;
        private const int UserShowSolvedQuestion = 2;
        /// <summary>
        /// Search-type code that GetListByUser and GetKnowledgeList treat as a title LIKE search;
        /// other codes add no keyword filter.
        /// </summary>
        private const int TitleSearch = 1;

        /// <summary>
        /// Total from the last PR_CommonPage call on this instance; it is overwritten by
        /// GetlistCommon, GetQuestionStatistic and GetOverTimeReplyStatistic, and the three count
        /// getters return it as is, so it reflects whichever of those ran last.
        /// </summary>
        int m_TotalOfQuestion;

        #region DradeZo.SiteFactory.IDal.ServiceCenter.IQuestion

        /// <summary>
        /// Inserts only the main row, with ID supplied by the caller; the text row must be written
        /// separately through AddQuestionOption or UpdateQuestionOption under the same ID, and the
        /// last-reply columns are not part of this INSERT.
        /// </summary>
        public bool Add(QuestionInfo info)
        {
            const string sql = @"INSERT INTO PE_SC_Question(ID,TypeID,LevelID,QuestionCreateTime,QuestionCreator,IsPublic,IP,IsReply,IsSolved,IsGrade,LastUpdateTime,AdminName)
                           VALUES(@ID,@TypeID,@LevelID,@QuestionCreateTime, @QuestionCreator, @IsPublic, @IP,@IsReply,@IsSolved,@IsGrade,@LastUpdateTime,@AdminName) ";

            return DBHelper.ExecuteSql(sql, GetParameters(info));
        }

        /// <summary>
        /// Builds the INSERT for the text table from the Fields rows whose FieldLevel is at least
        /// 0, then adds the ID column so the row is keyed like the main question row.
        /// </summary>
        public bool AddQuestionOption(QuestionInfo info)
        {
            DataRow[] rows = Query.GetDataRows(info.Fields, "FieldLevel >= 0");
            string filedList = Query.GetFiledSting(rows);
            // ID is appended last to both the column and the parameter list so their orders stay
            // aligned; with no matching fields both lists reduce to just ID and @ID, giving a row
            // that holds only the key.
            filedList += string.IsNullOrEmpty(filedList) ? "ID" : ", ID";
            string paraList = Query.GetParametersString(rows);
            paraList += string.IsNullOrEmpty(paraList) ? "@ID" : ", @ID";

            string sql = Query.GetInsertTableSql(QuestionOptionTableName, filedList, paraList);
            // The parameters come from the same FieldLevel filter as the column list, so each
            // listed column has a parameter before @ID is added.
            Parameters para = GetQuestionOptionParameter(info);
            para.AddInParameter("@ID", DbType.Int32, info.Id);

            return DBHelper.ExecuteSql(sql, para);
        }

        /// <summary>
        /// Works as an upsert: when no text row exists for info.Id it delegates to
        /// AddQuestionOption, otherwise it rewrites the matching fields in place.
        /// </summary>
        public bool UpdateQuestionOption(QuestionInfo info)
        {
            if (!QuestionOptionExists(info.Id))
            {
                return AddQuestionOption(info);
            }

            StringBuilder sqlbld = new StringBuilder();
            sqlbld.Append("UPDATE ");
            sqlbld.Append(QuestionOptionTableName);
            sqlbld.Append(" SET ");

            DataRow[] rows = Query.GetDataRows(info.Fields, "FieldLevel >= 0");

            // With no FieldLevel >= 0 fields there is nothing to SET, so it returns false without
            // running any SQL.
            if (rows.Length <= 0) { return false; }

            sqlbld.Append(Query.GetUpdateFieldList(rows));
            // Id is an int, so its text is plain digits and needs no quoting.
            sqlbld.Append(" WHERE ID = " + info.Id.ToString());

            return DBHelper.ExecuteSql(sqlbld.ToString(), GetQuestionOptionParameter(info));
        }

        /// <summary>
        /// Highest ID in PE_SC_Question as reported by DBHelper; the INSERT in Add lists ID, so
        /// callers supply the new ID themselves.
        /// </summary>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_SC_Question", "ID");
        }

        /// <summary>
        /// Maps the current reader row to a QuestionInfo, letting GetlistCommon share one paging
        /// loop between the full mapper and the lighter knowledge-list mapper.
        /// </summary>
        delegate QuestionInfo GetQuestionDelegate(NullableDataReader rdr);

        IList<QuestionInfo> GetlistCommon(int startRowIndex, int maximumRows, string sql, GetQuestionDelegate getInfoMethod)
        {
            // 打开数据库
            Database database = DatabaseFactory.CreateDatabase();
            // 分页获取数据
            IList<QuestionInfo> infolist = new List<QuestionInfo>();

            DbCommand cmd = database.GetStoredProcCommand("PR_CommonPage");
            // Converts a zero-based row offset to a one-based page: startRowIndex 40 with
            // maximumRows 20 gives page 3, and offset 45 also lands on page 3 because integer
            // division drops the remainder; maximumRows must be non-zero here.
            int currentPage = startRowIndex / maximumRows + 1;

            database.AddInParameter(cmd, "@StrSql", DbType.String, sql);
            database.AddInParameter(cmd, "@CurrentPage", DbType.Int32, currentPage);
            database.AddInParameter(cmd, "@PageSize", DbType.Int32, maximumRows);
            // Output parameter values are populated only after the reader is closed, which is why
            // @Total is read after the using block ends.
            database.AddOutParameter(cmd, "@Total", DbType.Int32, 0);

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                while (rdr.Read())
                {
                    infolist.Add(getInfoMethod(rdr));
                }

                // Rows from a second result set, when the procedure returns one, are appended to
                // the same list with the same mapper.
                if (rdr.NextResult())
                {
                    while (rdr.Read())
                    {
                        infolist.Add(getInfoMethod(rdr));
                    }
                }
            }
            m_TotalOfQuestion = (int)database.GetParameterValue(cmd, "@Total");

            return infolist;
        }

        /// <summary>
        /// Admin-side list that starts from every question joined to its text row, narrows by
        /// showType and, when a keyword is given, by searchType, then pages the most recently
        /// updated first.
        /// </summary>
        public IList<QuestionInfo> GetListByServiceCenter(int startRowIndex, int maximumRows, int showType, int searchType, string keyword)
        {
            // WHERE 1=1 lets every later filter begin with AND, whichever filters end up appended.
            StringBuilder sqlbld = new StringBuilder("SELECT Q.*, T.QuestionTitle FROM PE_SC_Question Q INNER JOIN PE_SC_QuestionText T ON Q.ID=T.ID WHERE 1=1 ");

            // A showType outside the ShowType values adds no filter, the same as AllQuestion.
            switch (showType)
            {
                case (int)ShowType.AllQuestion:
                    break;
                case (int)ShowType.SolvedQuestion:
                    sqlbld.Append(" AND Q.IsSolved = 1 ");
                    break;
                case (int)ShowType.NoSolvedQuestion:
                    sqlbld.Append(" AND Q.IsSolved = 0 ");
                    break;
                case (int)ShowType.NoReplyQuestion:
                    sqlbld.Append(" AND Q.IsReply = 0 AND Q.IsSolved = 0 ");
                    break;
                case (int)ShowType.NoSolvedAndCommonReplyQuestion:
                    // Keeps unsolved, replied questions whose last reply came from the question's
                    // own creator.
                    sqlbld.Append(" AND Q.LastReplyCreator=Q.QuestionCreator AND Q.IsSolved = 0 AND Q.IsReply = 1 ");
                    break;
            }


            //关键字不为空
            if (!string.IsNullOrEmpty(keyword))
            {
                // Every search type, including the date and current-admin ones that ignore the
                // keyword's text, is applied only when keyword is non-empty.
                switch (searchType)
                {
                    case (int)SearchType.ThisWeekQuestion:
                        // DATEDIFF with wk and 0 keeps questions created in the server's current
                        // calendar week; the mm variants below count calendar months, so 1 means
                        // the previous month.
                        sqlbld.Append("AND DATEDIFF(wk, Q.QuestionCreateTime, GETDATE())=0 ");
                        break;
                    case (int)SearchType.ThisMonthQuestion:
                        sqlbld.Append("AND DATEDIFF(mm, Q.QuestionCreateTime, GETDATE())=0 ");
                        break;
                    case (int)SearchType.LastMonthQuestion:
                        sqlbld.Append("AND DATEDIFF(mm, Q.QuestionCreateTime, GETDATE())=1 ");
                        break;
                    case (int)SearchType.ISMineQuestion:
                        // Limits the list to question types allotted to the signed-in admin in
                        // PE_SC_QuestionAllot; the admin id is an int and is appended as digits.
                        sqlbld.Append(" AND Q.TypeId IN(SELECT TypeId FROM PE_SC_QuestionAllot WHERE AdminID = ").Append(Framework.Components.PEContext.Current.Admin.AdministratorInfo.AdminId).Append(") ");
                        break;
                    case (int)SearchType.MyReplyedQuestion:
                        // Questions the signed-in admin has replied to, matched by reply creator
                        // name written as a quoted literal.
                        sqlbld.Append(" AND Q.ID IN (SELECT DISTINCT QuestionID FROM PE_SC_Reply WHERE ReplyCreator = '")
                            .Append(EscapeQuotes(DBHelper.FilterBadChar(Framework.Components.PEContext.Current.Admin.AdminName))).Append("')");
                        break;
                    case (int)SearchType.MyFavoriteQuestion:
                        sqlbld.Append(" AND Q.ID IN (SELECT QuestionID FROM PE_SC_QuestionFavorite WHERE AdminID=")
                            .Append(Framework.Components.PEContext.Current.Admin.AdministratorInfo.AdminId.ToString() + ")");
                        break;
                    case (int)SearchType.TitleQuestion:
                        // The keyword may appear anywhere in the title; it is filtered and
                        // quote-doubled before it goes inside the literal.
                        sqlbld.Append(" AND T.QuestionTitle LIKE '%").Append(EscapeQuotes(DBHelper.FilterBadChar(keyword))).Append("%'");
                        break;
                    case (int)SearchType.CreatorQuestion:
                        sqlbld.Append(" AND Q.QuestionCreator = '").Append(EscapeQuotes(DBHelper.FilterBadChar(keyword))).Append("'");
                        break;
                    case (int)SearchType.ReplyQuestion:
                        sqlbld.Append(" AND Q.ID IN (SELECT DISTINCT QuestionID FROM PE_SC_Reply WHERE ReplyCreator = '")
                            .Append(EscapeQuotes(DBHelper.FilterBadChar(keyword))).Append("')");
                        break;
                    case (int)SearchType.ComplexSearch:
                        // For a complex search the keyword is not free text but a pipe-separated
                        // set of criteria decoded by GetComplexSearch.
                        sqlbld.Append(GetComplexSearch(keyword));
                        break;
                }
            }

            sqlbld.Append(" ORDER BY Q.LastUpdateTime DESC");

            // GetInfoByUserFromReader is used because the SELECT adds QuestionTitle from the text
            // table.
            return GetlistCommon(startRowIndex, maximumRows, sqlbld.ToString(), GetInfoByUserFromReader);
        }

        /// <summary>
        /// Turns a pipe-separated string of 11 fields into AND clauses, in order: type id list,
        /// level, reply flag, solved flag, public flag, allotted-to-me flag, title or content
        /// prefix, creation range, last-reply range, creator and last reply creator. Empty fields
        /// add nothing. For example "|2|2|1|2|2|||||" yields " AND Q.LevelID =2 AND Q.IsSolved =1",
        /// since 2 in a flag field means either value.
        /// </summary>
        protected static string GetComplexSearch(string keyword)
        {
            string result = string.Empty;

            // Indexes 0 to 10 are read directly, so the string must contain at least ten
            // separators.
            string[] temp = keyword.Split('|');
            //交流类型
            if (!string.IsNullOrEmpty(temp[0].ToString()))
            {
                // The id list passes through DBHelper.ToValidId before it goes inside IN(...).
                result += " AND Q.TypeID IN(" + DBHelper.ToValidId(temp[0].ToString()) + ")";
            }
            //问题级数
            if (!string.IsNullOrEmpty(temp[1].ToString()) && DataConverter.CLng(temp[1].ToString()) > 0)
            {
                // A level of 0 or below adds no filter.
                result += " AND Q.LevelID =" + DataConverter.CLng(temp[1].ToString()).ToString();
            }
            //是否有回复
            if (!string.IsNullOrEmpty(temp[2].ToString()) && DataConverter.CLng(temp[2].ToString()) != 2)
            {
                // Flag fields take 0 or 1 as the column value to match; 2 leaves the column
                // unfiltered.
                result += " AND Q.IsReply =" + DataConverter.CLng(temp[2].ToString()).ToString();
            }
            //是否已解决
            if (!string.IsNullOrEmpty(temp[3].ToString()) && DataConverter.CLng(temp[3].ToString()) != 2)
            {
                result += " AND Q.IsSolved =" + DataConverter.CLng(temp[3].ToString()).ToString();
            }
            //是否公开
            if (!string.IsNullOrEmpty(temp[4].ToString()) && DataConverter.CLng(temp[4].ToString()) != 2)
            {
                result += " AND Q.IsPublic =" + DataConverter.CLng(temp[4].ToString()).ToString();
            }
            //是否属于我
            if (!string.IsNullOrEmpty(temp[5].ToString()) && DataConverter.CLng(temp[5].ToString()) != 2)
            {
                // A value of 1 keeps types allotted to the current admin; any other value except 2
                // switches the comparison to != and keeps types allotted to some other admin.
                string bit = DataConverter.CLng(temp[5]) == 1 ? "=" : "!=";
                result += " AND Q.TypeID IN ( SELECT DISTINCT TypeID FROM PE_SC_QuestionAllot WHERE AdminID " + bit + " "
                    + PEContext.Current.Admin.AdministratorInfo.AdminId.ToString() + " ) ";
            }

            //标题内容模糊搜索
            if (!string.IsNullOrEmpty(temp[6].ToString()) && DataConverter.CLng(temp[6].ToString()) != 2)
            {
                // The pattern has only a trailing %, so the title or content must start with the
                // text; the text is filtered and quote-doubled for each of the two uses.
                result += " AND (T.QuestionTitle like '" + EscapeQuotes(DataSecurity.FilterBadChar(temp[6].ToString())) + "%' OR T.QuestionContent like '"
                    + EscapeQuotes(DataSecurity.FilterBadChar(temp[6].ToString())) + "%')";
            }
            //提交时间
            if (!string.IsNullOrEmpty(temp[7].ToString()) && temp[7] != ",")
            {
                // Time fields take the form from,to; either side may be empty for an open bound,
                // both bounds are exclusive, and a field of exactly "," was skipped above. Each
                // bound is sent as a quoted literal for SQL Server to read as a date.
                string[] time = temp[7].Split(',');
                if (!string.IsNullOrEmpty(time[0]))
                {
                    result += " AND Q.QuestionCreateTime > '" + EscapeQuotes(DataSecurity.FilterBadChar(time[0].ToString())) + "' ";
                }
                if (!string.IsNullOrEmpty(time[1]))
                {
                    result += " AND Q.QuestionCreateTime < '" + EscapeQuotes(DataSecurity.FilterBadChar(time[1].ToString())) + "' ";
                }

            }
            //最后回复时间
            if (!string.IsNullOrEmpty(temp[8].ToString()) && temp[8] != ",")
            {
                // Same from,to handling as the creation range, applied to LastReplyTime.
                string[] time = temp[8].Split(',');
                if (!string.IsNullOrEmpty(time[0]))
                {
                    result += " AND Q.LastReplyTime > '" + EscapeQuotes(DataSecurity.FilterBadChar(time[0].ToString())) + "' ";
                }
                if (!string.IsNullOrEmpty(time[1]))
                {
                    result += " AND Q.LastReplyTime < '" + EscapeQuotes(DataSecurity.FilterBadChar(time[1].ToString())) + "' ";
                }
            }
            //提交人
            if (!string.IsNullOrEmpty(temp[9].ToString()))
            {
                // Exact name match, unlike the prefix match used for title text.
                result += " AND Q.QuestionCreator = '" + EscapeQuotes(DataSecurity.FilterBadChar(temp[9].ToString())) + "' ";
            }

            //最后回复人
            if (!string.IsNullOrEmpty(temp[10].ToString()))
            {
                result += " AND Q.LastReplyCreator = '" + EscapeQuotes(DataSecurity.FilterBadChar(temp[10].ToString())) + "' ";
            }

            return result;
        }

        /// <summary>
        /// Returns the total stored by the most recent paged call on this instance, so
        /// GetListByServiceCenter must run first for its count to be read here.
        /// </summary>
        public int GetTotalByServiceCenter()
        {
            return m_TotalOfQuestion;
        }

        /// <summary>
        /// A missing ID returns new QuestionInfo(true) rather than null, so a caller must tell
        /// absence apart by something other than a null check.
        /// </summary>
        public QuestionInfo GetInfoById(int questionId)
        {
            const string sql = "SELECT * FROM PE_SC_Question WHERE ID=@ID";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, new Parameters("@ID", DbType.Int32, questionId)))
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
        /// Returns the text-table row for the question, or an empty table with no columns when the
        /// data set came back without any table.
        /// </summary>
        public System.Data.DataTable GetQuestionOptionById(int questionId)
        {
            const string sql = "SELECT * FROM PE_SC_QuestionText WHERE ID=@ID";
            using (System.Data.DataSet ds = DBHelper.ExecuteDataSetSql(sql, new Parameters("@ID", System.Data.DbType.Int32, questionId)))
            {
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
                else
                {
                    return new System.Data.DataTable();
                }
            }
        }

        /// <summary>
        /// Removes only the main row; the text row and favorites are deleted through their own
        /// methods.
        /// </summary>
        public bool Delete(int questionId)
        {
            const string sql = "DELETE FROM PE_SC_Question WHERE ID = @ID";

            return DBHelper.ExecuteSql(sql, new Parameters("@ID", DbType.Int32, questionId));
        }

        /// <summary>
        /// Bulk delete by comma-separated list; the list passes through ToValidId before it is
        /// placed inside IN(...).
        /// </summary>
        public bool Delete(string questionIdList)
        {
            return DBHelper.ExecuteSql(@"DELETE FROM PE_SC_Question WHERE ID IN (" + DBHelper.ToValidId(questionIdList) + ")");
        }

        /// <summary>
        /// Companion of Delete(string) for the text table, taking the same id list.
        /// </summary>
        public void DeleteOptionTextByQuestionId(string questionIdList)
        {
            DBHelper.ExecuteNonQuerySql(@"DELETE FROM PE_SC_QuestionText WHERE ID IN (" + DBHelper.ToValidId(questionIdList) + ")");
        }

        /// <summary>
        /// Single-ID form of the text-row delete, using a named parameter.
        /// </summary>
        public void DeleteOptionTextByQuestionId(int questionId)
        {
            const string sql = @"DELETE FROM PE_SC_QuestionText WHERE ID = @ID";

            DBHelper.ExecuteNonQuerySql(sql, new Parameters("@ID", DbType.Int32, questionId));
        }

        /// <summary>
        /// Updates type, level, public and solved flags in one statement and returns
        /// DBHelper.ExecuteSql's result.
        /// </summary>
        public bool SaveQuestionSetting(int questionId, int typeId, int levelId, bool isPublic, bool isSolved)
        {
            Parameters para = new Parameters();
            para.AddInParameter("@IsPublic", DbType.Boolean, isPublic);
            para.AddInParameter("@IsSolved", DbType.Boolean, isSolved);
            para.AddInParameter("@Score", DbType.Int32, levelId);
            para.AddInParameter("@TypeID", DbType.Int32, typeId);
            para.AddInParameter("@LevelID", DbType.Int32, levelId);
            para.AddInParameter("@ID", DbType.Int32, questionId);

            const string sql = "UPDATE PE_SC_Question SET TypeID = @TypeID, IsPublic = @IsPublic, IsSolved = @IsSolved, LevelID = @LevelID WHERE ID = @ID";

            return DBHelper.ExecuteSql(sql, para);
        }

        /// <summary>
        /// Same shared total as GetTotalByServiceCenter, valid after GetListByUser,
        /// GetKnowledgeList or GetListByServiceCenter on this instance.
        /// </summary>
        public int GetTotalOfQuestion()
        {
            return m_TotalOfQuestion;
        }

        /// <summary>
        /// Per-creator summary paged like the lists: one row per QuestionCreator with the lowest
        /// question ID, the question count and sums of the bit columns, so IsReply and IsSolved
        /// here are counts. A creator with three questions, two replied and one solved, gives
        /// QuestionCount 3, IsReply 2 and IsSolved 1.
        /// </summary>
        public DataTable GetQuestionStatistic(int startRowIndex, int maximumRows)
        {
            string sql = @"SELECT MIN(ID) AS ID, QuestionCreator, COUNT(*) AS QuestionCount, SUM(CONVERT(int, IsReply)) AS IsReply, SUM(CONVERT(int, IsSolved)) AS IsSolved FROM  PE_SC_Question GROUP BY QuestionCreator ORDER BY QuestionCount DESC";

            // 打开数据库
            Database database = DatabaseFactory.CreateDatabase();
            // 分页获取数据
            DataTable dt = new DataTable();

            // Columns are declared up front so the table has its schema even when the page has no
            // rows.
            dt.Columns.Add("ID", typeof(int));
            dt.Columns.Add("QuestionCreator", typeof(string));
            dt.Columns.Add("QuestionCount", typeof(int));
            dt.Columns.Add("IsReply", typeof(int));
            dt.Columns.Add("IsSolved", typeof(int));

            DbCommand cmd = database.GetStoredProcCommand("PR_CommonPage");
            // Same offset-to-page conversion as GetlistCommon, without the page-size default that
            // GetOverTimeReplyStatistic applies.
            int currentPage = startRowIndex / maximumRows + 1;

            database.AddInParameter(cmd, "@StrSql", DbType.String, sql);
            database.AddInParameter(cmd, "@CurrentPage", DbType.Int32, currentPage);
            database.AddInParameter(cmd, "@PageSize", DbType.Int32, maximumRows);
            database.AddOutParameter(cmd, "@Total", DbType.Int32, 0);

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                while (rdr.Read())
                {
                    AddQuestionStatisticRow(dt, rdr);
                }

                if (rdr.NextResult())
                {
                    while (rdr.Read())
                    {
                        AddQuestionStatisticRow(dt, rdr);
                    }
                }
            }
            // Overwrites the shared total with this query's @Total, so a following count getter
            // reports it instead of the last list's total.
            m_TotalOfQuestion = (int)database.GetParameterValue(cmd, "@Total");

            return dt;
        }

        /// <summary>
        /// Reads the shared total, which holds this statistic's count right after
        /// GetOverTimeReplyStatistic.
        /// </summary>
        public int GetOverTimeReplyStatisticCount()
        {
            return m_TotalOfQuestion;
        }

        /// <summary>
        /// Counts, for each answered question, the replies that mark an over-long wait, with the
        /// limit given in minutes and compared in seconds.
        /// </summary>
        public DataTable GetOverTimeReplyStatistic(int startRowIndex, int maximumRows, int minute)
        {
            // A limit of 30 minutes gives 1800, which is inserted as digits into both DATEDIFF
            // comparisons.
            int second = minute * 60;
            // A reply R counts when either it is the question's first admin reply (lowest ID with
            // IsAdmin=1) and arrived more than the limit after the question was created, or it is
            // by the question creator, the next reply by ID is by someone else, and the next reply
            // by anyone other than the creator came more than the limit after R. Counts are
            // grouped per question and sorted highest first.
            string sql =
                    @"SELECT R.QuestionID, T.QuestionTitle, Q.QuestionCreator, Q.QuestionCreateTime, COUNT(R.ID) AS OvertimeCount
                            FROM  PE_SC_Question Q INNER JOIN PE_SC_Reply R ON Q.ID = R.QuestionID INNER JOIN PE_SC_QuestionText T ON T.ID=Q.ID
                            WHERE (q.IsReply = 1) 
                            AND (
	                            R.ID = (
		                            SELECT ID FROM PE_SC_Reply 
		                            WHERE ID=(SELECT TOP 1 ID FROM PE_SC_Reply WHERE IsAdmin=1 AND QuestionID=Q.ID ORDER BY ID)                  
			                              AND DATEDIFF(s, Q.QuestionCreateTime, ReplyTime) > " + second.ToString() +
                    @"
	                            )OR(
		                            (r.replyCreator = q.QuestionCreator) 
		                            AND (r.replyCreator <> (SELECT TOP 1 replyCreator FROM PE_SC_Reply AS r3 WHERE QuestionID = q.ID AND ID > r.ID ORDER BY ID)) 
		                            AND (DATEDIFF(s, r.replyTime,(SELECT  TOP 1 replyTime FROM PE_SC_Reply AS r2 WHERE  QuestionID = q.ID AND (replyCreator <> q.QuestionCreator) AND (ID > r.ID) ORDER BY ID)) > " + second.ToString() +
                    @"))
	                            )
                            GROUP BY R.QuestionID, Q.QuestionCreator, Q.QuestionCreateTime,T.QuestionTitle
                            ORDER BY OvertimeCount DESC";

            // 打开数据库
            Database database = DatabaseFactory.CreateDatabase();
            // 分页获取数据
            DataTable dt = new DataTable();
            dt.Columns.Add("QuestionID", typeof(int));
            dt.Columns.Add("QuestionTitle", typeof(string));
            dt.Columns.Add("QuestionCreator", typeof(string));
            dt.Columns.Add("QuestionCreateTime", typeof(DateTime));
            dt.Columns.Add("OvertimeCount", typeof(int));

            DbCommand cmd = database.GetStoredProcCommand("PR_CommonPage");

            // A non-positive page size defaults to 20, which also keeps the page division below
            // from dividing by zero.
            if (maximumRows <= 0) { maximumRows = 20; }
            int currentPage = startRowIndex / maximumRows + 1;

            database.AddInParameter(cmd, "@StrSql", DbType.String, sql);
            database.AddInParameter(cmd, "@CurrentPage", DbType.Int32, currentPage);
            database.AddInParameter(cmd, "@PageSize", DbType.Int32, maximumRows);
            database.AddOutParameter(cmd, "@Total", DbType.Int32, 0);

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                while (rdr.Read())
                {
                    AddOvertimeReplyStatisticRow(dt, rdr);
                }

                if (rdr.NextResult())
                {
                    while (rdr.Read())
                    {
                        AddOvertimeReplyStatisticRow(dt, rdr);
                    }
                }
            }
            m_TotalOfQuestion = (int)database.GetParameterValue(cmd, "@Total");

            return dt;
        }

        //在提交回复的时候更新问题
        public bool Update(int questionId, string replyCreator, DateTime time)
        {
            // Writes the same time into both LastReplyTime and LastUpdateTime, so the question
            // moves to the top of lists ordered by LastUpdateTime; IsReply and IsSolved are left
            // unchanged.
            string sql = "UPDATE PE_SC_Question SET LastReplyCreator=@ReplyCreator, LastReplyTime=@Time,LastUpdateTime=@Time WHERE ID = @ID";

            Parameters para = new Parameters();
            para.AddInParameter("@ReplyCreator", DbType.String, DBHelper.FilterBadChar(replyCreator));
            para.AddInParameter("@Time", DbType.DateTime, time);
            para.AddInParameter("@ID", DbType.Int32, questionId);

            return DBHelper.ExecuteSql(sql, para);
        }

        /// <summary>
        /// Reply-time update that also changes settings: IsReply is always set to true, and
        /// LastUpdateTime takes the lastReplyTime value.
        /// </summary>
        public bool Update(int questionId, string lastReplyCreator, DateTime lastReplyTime, bool isPublic, bool isSolved, int levelId, string adminName)
        {
            const string sql = "UPDATE PE_SC_Question SET IsPublic = @IsPublic, LastReplyCreator = @LastReplyCreator, LastReplyTime = @LastReplyTime, IsReply = @IsReply, IsSolved = @IsSolved, LevelID = @levelID,LastUpdateTime=@LastUpdateTime,AdminName=@AdminName WHERE ID = @ID";

            Parameters para = new Parameters();
            para.AddInParameter("@IsPublic", DbType.Boolean, isPublic);
            para.AddInParameter("@LastReplyCreator", DbType.String, lastReplyCreator);
            para.AddInParameter("@LastReplyTime", DbType.DateTime, lastReplyTime);
            para.AddInParameter("@IsReply", DbType.Boolean, true);
            para.AddInParameter("@IsSolved", DbType.Boolean, isSolved);
            para.AddInParameter("@levelID", DbType.Int32, levelId);
            para.AddInParameter("@ID", DbType.Int32, questionId);
            para.AddInParameter("@LastUpdateTime", DbType.DateTime, lastReplyTime);
            para.AddInParameter("@AdminName", DbType.String, adminName);
            return DBHelper.ExecuteSql(sql, para);
        }

        /// <summary>
        /// Rewrites every column except ID from info; GetParameters covers the columns shared with
        /// Add, and the last-reply pair is added here because Add does not use it.
        /// </summary>
        public bool Update(QuestionInfo info)
        {
            const string sql = @"UPDATE PE_SC_Question SET TypeID = @TypeId,LevelID=@LevelId, LastUpdateTime = @LastUpdateTime
                                , QuestionCreator = @QuestionCreator, IsPublic = @IsPublic, [IP]=@IP, LastReplyCreator = @LastReplyCreator
                                , LastReplyTime = @LastReplyTime, IsReply = @IsReply, IsSolved = @IsSolved ,IsGrade=@IsGrade
                                ,QuestionCreateTime=@QuestionCreateTime,AdminName=@AdminName WHERE ID = @ID";

            Parameters para = GetParameters(info);
            para.AddInParameter("@LastReplyCreator", DbType.String, info.LastReplyCreator);
            para.AddInParameter("@LastReplyTime", DbType.DateTime, info.LastReplyTime);

            return DBHelper.ExecuteSql(sql, para);
        }

        /// <summary>
        /// Sets only the IsGrade flag and discards the result of the statement.
        /// </summary>
        public void SetGrade(int questionId, bool isGrade)
        {
            const string sql = "UPDATE PE_SC_Question SET IsGrade=@IsGrade WHERE ID=@ID";

            Parameters para = new Parameters();
            para.AddInParameter("@IsGrade", DbType.Boolean, isGrade);
            para.AddInParameter("@ID", DbType.Int32, questionId);

            DBHelper.ExecuteNonQuerySql(sql, para);
        }

        /// <summary>
        /// Favorites belong to the signed-in admin, and IF NOT EXISTS makes a repeat call for the
        /// same question a no-op instead of a duplicate row.
        /// </summary>
        public void AddFavorite(int questionId)
        {
            const string sql = "IF NOT EXISTS (SELECT * FROM PE_SC_QuestionFavorite WHERE QuestionID=@QuestionID AND AdminID=@AdminID) INSERT INTO PE_SC_QuestionFavorite ([QuestionID],[AdminID]) VALUES (@QuestionID, @AdminID)";

            Parameters para = new Parameters();
            para.AddInParameter("@QuestionID", DbType.Int32, questionId);
            para.AddInParameter("@AdminID", DbType.Int32, Framework.Components.PEContext.Current.Admin.AdministratorInfo.AdminId);

            DBHelper.ExecuteNonQuerySql(sql, para);
        }

        /// <summary>
        /// Removes only the current admin's favorites among the listed questions; the admin id is
        /// appended as digits and the list passes through ToValidId.
        /// </summary>
        public bool DeleteFavorites(string questionIdList)
        {
            string sql = "DELETE FROM PE_SC_QuestionFavorite WHERE AdminID=" + Framework.Components.PEContext.Current.Admin.AdministratorInfo.AdminId.ToString() + " AND QuestionID IN ("
                + DBHelper.ToValidId(questionIdList) + ")";

            return DBHelper.ExecuteSql(sql);
        }

        /// <summary>
        /// Removes favorites for the listed questions for every admin, not just the current one.
        /// </summary>
        public void DeleteFavoriteById(string questionIdList)
        {
            DBHelper.ExecuteNonQuerySql(@"DELETE FROM PE_SC_QuestionFavorite WHERE QuestionID IN(" + DBHelper.ToValidId(questionIdList) + ")");
        }

        /// <summary>
        /// Takes the admin id as an argument instead of reading the current admin, unlike the other
        /// favorite methods.
        /// </summary>
        public bool ExistsFavorite(int questionId, int adminId)
        {
            const string sql = "SELECT QuestionID FROM PE_SC_QuestionFavorite WHERE QuestionID=@QuestionID AND AdminID=@AdminID";

            Parameters para = new Parameters();
            para.AddInParameter("@QuestionID", DbType.Int32, questionId);
            para.AddInParameter("@AdminID", DbType.Int32, adminId);

            return DBHelper.ExistsSql(sql, para);
        }

        /// <summary>
        /// Copies one statistic row; the column names must match the aliases in
        /// GetQuestionStatistic's SELECT.
        /// </summary>
        private static void AddQuestionStatisticRow(DataTable dt, NullableDataReader rdr)
        {
            DataRow row = dt.NewRow();
            row["ID"] = rdr.GetInt32("ID");
            row["QuestionCreator"] = rdr.GetString("QuestionCreator");
            row["QuestionCount"] = rdr.GetInt32("QuestionCount");
            row["IsReply"] = rdr.GetInt32("IsReply");
            row["IsSolved"] = rdr.GetInt32("IsSolved");
            dt.Rows.Add(row);
        }

        /// <summary>
        /// Copies one overtime row; the column names must match the SELECT list and GROUP BY of
        /// GetOverTimeReplyStatistic.
        /// </summary>
        private static void AddOvertimeReplyStatisticRow(DataTable dt, NullableDataReader rdr)
        {
            DataRow row = dt.NewRow();
            row["QuestionID"] = rdr.GetInt32("QuestionID");
            row["QuestionTitle"] = rdr.GetString("QuestionTitle");
            row["QuestionCreator"] = rdr.GetString("QuestionCreator");
            row["QuestionCreateTime"] = rdr.GetDateTime("QuestionCreateTime");
            row["OvertimeCount"] = rdr.GetInt32("OvertimeCount");
            dt.Rows.Add(row);
        }

        /// <summary>
        /// Maps every PE_SC_Question column this class uses; only LastReplyTime is read through
        /// GetNullableDateTime, so a NULL there stays null on the info.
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
        /// Builds the twelve parameters shared by Add and Update(QuestionInfo); the last-reply pair
        /// is not included.
        /// </summary>
        private static Parameters GetParameters(QuestionInfo info)
        {
            Parameters para = new Parameters();
            para.AddInParameter("@ID", DbType.Int32, info.Id);
            para.AddInParameter("@TypeId", DbType.Int32, info.TypeId);
            para.AddInParameter("@LevelId", DbType.Int32, info.LevelId);
            para.AddInParameter("@QuestionCreateTime", DbType.DateTime, info.QuestionCreateTime);
            para.AddInParameter("@QuestionCreator", DbType.String, info.QuestionCreator);
            para.AddInParameter("@IP", DbType.String, info.IP);
            para.AddInParameter("@IsSolved", DbType.Boolean, info.IsSolved);
            para.AddInParameter("@IsPublic", DbType.Boolean, info.IsPublic);
            para.AddInParameter("@IsReply", DbType.Boolean, info.IsReply);
            para.AddInParameter("@IsGrade", DbType.Boolean, info.IsGrade);
            para.AddInParameter("@LastUpdateTime", DbType.DateTime, info.LastUpdateTime);
            para.AddInParameter("@AdminName", DbType.String, info.AdminName);

            return para;
        }

        /// <summary>
        /// Doubles single quotes so a value stays inside a T-SQL string literal, so a'b becomes
        /// a''b; null becomes an empty string.
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// True when a text row exists for the ID, which decides between insert and update in
        /// UpdateQuestionOption.
        /// </summary>
        private static bool QuestionOptionExists(int id)
        {
            string sql = "SELECT * FROM " + QuestionOptionTableName + " WHERE [id]=@ID";

            return DBHelper.ExistsSql(sql, new Parameters("@ID", DbType.Int32, id));
        }

        private static Parameters GetQuestionOptionParameter(QuestionInfo info)
        {
            Parameters para = new Parameters();
            Parameters result = Query.GetParameters(info.Fields, "FieldLevel >= 0");
            foreach (Parameter item in result.Entries)
            {
                para.AddInParameter(item.Name, item.DBType, item.Value);
            }

            return para;
        }

        

        #region 前台使用

        /// <summary>
        /// Light mapper for GetKnowledgeList that reads only ID, TypeID, QuestionCreateTime and
        /// QuestionTitle; QuestionContent is selected there but not mapped.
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
        /// Full mapper plus the title from the text table, for lists whose SELECT joins
        /// PE_SC_QuestionText.
        /// </summary>
        private static QuestionInfo GetInfoByUserFromReader(NullableDataReader rdr)
        {
            QuestionInfo info = GetInfoFromReader(rdr);
            info.QuestionTitle = rdr.GetString("QuestionTitle");
            return info;
        }
        #endregion

        #endregion DradeZo.SiteFactory.IDal.ServiceCenter.IQuestion

        /// <summary>
        /// Moves every question in the comma-separated list to one type; the list passes through
        /// ToValidId and the type goes in as a parameter.
        /// </summary>
        public bool ChangeQuestionType(int typeID, string questionID)
        {
            Parameters para = new Parameters();
            para.AddInParameter("@TypeID", DbType.Int32, typeID);
            return DBHelper.ExecuteSql(@"UPDATE PE_SC_Question SET TypeID=@TypeID WHERE ID IN (" + DBHelper.ToValidId(questionID) + ")", para);
        }

        /// <summary>
        /// Sums PE_SC_QuestionLevel.Value over the user's unsolved questions, joined on LevelID,
        /// and converts the scalar with DataConverter.CLng.
        /// </summary>
        public int GetInUserPointByUserName(string username)
        {
            string sql = @"SELECT SUM(L.[Value]) FROM PE_SC_Question Q INNER JOIN PE_SC_QuestionLevel L ON Q.LevelID=L.LevelID 
                                                    WHERE Q.QuestionCreator=@QuestionCreator AND Q.IsSolved = 0";

            Parameters para = new Parameters();
            para.AddInParameter("@QuestionCreator", DbType.String, username);

            object result = DBHelper.ExecuteScalarSql(sql, para);
            return DataConverter.CLng(result);
        }

        /// <summary>
        /// Counts, across all users, unsolved replied questions whose last reply is by the creator,
        /// the same condition as the NoSolvedAndCommonReplyQuestion filter.
        /// </summary>
        public int GetUserReplyJustNow()
        {
            string sql = @"SELECT COUNT(ID) FROM PE_SC_Question WHERE IsSolved=0 AND IsReply=1 AND LastReplyCreator=QuestionCreator";
            object result = DBHelper.ExecuteScalarSql(sql);

            return DataConverter.CLng(result);
        }

        /// <summary>
        /// Front-end list restricted to questions created by the signed-in user; with no user name
        /// it returns an empty list without querying and leaves the shared total unchanged.
        /// </summary>
        public IList<QuestionInfo> GetListByUser(int startRowIndex, int maximumRows, int showType, int searchType, string keyword)
        {
            if (string.IsNullOrEmpty(PEContext.Current.User.UserName))
            {
                return new List<QuestionInfo>();
            }

            string sql = @"SELECT Q.*,T.QuestionTitle FROM PE_SC_Question Q INNER JOIN PE_SC_QuestionText T ON Q.ID=T.ID WHERE ";
            string orderBy = @" ORDER BY Q.LastUpdateTime DESC";

            // The user name becomes a quoted literal after FilterBadChar and quote doubling, and
            // each later filter is appended with AND.
            string limit = "Q.QuestionCreator = '" + EscapeQuotes(DBHelper.FilterBadChar(PEContext.Current.User.UserName)) + "' ";

            switch (showType)
            {
                case UserShowReplyQuestion:
                    limit += " AND Q.IsReply=1 AND Q.IsSolved=0 ";
                    break;
                case UserShowSolvedQuestion:
                    limit += " AND Q.IsSolved=1 ";
                    break;
            }

            // Only TitleSearch has an effect here, and only when keyword is non-empty.
            if (!String.IsNullOrEmpty(keyword))
            {
                switch (searchType)
                {
                    case TitleSearch:
                        limit += " AND T.QuestionTitle LIKE '%" + EscapeQuotes(DBHelper.FilterBadChar(keyword)) + "%'";
                        break;
                }
            }

            return GetlistCommon(startRowIndex, maximumRows, sql + limit + orderBy, GetInfoByUserFromReader);
        }

        /// <summary>
        /// Knowledge-base list of public, solved questions, optionally of one type, the most
        /// recently updated first.
        /// </summary>
        public IList<QuestionInfo> GetKnowledgeList(int startRowIndex, int maximumRows, int typeId, int searchType, string keyword)
        {
            string sql = @"SELECT Q.ID,Q.TypeID,Q.QuestionCreateTime,T.QuestionTitle,T.QuestionContent FROM PE_SC_Question Q INNER JOIN PE_SC_QuestionText T ON Q.ID=T.ID
                           WHERE Q.IsPublic=1 AND Q.IsSolved=1 ";

            string orderBy = @" ORDER BY Q.LastUpdateTime DESC";

            // A typeId of 0 or below means all types.
            if (typeId > 0)
            {
                sql += " AND TypeID=" + typeId.ToString();
            }
            // Unlike GetListByUser, the title filter here does not check the keyword first, so an
            // empty keyword gives LIKE '%%'.
            switch (searchType)
            {
                case TitleSearch:
                    sql += " AND T.QuestionTitle LIKE '%" + EscapeQuotes(DBHelper.FilterBadChar(keyword)) + "%' ";
                    break;
            }
            // GetQuestionFromrdr matches the narrower column list of this SELECT.
            return GetlistCommon(startRowIndex, maximumRows, sql + orderBy, GetQuestionFromrdr);
        }

        /// <summary>
        /// For the signed-in user, counts unsolved replied questions whose last reply came from
        /// someone else; returns 0 without querying when there is no user name.
        /// </summary>
        public int GetAdminReplyJustNow()
        {
            string sql = @"SELECT COUNT(ID) FROM PE_SC_Question WHERE IsSolved=0 AND IsReply=1  AND QuestionCreator=@QuestionCreator AND LastReplyCreator!=QuestionCreator";
            string username = PEContext.Current.User.UserName;
            if (string.IsNullOrEmpty(username))
            {
                return 0;
            }
            object result = DBHelper.ExecuteScalarSql(sql, new Parameters("@QuestionCreator", DbType.String, username));

            return DataConverter.CLng(result);
        }
    }
}
