/*
 * Reads and writes resume rows in the PE_TR_Resume table for the recruitment data layer. GetList
 * pages through rows with the stored procedure PR_Common_GetList, using a WHERE fragment built by
 * GetFilterString. It stores the procedure's @Total output in m_TotalOfResume, which
 * GetTotalOfResume later returns. Add and Update bind their statements through the shared
 * GetParameters. GetList, GetResumeById and GetResumeByUserName all turn rows into ResumeInfo
 * objects through ResumeFromrdr. Add picks the new ResumeID itself from GetMaxId before inserting,
 * and the single-row lookups return a ResumeInfo built with true when no row matches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using DradeZo.Framework.Database;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.SiteFactory.IDal.Recruitment;
using DradeZo.SiteFactory.Model.Recruitment;
namespace DradeZo.SiteFactory.SqlServerDal.Recruitment
{
    /// <summary>
    ///  简历管理 数据层
    /// </summary>
    public class ResumeManage : IResumeManage
    {

        #region 变量字段

        /// <summary>
        /// Total row count reported by the most recent GetList call on this instance; it keeps the
        /// int default of 0 until GetList has run.
        /// </summary>
        private int m_TotalOfResume;

        #endregion

       

        #region 方法

     /// <summary>
     /// 返回简历总数
     /// </summary>
     /// <returns>简历总数</returns>
        public int GetTotalOfResume()
        {
            // Holds no query of its own, so GetList must run first on the same instance; the value
            // then describes that call's filter, not the whole table.
            return m_TotalOfResume;
        }
        /// <summary>
        /// 查询简历
        /// </summary>
        /// <param name="startRowIndexId">开始行索引id</param>
        /// <param name="maxNumberRows">最大行数量</param>
        /// <param name="searchType">搜索类型</param>
        /// <param name="field">字段</param>
        /// <param name="keyword">关键字</param>
        /// <returns>简历信息集合</returns>
        public IList<ResumeInfo> GetList(int startRowIndexId, int maxNumberRows, string searchType, string field, string keyword)
        {
            // CreateDatabase with no name returns the default database configured for Enterprise
            // Library, so this method uses that configuration rather than DBHelper.
            Database database = DatabaseFactory.CreateDatabase();
            IList<ResumeInfo> resumelist = new List<ResumeInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            // StartRows and PageSize pass the caller's paging values unchanged; with SortColumn
            // ResumeID and Sorts DESC, the highest IDs come first on each page.
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ResumeID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            //数据库过滤条件
            database.AddInParameter(dbCommand, "@Filter", DbType.String, GetFilterString(searchType, field, keyword));
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_TR_Resume");
            // The fourth argument of AddOutParameter is the parameter size, not a value; the count
            // itself is filled in by the procedure and read back after execution.
            database.AddOutParameter(dbCommand, "@Total", System.Data.DbType.Int32, maxNumberRows);
            // The using block disposes the wrapper when reading ends, which closes the underlying
            // reader.
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                // Each row read becomes one ResumeInfo in procedure order; if the page is empty
                // the loop never runs and an empty list is returned.
                while (rdr.Read())
                {
                    resumelist.Add(ResumeFromrdr(rdr));
                }
            }
            // With ADO.NET, output parameters are filled only after the reader is closed, so this
            // read must stay after the using block; the cast throws if @Total comes back as
            // DBNull.
            m_TotalOfResume = (int)database.GetParameterValue(dbCommand, "@Total");

            return resumelist;
        }

        private static string GetFilterString(string searchType, string field, string keyword)
        {
            string strSql = "";
           
                if (searchType == "10")
                {
                    // The keyword passes through FilterBadChar before it is joined into quoted SQL
                    // text, and every case below uses this filtered value.
                    keyword = DBHelper.FilterBadChar(keyword);
                    switch (field)
                    {
                        case "name"://姓名
                            // The %…% pattern matches the keyword anywhere in the column, so
                            // keyword "Li" finds "Li Ming" and also "Wang Li".
                            strSql = "TrueName LIKE '%" + keyword + "%'";
                            break;
                        case "sex":
                            // Sex is stored as a number: "男" maps to 0, and every other keyword,
                            // including "女" or an empty string, maps to 1, giving "Sex='1'".
                            if (keyword == "男")
                            {
                                keyword = "0";
                            }
                            else
                            {
                                keyword = "1";
                            }
                            strSql = "Sex='" + keyword + "'";
                            break;
                        case "school"://毕业院校
                            strSql = "GraduateFrom LIKE '%" + keyword + "%'";
                            break;
                        case "profession":
                            strSql = "Profession LIKE '%" + keyword + "%'";
                            break;
                        case "address":
                            strSql = "CurrentAddress LIKE '%" + keyword + "%'";
                            break;

                    }
                }
           
          
            return strSql;
        }

        /// <summary>
        /// 增加简历
        /// </summary>
        /// <param name="resumeInfo">简历实体</param>
        /// <returns>是否增加成功</returns>
        public bool Add(ResumeInfo resumeInfo)
        {
            const string sqlStrinsert = @"INSERT INTO PE_TR_Resume (
		ResumeID, 
		UserName, 
		TrueName, 
		Nationality, 
		PoliticalFeature, 
		Age, 
		Height, 
		Weight, 
		Sex, 
		Photo, 
		Marriage, 
		Health, 
		NativePlace, 
		CurrentAddress, 
		QQ, 
		MSN, 
		Telephone, 
		Mobile, 
		Address, 
		Email, 
		GraduateFrom, 
		Education, 
		Profession, 
		AvailableDate, 
		WorkExperience, 
		EduExperience, 
		ProfessionalAbility, 
		ForeignLanguage, 
		ForeignLanguageLevel, 
		MotherLanguageLevel, 
		OtherLanguageLevel, 
		SelfAssessment ) 
		VALUES ( 
		@ResumeID, 
		@UserName, 
		@TrueName, 
		@Nationality, 
		@PoliticalFeature, 
		@Age, 
		@Height, 
		@Weight, 
		@Sex, 
		@Photo, 
		@Marriage, 
		@Health, 
		@NativePlace, 
		@CurrentAddress, 
		@QQ, 
		@MSN, 
		@Telephone, 
		@Mobile, 
		@Address, 
		@Email, 
		@GraduateFrom, 
		@Education, 
		@Profession, 
		@AvailableDate, 
		@WorkExperience, 
		@EduExperience, 
		@ProfessionalAbility, 
		@ForeignLanguage, 
		@ForeignLanguageLevel, 
		@MotherLanguageLevel, 
		@OtherLanguageLevel, 
		@SelfAssessment ) ";

            // The new ID is the current maximum plus one; if the highest ResumeID is 41 the row is
            // inserted as 42. It is written back into resumeInfo before GetParameters runs, so the
            // insert uses it and the caller can read it afterwards.
            resumeInfo.ResumeID = GetMaxId() + 1;
            return DBHelper.ExecuteSql(sqlStrinsert, GetParameters(resumeInfo));
        }

        /// <summary>
        /// 得到最大ID
        /// </summary>
        /// <returns>最大ID</returns>
        public int GetMaxId()
        {
            // Add uses this result as the base for the next ResumeID.
            return DBHelper.GetMaxId("PE_TR_Resume", "ResumeID");
        }

        /// <summary>
        /// 更新简历
        /// </summary>
        /// <param name="resumeInfo">实体</param>
        /// <returns>是否更新成功</returns>
        public bool Update(ResumeInfo resumeInfo)
        {
            const string sqlStrupdate = @"UPDATE PE_TR_Resume SET 
		UserName = @UserName,
		TrueName = @TrueName,
		Nationality = @Nationality,
		PoliticalFeature = @PoliticalFeature,
		Age = @Age,
		Height = @Height,
		Weight = @Weight,
		Sex = @Sex,
		Photo = @Photo,
		Marriage = @Marriage,
		Health = @Health,
		NativePlace = @NativePlace,
		CurrentAddress = @CurrentAddress,
		QQ = @QQ,
		MSN = @MSN,
		Telephone = @Telephone,
		Mobile = @Mobile,
		Address = @Address,
		Email = @Email,
		GraduateFrom = @GraduateFrom,
		Education = @Education,
		Profession = @Profession,
		AvailableDate = @AvailableDate,
		WorkExperience = @WorkExperience,
		EduExperience = @EduExperience,
		ProfessionalAbility = @ProfessionalAbility,
		ForeignLanguage = @ForeignLanguage,
		ForeignLanguageLevel = @ForeignLanguageLevel,
		MotherLanguageLevel = @MotherLanguageLevel,
		OtherLanguageLevel = @OtherLanguageLevel,
		SelfAssessment = @SelfAssessment 
		WHERE ResumeID = @ResumeID";

          
            // ResumeID is used only in the WHERE clause, and every other column is overwritten
            // from resumeInfo, so callers must fill every field, not just the ones that changed,
            // or those columns take whatever values the object holds.
            return DBHelper.ExecuteSql(sqlStrupdate, GetParameters(resumeInfo));
        }

        /// <summary>
        /// 删除简历
        /// </summary>
        /// <param name="id">简历编号</param>
        /// <returns>是否删除成功</returns>
        public bool Delete(string id)
        {
            // The text returned by ToValidId is placed inside IN ( ... ), so the statement removes
            // every row whose ResumeID appears in that list; the result reports what ExecuteSql
            // returns for the statement.
            return DBHelper.ExecuteSql("DELETE FROM PE_TR_Resume WHERE ResumeID IN (" + DBHelper.ToValidId(id) + ")");
        }

        /// <summary>
        /// 根据会员名称得到简历数量
        /// </summary>
        /// <param name="UserName">会员名称</param>
        /// <returns>简历数量</returns>
        public int GetIDCountbyUserName(string UserName)
        {
            // The user name is passed through FilterBadChar and then joined into quoted SQL text
            // instead of being bound as a parameter.
            string sqlStr = "SELECT COUNT(ResumeID) FROM PE_TR_Resume WHERE UserName='" + DBHelper.FilterBadChar(UserName) + "'";
            // COUNT always returns one row, so a user with no resumes yields 0; the scalar goes
            // through ToString and is then converted to int.
            string num = DBHelper.ExecuteScalarSql(sqlStr).ToString();
            return Convert.ToInt32(num);
        }

        /// <summary>
        /// 根据编号得到简历信息
        /// </summary>
        /// <param name="id">简历编号</param>
        /// <returns>简历信息实体</returns>
        public ResumeInfo GetResumeById(int id)
        {
            // This first instance is replaced in both branches below, so it never reaches the
            // caller.
            ResumeInfo resumeInfo = new ResumeInfo();
            using (NullableDataReader nullDr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_TR_Resume  WHERE ResumeID = @ResumeID", new Parameters("@ResumeID", System.Data.DbType.Int32, id)))
            {
                if (nullDr.Read())
                {
                    resumeInfo = ResumeFromrdr(nullDr);
                }
                else
                {
                    // When no row matches, the caller receives an object built with true rather
                    // than null, so callers must check that object instead of testing for null.
                    resumeInfo = new ResumeInfo(true);
                }
            }
            return resumeInfo;
        }

        ///<summary>
        /// 根据会员名称得到简历信息
        /// </summary>
        /// <param name="username">会员名称</param>
        /// <returns>简历信息实体</returns>
        public ResumeInfo GetResumeByUserName(string username)
        {
            ResumeInfo resumeInfo = new ResumeInfo();
            // Only the first row is read, so if a user owns several resumes the others are
            // ignored, although GetIDCountbyUserName would count them all.
            using (NullableDataReader nullDr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_TR_Resume  WHERE UserName = @UserName", new Parameters("@UserName", System.Data.DbType.String, username)))
            {
                if (nullDr.Read())
                {
                    resumeInfo = ResumeFromrdr(nullDr);
                }
                else
                {
                    resumeInfo = new ResumeInfo(true);
                }
            }

            return resumeInfo;
        }

        /// <summary>
        ///读出简历信息
        /// </summary>
        /// <param name="rdr">读取对象</param>
        /// <returns>简历实体</returns>
        private static ResumeInfo ResumeFromrdr(NullableDataReader rdr)
        {
            // Maps one row by column name, so each name here must match a column that SELECT * or
            // the paging procedure returns. Age, Sex, Marriage, Education, ForeignLanguage and
            // ForeignLanguageLevel are read as Int32, and the rest as strings.
            return new ResumeInfo
            {
                ResumeID = rdr.GetInt32("ResumeID"),
                UserName = rdr.GetString("UserName"),
                TrueName = rdr.GetString("TrueName"),
                Nationality = rdr.GetString("Nationality"),
                PoliticalFeature = rdr.GetString("PoliticalFeature"),
                Age = rdr.GetInt32("Age"),
                Height = rdr.GetString("Height"),
                Weight = rdr.GetString("Weight"),
                Sex = rdr.GetInt32("Sex"),
                Photo = rdr.GetString("Photo"),
                Marriage = rdr.GetInt32("Marriage"),
                Health = rdr.GetString("Health"),
                NativePlace = rdr.GetString("NativePlace"),
                CurrentAddress = rdr.GetString("CurrentAddress"),
                QQ = rdr.GetString("QQ"),
                MSN = rdr.GetString("MSN"),
                Telephone = rdr.GetString("Telephone"),
                Mobile = rdr.GetString("Mobile"),
                Address = rdr.GetString("Address"),
                Email = rdr.GetString("Email"),
                GraduateFrom = rdr.GetString("GraduateFrom"),
                Education = rdr.GetInt32("Education"),
                Profession = rdr.GetString("Profession"),
                AvailableDate = rdr.GetString("AvailableDate"),
                WorkExperience = rdr.GetString("WorkExperience"),
                EduExperience = rdr.GetString("EduExperience"),
                ProfessionalAbility = rdr.GetString("ProfessionalAbility"),
                ForeignLanguage = rdr.GetInt32("ForeignLanguage"),
                ForeignLanguageLevel = rdr.GetInt32("ForeignLanguageLevel"),
                MotherLanguageLevel = rdr.GetString("MotherLanguageLevel"),
                OtherLanguageLevel = rdr.GetString("OtherLanguageLevel"),
                SelfAssessment = rdr.GetString("SelfAssessment")
            };
        }

        /// <summary>
        /// 设置参数列表
        /// </summary>
        /// <param name="resumeInfo">简历实体</param>
        /// <returns>参数集合</returns>
        private static Parameters GetParameters(ResumeInfo resumeInfo)
        {
            // Shared by Add and Update, so every name added here must match a placeholder in both
            // statements; Update ignores none of them, and @ResumeID serves as the insert value in
            // Add and the row key in Update.
            Parameters parms = new Parameters();
            parms.AddInParameter("@ResumeID", System.Data.DbType.String, resumeInfo.ResumeID);
            parms.AddInParameter("@UserName", System.Data.DbType.String, resumeInfo.UserName);
            parms.AddInParameter("@TrueName", System.Data.DbType.String, resumeInfo.TrueName);
            parms.AddInParameter("@Nationality", System.Data.DbType.String, resumeInfo.Nationality);
            parms.AddInParameter("@PoliticalFeature", System.Data.DbType.String, resumeInfo.PoliticalFeature);
            parms.AddInParameter("@Age", System.Data.DbType.Int32, resumeInfo.Age);
            parms.AddInParameter("@Height", System.Data.DbType.String, resumeInfo.Height);
            parms.AddInParameter("@Weight", System.Data.DbType.String, resumeInfo.Weight);
            parms.AddInParameter("@Sex", System.Data.DbType.Int32, resumeInfo.Sex);
            parms.AddInParameter("@Photo", System.Data.DbType.String, resumeInfo.Photo);
            parms.AddInParameter("@Marriage", System.Data.DbType.Int32, resumeInfo.Marriage);
            parms.AddInParameter("@Health", System.Data.DbType.String, resumeInfo.Health);
            parms.AddInParameter("@NativePlace", System.Data.DbType.String, resumeInfo.NativePlace);
            parms.AddInParameter("@CurrentAddress", System.Data.DbType.String, resumeInfo.CurrentAddress);
            parms.AddInParameter("@QQ", System.Data.DbType.String, resumeInfo.QQ);
            parms.AddInParameter("@MSN", System.Data.DbType.String, resumeInfo.MSN);
            parms.AddInParameter("@Telephone", System.Data.DbType.String, resumeInfo.Telephone);
            parms.AddInParameter("@Mobile", System.Data.DbType.String, resumeInfo.Mobile);
            parms.AddInParameter("@Address", System.Data.DbType.String, resumeInfo.Address);
            parms.AddInParameter("@Email", System.Data.DbType.String, resumeInfo.Email);
            parms.AddInParameter("@GraduateFrom", System.Data.DbType.String, resumeInfo.GraduateFrom);
            parms.AddInParameter("@Education", System.Data.DbType.Int32, resumeInfo.Education);
            parms.AddInParameter("@Profession", System.Data.DbType.String, resumeInfo.Profession);
            parms.AddInParameter("@AvailableDate", System.Data.DbType.String, resumeInfo.AvailableDate);
            parms.AddInParameter("@WorkExperience", System.Data.DbType.String, resumeInfo.WorkExperience);
            parms.AddInParameter("@EduExperience", System.Data.DbType.String, resumeInfo.EduExperience);
            parms.AddInParameter("@ProfessionalAbility", System.Data.DbType.String, resumeInfo.ProfessionalAbility);
            parms.AddInParameter("@ForeignLanguage", System.Data.DbType.String, resumeInfo.ForeignLanguage);
            parms.AddInParameter("@ForeignLanguageLevel", System.Data.DbType.String, resumeInfo.ForeignLanguageLevel);
            parms.AddInParameter("@MotherLanguageLevel", System.Data.DbType.String, resumeInfo.MotherLanguageLevel);
            parms.AddInParameter("@OtherLanguageLevel", System.Data.DbType.String, resumeInfo.OtherLanguageLevel);
            parms.AddInParameter("@SelfAssessment", System.Data.DbType.String, resumeInfo.SelfAssessment);
            return parms;
        }



        #endregion
    }
}
