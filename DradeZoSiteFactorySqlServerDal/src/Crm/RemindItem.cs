/*
 * Reads and writes reminder rows in PE_RemindItem for the CRM layer, behind the IRemindItem
 * interface. Inserts and updates share one parameter builder. Single-item and paged reads join
 * PE_Client to add ClientName, and all of them map rows through one reader helper. Both paged
 * GetInfoList overloads build a filtered SELECT as text and hand it to the PR_CommonPage
 * procedure, which returns one page. They store the procedure's @Total output on the instance, so
 * GetTotal gives a meaningful count only after a GetInfoList call on the same object.
 */
namespace DradeZo.SiteFactory.SqlServerDal.Crm
{
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using DradeZo.Framework.Components;
    using DradeZo.Framework.Database;
    using DradeZo.SiteFactory.IDal.Crm;
    using DradeZo.SiteFactory.Model.Crm;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Text;

    /// <summary>
    /// Holds per-instance state in m_Total, so a caller that wants a page and its total must use
    /// the same instance for GetInfoList and then GetTotal.
    /// </summary>
    public class RemindItem : IRemindItem
    {
        private int m_Total;
        /// <summary>
        /// Static, so Add calls on every instance in this process take turns reading the max id and
        /// inserting.
        /// </summary>
        private static readonly object s_AddLock = new object();
        /// <summary>
        /// Assigns the new key itself instead of relying on the database, and writes it back into
        /// info so the caller can see the id that was used.
        /// </summary>
        public bool Add(RemindItemInfo info)
        {
            string sqlCommand = "INSERT INTO [PE_RemindItem](RemindId,Creater,CreateTime,RemindTime,RemindContent,CorrelativeClient,CorrelativeContacter,RemindByTips,RemindByEmail,RemindBySms,Status,RelationType)\r\n                            VALUES(@RemindId,@Creater,@CreateTime,@RemindTime,@RemindContent,@CorrelativeClient,@CorrelativeContacter,@RemindByTips,@RemindByEmail,@RemindBySms,@Status,@RelationType)";
            lock (s_AddLock)
            {
                // The next id is the current maximum plus one. For example, a highest RemindId of
                // 41 gives the new row 42. This happens inside the lock so two Add calls here
                // cannot read the same maximum.
                info.RemindId = this.GetMaxId() + 1;
                Parameters parameters = GetParameters(info);
                // Returns whatever ExecuteSql reports for the insert. The lock is released when
                // the return leaves the block.
                return DBHelper.ExecuteSql(sqlCommand, parameters);
            }
        }

        public bool Delete(string remindId)
        {
            return DBHelper.ExecuteProc("PR_Crm_RemindItem_Delete", new Parameters("@condition", DbType.String, remindId));
        }

        /// <summary>
        /// The inner join means a reminder whose CorrelativeClient has no matching PE_Client row is
        /// not found, even if the reminder row exists.
        /// </summary>
        public RemindItemInfo GetInfoByRemindId(int remindId)
        {
            string sqlCommand = "SELECT R.*,C.ClientName \r\n                            FROM PE_RemindItem R INNER JOIN PE_Client C ON R.CorrelativeClient=C.ClientID\r\n                            WHERE R.RemindId=@RemindId";
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql(sqlCommand, new Parameters("@RemindId", DbType.Int32, remindId)))
            {
                // Only the first row is read. RemindId is expected to identify a single reminder.
                if (reader.Read())
                {
                    return RemindItemFromRdr(reader);
                }
                    // When no row matches, the method returns an object built with true rather
                    // than null, so callers cannot test for null to detect a miss.
                    return new RemindItemInfo(true);
            }
        }

