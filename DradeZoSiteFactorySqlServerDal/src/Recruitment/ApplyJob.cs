/*
 * Reads and writes job applications in the PE_TR_ApplyJob table, joined to job and resume data for
 * listing. The two paging methods pass a column list, a join, a sort and a filter string to the
 * stored procedure PR_Common_GetList, map each returned row with applyJobFromrdr, and store the
 * procedure's @Total output in an instance field. Because those totals live on the instance, each
 * total getter must be called after its matching list method on the same object. The remaining
 * methods run parameterised SQL through DBHelper for inserts, updates, duplicate checks, deletes
 * and single-row lookups.
 */
namespace DradeZo.SiteFactory.SqlServerDal.Recruitment
{
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using DradeZo.Framework.Database;
    using DradeZo.SiteFactory.IDal.Recruitment;
    using DradeZo.SiteFactory.Model.Recruitment;
    using System;
    using System.Collections.Generic;
    using System.Data;

    public class ApplyJob : IApplyJob
    {
        /// <summary>
        /// Row count from the most recent GetCareersList call; it stays 0 until that method has run
        /// on this instance.
        /// </summary>
        private int m_TotalOfCareers;
        /// <summary>
        /// Row count from the most recent GetList call; it is kept separate so that the two paging
        /// methods do not overwrite each other's totals.
        /// </summary>
        private int m_TotalOfApplyJob;

        /// <summary>
        /// Returns the count from the last GetCareersList call, not a fresh count from the
        /// database.
        /// </summary>
        public int GetTotalOfCareeers()
        {
            return this.m_TotalOfCareers;
        }

