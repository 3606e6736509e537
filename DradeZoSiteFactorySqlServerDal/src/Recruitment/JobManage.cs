/*
 * Reads and writes job postings in the PE_TR_Job table on SQL Server. Single-row writes bind their
 * values through GetParameters, and reads map rows back through JobFromrdr or SearchFromrdr.
 * Deletion is normally soft: an IsDeleted flag is set or cleared, and the flag also separates the
 * active lists from the recycle lists. Every paged list runs the stored procedure
 * PR_Common_GetListBySortColumn with a filter string built here, then saves the procedure's @Total
 * output in an instance field. The matching GetTotal… method reads that field, so it is only
 * meaningful when called after its list method on the same instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Recruitment;
using DradeZo.SiteFactory.Model.Recruitment;

namespace DradeZo.SiteFactory.SqlServerDal.Recruitment
{
    /// <summary>
    /// 数据访问类:JobManage
    /// </summary>
    public class JobManage : IJobManage
    {
        #region 变量区域

        /// <summary>
        /// 全部职位Total
        /// </summary>
        private int m_TotalOfJob;

        /// <summary>
        /// Row count saved by the most recent GetListbyUserName or GetRecycleListbyUserName call;
        /// both methods write to this one field.
        /// </summary>
        private int m_TotalOfJobbyUserName;

        /// <summary>
        /// Row count saved by the most recent GetListSearch call.
        /// </summary>
        private int m_TotalOfJobSearch;

        #endregion

        /// <summary>
        /// Returns the total saved by whichever of GetList or GetRecycleList ran last on this
        /// instance. It is 0 if neither has run, because that is the default value of an int field.
        /// </summary>
        public int GetTotalOfJob()
        {
            return m_TotalOfJob;
        }

        public bool Add(JobInfo jobInfo)
        {
            // The new id is the current maximum plus one, for example 41 becomes 42. It is written
            // back into jobInfo, so the caller can read it after the insert.
            jobInfo.JobId = GetMaxId() + 1;
            // Every @ name in this statement must be added by GetParameters. The insert never sets
            // IsDeleted or KeyWord, so those columns take whatever the table supplies.
            string strSQL =
                "INSERT INTO PE_TR_Job(" +
                "JobID,OrganizationID,JobNumber,JobKind, JobType,JobName,WorkPlace,InceptCount,Intro,Description,ReleaseDate,Status,WorkExperience, DegreeDemand,EndDate,ForeignLanguage,ForeignLanguageLevel, Sex,IsInstancy, Priority,IsAdmin, CreateTime,UserName )" +
                " VALUES (" +
                "@JobID,@OrganizationID,@JobNumber,@JobKind,@JobType,@JobName,@WorkPlace,@InceptCount,@Intro,@Description,@ReleaseDate,@Status,@WorkExperience,@DegreeDemand,@EndDate,@ForeignLanguage,@ForeignLanguageLevel,@Sex,@IsInstancy,@Priority,@IsAdmin,@CreateTime,@UserName)";

            // Returns ExecuteSql's boolean result for the insert.
            return DBHelper.ExecuteSql(strSQL, GetParameters(jobInfo));
        }

        public int GetMaxId()
        {
            // Asks DBHelper for the largest JobID in PE_TR_Job. Add relies on this value to assign
            // new ids.
            return DBHelper.GetMaxId("PE_TR_Job", "JobID");
        }

        public bool Update(JobInfo jobInfo)
        {
            // Writes every job column, including UserName, to the row with a matching JobID.
            // IsDeleted is left alone, so an update never moves a job into or out of the recycle
            // bin.
            string strSQL =
                "UPDATE PE_TR_Job SET OrganizationID = @OrganizationID, JobNumber = @JobNumber,JobKind = @JobKind,\tJobType = @JobType,JobName = @JobName,\tWorkPlace = @WorkPlace,  InceptCount = @InceptCount, Description = @Description, ReleaseDate = @ReleaseDate, Status = @Status, WorkExperience = @WorkExperience, DegreeDemand = @DegreeDemand,EndDate = @EndDate,IsInstancy = @IsInstancy, IsAdmin = @IsAdmin, CreateTime = @CreateTime,Priority = @Priority,Intro = @Intro,UserName = @UserName,ForeignLanguage=@ForeignLanguage,ForeignLanguageLevel=@ForeignLanguageLevel,Sex=@Sex WHERE JobID = @JobID";

            return DBHelper.ExecuteSql(strSQL, GetParameters(jobInfo));
        }

        public bool Delete(string id)
        {
            // Soft delete: the rows stay in the table and show up in the recycle lists. id passes
            // through ToValidId before it is put into the IN list, so it can name several jobs at
            // once.
            string strSql = "UPDATE PE_TR_Job SET IsDeleted=1 WHERE JobID IN (" + DBHelper.ToValidId(id) + ")";
            return DBHelper.ExecuteSql(strSql);
        }

        public bool Back(string id)
        {
            // Reverses Delete by clearing the flag, which returns the jobs to the active lists.
            string strSql = "UPDATE PE_TR_Job SET IsDeleted=0 WHERE JobID IN (" + DBHelper.ToValidId(id) + ")";
            return DBHelper.ExecuteSql(strSql);
        }

        public bool RealyDelete(string id)
        {
            // Physically removes the rows, whether or not they were soft-deleted first.
            string strSql = "DELETE FROM PE_TR_Job WHERE JobID IN (" + DBHelper.ToValidId(id) + ")";
            return DBHelper.ExecuteSql(strSql);
        }

        public bool CheckExist(string num)
        {
            Parameters pm = new Parameters();
            pm.AddInParameter("@JobNumber", DbType.String, num);
            // No IsDeleted condition, so a job number held by a job in the recycle bin still
            // counts as existing.
            string strSQL = "SELECT * From PE_TR_Job WHERE JobNumber=@JobNumber";
            return DBHelper.ExistsSql(strSQL, pm);
        }

        public JobInfo GetJobById(int id)
        {
            // The model is replaced on both branches, so this first instance is never returned.
            JobInfo model = new JobInfo();
            string strSql = "SELECT * FROM PE_TR_Job  WHERE JobID = @JobID";
            Parameters pm = new Parameters();
            pm.AddInParameter("@JobID", DbType.Int32, id);
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, pm))
            {
                // JobID is the key, so at most the first row is read.
                if (rdr.Read())
                {
                    model = JobFromrdr(rdr);
                }
                else
                {
                    // When no row matches, the method returns a JobInfo built with true instead of
                    // null. Callers tell a missing job apart by that instance, not by a null
                    // check.
                    model = new JobInfo(true);
                }
            }
            return model;
        }

        public IList<JobInfo> GetList
            (int startRowIndexId, int maxNumberRows, string searchType, string field, string keyword)
        {
            Database database = DatabaseFactory.CreateDatabase();
            IList<JobInfo> list = new List<JobInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetListBySortColumn");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@PrimaryColumn", DbType.String, "JobID");
            database.AddInParameter(dbCommand, "@SortColumnDbType", DbType.String, "Int");
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "JobID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            // The filter text is inserted into the procedure's query, which is why GetFilterString
            // escapes the keyword before building it.
            database.AddInParameter(dbCommand, "@Filter", DbType.String, GetFilterString(searchType, field, keyword));
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_TR_Job");
            // The maxNumberRows value passed here only seeds the output parameter. The procedure
            // replaces it with the full row count.
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            // The using block closes the reader before @Total is read. With ADO.NET, output
            // parameter values only become available after the reader has been closed.
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    list.Add(JobFromrdr(rdr));
                }
            }
            // Saves the count that GetTotalOfJob returns.
            m_TotalOfJob = (int) database.GetParameterValue(dbCommand, "@Total");
            return list;
        }

        public IList<JobInfo> GetRecycleList(int startRowIndexId, int maxNumberRows)
        {
            Database database = DatabaseFactory.CreateDatabase();
            IList<JobInfo> list = new List<JobInfo>();

            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetListBySortColumn");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@PrimaryColumn", DbType.String, "JobID");
            database.AddInParameter(dbCommand, "@SortColumnDbType", DbType.String, "Int");
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "JobID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            // Shows soft-deleted jobs from every user. The per-user version is
            // GetRecycleListbyUserName.
            database.AddInParameter(dbCommand, "@Filter", DbType.String, "IsDeleted=1");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_TR_Job");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader rdr = new NullableDataReader((database.ExecuteReader(dbCommand))))
            {
                while (rdr.Read())
                {
                    list.Add(JobFromrdr(rdr));
                }
            }
            // Writes the same field as GetList, so GetTotalOfJob reports whichever of the two
            // methods ran last.
            m_TotalOfJob = (int) database.GetParameterValue(dbCommand, "@Total");
            return list;
        }

        private static string GetFilterString
            (string searchType, string field, string keyword)
        {
            // The trailing space matters. The clauses added below start with "AND" and no leading
            // space, so this space is what separates them from the base condition.
            string sqlcondition = "IsDeleted=0 ";
            // The keyword is filtered first, then single quotes are doubled so it stays inside the
            // quoted literals below. For example, O'Neil becomes O''Neil.
            keyword = EscapeLiteral(DBHelper.FilterBadChar(keyword));

            // An unrecognised searchType adds nothing, leaving only IsDeleted=0. Under "vsop", an
            // unrecognised field does the same.
            switch (searchType)
            {
                case "vsop":
                    switch (field)
                    {
                        case "name":
                            sqlcondition += ("AND JobName LIKE '%" + keyword + "%'");
                            break;

                        case "type":
                            sqlcondition += ("AND JobType LIKE '%" + keyword + "%'");
                            break;

                        case "workplace":
                            sqlcondition += ("AND WorkPlace LIKE '%" + keyword + "%'");
                            break;

                        case "username":
                            sqlcondition += ("AND UserName LIKE '%" + keyword + "%'");
                            break;

                        case "keyword":
                            sqlcondition += ("AND KeyWord LIKE '%" + keyword + "%'");
                            break;
                    }
                    break;

                case "instancy":
                    // IsInstancy is compared with the keyword text as a quoted literal, so the
                    // keyword must be a value SQL Server can convert to the column's type.
                    sqlcondition += ("AND IsInstancy='" + keyword + "'");
                    break;

                case "positionstatus":
                    // The keyword goes through ToNumber and then CLng, and the numeric result is
                    // quoted as the Status value.
                    sqlcondition += ("AND Status='" + DataConverter.CLng(DBHelper.ToNumber(keyword)) + "'");
                    break;

                case "admin":
                    // The admin filter ignores the keyword entirely.
                    sqlcondition += "AND IsAdmin=1";
                    break;
            }

            return sqlcondition;
        }

        public int GetTotalOfJobbyUserName()
        {
            return m_TotalOfJobbyUserName;
        }

        public int GetTotalOfJobbySearch()
        {
            return m_TotalOfJobSearch;
        }

        /// <summary>
        /// Pages through the current user's non-deleted jobs, highest Priority first. The user name
        /// comes from PEContext.Current.User, not from a parameter, and is escaped the same way as
        /// a search keyword.
        /// </summary>
        public IList<JobInfo> GetListbyUserName(int startRowIndexId, int maxNumberRows)
        {
            Database database = DatabaseFactory.CreateDatabase();
            IList<JobInfo> list = new List<JobInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetListBySortColumn");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@PrimaryColumn", DbType.String, "JobID");
            database.AddInParameter(dbCommand, "@SortColumnDbType", DbType.String, "Int");
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "Priority");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String,
                                    "IsDeleted=0 AND UserName='" +
                                    EscapeLiteral(DBHelper.FilterBadChar(PEContext.Current.User.UserName)) + "'");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_TR_Job");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader rdr = new NullableDataReader((database.ExecuteReader(dbCommand))))
            {
                while (rdr.Read())
                {
                    list.Add(JobFromrdr(rdr));
                }
            }
            // Saves the count that GetTotalOfJobbyUserName returns.
            m_TotalOfJobbyUserName = (int) database.GetParameterValue(dbCommand, "@Total");
            return list;
        }

        /// <summary>
        /// The same query as GetListbyUserName, except it selects the current user's soft-deleted
        /// jobs.
        /// </summary>
        public IList<JobInfo> GetRecycleListbyUserName(int startRowIndexId, int maxNumberRows)
        {
            Database database = DatabaseFactory.CreateDatabase();
            IList<JobInfo> list = new List<JobInfo>();

            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetListBySortColumn");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@PrimaryColumn", DbType.String, "JobID");
            database.AddInParameter(dbCommand, "@SortColumnDbType", DbType.String, "Int");
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "Priority");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String,
                                    "IsDeleted=1 AND UserName='" +
                                    EscapeLiteral(DBHelper.FilterBadChar(PEContext.Current.User.UserName)) + "'");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_TR_Job");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader rdr = new NullableDataReader((database.ExecuteReader(dbCommand))))
            {
                while (rdr.Read())
                {
                    list.Add(JobFromrdr(rdr));
                }
            }
            // Overwrites the same total as GetListbyUserName.
            m_TotalOfJobbyUserName = (int) database.GetParameterValue(dbCommand, "@Total");
            return list;
        }

        /// <summary>
        /// This update only matches a row whose JobID and UserName both equal the given values, so
        /// a user cannot change another user's job this way. UserName, ForeignLanguage,
        /// ForeignLanguageLevel and Sex are not in the SET list, so they keep their stored values.
        /// </summary>
        public bool Update(JobInfo jobInfo, string userName)
        {
            // This assignment changes the caller's jobInfo. The filtered name then becomes
            // @UserName in the WHERE clause.
            jobInfo.UserName = DBHelper.FilterBadChar(userName);
            string strSQL =
                "UPDATE PE_TR_Job SET OrganizationID = @OrganizationID, JobNumber = @JobNumber,JobKind = @JobKind,\tJobType = @JobType,JobName = @JobName,\tWorkPlace = @WorkPlace,  InceptCount = @InceptCount, Description = @Description, ReleaseDate = @ReleaseDate, Status = @Status, WorkExperience = @WorkExperience, DegreeDemand = @DegreeDemand,EndDate = @EndDate,IsInstancy = @IsInstancy, IsAdmin = @IsAdmin, CreateTime = @CreateTime,Priority = @Priority,Intro = @Intro WHERE JobID = @JobID AND UserName = @UserName";

            return DBHelper.ExecuteSql(strSQL, GetParameters(jobInfo));
        }

        /// <summary>
        /// Builds the single parameter set shared by Add and both Update methods. A statement that
        /// needs a new column requires a matching parameter here with the same name.
        /// </summary>
        private static Parameters GetParameters
            (JobInfo jobInfo)
        {
            var parameters = new Parameters();
            parameters.AddInParameter("@JobID", DbType.String, jobInfo.JobId);
            parameters.AddInParameter("@JobName", DbType.String, jobInfo.JobName);
            parameters.AddInParameter("@JobType", DbType.String, jobInfo.JobType);
            parameters.AddInParameter("@WorkPlace", DbType.String, jobInfo.WorkPlace);
            parameters.AddInParameter("@CreateTime", DbType.DateTime, jobInfo.CreateTime);
            parameters.AddInParameter("@InceptCount", DbType.Int32, jobInfo.InceptCount);
            parameters.AddInParameter("@Description", DbType.AnsiString, jobInfo.Description);
            parameters.AddInParameter("@IsInstancy", DbType.Boolean, jobInfo.IsInstancy);
            parameters.AddInParameter("@UserName", DbType.String, jobInfo.UserName);
            parameters.AddInParameter("@ReleaseDate", DbType.DateTime, jobInfo.ReleaseDate);
            parameters.AddInParameter("@Status", DbType.Int32, jobInfo.Status);
            parameters.AddInParameter("@OrganizationID", DbType.Int32, jobInfo.OrganizationID);
            parameters.AddInParameter("@JobKind", DbType.Int32, jobInfo.JobKind);
            parameters.AddInParameter("@JobNumber", DbType.String, jobInfo.JobNumber);
            parameters.AddInParameter("@WorkExperience", DbType.Int32, jobInfo.WorkExperience);
            parameters.AddInParameter("@DegreeDemand", DbType.Int32, jobInfo.DegreeDemand);
            parameters.AddInParameter("@EndDate", DbType.DateTime, jobInfo.EndDate);
            parameters.AddInParameter("@IsAdmin", DbType.Boolean, jobInfo.IsAdmin);
            parameters.AddInParameter("@Intro", DbType.String, jobInfo.Intro);
            parameters.AddInParameter("@Priority", DbType.Int32, jobInfo.Priority);
            parameters.AddInParameter("@ForeignLanguage", DbType.Int32, jobInfo.ForeignLanguage);
            parameters.AddInParameter("@ForeignLanguageLevel", DbType.Int32, jobInfo.ForeignLanguageLevel);
            parameters.AddInParameter("@Sex", DbType.Int32, jobInfo.Sex);
            return parameters;
        }

        /// <summary>
        /// Maps a full PE_TR_Job row, as returned by SELECT *, into a JobInfo. Each column is
        /// looked up by name through NullableDataReader, so the read order does not matter.
        /// </summary>
        private static JobInfo JobFromrdr(NullableDataReader rdr)
        {
            var model = new JobInfo();
            model.JobId = rdr.GetInt32("JobID");
            model.JobName = rdr.GetString("JobName");
            model.JobType = rdr.GetString("JobType");
            model.WorkPlace = rdr.GetString("WorkPlace");
            model.CreateTime = rdr.GetDateTime("CreateTime");
            model.InceptCount = rdr.GetInt32("InceptCount");
            model.Description = rdr.GetString("Description");
            model.IsInstancy = rdr.GetBoolean("IsInstancy");
            model.UserName = rdr.GetString("UserName");
            model.ReleaseDate = rdr.GetDateTime("ReleaseDate");
            // The stored integer is cast straight to JobStatus.
            model.Status = (JobStatus) rdr.GetInt32("Status");
            model.OrganizationID = rdr.GetInt32("OrganizationID");
            model.JobKind = rdr.GetInt32("JobKind");
            model.JobNumber = rdr.GetString("JobNumber");
            model.WorkExperience = rdr.GetInt32("WorkExperience");
            model.DegreeDemand = rdr.GetInt32("DegreeDemand");
            model.EndDate = rdr.GetDateTime("EndDate");
            model.IsAdmin = rdr.GetBoolean("IsAdmin");
            model.Intro = rdr.GetString("Intro");
            model.Priority = rdr.GetInt32("Priority");
            model.ForeignLanguage = rdr.GetInt32("ForeignLanguage");
            model.ForeignLanguageLevel = rdr.GetInt32("ForeignLanguageLevel");
            model.Sex = rdr.GetInt32("Sex");
            return model;
        }

        /// <summary>
        /// Maps a row from the job and organization join used by GetListSearch. It reads the
        /// organization's CompanyKind, CompanySize and OrganizationName. It does not set IsAdmin,
        /// Priority, ForeignLanguage, ForeignLanguageLevel or Sex, so those keep JobInfo's
        /// defaults.
        /// </summary>
        private static JobInfo SearchFromrdr(NullableDataReader rdr)
        {
            var model = new JobInfo();
            model.JobId = rdr.GetInt32("JobID");
            model.JobName = rdr.GetString("JobName");
            model.JobType = rdr.GetString("JobType");
            model.WorkPlace = rdr.GetString("WorkPlace");
            model.CreateTime = rdr.GetDateTime("CreateTime");
            model.InceptCount = rdr.GetInt32("InceptCount");
            model.Description = rdr.GetString("Description");
            model.IsInstancy = rdr.GetBoolean("IsInstancy");
            model.UserName = rdr.GetString("UserName");
            model.ReleaseDate = rdr.GetDateTime("ReleaseDate");
            model.Status = (JobStatus) rdr.GetInt32("Status");
            model.OrganizationID = rdr.GetInt32("OrganizationID");
            model.JobKind = rdr.GetInt32("JobKind");
            model.JobNumber = rdr.GetString("JobNumber");
            model.WorkExperience = rdr.GetInt32("WorkExperience");
            model.DegreeDemand = rdr.GetInt32("DegreeDemand");
            model.EndDate = rdr.GetDateTime("EndDate");
            model.CompanyKind = rdr.GetInt32("CompanyKind");
            model.CompanySize = rdr.GetInt32("CompanySize");
            model.OrganizationName = rdr.GetString("OrganizationName");
            model.Intro = rdr.GetString("Intro");
            return model;
        }

        /// <summary>
        /// Runs the job search, showing only jobs that are currently open. Columns use the aliases
        /// J (job) and O (organization), because the table argument is a join in which both tables
        /// have OrganizationID.
        /// </summary>
        public IList<JobInfo> GetListSearch
            (int startRowIndexId, int maxNumberRows, string jobType, string workPlace, string industry,
             string releaseTime, string keyword, int type)
        {
            var db = DatabaseFactory.CreateDatabase();
            IList<JobInfo> list = new List<JobInfo>();
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetListBySortColumn");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@PrimaryColumn", DbType.String, "J.JobID");
            db.AddInParameter(dbCommand, "@SortColumnDbType", DbType.String, "Int");
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "J.Priority");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@Filter", DbType.String,
                              GetSearchString(jobType, workPlace, industry, releaseTime, keyword, type));
            // The procedure receives a join expression as its table name. The filter from
            // GetSearchString can therefore test organization columns such as O.Industry.
            db.AddInParameter(dbCommand, "@TableName", DbType.String,
                              "PE_TR_Job J INNER JOIN PE_TR_Organization O ON J.OrganizationID = O.OrganizationID");
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (var rdr = new NullableDataReader((db.ExecuteReader(dbCommand))))
            {
                while (rdr.Read())
                {
                    list.Add(SearchFromrdr(rdr));
                }
            }
            // Saves the count that GetTotalOfJobbySearch returns.
            m_TotalOfJobSearch = (int) db.GetParameterValue(dbCommand, "@Total");
            return list;
        }

        private static string GetSearchString
            (string jobType, string workPlace, string industry, string releaseTime, string keyword, int type)
        {
            // Base condition: the job is not deleted, the server's current time is between
            // ReleaseDate and EndDate, and Status equals 1.
            string sqlcondition = "J.IsDeleted=0 AND (getdate() between J.ReleaseDate and J.EndDate) AND J.Status=1";
            // A jobType that is blank or only whitespace adds no condition. Otherwise the filtered
            // text becomes an OR group built by GetSearch.
            if (jobType.Trim() != "" && jobType.Trim() != null)
            {
                sqlcondition += (" AND " + GetSearch("J.JobType", DBHelper.FilterBadChar(jobType)));
            }

            if (workPlace.Trim() != "" && workPlace.Trim() != null)
            {
                sqlcondition += (" AND " + GetSearch("J.WorkPlace", DBHelper.FilterBadChar(workPlace)));
            }

            // Industry is tested on the organization side of the join.
            if (industry.Trim() != "" && industry.Trim() != null)
            {
                sqlcondition += (" AND " + GetSearch("O.Industry", DBHelper.FilterBadChar(industry)));
            }
            // The values "-1", null and an empty string all mean no time limit. For example, "7"
            // keeps jobs whose ReleaseDate is fewer than 7 whole days before today, that is 0 to 6
            // days.
            if (releaseTime != "-1" && releaseTime != null && releaseTime != "")
            {
                sqlcondition += (" AND DATEDIFF(dd, J.ReleaseDate, GETDATE()) <" + DBHelper.ToNumber(releaseTime));
            }
            // type 0 searches job names, and any other value searches organization names. An empty
            // keyword produces LIKE '%%', which matches every non-null name.
            if (type == 0)
            {
                sqlcondition += (" AND J.JobName LIKE '%" + EscapeLiteral(DBHelper.FilterBadChar(keyword.Trim())) + "%'");
            }
            else
            {
                sqlcondition += (" AND O.OrganizationName LIKE '%" + EscapeLiteral(DBHelper.FilterBadChar(keyword.Trim())) + "%'");
            }

            return sqlcondition;
        }

        /// <summary>
        /// Builds a parenthesised OR group in which each comma-separated part of value becomes one
        /// LIKE test. For example, "IT,Sales" on J.JobType gives "(1=0 OR J.JobType LIKE '%IT%' OR
        /// J.JobType LIKE '%Sales%')". The leading 1=0 lets every term start with OR. If filed is
        /// null, the result is "(1=0)", which matches nothing.
        /// </summary>
        private static string GetSearch(string filed, string value)
        {
            var strSql = "(1=0";

            if (filed != null)
            {
                // The comma pattern has no special characters, so this is a plain split. An empty
                // segment, as in "IT,", adds LIKE '%%'.
                string[] strarr = System.Text.RegularExpressions.Regex.Split(value, ",");
                foreach (string str in strarr)
                {
                    // Each part is escaped separately, because the quotes around each part come
                    // from this method.
                    strSql = strSql + " OR " + filed + " LIKE '%" + EscapeLiteral(str) + "%'";
                }
            }
            strSql = strSql + ")";
            return strSql;
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a SQL string literal; for
        /// example, a'b becomes a''b. Null is returned unchanged.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
