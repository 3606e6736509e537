/*
 * Reads and writes distribution task records in the PE_GV_DistributeTasks table. Single-row
 * inserts and updates go through stored procedures, with parameters built by GetParameters.
 * Deletes and lookups by id run inline SQL through DBHelper. Both GetList overloads page through
 * the shared PR_Common_GetList procedure, and each result row becomes a model through
 * DistributeTasksFromrdr. The row count from the last GetList call is kept on the instance, so
 * GetTotalOfDistributeTasks is only meaningful after a GetList call on the same object.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using System.Collections.Generic;

using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.SiteFactory.Model.Government;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
    public class DistributeTasks : IDistributeTasks
    {
        private int m_TotalOfDistributeTasks;

        /// <summary>
        /// Static, so every DistributeTasks instance in the process shares this one lock around the
        /// read-max-then-insert sequence in Add.
        /// </summary>
        private static readonly object s_AddLock = new object();

        /// <summary>
        /// 最大ID
        /// </summary>
        private int GetMaxId()
        {
            // Returns whatever DBHelper reports as the largest TaskId in the table; Add builds the
            // next id on top of it.
            return DBHelper.GetMaxId("PE_GV_DistributeTasks", "TaskId");
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="distributeTasksInfo">DistributeTasks model.</param>
        /// <returns>是否添加成功.</returns>
        public bool Add(DistributeTasksInfo distributeTasksInfo)
        {
            // Reading the max id and inserting must happen as one step under the lock, or two
            // concurrent Add calls in this process could read the same maximum and produce the
            // same TaskId.
            lock (s_AddLock)
            {
                // Any TaskId the caller set is overwritten: if the current maximum is 41, the new
                // record gets 42 and the caller's model now carries 42.
                distributeTasksInfo.TaskId = GetMaxId() + 1;

                return DBHelper.ExecuteProc("PR_GV_DistributeTasks_Add", GetParameters(distributeTasksInfo));
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="distributeTasksInfo">DistributeTasksInfo model.</param>
        /// <returns>是否更新成功.</returns>
        public bool Update(DistributeTasksInfo distributeTasksInfo)
        {
            return DBHelper.ExecuteProc("PR_GV_DistributeTasks_Update", GetParameters(distributeTasksInfo));
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id">分发ID</param>
        public bool Delete(int id)
        {
            // Removes at most one row; the id is passed as a typed parameter rather than placed in
            // the SQL text.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_DistributeTasks WHERE TaskId = @TaskId", new Parameters("@TaskId", DbType.Int32, id));
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="idList">分发ID列表.</param>
        public bool Delete(string idList)
        {
            // The comma-separated list passes through DBHelper.ToValidId and is placed inside an
            // IN (...) clause in the SQL text.
            return DBHelper.ExecuteSql(string.Format("DELETE FROM PE_GV_DistributeTasks WHERE TaskId in ({0})", DBHelper.ToValidId(idList)));
        }

        /// <summary>
        /// 根据ID获得信息信息
        /// </summary>
        /// <param name="id">分发ID.</param>
        /// <returns>DistributeTasks model.</returns>
        public DistributeTasksInfo GetDistributeTasksById(int id)
        {
            // This default instance is always replaced by one of the two branches below before it
            // is returned.
            DistributeTasksInfo distributeTasksInfo = new DistributeTasksInfo();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_DistributeTasks WHERE TaskId=@TaskId"
                                                                      , new Parameters("@TaskId", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    distributeTasksInfo = DistributeTasksFromrdr(rdr);
                }
                else
                {
                    // When no row matches, the model built with the true argument is returned
                    // instead of null, so callers get an object in either case.
                    distributeTasksInfo = new DistributeTasksInfo(true);
                }
            }
            return distributeTasksInfo;
        }

        /// <summary>
        /// 获得分发任务列表（分页）.
        /// </summary>
        /// <param name="proposalId">ProposalId.</param>
        /// <param name="departmentIdList">DepartmentId列表.</param>
        /// <param name="inputer">Inputer.</param>
        /// <param name="beginInputTime">开始InputTime.</param>
        /// <param name="endInputTime">结束InputTime.</param>
        /// <param name="contractorsOffice">ContractorsOffice.</param>
        /// <param name="partnerOffice">PartnerOffice.</param>
        /// <param name="leaderCharge">LeaderCharge.</param>
        /// <param name="contractors">Contractors.</param>
        /// <param name="beginTimelimit">开始Timelimit.</param>
        /// <param name="endTimelimit">结束Timelimit.</param>
        /// <param name="telphone">Telphone.</param>
        /// <param name="remark">Remark.</param>
        /// <param name="startRowIndexId">开始位置.</param>
        /// <param name="maxNumberRows">读取行数.</param>
        /// <returns>DistributeTasksInfo Model集合.</returns>
        public IList<DistributeTasksInfo> GetList(int proposalId
                                                    , string departmentIdList
                                                    , string inputer
                                                    , string beginInputTime
                                                    , string endInputTime
                                                    , string contractorsOffice
                                                    , string partnerOffice
                                                    , string leaderCharge
                                                    , string contractors
                                                    , string beginTimelimit
                                                    , string endTimelimit
                                                    , string telphone
                                                    , string remark
                                                    , int startRowIndexId
                                                    , int maxNumberRows)
        {
            // Starting with "1=1" lets every clause from AppendStringSql begin with " AND",
            // whether or not any earlier clause was added.
            StringBuilder sqlFilter = new StringBuilder("1=1");
            // proposalId 0 becomes the string "0", which AppendStringSql skips, so passing 0 means
            // no filter on ProposalId.
            sqlFilter.Append(AppendStringSql("ProposalId", proposalId.ToString(), "="));
            sqlFilter.Append(AppendStringSql("DepartmentId", departmentIdList, "in"));
            sqlFilter.Append(AppendStringSql("Inputer", inputer, "like"));
            // The begin and end bounds become separate >= and <= clauses, so either one alone
            // gives an open-ended range and both together give an inclusive range.
            sqlFilter.Append(AppendStringSql("InputTime", beginInputTime, ">="));
            sqlFilter.Append(AppendStringSql("InputTime", endInputTime, "<="));
            sqlFilter.Append(AppendStringSql("ContractorsOffice", contractorsOffice, "like"));
            sqlFilter.Append(AppendStringSql("PartnerOffice", partnerOffice, "like"));
            sqlFilter.Append(AppendStringSql("LeaderCharge", leaderCharge, "like"));
            sqlFilter.Append(AppendStringSql("Contractors", contractors, "like"));
            sqlFilter.Append(AppendStringSql("Timelimit", beginTimelimit, ">="));
            sqlFilter.Append(AppendStringSql("Timelimit", endTimelimit, "<="));
            sqlFilter.Append(AppendStringSql("Telphone", telphone, "like"));
            sqlFilter.Append(AppendStringSql("Remark", remark, "like"));

            Database db = DatabaseFactory.CreateDatabase();
            IList<DistributeTasksInfo> distributeTasksList = new List<DistributeTasksInfo>();
            // PR_Common_GetList is a generic paging procedure: table, column list, sort column,
            // sort direction and the WHERE text built above are all passed in as values.
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "TaskId");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            // Results are ordered by TaskId descending, so the first page holds the highest ids.
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@Filter", DbType.String, sqlFilter.ToString());
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_DistributeTasks");
            // The count of all rows matching the filter comes back through this output parameter,
            // not as a row in the result set.
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);

            using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    distributeTasksList.Add(DistributeTasksFromrdr(rdr));
                }
            }
            // The output parameter is read after the using block has closed the reader, because
            // ADO.NET fills output parameters only once the reader is closed.
            m_TotalOfDistributeTasks = (int)db.GetParameterValue(dbCommand, "@Total");
            return distributeTasksList;
        }


        /// <summary>
        /// Builds one " AND column operator value" clause for GetList, or an empty string when the
        /// value should not filter. The operator decides how the value is formatted and quoted.
        /// </summary>
        private string AppendStringSql(string columnName, string value, string connector)
        {
            string filter = string.Empty;
            const string TEMP_SQL = " AND {0} {1} {2}{3}{4}";
            // Null, empty and the literal "0" all produce no clause, for every operator. A
            // like-search for the text "0" is therefore ignored too.
            if (!string.IsNullOrEmpty(columnName) && !string.IsNullOrEmpty(value) && string.Compare(value, "0", StringComparison.OrdinalIgnoreCase) != 0)
            {
                switch (connector)
                {
                    case "in":
                        // Example: DepartmentId with the list "3,5" gives " AND DepartmentId in
                        // (…)", with the list as returned by ToValidId between the parentheses.
                        filter += string.Format(TEMP_SQL, columnName, connector, "(", DBHelper.ToValidId(value), ")");
                        break;
                    case "like":
                        // The value passes through FilterBadChar and is wrapped in '%…%', so
                        // Inputer "abc" gives " AND Inputer like '%abc%'" when FilterBadChar
                        // returns it unchanged.
                        filter += string.Format(TEMP_SQL, columnName, connector, "'%", DBHelper.FilterBadChar(value), "%'");
                        break;
                    case "=":
                        // The value is unquoted, so it passes through ToValidId as for an id list.
                        filter += string.Format(TEMP_SQL, columnName, connector, string.Empty, DBHelper.ToValidId(value), string.Empty);
                        break;
                    // Any other operator, here >= and <=, is treated as a date comparison.
                    default:
                        DateTime dateValue;
                        // TryParse uses the current culture. A value that does not parse adds no
                        // clause at all, rather than raising an error.
                        if (DateTime.TryParse(value, out dateValue))
                        {
                            // The parsed date is rewritten in the invariant ISO form
                            // yyyy-MM-ddTHH:mm:ss and single-quoted, so the SQL text does not
                            // depend on the input format.
                            filter += string.Format(TEMP_SQL, columnName, connector, "'", dateValue.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture), "'");
                        }
                        break;
                }

            }
            return filter;
        }

        /// <summary>
        /// 获得分发任务列表（分页）.
        /// </summary>
        /// <param name="startRowIndexId">开始位置.</param>
        /// <param name="maxNumberRows">读取行数.</param>
        /// <returns>DistributeTasksInfo Model集合.</returns>
        public IList<DistributeTasksInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            // Unfiltered variant of the paged query above: same procedure, sort and column list,
            // with an empty filter string.
            Database db = DatabaseFactory.CreateDatabase();
            IList<DistributeTasksInfo> distributeTasksList = new List<DistributeTasksInfo>();
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "TaskId");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_DistributeTasks");
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);

            using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    distributeTasksList.Add(DistributeTasksFromrdr(rdr));
                }
            }
            // As in the filtered overload, the total is read only after the reader has been
            // disposed.
            m_TotalOfDistributeTasks = (int)db.GetParameterValue(dbCommand, "@Total");
            return distributeTasksList;
        }

        /// <summary>
        /// GetList返回的totalCount
        /// </summary>
        public int GetTotalOfDistributeTasks()
        {
            // Returns the total from the last GetList call on this instance, or 0 if none has run.
            return m_TotalOfDistributeTasks;
        }

        private static Parameters GetParameters(DistributeTasksInfo distributeTasksInfo)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@TaskId", DbType.Int32, distributeTasksInfo.TaskId);
            parameters.AddInParameter("@ProposalId", DbType.Int32, distributeTasksInfo.ProposalId);
            parameters.AddInParameter("@DepartmentId", DbType.Int32, distributeTasksInfo.DepartmentId);
            parameters.AddInParameter("@Inputer", DbType.String, distributeTasksInfo.Inputer);
            parameters.AddInParameter("@InputTime", DbType.DateTime, distributeTasksInfo.InputTime);
            parameters.AddInParameter("@ContractorsOffice", DbType.String, distributeTasksInfo.ContractorsOffice);
            parameters.AddInParameter("@PartnerOffice", DbType.String, distributeTasksInfo.PartnerOffice);
            parameters.AddInParameter("@LeaderCharge", DbType.String, distributeTasksInfo.LeaderCharge);
            parameters.AddInParameter("@Contractors", DbType.String, distributeTasksInfo.Contractors);
            parameters.AddInParameter("@Timelimit", DbType.DateTime, distributeTasksInfo.Timelimit);
            parameters.AddInParameter("@Telphone", DbType.String, distributeTasksInfo.Telphone);
            parameters.AddInParameter("@Remark", DbType.String, distributeTasksInfo.Remark);

            return parameters;
        }

        /// <summary>
        /// Maps the current reader row onto a new model by column name. Both lookups and both
        /// paging paths use it, so every query here must return these columns.
        /// </summary>
        private static DistributeTasksInfo DistributeTasksFromrdr(NullableDataReader rdr)
        {
            DistributeTasksInfo distributeTasksInfo = new DistributeTasksInfo();
            distributeTasksInfo.TaskId = rdr.GetInt32("TaskId");
            distributeTasksInfo.ProposalId = rdr.GetInt32("ProposalId");
            distributeTasksInfo.DepartmentId = rdr.GetInt32("DepartmentId");
            distributeTasksInfo.Inputer = rdr.GetString("Inputer");
            distributeTasksInfo.InputTime = rdr.GetDateTime("InputTime");
            distributeTasksInfo.ContractorsOffice = rdr.GetString("ContractorsOffice");
            distributeTasksInfo.PartnerOffice = rdr.GetString("PartnerOffice");
            distributeTasksInfo.LeaderCharge = rdr.GetString("LeaderCharge");
            distributeTasksInfo.Contractors = rdr.GetString("Contractors");
            distributeTasksInfo.Timelimit = rdr.GetDateTime("Timelimit");
            distributeTasksInfo.Telphone = rdr.GetString("Telphone");
            distributeTasksInfo.Remark = rdr.GetString("Remark");

            return distributeTasksInfo;
        }
    }
}
