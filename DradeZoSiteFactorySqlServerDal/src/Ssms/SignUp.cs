/*
 * Stores and reads sign-up records in the PE_SS_SignUp table, using stored procedures for insert,
 * update and paging, and SQL text for delete and single-row lookup. Add and Update send the same
 * parameter set built by getParms, and SignupFromrdr maps rows back into SignupInfo for both
 * GetList and GetInfoByID. GetList builds its WHERE text through getFilter and stores the
 * procedure's total row count in an instance field. getTotal returns that count, so it reflects
 * only the most recent GetList call on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace DradeZo.SiteFactory.SqlServerDal.Ssms
{
    public class SignUp : ISignUp
    {
        private int m_TotalOfSignUp;

        /// <summary>
        /// 添加报名信息
        /// </summary>
        public bool Add(SignupInfo info)
        {
            // The new ID is the current maximum plus one, e.g. a maximum of 41 gives 42, and it is
            // written back into info so the caller can see it after the insert.
            info.SignUpID = GetMaxID() + 1;
            Parameters parms = getParms(info);
            return DBHelper.ExecuteProc("PR_Ssms_SignUp_Add", parms);
        }

        /// <summary>
        /// 更新报名信息
        /// </summary>
        public bool Update(SignupInfo info)
        {
            // The same parameters as Add are sent, so info.SignUpID must already hold the ID of an
            // existing row.
            Parameters parms = getParms(info);
            return DBHelper.ExecuteProc("PR_Ssms_SignUp_Update", parms);


        }

        public bool Delete(string condition)
        {
            // The condition goes inside an IN list after DBHelper.ToValidId, so it is expected to
            // be a comma-separated list of sign-up IDs such as "3,7".
            string strsql = "Delete pe_ss_SignUp where SignUpId in ( " + DBHelper.ToValidId(condition) + ")";
            return DBHelper.ExecuteSql(strsql);
        }

        /// <summary>
        /// 获取报名列表页
        /// </summary>
        public IList<SignupInfo> GetList(int startRowIndexId, int maxNumberRows, int searchType, string value, int status)
        {
            Database db = DatabaseFactory.CreateDatabase();
            List<SignupInfo> lt = new List<SignupInfo>();
            var dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "SignUpID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");  //默认自增列属性倒序
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_SS_SignUp");
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            // Starting with "1=1" lets every fragment from getFilter begin with " And"; for
            // example, searchType 4, value "12" and status 1 give "1=1 And CourseID=12 and
            // Status='1'".
            string filter = "1=1";
            filter += getFilter(searchType, value, status);
            db.AddInParameter(dbCommand, "@filter", DbType.String, filter);
            using (var rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    lt.Add(SignupFromrdr(rdr));
                }
            }
            // The output parameter is read only after the using block has closed the reader, since
            // ADO.NET fills output values once the reader is closed.
            this.m_TotalOfSignUp = (int)db.GetParameterValue(dbCommand, "@Total");
            return lt;
        }

        public int GetMaxID()
        {
            return DBHelper.GetMaxId("Pe_ss_SignUp", "SignUpID");
        }

        public SignupInfo GetInfoByID(int signupID)
        {
            Parameters parms = new Parameters("@id", DbType.Int32, signupID);

            using (var rdr = DBHelper.ExecuteReaderSql("select * from Pe_ss_SignUp where signupid=@id", parms))
            {
                // If no row matches, an empty SignupInfo is returned rather than null; if several
                // rows matched, the last one read would win.
                SignupInfo info = new SignupInfo();
                while (rdr.Read())
                {
                    info = SignupFromrdr(rdr);
                }
                return info;
            }
        }

        public int getTotal()
        {
            return m_TotalOfSignUp;
        }

        Parameters getParms(SignupInfo info)
        {
            Parameters p = new Parameters();
            p.AddInParameter("@SignUpID", DbType.Int32, info.SignUpID);
            p.AddInParameter("@CourseID", DbType.Int32, info.CourseID);
            p.AddInParameter("@StudentName", DbType.String, info.StudentName);
            p.AddInParameter("@Sex", DbType.Int32, info.Sex);
            p.AddInParameter("@Birthday", DbType.DateTime, info.Birthday);
            p.AddInParameter("@Address", DbType.String, info.Address);
            p.AddInParameter("@Folk", DbType.String, info.Folk);
            p.AddInParameter("@Politics", DbType.String, info.Politics);
            p.AddInParameter("@Telephone", DbType.String, info.Telephone);
            p.AddInParameter("@MobileTelphone", DbType.String, info.MobileTelphone);
            p.AddInParameter("@Email", DbType.String, info.Email);
            p.AddInParameter("@SignupTime", DbType.DateTime, info.SignupTime);
            p.AddInParameter("@Remark", DbType.String, info.Remark);
            p.AddInParameter("@Status", DbType.Int32, info.Status);
            p.AddInParameter("@Housemaster", DbType.String, info.Housemaster);
            return p;
        }

        /// <summary>
        /// Each named column must be present in the row; both callers select every column with "*".
        /// </summary>
        SignupInfo SignupFromrdr(NullableDataReader rdr)
        {
            SignupInfo info = new SignupInfo();
            info.SignUpID = rdr.GetInt32("SignUpID");
            info.CourseID = rdr.GetInt32("CourseID");
            info.StudentName = rdr.GetString("StudentName");
            info.Sex = rdr.GetInt32("Sex");
            info.Birthday = rdr.GetDateTime("Birthday");
            info.Address = rdr.GetString("Address");
            info.Folk = rdr.GetString("Folk");
            info.Politics = rdr.GetString("Politics");
            info.Telephone = rdr.GetString("Telephone");
            info.MobileTelphone = rdr.GetString("MobileTelphone");
            info.Email = rdr.GetString("Email");
            info.SignupTime = rdr.GetDateTime("SignupTime");
            info.Remark = rdr.GetString("Remark");
            info.Status = rdr.GetInt32("Status");
            info.Housemaster = rdr.GetString("Housemaster");
            return info;
        }

        /// <summary>
        /// Returns text to append after "1=1", with each condition starting with a space and "And";
        /// a searchType not listed adds nothing.
        /// </summary>
        private string getFilter(int searchType, string value, int status )
        {
            string filter = "";
            switch (searchType)
            {
                
                case 4: //按id
                    if (!string.IsNullOrEmpty(value))
                    {
                        int courseId;
                        // A value that is not an integer is ignored, so the list is not filtered
                        // by course.
                        if (int.TryParse(value, out courseId))
                        {
                            filter += " And CourseID=" + courseId;
                        }
                    }
                    break;
                
                case 5://按签到时间
                    if (!string.IsNullOrEmpty(value))
                    {
                        // Single quotes are doubled, and the value is compared for exact equality
                        // with the stored sign-up time.
                        filter += " And signUpTime='" + value.Replace("'", "''") + "'";
                    }
                    break;

                case 6:
                    filter += " AND SignUpID in(" + DBHelper.ToValidId(value) + ")";
                    break;
                case 80:
                    // The value is appended exactly as given, so the caller must supply a complete
                    // fragment that starts with " And".
                    filter += value;
                    break;
            }
            
            // Only 0 and 1 filter by status; any other value, such as -1, returns rows of every
            // status.
            if (status == 1)
            {
                filter += " and Status='1'";
            }
            else if (status == 0)
            {
                filter += " and Status='0'";
            }

            return filter;
        }

    }
}