        /// <summary>
        /// The overload with Field/FieldValue is the only one that supports searchType 100, a
        /// single-field search.
        /// </summary>
        public IList<RemindItemInfo> GetInfoList(int startRowIndex, int maximumRows, int searchType, string keyword, string FieldValue, string Field)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // Starting with WHERE 1=1 lets every filter below begin with AND, whichever cases
            // apply.
            var sb = new StringBuilder("SELECT R.*,C.ClientName FROM PE_RemindItem R INNER JOIN PE_Client C ON R.CorrelativeClient=C.ClientID WHERE 1=1 ");
            // When the filtered keyword is null or empty, no filter at all is added and every
            // reminder joined to a client is paged, whatever searchType says.
            keyword = DBHelper.FilterBadChar(keyword);
            if (!string.IsNullOrEmpty(keyword))
            {
                // The admin name is read only when a keyword is present, so the filtered path
                // needs a current admin in the context.
                string AdminName = PEContext.Current.Admin.AdminName;
                switch (searchType)
                {
                    case 1:
                        sb.Append(" AND C.ClientName='").Append(DBHelper.FilterBadChar(keyword)).Append("'");
                        break;
                    case 2:
                        // Matches open reminders (Status=0) of that creator whose time passed at
                        // least 5 minutes ago. For example, RemindTime 10:00 and now 10:07 gives
                        // DATEDIFF 7, which is at least 5, so the row matches.
                        sb.Append(" AND R.Creater='").Append(keyword).Append("' AND R.Status=0 AND DATEDIFF(n,R.RemindTime,GETDATE()) >= 5");
                        break;
                    case 3:
                        // Same as case 2, but only reminders flagged for tip notification.
                        sb.Append(" AND R.RemindByTips=1 AND R.Creater='").Append(keyword).Append("' AND R.Status=0 AND DATEDIFF(n,R.RemindTime,GETDATE()) >= 5");
                        break;
                    case 4:
                        // In cases like this the keyword acts as a status selector. Only the exact
                        // strings "1" and "0" add a status filter, and any other non-empty keyword
                        // just turns on the date window.
                        if (keyword == "1" || keyword == "0") {
                            sb.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        // Window from now up to, but not including, now plus 10 days. Both bounds
                        // are formatted with the current culture's DateTime.ToString and sent to
                        // SQL Server as string literals.
                        sb.Append(" AND R.RemindTime<'" + DateTime.Now.AddDays(10d).ToString() + "' AND R.RemindTime >='" + DateTime.Now.ToString() + "'");
                        break;

                    case 5:
                        if (keyword == "1" || keyword == "0") {
                            sb.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        // Same as case 4, but the window reaches one month ahead instead of 10
                        // days.
                        sb.Append(" AND R.RemindTime<'" + DateTime.Now.AddMonths(1).ToString() + "' AND R.RemindTime>='" + DateTime.Now.ToString() + "'");
                        break;
                    case 6:
                        // The keyword is read as a client id through ToNumber and compared without
                        // quotes.
                        sb.Append(" AND R.CorrelativeClient= " + DBHelper.ToNumber(keyword) + "");
                        break;
                    case 7:
                        if (keyword == "1" || keyword == "0") {
                            sb.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        // Limits results to reminders created by the signed-in admin. The keyword
                        // only chooses the status.
                        sb.Append(" AND Creater='" + AdminName + "'");
                        break;

                    case 8:
                        if (keyword == "1" || keyword == "0") {
                            sb.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        sb.Append(" AND Creater='" + AdminName + "'");
                        sb.Append(" AND R.RemindTime<'" + DateTime.Now.AddDays(10d).ToString() + "' AND R.RemindTime >='" + DateTime.Now.ToString() + "'");
                        break;

                    case 9:
                        if (keyword == "1" || keyword == "0") {
                            sb.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        sb.Append(" AND Creater='" + AdminName + "'");
                        sb.Append(" AND R.RemindTime<'" + DateTime.Now.AddMonths(1).ToString() + "' AND R.RemindTime>='" + DateTime.Now.ToString() + "'");
                        break;
                    case 10:
                        // DATEDIFF in days from RemindTime to now, greater than -7, keeps open
                        // reminders due fewer than 7 calendar days ahead, plus all overdue ones.
                        // For example, a reminder due in 3 days gives -3 and matches, while one
                        // due in 7 days gives -7 and does not.
                        sb.Append(" AND R.Creater='").Append(keyword).Append("' AND R.Status=0 AND DATEDIFF(d,R.RemindTime,GETDATE()) > -7");
                        break;
                    case 100:
                        {
                            if (string.IsNullOrEmpty(keyword))
                            {
                                break;
                            }
                            string field;
                            // Field chooses which column FieldValue filters on. A null or
                            // unrecognised Field adds no field filter, but the status check below
                            // still runs.
                            if ((field = Field) != null)
                            {
                                if (field == "ClientID")
                                {
                                    // FieldValue is converted by ToNumber for the numeric client
                                    // id, while the other fields go through FilterBadChar.
                                    sb.Append(" AND C.ClientID = " + DBHelper.ToNumber(FieldValue));
                                }
                                else if (field == "ClientName")
                                {
                                    sb.Append(" AND C.ClientName LIKE '%" + DBHelper.FilterBadChar(FieldValue) + "%' ");
                                }
                                else if (field == "ContacterID")
                                {
                                    sb.Append(" AND R.CorrelativeContacter ='" + DBHelper.FilterBadChar(FieldValue) + "'");
                                }
                                else if (field == "Inputer")
                                {
                                    sb.Append(" AND R.Creater LIKE '%" + DBHelper.FilterBadChar(FieldValue) + "%'");
                                }
                                else if (field == "RelationTime")
                                {
                                    // DATEDIFF in days equal to 0 matches reminders on the same
                                    // calendar day as FieldValue, whatever the time of day.
                                    sb.Append(" AND DATEDIFF(dd, R.RemindTime, '" + DBHelper.FilterBadChar(FieldValue) + "') = 0 ");
                                }
                            }
                            if (keyword == "1" || keyword == "0")
                            {
                                sb.Append(" AND R.STATUS='" + keyword + "'");
                            }
                            break;
                        }
                    // Case 0 behaves like case 7: the signed-in admin's reminders, with an
                    // optional status filter.
                    case 0:
                        if (keyword == "1" || keyword == "0") {
                            sb.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        sb.Append(" AND Creater='" + AdminName + "'");
                        break;
                    // Unlisted search types, including 100 in the other overload, only apply the
                    // optional status filter.
                    default:
                        if (keyword == "1" || keyword == "0") {
                            sb.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        break;
                }
            }
            // Newest remind time first. The ordering is part of the text that PR_CommonPage
            // receives.
            sb.Append(" ORDER BY R.RemindTime DESC");
            IList<RemindItemInfo> list = new List<RemindItemInfo>();
            // The procedure gets the full SELECT text plus a page number and size, and it returns
            // the page and a total count.
            DbCommand storedProcCommand = db.GetStoredProcCommand("PR_CommonPage");
            // A page size of 0 means no paging: int.MaxValue puts every row on page 1.
            if (maximumRows == 0)
            {
                maximumRows = 0x7fffffff;
            }
            // The page number counts from 1 and rounds down. For example, startRowIndex 40 with 20
            // rows per page gives page 3, and startRowIndex 45 also gives page 3.
            int num = (startRowIndex / maximumRows) + 1;
            db.AddInParameter(storedProcCommand, "@StrSql", DbType.String, sb.ToString());
            db.AddInParameter(storedProcCommand, "@CurrentPage", DbType.Int32, num);
            db.AddInParameter(storedProcCommand, "@PageSize", DbType.Int32, maximumRows);
            db.AddOutParameter(storedProcCommand, "@Total", DbType.Int32, 0);
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(storedProcCommand)))
            {
                while (reader.Read())
                {
                    list.Add(RemindItemFromRdr(reader));
                }
                // If the procedure returns a second result set, its rows are appended to the same
                // list and mapped the same way.
                if (reader.NextResult())
                {
                    while (reader.Read())
                    {
                        list.Add(RemindItemFromRdr(reader));
                    }
                }
            }
            // The output parameter is read after the reader is disposed, because ADO.NET fills
            // output values only once the reader has been closed.
            this.m_Total = (int)db.GetParameterValue(storedProcCommand, "@Total");
            return list;
        }

        /// <summary>
        /// Same query building and paging as the other overload, but without searchType 100. It
        /// adds cases 11 and 12 for longer look-ahead windows.
        /// </summary>
        public IList<RemindItemInfo> GetInfoList(int startRowIndex, int maximumRows, int searchType, string keyword)
        {
            Database db = DatabaseFactory.CreateDatabase();
            var sb = new StringBuilder("SELECT R.*,C.ClientName FROM PE_RemindItem R INNER JOIN PE_Client C ON R.CorrelativeClient=C.ClientID WHERE 1=1 ");
            keyword = DBHelper.FilterBadChar(keyword);
            if (!string.IsNullOrEmpty(keyword))
            {
                string AdminName = PEContext.Current.Admin.AdminName;
                switch (searchType)
                {
                    case 1:
                        sb.Append(" AND C.ClientName='").Append(DBHelper.FilterBadChar(keyword)).Append("'");
                        break;
                    case 2:
                        sb.Append(" AND R.Creater='").Append(keyword).Append("' AND R.Status=0 AND DATEDIFF(n,R.RemindTime,GETDATE()) >= 5");
                        break;
                    case 3:
                        sb.Append(" AND R.RemindByTips=1 AND R.Creater='").Append(keyword).Append("' AND R.Status=0 AND DATEDIFF(n,R.RemindTime,GETDATE()) >= 5");
                        break;
                    case 4:
                        if (keyword == "1" || keyword == "0") {
                            sb.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        sb.Append(" AND R.RemindTime<'" + DateTime.Now.AddDays(10d).ToString() + "' AND R.RemindTime >='" + DateTime.Now.ToString() + "'");
                        break;

                    case 5:
                        if (keyword == "1" || keyword == "0") {
                            sb.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        sb.Append(" AND R.RemindTime<'" + DateTime.Now.AddMonths(1).ToString() + "' AND R.RemindTime>='" + DateTime.Now.ToString() + "'");
                        break;
                    case 6:
                        sb.Append(" AND R.CorrelativeClient= " + DBHelper.ToNumber(keyword) + "");
                        break;
                    case 7:
                        if (keyword == "1" || keyword == "0") {
                            sb.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        sb.Append(" AND Creater='" + AdminName + "'");
                        break;

                    case 8:
                        if (keyword == "1" || keyword == "0") {
                            sb.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        sb.Append(" AND Creater='" + AdminName + "'");
                        sb.Append(" AND R.RemindTime<'" + DateTime.Now.AddDays(10d).ToString() + "' AND R.RemindTime >='" + DateTime.Now.ToString() + "'");
                        break;

                    case 9:
                        if (keyword == "1" || keyword == "0") {
                            sb.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        sb.Append(" AND Creater='" + AdminName + "'");
                        sb.Append(" AND R.RemindTime<'" + DateTime.Now.AddMonths(1).ToString() + "' AND R.RemindTime>='" + DateTime.Now.ToString() + "'");
                        break;
                    case 10:
                        sb.Append(" AND R.Creater='").Append(keyword).Append("' AND R.Status=0 AND DATEDIFF(d,R.RemindTime,GETDATE()) > -7");
                        break;
                    case 11:
                        // Like case 10, but open reminders due fewer than 14 calendar days ahead,
                        // plus overdue ones.
                        sb.Append(" AND R.Creater='").Append(keyword).Append("' AND R.Status=0 AND DATEDIFF(d,R.RemindTime,GETDATE()) > -14");
                        break;
                    case 12:
                        // Open reminders whose time falls before one month from now. This includes
                        // every past reminder, since there is no lower bound.
                        sb.Append(" AND R.Creater='").Append(keyword).Append("' AND R.Status=0 AND DATEADD(MM,1,GETDATE()) > R.RemindTime ");
                        break;
                    case 0:
                        if (keyword == "1" || keyword == "0") {
                            sb.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        sb.Append(" AND Creater='" + AdminName + "'");
                        break;
                    default:
                        if (keyword == "1" || keyword == "0") {
                            sb.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        break;
                }
            }
            sb.Append(" ORDER BY R.RemindTime DESC");
            IList<RemindItemInfo> list = new List<RemindItemInfo>();
            DbCommand storedProcCommand = db.GetStoredProcCommand("PR_CommonPage");
            if (maximumRows == 0)
            {
                maximumRows = 0x7fffffff;
            }
            int num = (startRowIndex / maximumRows) + 1;
            db.AddInParameter(storedProcCommand, "@StrSql", DbType.String, sb.ToString());
            db.AddInParameter(storedProcCommand, "@CurrentPage", DbType.Int32, num);
            db.AddInParameter(storedProcCommand, "@PageSize", DbType.Int32, maximumRows);
            db.AddOutParameter(storedProcCommand, "@Total", DbType.Int32, 0);
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(storedProcCommand)))
            {
                while (reader.Read())
                {
                    list.Add(RemindItemFromRdr(reader));
                }
                if (reader.NextResult())
                {
                    while (reader.Read())
                    {
                        list.Add(RemindItemFromRdr(reader));
                    }
                }
            }
            this.m_Total = (int)db.GetParameterValue(storedProcCommand, "@Total");
            return list;
        }

        /// <summary>
        /// Scans the table for the highest RemindId. Add relies on this, under its lock, to choose
        /// new keys.
        /// </summary>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_RemindItem", "RemindId");
        }

        /// <summary>
        /// The condition is appended directly after WHERE 1=1, so it must be empty or start with
        /// AND. Only the first table of the result is returned, and its rows have no ClientName
        /// column.
        /// </summary>
        public DataTable GetRemindList(string condition)
        {
            return DBHelper.ExecuteDataSet(CommandType.Text, "select * from pe_remindItem where 1=1 " + condition).Tables[0];
        }

        /// <summary>
        /// Returns the total from the last paged GetInfoList on this instance, or 0 if none has run
        /// yet.
        /// </summary>
        public int GetTotal()
        {
            return this.m_Total;
        }

        /// <summary>
        /// Changes only the Status column of one reminder. The result of the update is not
        /// returned.
        /// </summary>
        public void SetStatus(int remindId, bool value)
        {
            var parameters= new Parameters();
            parameters.AddInParameter("@RemindId", DbType.Int32, remindId);
            parameters.AddInParameter("Status", DbType.Boolean, value);
            DBHelper.ExecuteNonQuerySql("UPDATE PE_RemindItem SET Status=@Status WHERE RemindId=@RemindId", parameters);
        }
 
        /// <summary>
        /// Overwrites every column except RemindId with the values in info, so unchanged fields
        /// must be loaded into info first. Returns ExecuteSql's result.
        /// </summary>
        public bool Update(RemindItemInfo info)
        {
            string sqlCommand = "UPDATE PE_RemindItem set Creater=@Creater\r\n                              ,RelationType=@RelationType\r\n\t                          ,CreateTime=@CreateTime\r\n                              ,[RemindTime] = @RemindTime\r\n                              ,[RemindContent] = @RemindContent\r\n                              ,[CorrelativeClient] = @CorrelativeClient\r\n                              ,[CorrelativeContacter] = @CorrelativeContacter\r\n                              ,[RemindByTips] = @RemindByTips\r\n                              ,[RemindByEmail] = @RemindByEmail\r\n                              ,[RemindBySms] = @RemindBySms\r\n                              ,[Status] = @Status\r\n                         WHERE RemindId =@RemindId";
            return DradeZo.Framework.Database.DBHelper.ExecuteSql(sqlCommand, GetParameters(info));
        }

        /// <summary>
        /// Passes the time value to the procedure as-is and returns its whole DataSet without
        /// mapping rows to RemindItemInfo.
        /// </summary>
        public DataSet GetInfoList(int time)
        {
            DatabaseFactory.CreateDatabase();

            var arg = new Parameters("time", DbType.Int32, time);
            return DBHelper.ExecuteDataSetProc("PR_Crm_RemindItem_GetInfoByTime", arg);
        }

        #region private method
 
        private static Parameters GetParameters(RemindItemInfo info)
        {
            var parameters =new Parameters();
            parameters.AddInParameter("@RemindId", DbType.Int32, info.RemindId);
            parameters.AddInParameter("@Creater", DbType.String, info.Creater);
            parameters.AddInParameter("@CreateTime", DbType.DateTime, info.CreateTime);
            parameters.AddInParameter("@RemindTime", DbType.DateTime, info.RemindTime);
            parameters.AddInParameter("@CorrelativeClient", DbType.Int32, info.CorrelativeClient);
            parameters.AddInParameter("@CorrelativeContacter", DbType.String, info.CorrelativeContacter);
            parameters.AddInParameter("@RemindContent", DbType.String, info.RemindContent);
            parameters.AddInParameter("@RemindByTips", DbType.Boolean, info.RemindByTips);
            parameters.AddInParameter("@RemindBySms", DbType.Boolean, info.RemindBySms);
            parameters.AddInParameter("@RemindByEmail", DbType.Boolean, info.RemindByEmail);
            parameters.AddInParameter("@Status", DbType.Boolean, info.Status);
            parameters.AddInParameter("@RelationType", DbType.String, info.RelationType);
            return parameters;
        }

        /// <summary>
        /// Expects a ClientName column, so it suits only result sets joined to PE_Client, such as
        /// GetInfoByRemindId and both paged queries.
        /// </summary>
        private static RemindItemInfo RemindItemFromRdr(NullableDataReader rdr)
        {
            return new RemindItemInfo {
                RemindId = rdr.GetInt32("RemindId"),
                Creater = rdr.GetString("Creater"),
                CreateTime = rdr.GetDateTime("CreateTime"),
                RemindTime = rdr.GetDateTime("RemindTime"),
                CorrelativeClient = rdr.GetInt32("CorrelativeClient"),
                CorrelativeContacter = rdr.GetString("CorrelativeContacter"),
                ClientName = rdr.GetString("ClientName"),
                RemindContent = rdr.GetString("RemindContent"),
                RemindByTips = rdr.GetBoolean("RemindByTips"),
                RemindBySms = rdr.GetBoolean("RemindBySms"),
                RemindByEmail = rdr.GetBoolean("RemindByEmail"),
                Status = rdr.GetBoolean("Status"),
                RelationType = rdr.GetString("RelationType")
            };
        }
        #endregion
    }
}