        /// <summary>
        /// Pages through every application, using LEFT JOINs so that rows whose job or resume is
        /// missing are still returned. Rows are sorted by ApplyJobID, newest first, and filtered by
        /// GetFilterString.
        /// </summary>
        public IList<ApplyJobInfo> GetCareersList(int startRowIndexId, int maxNumberRows, string searchType, string field, string keyword)
        {
            Database database = DatabaseFactory.CreateDatabase();
            IList<ApplyJobInfo> list = new List<ApplyJobInfo>();
            System.Data.Common.DbCommand storedProcCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(storedProcCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(storedProcCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(storedProcCommand, "@SortColumn", DbType.String, "ApplyJobID");
            // These column names and the ApplyTime alias must match the names that applyJobFromrdr
            // reads, or the mapping of each row will fail.
            database.AddInParameter(storedProcCommand, "@StrColumn", DbType.String, "J.OrganizationID, J.WorkPlace, J.InceptCount, J.IsInstancy, J.ReleaseDate,J.EndDate,R.TrueName,R.Sex,R.Age,R.Education,R.GraduateFrom,J.JobName,J.IsAdmin,R.NativePlace,A.CreateTime AS ApplyTime,A.ApplyJobID,A.JobID,A.ResumeID,A.UserName,A.Auditing");
            database.AddInParameter(storedProcCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(storedProcCommand, "@Filter", DbType.String, GetFilterString(searchType, field, keyword));
            database.AddInParameter(storedProcCommand, "@TableName", DbType.String, "PE_TR_ApplyJob A LEFT JOIN PE_TR_Job J ON J.JobID = A.JobID LEFT JOIN PE_TR_Resume R ON A.ResumeID = R.ResumeID");
            database.AddOutParameter(storedProcCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(storedProcCommand)))
            {
                while (reader.Read())
                {
                    list.Add(applyJobFromrdr(reader));
                }
            }
            // The output parameter is read only after the reader has been disposed, because
            // ADO.NET fills output values only once the result set is closed.
            this.m_TotalOfCareers = (int) database.GetParameterValue(storedProcCommand, "@Total");
            return list;
        }

        /// <summary>
        /// Builds a WHERE fragment for the stored procedure. When searchType is "10", field picks
        /// the column to match. Any other searchType returns an empty string, except "admin", which
        /// returns "J.IsAdmin=1". A null or unknown field also returns an empty string.
        /// </summary>
        private static string GetFilterString(string searchType, string field, string keyword)
        {
            string str = "";
            if (searchType == "10")
            {
                // The keyword is cleaned and quote-escaped once here, before it is placed into any
                // of the literals below.
                keyword = QuoteLiteral(DBHelper.FilterBadChar(keyword));
                if (field == null)
                {
                    return str;
                }
                if (!(field == "name"))
                {
                    if (field == "type")
                    {
                        return ("J.JobType LIKE '%" + keyword + "%'");
                    }
                    if (field == "workplace")
                    {
                        return ("J.WorkPlace LIKE '%" + keyword + "%'");
                    }
                    if (field == "username")
                    {
                        return ("J.UserName LIKE '%" + keyword + "%'");
                    }
                    if (field == "keyword")
                    {
                        return ("J.KeyWord LIKE '%" + keyword + "%'");
                    }
                    if (field == "iname")
                    {
                        return ("R.TrueName LIKE '%" + keyword + "%'");
                    }
                    if (field == "sex")
                    {
                        // Only the single literal compared here maps to "0". Every other keyword,
                        // including an empty one, maps to "1".
                        if (keyword == "男")
                        {
                            keyword = "0";
                        }
                        else
                        {
                            keyword = "1";
                        }
                        return ("R.Sex='" + keyword + "'");
                    }
                    if (field == "school")
                    {
                        return ("R.GraduateFrom LIKE '%" + keyword + "%'");
                    }
                    if (field == "profession")
                    {
                        return ("R.Profession LIKE '%" + keyword + "%'");
                    }
                    if (field == "address")
                    {
                        return ("R.CurrentAddress LIKE '%" + keyword + "%'");
                    }
                    if (field == "auditing")
                    {
                        // The keyword is used as the Auditing value exactly as given. For example,
                        // field "auditing" with keyword "1" yields A.Auditing='1'.
                        return ("A.Auditing='" + keyword + "'");
                    }
                    return str;
                }
                // The field "name" is matched against the job title, not the applicant's name; the
                // applicant's name is matched by "iname".
                return ("J.JobName LIKE '%" + keyword + "%'");
            }
            if (searchType == "admin")
            {
                str = "J.IsAdmin=1";
            }
            return str;
        }

        /// <summary>
        /// Doubles each single quote so that the value stays inside a SQL string literal. For
        /// example, O'Neil becomes O''Neil, and null becomes an empty string.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            return (value == null) ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the count from the last GetList call.
        /// </summary>
        public int GetTotalOfApplyJob()
        {
            return this.m_TotalOfApplyJob;
        }

        public bool Add(ApplyJobInfo applyJobInfo)
        {
            string sqlQuery = "INSERT INTO PE_TR_ApplyJob(JobID, ResumeID,UserName,Auditing) VALUES (@JobID, @ResumeID ,@UserName,@Auditing)";
            return DBHelper.ExecuteSql(sqlQuery, GetParameters(applyJobInfo));
        }

        /// <summary>
        /// Reuses the insert parameters and adds ApplyJobID, which selects the row to update.
        /// </summary>
        public bool Update(ApplyJobInfo applyJobInfo)
        {
            string sqlQuery = "UPDATE PE_TR_ApplyJob SET JobID =@JobID  ,ResumeID = @ResumeID  ,UserName =@UserName ,Auditing = @Auditing  WHERE ApplyJobID=@ApplyJobID";
            Parameters parameters = GetParameters(applyJobInfo);
            parameters.AddInParameter("@ApplyJobID", DbType.Int32, applyJobInfo.ApplyJobId);
            return DBHelper.ExecuteSql(sqlQuery, parameters);
        }

        /// <summary>
        /// Returns true when this resume has not yet applied to this job, meaning the count is "0".
        /// A true result therefore means the application is not a duplicate.
        /// </summary>
        public bool Repeat(int jobId, int resumeId)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@JobID", DbType.Int32, jobId);
            parameters.AddInParameter("@ResumeID", DbType.Int32, resumeId);
            string str = DBHelper.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM PE_TR_ApplyJob WHERE JobID=@JobID AND ResumeID=@ResumeID", parameters).ToString();
            if (str == "0")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true only when no application references the job. For example, a job with two
        /// applications returns false.
        /// </summary>
        public bool DelOK(int jobId)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@JobID", DbType.Int32, jobId);
            string str = DBHelper.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM PE_TR_ApplyJob WHERE JobID=@JobID", parameters).ToString();
            if (str == "0")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The id string is passed through DBHelper.ToValidId and placed into an IN list, so one
        /// call can delete several rows, such as "3,5".
        /// </summary>
        public bool Delete(string id)
        {
            return DBHelper.ExecuteSql("Delete From PE_TR_ApplyJob where ApplyJobID IN (" + DBHelper.ToValidId(id) + ")");
        }

        /// <summary>
        /// Shared by Add and Update so that both statements bind the same four values with the same
        /// types.
        /// </summary>
        private static Parameters GetParameters(ApplyJobInfo applyJobInfo)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@JobID", DbType.Int32, applyJobInfo.JobId);
            parameters.AddInParameter("@ResumeID", DbType.Int32, applyJobInfo.ResumeId);
            parameters.AddInParameter("@UserName", DbType.String, applyJobInfo.UserName);
            parameters.AddInParameter("@Auditing", DbType.Int32, applyJobInfo.Auditing);
            return parameters;
        }

        /// <summary>
        /// Pages through applications for one user. By default it filters on the job poster's name
        /// (J.UserName); when type is "Job", it filters on the resume owner's name (R.UserName)
        /// instead. The INNER JOINs drop any application whose job or resume row is missing.
        /// </summary>
        public IList<ApplyJobInfo> GetList(int startRowIndexId, int maxNumberRows, string userName, string type)
        {
            Database database = DatabaseFactory.CreateDatabase();
            IList<ApplyJobInfo> list = new List<ApplyJobInfo>();
            System.Data.Common.DbCommand storedProcCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(storedProcCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(storedProcCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(storedProcCommand, "@SortColumn", DbType.String, "ApplyJobID");
            database.AddInParameter(storedProcCommand, "@StrColumn", DbType.String, "J.OrganizationID, J.WorkPlace, J.InceptCount, J.IsInstancy, J.ReleaseDate,J.EndDate,R.TrueName,R.Sex,R.Age,R.Education,R.GraduateFrom,J.JobName,J.IsAdmin,R.NativePlace,A.CreateTime AS ApplyTime,A.ApplyJobID,A.JobID,A.ResumeID,A.UserName,A.Auditing");
            database.AddInParameter(storedProcCommand, "@Sorts", DbType.String, "DESC");
            string str = " J.UserName='" + QuoteLiteral(DBHelper.FilterBadChar(userName)) + "'";
            if (type == "Job")
            {
                str = " R.UserName='" + QuoteLiteral(DBHelper.FilterBadChar(userName)) + "'";
            }
            database.AddInParameter(storedProcCommand, "@Filter", DbType.String, str);
            database.AddInParameter(storedProcCommand, "@TableName", DbType.String, " PE_TR_Job J INNER JOIN  PE_TR_ApplyJob A ON J.JobID = A.JobID INNER JOIN PE_TR_Resume  R ON A.ResumeID = R.ResumeID");
            database.AddOutParameter(storedProcCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(storedProcCommand)))
            {
                while (reader.Read())
                {
                    list.Add(applyJobFromrdr(reader));
                }
            }
            // Like GetCareersList, this reads @Total only after the reader has closed, and stores
            // it for GetTotalOfApplyJob.
            this.m_TotalOfApplyJob = (int) database.GetParameterValue(storedProcCommand, "@Total");
            return list;
        }

        /// <summary>
        /// Maps a row that has the joined column set produced by both paging methods. ReleaseDate
        /// is wrapped as a nullable that always holds the value the reader returned.
        /// </summary>
        private static ApplyJobInfo applyJobFromrdr(NullableDataReader rdr)
        {
            return new ApplyJobInfo { 
                JobId = rdr.GetInt32("JobID"), 
                JobName = rdr.GetString("JobName"), 
                ResumeId = rdr.GetInt32("ResumeID"), 
                TrueName = rdr.GetString("TrueName"), 
                Auditing = rdr.GetInt32("Auditing"), 
                ApplyJobId = rdr.GetInt32("ApplyJobID"), 
                Sex = rdr.GetInt32("Sex"), 
                Age = rdr.GetInt32("Age"), 
                Education = rdr.GetInt32("Education"), 
                GraduateFrom = rdr.GetString("GraduateFrom"), 
                NativePlace = rdr.GetString("NativePlace"), 
                UserName = rdr.GetString("UserName"), 
                ApplyTime = rdr.GetDateTime("ApplyTime"), 
                IsAdmin = rdr.GetBoolean("IsAdmin"), 
                OrganizationId = rdr.GetInt32("OrganizationID"), 
                WorkPlace = rdr.GetString("WorkPlace"), 
                InceptCount = rdr.GetInt32("InceptCount"), 
                IsInstancy = rdr.GetBoolean("IsInstancy"), 
                ReleaseDate = new DateTime?(rdr.GetDateTime("ReleaseDate")), 
                EndDate = rdr.GetDateTime("EndDate")
             };
        }

        /// <summary>
        /// Looks up one application by its key. When no row matches, it returns an ApplyJobInfo
        /// built with the true constructor argument instead of a mapped row.
        /// </summary>
        public ApplyJobInfo GetApplyJobInfoById(int id)
        {
            ApplyJobInfo info = new ApplyJobInfo();
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql("SELECT * FROM PE_TR_ApplyJob  WHERE ApplyJobID = @ApplyJobID", new Parameters("@ApplyJobID", DbType.Int32, id)))
            {
                if (reader.Read())
                {
                    info = applyJobOneFromrdr(reader);
                }
                else
                {
                    info = new ApplyJobInfo(true);
                }
            }
            return info;
        }

        /// <summary>
        /// Changes only the Auditing column and leaves the job, resume and user values untouched.
        /// </summary>
        public bool UpdateAudting(int id, int auditing)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ApplyJobID", DbType.Int32, id);
            parameters.AddInParameter("@Auditing", DbType.Int32, auditing);
            return DBHelper.ExecuteSql("UPDATE PE_TR_ApplyJob SET Auditing=@Auditing WHERE ApplyJobID=@ApplyJobID", parameters);
        }

        /// <summary>
        /// Maps the five columns that exist on PE_TR_ApplyJob alone. Job and resume fields such as
        /// JobName and TrueName keep the defaults set by the ApplyJobInfo constructor.
        /// </summary>
        private static ApplyJobInfo applyJobOneFromrdr(NullableDataReader rdr)
        {
            return new ApplyJobInfo { JobId = rdr.GetInt32("JobID"), ResumeId = rdr.GetInt32("ResumeID"), Auditing = rdr.GetInt32("Auditing"), UserName = rdr.GetString("UserName"), ApplyJobId = rdr.GetInt32("ApplyJobID") };
        }
    }
}
