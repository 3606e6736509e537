/*
 * Stores and queries citizen letters in PE_GV_Letters. Add and Update use inline parameterised SQL
 * built from GetParameters, and LettersFromrdr maps rows back to LettersInfo. GetList assembles a
 * condition from department, type, status and one search field, escaping keywords through
 * ToSqlStringContent, then pages it through PR_Common_GetList and stores @Total for
 * GetTotalOfLetters. GetStatistics appends per-department letter counts, grouped by year or by
 * year and month, to a caller-supplied DataTable.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Model.Government;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
    /// <summary>
    /// 政务数据访问
    /// </summary>
    public class Letters : ILetters
    {
        //记录数集。
        private int m_TotalOfLetters;

        #region 实现ILetters接口

        /// <summary>
        /// 得到政务的最大编号
        /// </summary>
        /// <returns>返回政务的最大编号</returns>
        private int GetMaxId()
        {
            // Returns DBHelper.GetMaxId's value for the LetterId column; Add adds one to it.
            return DBHelper.GetMaxId("PE_GV_Letters", "LetterId");
        }

        /// <summary>
        /// 添加政务
        /// </summary>
        /// <param name="lettersInfo">政务实体</param>
        /// <returns>true成功    false失败</returns>
        public bool Add(LettersInfo lettersInfo)
        {
            // The ID is assigned and written into lettersInfo before GetParameters reads it, so
            // the caller sees the new LetterId after the insert.
            lettersInfo.LetterId = GetMaxId()+1;
            // The column list and the VALUES list must stay in the same order, and each @
            // placeholder must have a matching entry in GetParameters.
            string sql = @"INSERT INTO PE_GV_Letters(LetterId,LetterTypeId,DepartmentId,Name,Sex,Age,
                           Profession,Address,Email,Telphone,CertificateName,IdentityNumber,Title,
                           Content,InputTime,Status,IndexNumber,IsPublic) VALUES(@LetterId,@LetterTypeId,
                           @DepartmentId,@Name,@Sex,@Age,@Profession,@Address,@Email,@Telphone,@CertificateName,
                           @IdentityNumber,@Title,@Content,@InputTime,@Status,@IndexNumber,@IsPublic)";
            return DBHelper.ExecuteSql(sql,
                           GetParameters(lettersInfo));
        }

        /// <summary>
        /// 更新政务
        /// </summary>
        /// <param name="lettersInfo">政务实体</param>
        /// <returns>true成功    false失败</returns>
        public bool Update(LettersInfo lettersInfo)
        {
            // LetterId is both the key in WHERE and assigned to itself, so the row keeps its ID.
            // Every other column is overwritten from the entity.
            string sql =
                @"UPDATE PE_GV_Letters SET LetterId=@LetterId,LetterTypeId=@LetterTypeId,DepartmentId=@DepartmentId,
                           Name=@Name,Sex=@Sex,Age=@Age,Profession=@Profession,Address=@Address,Email=@Email,Telphone=@Telphone,
                           CertificateName=@CertificateName,IdentityNumber=@IdentityNumber,Title=@Title,Content=@Content,
                           InputTime=@InputTime,Status=@Status,IndexNumber=@IndexNumber,IsPublic=@IsPublic WHERE LetterId=@LetterId";
            return DBHelper.ExecuteSql(sql, GetParameters(lettersInfo));
        }


        /// <summary>
        /// 更改信件是否公开状态
        /// </summary>
        /// <param name="letterId">信件ID</param>
        /// <param name="isPublic">是否公开</param>
        /// <returns>true成功    false失败</returns>
        public bool UpdateIsPublic(int letterId, int isPublic)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@letterId", DbType.Int32, letterId);
            parameters.AddInParameter("@IsPublic", DbType.Int32, isPublic);
            return DBHelper.ExecuteSql("UPDATE PE_GV_Letters SET IsPublic = @IsPublic WHERE LetterId = @LetterId", parameters);
        }

        /// <summary>
        /// 批量更新信件公开状态
        /// </summary>
        /// <returns>true成功    false失败</returns>
        public bool UpdateIsPublic(string letterIds, int isPublic)
        {
            // letterIds goes through DBHelper.ToValidId into the IN list, while isPublic stays a
            // parameter. For a list returned as 1,2,3 and isPublic 1, all three letters get
            // IsPublic = 1.
            return DBHelper.ExecuteSql("UPDATE PE_GV_Letters SET IsPublic = @IsPublic WHERE LetterId IN(" + DBHelper.ToValidId(letterIds) + ")",
                                       new Parameters("@IsPublic", DbType.Int32, isPublic));
        }

        /// <summary>
        /// 根据政务ID删除一个政务
        /// </summary>
        /// <param name="id">政务ID</param>
        /// <returns>true成功    false失败</returns>
        public bool Delete(int id)
        {
            return DBHelper.ExecuteSql("Delete From PE_GV_Letters where LetterId = @LetterId",
                                       new Parameters("@LetterId", DbType.Int32, id));
        }

        /// <summary>
        /// 根据政务ID集合删除政务
        /// </summary>
        /// <param name="arrayId">政务ID集合：如1,2,3</param>
        /// <returns>true成功    false失败</returns>
        public bool Delete(string arrayId)
        {
            // arrayId passes through DBHelper.ToValidId into the IN list. As with the single-id
            // Delete, only PE_GV_Letters rows are touched.
            return
                DBHelper.ExecuteSql("Delete From PE_GV_Letters where LetterId IN(" + DBHelper.ToValidId(arrayId) + ")");

        }

        /// <summary>
        /// 获取一个政务
        /// </summary>
        /// <param name="id">政务ID</param>
        /// <returns>政务实体</returns>
        public LettersInfo GetLettersById(int id)
        {
            LettersInfo lettersInfo = new LettersInfo();

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_Letters WHERE LetterId=@LetterId",
                                                                      new Parameters("@LetterId", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    lettersInfo = LettersFromrdr(rdr);
                }
                else
                {
                    // With no matching row, the LettersInfo(true) constructor supplies the result
                    // instead of null.
                    lettersInfo = new LettersInfo(true);
                }
            }
            return lettersInfo;
        }

        /// <summary>
        /// 统计函数
        /// </summary>
        /// <param name="departmentIds">部门ids：如1,2,3</param>
        /// <param name="beginDate">起始时间</param>
        /// <param name="endDate">截止时间</param>
        /// <param name="statisticsType">统计类型 （统按年统计）1 按年统计 2 按月统计</param>
        /// <param name="status">信件状态 （所有状态）1受理状态 2办理状态 3办结状态</param>
        /// <param name="dataTable">存放统计结果的数据表</param>
        public void GetStatistics(string departmentIds, DateTime beginDate, DateTime endDate, int statisticsType, int status, DataTable dataTable)
        {
            // Only the two date bounds are parameters; the department and status conditions are
            // spliced in as text below.
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@BeginDate", DbType.DateTime, beginDate);
            parameters.AddInParameter("@EndDate", DbType.DateTime, endDate);
            string strSql = string.Empty;

            //统计类型
            switch (statisticsType)
            {
                // Each query is a template whose {0} receives strWhere. It sits after the
                // inclusive InputTime range, so every added clause begins with AND.
                case (int)GVStatisticsType.ByYear:
                    strSql = @"SELECT DepartmentId, CONVERT(char(4), year(InputTime)) AS Date, COUNT(*) AS count FROM PE_GV_Letters WHERE (InputTime >= @BeginDate AND InputTime <= @EndDate) {0} GROUP BY DepartmentId, CONVERT(char(4), year(InputTime))";
                    break;
                case (int)GVStatisticsType.ByMonth:
                    // The Date key is the four-character year, a hyphen, and the month converted
                    // to char(2). A one-digit month such as 3 comes out as "3 " with a trailing
                    // pad space rather than "03".
                    strSql = @"SELECT DepartmentId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime)) AS Date, COUNT(*) AS count FROM PE_GV_Letters WHERE (InputTime >= @BeginDate AND InputTime <= @EndDate) {0} GROUP BY DepartmentId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime))";
                    break;
                // Any statisticsType other than ByMonth, including ByYear, groups by year.
                default:
                    strSql = @"SELECT DepartmentId, CONVERT(char(4), year(InputTime)) AS Date, COUNT(*) AS count FROM PE_GV_Letters WHERE (InputTime >= @BeginDate AND InputTime <= @EndDate) {0} GROUP BY DepartmentId, CONVERT(char(4), year(InputTime))";
                    break;
            }

            //过滤部门
            string strWhere = string.Empty;
            // A null or empty departmentIds leaves every department in the count.
            if (!string.IsNullOrEmpty(departmentIds))
            {
                strWhere += " AND DepartmentId IN(" + DBHelper.ToValidId(departmentIds) + ")";
            }
            //过滤状态
            switch (status)
            {
                // Processed counts both status 1 and status 2. Any status value outside these
                // three cases adds no filter, so letters of every status are counted.
                case (int)GVLetterStatus.Handle:         //受理状态
                    strWhere += " AND Status = 0";
                    break;
                case (int)GVLetterStatus.Processed:     //办理状态
                    strWhere += " AND (Status = 1 OR Status = 2)";
                    break;
                case (int)GVLetterStatus.Complete:      //办结状态
                    strWhere += " AND Status = 3";
                    break;
                default:
                    break;
            }
            // With no department list and an unmatched status, strWhere is empty and {0} vanishes,
            // leaving only the date range.
            strSql = string.Format(strSql, strWhere);
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, parameters))
            {
                while (rdr.Read())
                {
                    // dataTable must already have DepartmentId, InputTime, Count and Status
                    // columns. Rows are appended to whatever it already holds.
                    DataRow row = dataTable.NewRow();
                    row["DepartmentId"] = rdr.GetInt32("DepartmentId");
                    // InputTime receives the Date grouping key as a string, not a DateTime.
                    row["InputTime"] = rdr.GetString("Date");
                    row["Count"] = rdr.GetInt32("Count");
                    // Status holds the requested status argument, the same for every row, not a
                    // value read from the table.
                    row["Status"] = status;
                    dataTable.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// 获取政务记录集 
        /// </summary>
        /// <param name="startRowIndexId">开始的行数</param>
        /// <param name="maxNumberRows">取得记录总数</param>
        /// <param name="status">政务状态（0受理1申请通过2受理通过10申请暂定11申请驳回20受理暂定21受理驳回30办理完毕）</param>
        /// <param name="departmentIdList">部门Id集合：如(1,2,3)</param>
        /// <param name="letterTypeId">政务类型Id</param>
        /// <param name="searchType">搜索类型( 0 表示未搜索 1 按姓名 2 按身份证号 3 按标题 4 按内容 5 按索引号 6按提交日期)</param>
        /// <param name="searchKeyword">搜索关键字</param>
        /// <param name="inputTime">提交日期</param>
        /// <returns>记录集</returns>
        public IList<LettersInfo> GetList(int startRowIndexId, int maxNumberRows, int status, string departmentIdList, int letterTypeId, int searchType, string searchKeyword, string inputTime)
        {
            // Starting with 1=1 lets each optional clause begin with AND even when earlier ones
            // are skipped. A searchType outside the six cases, such as 0, adds no search clause.
            StringBuilder strSql = new StringBuilder("1=1");
            //部门
            if (!string.IsNullOrEmpty(departmentIdList))
            {
                strSql.Append(" AND DepartmentId IN (" + DBHelper.ToValidId(departmentIdList) + ")");
            }
            //信件类型
            if (letterTypeId > 0)
            {
                // Applied only for a positive letterTypeId; zero or a negative value means any
                // type.
                strSql.Append("AND LetterTypeId = " + letterTypeId);
            }
            //信件状态
            if (status >= 0)
            {
                // A negative status means no status filter; 0 and above is matched exactly.
                strSql.Append(" AND Status =" + status);
            }
            //搜索
            switch (searchType)
            {

                //为姓名
                case (int)GVSearchType.Name:
                    // For the Name, IdentityNumber, Title and Content cases, an empty keyword
                    // still adds LIKE '%%', which matches every non-null value. A keyword such as
                    // it's becomes '%it''s%', provided FilterBadChar leaves it unchanged.
                    strSql.Append("  AND Name LIKE '%" + ToSqlStringContent(searchKeyword) + "%'");
                    break;
                //身份证号
                case (int)GVSearchType.IdentityNumber:
                    strSql.Append(" AND IdentityNumber LIKE '%" + ToSqlStringContent(searchKeyword) + "%'");
                    break;
                //标题
                case (int)GVSearchType.Title:
                    strSql.Append(" AND Title LIKE '%" + ToSqlStringContent(searchKeyword) + "%'");
                    break;
                //内容
                case (int)GVSearchType.Content:
                    strSql.Append(" AND Content LIKE '%" + ToSqlStringContent(searchKeyword) + "%'");
                    break;
                //索引
                case (int)GVSearchType.Number:
                    // The index number must match exactly, and the clause is added only for a
                    // non-empty keyword.
                    if (!string.IsNullOrEmpty(searchKeyword))
                    {
                        strSql.Append(" AND IndexNumber = '" + ToSqlStringContent(searchKeyword) + "'");
                    }
                    break;
                //提交日期
                case (int)GVSearchType.InputTime:
                    if (!string.IsNullOrEmpty(inputTime))
                    {
                        // The day is bounded as a half-open range, from the converted date up to
                        // the next day, with both bounds written as ToShortDateString text.
                        DateTime inputDate = DataConverter.CDate(inputTime);
                        strSql.Append(" AND InputTime >='" + inputDate.ToShortDateString() + "' AND InputTime <'" + inputDate.AddDays(1).ToShortDateString() + "'");
                    }
                    break;

            }

            // Pages the assembled filter through PR_Common_GetList, newest LetterId first.
            Database database = DatabaseFactory.CreateDatabase();
            IList<LettersInfo> listLetterInfo = new List<LettersInfo>(); ;
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "LetterId");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, strSql.ToString());
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_Letters");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    listLetterInfo.Add(LettersFromrdr(rdr));
                }
            }
            // Read after the reader is disposed, when output parameters become available.
            // GetTotalOfLetters returns this value.
            m_TotalOfLetters = (Int32)database.GetParameterValue(dbCommand, "@Total");
            return listLetterInfo;
        }
        /// <summary>
        /// 获取政务的记录总数
        /// </summary>
        /// <returns>记录总数</returns>
        public int GetTotalOfLetters(int status, int departmentId, int letterTypeId, int searchType, string searchKeyword, string inputTime)
        {
            // None of the arguments is used. The result is the @Total from the last GetList call
            // on this instance, or 0 if none has run.
            return m_TotalOfLetters;
        }
        #endregion

        //将文本转换为SQL字符串常量中的内容（单引号成对转义）
        private static string ToSqlStringContent(string value)
        {
            // Runs DBHelper.FilterBadChar first, then doubles every single quote so the text can
            // sit inside a '...' literal. A null or empty result gives the empty string.
            string text = DBHelper.FilterBadChar(value);
            return string.IsNullOrEmpty(text) ? string.Empty : text.Replace("'", "''");
        }

        //得到参数集实体
        private static Parameters GetParameters(LettersInfo lettersInfo)
        {
            // The names must match the @ placeholders in the SQL of Add and Update. Sex and
            // IsPublic are sent as Boolean.
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@LetterId", DbType.Int32, lettersInfo.LetterId);
            parameters.AddInParameter("@LetterTypeId", DbType.Int32, lettersInfo.LetterTypeId);
            parameters.AddInParameter("@DepartmentId", DbType.Int32, lettersInfo.DepartmentId);
            parameters.AddInParameter("@Name", DbType.String, lettersInfo.Name);
            parameters.AddInParameter("@Sex", DbType.Boolean, lettersInfo.Sex);
            parameters.AddInParameter("@Age", DbType.Int32, lettersInfo.Age);
            parameters.AddInParameter("@Profession", DbType.String, lettersInfo.Profession);
            parameters.AddInParameter("@Address", DbType.String, lettersInfo.Address);
            parameters.AddInParameter("@Email", DbType.String, lettersInfo.Email);
            parameters.AddInParameter("@Telphone", DbType.String, lettersInfo.Telphone);
            parameters.AddInParameter("@CertificateName", DbType.String, lettersInfo.CertificateName);
            parameters.AddInParameter("@IdentityNumber", DbType.String, lettersInfo.IdentityNumber);
            parameters.AddInParameter("@Title", DbType.String, lettersInfo.Title);
            parameters.AddInParameter("@Content", DbType.String, lettersInfo.Content);
            parameters.AddInParameter("@InputTime", DbType.DateTime, lettersInfo.InputTime);
            parameters.AddInParameter("@Status", DbType.Int32, lettersInfo.Status);
            parameters.AddInParameter("@IndexNumber", DbType.String, lettersInfo.IndexNumber);
            parameters.AddInParameter("@IsPublic", DbType.Boolean, lettersInfo.IsPublic);
            return parameters;
        }

        /// <summary>
        /// Maps the current row by column name and casts Status from its stored int to
        /// GVLetterStatus. Every column read here must be present in the row the query returns.
        /// </summary>
        private static LettersInfo LettersFromrdr(NullableDataReader rdr)
        {
            LettersInfo lettersInfo = new LettersInfo();
            lettersInfo.LetterId = rdr.GetInt32("LetterId");
            lettersInfo.LetterTypeId = rdr.GetInt32("LetterTypeId");
            lettersInfo.DepartmentId = rdr.GetInt32("DepartmentId");
            lettersInfo.Name = rdr.GetString("Name");
            lettersInfo.Sex = rdr.GetBoolean("Sex");
            lettersInfo.Age = rdr.GetInt32("Age");
            lettersInfo.Profession = rdr.GetString("Profession");
            lettersInfo.Address = rdr.GetString("Address");
            lettersInfo.Email = rdr.GetString("Email");
            lettersInfo.Telphone = rdr.GetString("Telphone");
            lettersInfo.CertificateName = rdr.GetString("CertificateName");
            lettersInfo.IdentityNumber = rdr.GetString("IdentityNumber");
            lettersInfo.Title = rdr.GetString("Title");
            lettersInfo.Content = rdr.GetString("Content");
            lettersInfo.InputTime = rdr.GetDateTime("InputTime");
            lettersInfo.Status =(GVLetterStatus) rdr.GetInt32("Status");
            lettersInfo.IndexNumber = rdr.GetString("IndexNumber");
            lettersInfo.IsPublic = rdr.GetBoolean("IsPublic");
            return lettersInfo;
        }
    }
}
