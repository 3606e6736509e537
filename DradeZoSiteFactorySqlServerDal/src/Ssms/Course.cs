/*
 * Stores training courses in PE_SS_Course and reads them back one at a time or a page at a time.
 * Add and Update call stored procedures with parameters from getParms; Add first sets CourseID to
 * the current maximum plus one. Delete also removes the courses' sign-up rows from PE_SS_SignUp in
 * the same batch. GetList pages through PR_Common_GetList and keeps the total in an instance
 * field, which getTotal returns afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components.Cache;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
namespace DradeZo.SiteFactory.SqlServerDal.Ssms
{
    public class Course : ICourse
    {
        private int m_TotalOfCourse = 0;
        public bool Add(CourseInfo info)
        {
            // Overwrites any CourseID already on info; if the maximum is 7, the new course gets 8,
            // and the caller sees that id on the passed object.
            info.CourseID = GetMaxID() + 1;
            Parameters ps = getParms(info);
            return DBHelper.ExecuteProc("PR_Ssms_Course_Add", ps);
        }
        public bool Update(CourseInfo info)
        {
            // Relies on info.CourseID already naming an existing course, since no id is assigned
            // here.
            Parameters ps = getParms(info);
            return DBHelper.ExecuteProc("PR_Ssms_Course_Update", ps);
        }
        public bool Delete(string condition)
        {
            // condition is a comma-separated id list, cleaned once and then reused in both
            // statements below.
            condition = DBHelper.ToValidId(condition);
            // Sends two statements in one batch: sign-ups for the courses go first, then the
            // courses themselves.
            string sql = "DELETE PE_SS_SignUp WHERE CourseId IN(" + condition + ")  DELETE PE_ss_Course WHERE CourseId IN ( " + condition + ")";
            return DBHelper.ExecuteSql(sql);
        }
        public IList<CourseInfo> GetList(int startRowIndexId, int maxNumberRows, string searchType)
        {
            Database database = DatabaseFactory.CreateDatabase();
            List<CourseInfo> courseList = new List<CourseInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "CourseID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_SS_Course");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            // searchType "1" limits the page to courses running today; any other value, including
            // null, lists every course.
            string filter = getFilter(searchType);
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filter);

            using (NullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (dataReader.Read())
                {
                    courseList.Add(CourseFromrdr(dataReader));
                }
            }
            // Read after the reader has been disposed, because output parameters are filled only
            // once the reader is closed.
            m_TotalOfCourse = (int)database.GetParameterValue(dbCommand, "@Total");
            return courseList;
        }
        public int GetMaxID()
        {
            return DBHelper.GetMaxId("PE_SS_Course", "CourseID");
        }

        public CourseInfo GetInfoByID(int CourseID)
        {
            Parameters ps = new Parameters("@id", DbType.Int32, CourseID);
            // Starts as an empty CourseInfo, so an unknown id returns that empty object rather
            // than null.
            CourseInfo info = new CourseInfo();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("select * from Pe_ss_Course where CourseID=@id", ps))
            {
                // Loops over all matching rows, so if several matched, the last one read would be
                // returned.
                while (rdr.Read())
                {
                    info = CourseFromrdr(rdr);
                }
            }
            return info;
        }
        public int getTotal()
        {
            // Returns 0 until GetList has run on this instance.
            return m_TotalOfCourse;
        }
        private Parameters getParms(CourseInfo info)
        {
            Parameters ps = new Parameters();
            ps.AddInParameter("@CourseID", DbType.Int32, info.CourseID);
            ps.AddInParameter("@CourseName", DbType.String, info.CourseName);
            ps.AddInParameter("@BeginTime", DbType.DateTime, info.BeginTime);
            ps.AddInParameter("@EndTime", DbType.DateTime, info.EndTime);
            ps.AddInParameter("@Description", DbType.String, info.Description);
            return ps;
        }
        private CourseInfo CourseFromrdr(NullableDataReader rdr)
        {
            CourseInfo info = new CourseInfo();
            info.CourseID = rdr.GetInt32("CourseID");
            info.CourseName = rdr.GetString("CourseName");
            info.BeginTime = rdr.GetDateTime("BeginTime");
            info.EndTime = rdr.GetDateTime("EndTime");
            info.Description = rdr.GetString("Description");
            return info;
        }
        private string getFilter(string searchType)
        {
            string filter = " 1=1 ";
            if (searchType == "1")
            {
                // Today's date is inserted as yyyy-MM-dd text with no time part, so for datetime
                // columns both bounds compare against the start of today: a course ending at 09:00
                // today still matches, while one starting at 09:00 today does not.
                filter += " And begintime<='" + DateTime.Now.ToString("yyyy-MM-dd") + "' and endtime>='" + DateTime.Now.ToString("yyyy-MM-dd") + "'";
            }
            return filter;
        }
    }
}
