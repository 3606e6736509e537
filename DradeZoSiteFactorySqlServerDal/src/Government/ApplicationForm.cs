/*
 * Stores, loads, pages and counts application forms kept in the PE_GV_ApplicationForm table.
 * Writes go through stored procedures fed by GetParameters, and reads turn each row into an
 * ApplicationFormInfo through ApplicationFormFromrdr. Those two mappers therefore have to agree
 * with the columns the procedures and table use. GetList builds a text filter from department,
 * status, search type and date inputs, hands it to the shared paging procedure, and keeps the
 * reported total in an instance field. GetTotalOfApplicationForm returns that field, so the total
 * only means something after GetList has run on the same instance. GetStatistics fills a
 * caller-supplied DataTable with per-department counts grouped by year or by month.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Components;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.SiteFactory.Model.Government;
using System.Data.Common;
using System.Text;
using System.Collections.Generic;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
    /// <summary>
    /// 数据访问类
    /// </summary>
    public class ApplicationForm : IApplicationForm
    {
        /// <summary>
        /// Row total reported by the paging procedure on the most recent GetList call. It is zero
        /// until GetList has run, and each later call overwrites it.
        /// </summary>
        private int m_TotalOfApplicationForm;

        /// <summary>
        /// 添加信息时的同步对象
        /// </summary>
        private static readonly object s_AddLock = new object();

        #region 存在性验证方法

        ///<summary>
        ///检查申请单是否存在
        ///</summary>
        ///<param name="id">申请单 ID</param>
        ///<returns>存在返回true,反之返回false</returns>
        public bool ExistsApplicationFormById(int id)
        {
            string sql = "SELECT * FROM PE_GV_ApplicationForm WHERE ID = @ID";
            // The id is bound as the typed parameter @ID rather than written into the SQL text.
            Parameters parameters = new Parameters("@ID", DbType.Int32, id);
            return DBHelper.ExistsSql(sql, parameters);
        }

        #endregion

        #region 增、删、改方法

        /// <summary>
        /// 获取记录ID最大值
        /// </summary>
        private int GetMaxId()
        {
            // Gives the current highest Id in the table, which Add uses to pick the next one.
            return DBHelper.GetMaxId("PE_GV_ApplicationForm", "Id");
        }
        ///<summary>
        ///增加一个申请单
        ///</summary>
        ///<param name="applicationFormInfo">申请单实体</param>
        ///<returns>添加成功返回true,反之返回false</returns>
        public bool Add(ApplicationFormInfo applicationFormInfo)
        {
            // The lock is static, so every instance shares it. Reading the highest Id and running
            // the insert happen as one step per caller, which keeps two concurrent Add calls from
            // taking the same Id. Example: with a highest Id of 41, the new form gets 42, and the
            // passed entity is changed to carry it.
            lock (s_AddLock)
            {
                applicationFormInfo.Id = GetMaxId() + 1;
                var parameters = GetParameters(applicationFormInfo);
                // GetParameters has no @Inputer, so it is added here only for the add procedure,
                // and Update never sends it.
                parameters.AddInParameter("@Inputer", DbType.String, applicationFormInfo.Inputer);
                return DBHelper.ExecuteProc("PR_GV_ApplicationForm_Add", parameters);
            }
        }

        ///<summary>
        ///更新一个申请单
        ///</summary>
        ///<param name="applicationFormInfo">申请单实体</param>
        public bool Update(ApplicationFormInfo applicationFormInfo)
        {
            // Sends the same parameter set as Add without @Inputer, including the Id already on
            // the entity.
            return DBHelper.ExecuteProc("PR_GV_ApplicationForm_Update", GetParameters(applicationFormInfo));
        }

        ///<summary>
        ///删除申请单
        ///</summary>
        ///<param name="id">申请单编号</param>
        ///<returns>删除成功返回true,反之返回false</returns>
        public bool Delete(int id)
        {
            var parameters = new Parameters("@Id", DbType.Int32, id);
            string strSql = "DELETE FROM PE_GV_ApplicationForm WHERE Id = @Id";
            return DBHelper.ExecuteSql(strSql, parameters);
        }

        ///<summary>
        ///批量删除申请单
        ///</summary>
        ///<param name="arrayId">要删除的ID组</param>
        ///<returns>删除成功返回true,反之返回false</returns>
        public bool Delete(string arrayId)
        {
            // The comma-separated list goes through DBHelper.ToValidId and is then written into
            // the IN clause, because a list of values cannot be bound as a single parameter.
            var validIds = DBHelper.ToValidId(arrayId);
            var sql = "DELETE FROM PE_GV_ApplicationForm WHERE Id IN(" + validIds + ")";
            return DBHelper.ExecuteSql(sql);
        }

        #endregion

        #region GetApplicationFormById

        ///<summary>
        ///根据ID获取申请单实体
        ///</summary>
        ///<param name="id">申请单ID</param>
        ///<returns>返回申请单实体</returns>
        public ApplicationFormInfo GetApplicationFormById(int id)
        {
            ApplicationFormInfo modelApplicationForm = null;
            var parameters = new Parameters("@Id", DbType.Int32, id);
            using (var rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_ApplicationForm WHERE Id=@Id", parameters))
            {
                // When no row matches, a new ApplicationFormInfo(true) is returned instead of
                // null, so this method always returns an object.
                if (rdr.Read())
                {
                    modelApplicationForm = ApplicationFormFromrdr(rdr);
                }
                else
                {
                    modelApplicationForm = new ApplicationFormInfo(true);
                }
            }

            return modelApplicationForm;
        }

        #endregion

        #region 获取实体方法

        /// <summary>
        /// Returns one page of matching forms, highest Id first. It also stores the full match
        /// count for GetTotalOfApplicationForm.
        /// </summary>
        public IList<ApplicationFormInfo> GetList(int startRowIndexId, int maxNumberRows, int status,
            string departmentIdList,
            int searchType, string searchKeyword, string beginDate, string endDate)
        {
            // Starting from 1=1 lets each later condition be appended as " AND ..." whether or not
            // one came before it. With no inputs set, the whole table is paged.
            var queryString = new StringBuilder("1=1");
            IList<ApplicationFormInfo> applicationFormList = new List<ApplicationFormInfo>();

            //部门
            if (!string.IsNullOrEmpty(departmentIdList))
            {
                queryString.Append(" AND DepartmentId IN (" + DBHelper.ToValidId(departmentIdList) + ")");
            }

            //状态（通过，不通过，已转办，未转办，先到先办,逾期的申请单 ）
            if (status >= 0 && status < 4)
            {
                // Values 0 to 3 are matched directly against the Status column.
                queryString.Append(" AND Status =" + status);
            }
            else if (status > 3 && status < 7)
            {
                // Values 4 to 6 become time-limit checks that compare the whole days since
                // ApplyTime with the configured limit. Any status outside 0 to 6, such as -1, adds
                // no status condition at all.
                int timeLimit = SiteConfig.GVConfig.ApplicationFormTimeLimit;
                switch (status)
                {
                    // Example with a limit of 15 days. Status 4 gives Status = 3 with at most 15
                    // days elapsed. Status 5 gives Status = 3 with more than 15 days elapsed.
                    // Status 6 gives any other status with more than 15 days elapsed.
                    case 4:
                        queryString.Append(" AND Status = 3" +
                                           " AND DATEDIFF(dd, ApplyTime,GETDATE()) <= " + timeLimit);
                        break;
                    case 5:
                        queryString.Append(" AND Status = 3" +
                                           " AND DATEDIFF(dd, ApplyTime,GETDATE()) > " + timeLimit);
                        break;
                    case 6:
                        queryString.Append(" AND Status != 3" +
                                           " AND DATEDIFF(dd, ApplyTime,GETDATE()) > " + timeLimit);
                        break;
                }
            }

            //查询类型
            switch (searchType)
            {
                case 1: //申请人查询
                    // Keywords are embedded as N'...' literals after ToSqlStringContent doubles
                    // their quotes. A null or empty keyword yields LIKE N'%%', which matches every
                    // non-null value, so search types 1 to 3 then only drop rows where that column
                    // is NULL.
                    queryString.Append("  AND ApplyerName LIKE N'%" + ToSqlStringContent(searchKeyword) + "%'");
                    break;
                case 2: //申请机构查询
                    queryString.Append(" AND CompanyName LIKE N'%" + ToSqlStringContent(searchKeyword) + "%'");
                    break;
                case 3: //申请内容
                    queryString.Append(" AND Description LIKE N'%" + ToSqlStringContent(searchKeyword) + "%'");
                    break;
                case 4: //查询码查询
                    // The exact number match is added only when a keyword is given, so an empty
                    // code search leaves the results unfiltered by number.
                    if (!string.IsNullOrEmpty(searchKeyword))
                    {
                        queryString.Append(" AND ApplicationFormNumber = N'" + ToSqlStringContent(searchKeyword) +
                                           "'");
                    }
                    break;
                case 5: //申请日期
                    // Either date may be missing. A begin date alone gives a lower bound, an end
                    // date alone gives an upper bound, both give a range, and neither adds any
                    // condition.
                    if (string.IsNullOrEmpty(beginDate))
                    {
                        if (!string.IsNullOrEmpty(endDate))
                        {
                            // One day is added to the end date and compared with <, so forms
                            // entered at any time on the end day itself are included. For example,
                            // an end date of the 10th yields ApplyTime < the 11th.
                            queryString.Append(" AND ApplyTime <'" +
                                               DataConverter.CDate(endDate).AddDays(1).ToShortDateString() + "'");
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(endDate))
                        {
                            // Dates are parsed with DataConverter.CDate and written back with
                            // ToShortDateString inside quotes, so the text follows the current
                            // culture's short date format.
                            queryString.Append(" AND ApplyTime >='" + DataConverter.CDate(beginDate).ToShortDateString() +
                                               "'");
                        }
                        else
                        {
                            queryString.Append(" AND ApplyTime >='" + DataConverter.CDate(beginDate).ToShortDateString() +
                                               "'" +
                                               " AND ApplyTime <'" +
                                               DataConverter.CDate(endDate).AddDays(1).ToShortDateString() + "'");
                        }
                    }
                    break;
            }

            //调用存储过程
            var database = DatabaseFactory.CreateDatabase();
            // The shared paging procedure receives the table name, the column list, the sort
            // column and direction, and the filter text built above.
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "Id");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, queryString.ToString());
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_ApplicationForm");
            // @Total is an output parameter that carries the full count of matching rows, not just
            // the rows on this page.
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            // NullableDataReader wraps the raw reader so ApplicationFormFromrdr can read each row
            // by column name.
            using (var rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    applicationFormList.Add(ApplicationFormFromrdr(rdr));
                }
            }
            // The output value is read only after the reader is disposed. ADO.NET fills output
            // parameters once the reader has closed, so reading it inside the using block would
            // not yet give the total.
            m_TotalOfApplicationForm = (int) database.GetParameterValue(dbCommand, "@Total");
            return applicationFormList;
        }

        /// <summary>
        /// Returns the count saved by the last GetList call on this instance and ignores all of its
        /// own arguments. GetList must therefore run first with the same filters for the number to
        /// match them.
        /// </summary>
        public int GetTotalOfApplicationForm(int status, int departmentId, int searchType, string searchKeyword,
            string beginDate, string endDate)
        {
            return m_TotalOfApplicationForm;
        }

        /// <summary>
        /// 将文本转换为 SQL 字符串常量的内容（单引号成对转义）
        /// </summary>
        private static string ToSqlStringContent(string value)
        {
            // Doubling each single quote keeps the text inside one SQL string literal, e.g. it's
            // becomes it''s. Null or empty input gives an empty string.
            return string.IsNullOrEmpty(value) ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Appends one row per department and period to the caller's DataTable, which must already
        /// define the DepartmentId, InputTime, Count and PublicType columns. The two dates are
        /// bound as parameters and limit ApplyTime.
        /// </summary>
        public void GetStatistics(string departmentIds, DateTime beginDate, DateTime endDate, int statisticsType,
            int applicationType, DataTable dataTable)
        {
            var queryParams = new Parameters();
            queryParams.AddInParameter("@BeginDate", DbType.DateTime, beginDate);
            queryParams.AddInParameter("@EndDate", DbType.DateTime, endDate);

            string strSql = string.Empty;
            // Type 1 groups by the four-digit year. Type 2, and any other value, groups by year
            // and month joined with a hyphen.
            switch (statisticsType)
            {
                case 1: //年
                    strSql =
                        @"SELECT DepartmentId, CONVERT(char(4), year(ApplyTime)) AS Date, COUNT(*) AS count FROM PE_GV_ApplicationForm WHERE (ApplyTime >= @BeginDate AND ApplyTime< = @EndDate) {0} GROUP BY DepartmentId, CONVERT(char(4), year(ApplyTime))";
                    break;
                case 2: //月
                    strSql =
                        @"SELECT DepartmentId, CONVERT(char(4), year(ApplyTime))+'-'+CONVERT(char(2), month(ApplyTime)) AS Date, COUNT(*) AS count FROM PE_GV_ApplicationForm WHERE (ApplyTime >= @BeginDate AND ApplyTime< = @EndDate) {0} GROUP BY DepartmentId, CONVERT(char(4), year(ApplyTime))+'-'+CONVERT(char(2), month(ApplyTime))";
                    break;
                default:
                    strSql =
                        @"SELECT DepartmentId, CONVERT(char(4), year(ApplyTime))+'-'+CONVERT(char(2), month(ApplyTime)) AS Date, COUNT(*) AS count FROM PE_GV_ApplicationForm WHERE (ApplyTime >= @BeginDate AND ApplyTime< = @EndDate) {0} GROUP BY DepartmentId, CONVERT(char(4), year(ApplyTime))+'-'+CONVERT(char(2), month(ApplyTime))";
                    break;
            }
            // Extra conditions collect here and replace the {0} placeholder. Each one starts with
            // AND so it follows the date range inside WHERE, and when none is added only the date
            // range applies.
            string queryString = string.Empty;

            if (!string.IsNullOrEmpty(departmentIds))
            {
                queryString += " AND DepartmentId IN(" + DBHelper.ToValidId(departmentIds) + ")";
            }
            // Application types 3 to 5 map to the same time-limit checks as statuses 4 to 6 in
            // GetList. Other values add no condition but are still written to PublicType.
            if (applicationType > 2 && applicationType < 6)
            {
                int timeLimit = SiteConfig.GVConfig.ApplicationFormTimeLimit;
                switch (applicationType)
                {
                    case 3:
                        queryString = queryString + " AND Status = 3 AND DATEDIFF(dd, ApplyTime,GETDATE()) <= " +
                                      timeLimit;
                        break;
                    case 4:
                        queryString = queryString + " AND Status = 3 AND DATEDIFF(dd, ApplyTime,GETDATE()) > " +
                                      timeLimit;
                        break;
                    case 5:
                        queryString = queryString + " AND Status != 3 AND DATEDIFF(dd, ApplyTime,GETDATE()) > " +
                                      timeLimit;
                        break;
                }
            }
            strSql = string.Format(strSql, queryString);

            using (NullableDataReader nullReader = DBHelper.ExecuteReaderSql(strSql, queryParams))
            {
                while (nullReader.Read())
                {
                    DataRow dr = dataTable.NewRow();

                    dr["DepartmentId"] = nullReader.GetInt32("DepartmentId");
                    // The query's Date alias is stored in the InputTime column, and
                    // applicationType is copied onto every row this call adds.
                    dr["InputTime"] = nullReader.GetString("Date");
                    dr["Count"] = nullReader.GetInt32("Count");
                    dr["PublicType"] = applicationType;

                    dataTable.Rows.Add(dr);
                }
            }
        }

        #endregion

        #region 由实体得到存储过程参数

        /// <summary>
        /// 由实体得到存储过程参数
        /// </summary>
        /// <param name="applicationFormInfo">ApplicationFormInfo</param>
        private static Parameters GetParameters(ApplicationFormInfo applicationFormInfo)
        {
            // Builds the parameter set shared by the add and update procedures. Enum properties
            // such as ProvideMode, GetMode and Status are sent as Int32.
            var parameters = new Parameters();
            parameters.AddInParameter("@Id", DbType.Int32, applicationFormInfo.Id);
            parameters.AddInParameter("@DepartmentId", DbType.Int32, applicationFormInfo.DepartmentId);
            parameters.AddInParameter("@ApplyerName", DbType.String, applicationFormInfo.ApplyerName);
            parameters.AddInParameter("@Company", DbType.String, applicationFormInfo.Company);
            parameters.AddInParameter("@CertificateName", DbType.String, applicationFormInfo.CertificateName);
            parameters.AddInParameter("@IdentityNumber", DbType.String, applicationFormInfo.IdentityNumber);
            parameters.AddInParameter("@CompanyName", DbType.String, applicationFormInfo.CompanyName);
            parameters.AddInParameter("@OrganizationNumber", DbType.String, applicationFormInfo.OrganizationNumber);
            parameters.AddInParameter("@LegalRepresentative", DbType.String, applicationFormInfo.LegalRepresentative);
            parameters.AddInParameter("@Contact", DbType.String, applicationFormInfo.Contact);
            parameters.AddInParameter("@TelePhone", DbType.String, applicationFormInfo.TelePhone);
            parameters.AddInParameter("@ZipCode", DbType.String, applicationFormInfo.ZipCode);
            parameters.AddInParameter("@Address", DbType.String, applicationFormInfo.Address);
            parameters.AddInParameter("@Fax", DbType.String, applicationFormInfo.Fax);
            parameters.AddInParameter("@Email", DbType.String, applicationFormInfo.Email);
            parameters.AddInParameter("@ApplyerType", DbType.Boolean, applicationFormInfo.ApplyerType);
            parameters.AddInParameter("@Description", DbType.String, applicationFormInfo.Description);
            parameters.AddInParameter("@Purpose", DbType.String, applicationFormInfo.Purpose);
            parameters.AddInParameter("@ProvideMode", DbType.Int32, applicationFormInfo.ProvideMode);
            parameters.AddInParameter("@GetMode", DbType.Int32, applicationFormInfo.GetMode);
            parameters.AddInParameter("@IsNotify", DbType.Boolean, applicationFormInfo.IsNotify);
            parameters.AddInParameter("@Status", DbType.Int32, applicationFormInfo.Status);
            parameters.AddInParameter("@Results", DbType.String, applicationFormInfo.Results);
            parameters.AddInParameter("@ApplicationFormNumber", DbType.String,
                applicationFormInfo.ApplicationFormNumber);
            parameters.AddInParameter("@ApplyTime", DbType.DateTime, applicationFormInfo.ApplyTime);
            parameters.AddInParameter("@ApplyChannel", DbType.Int32, applicationFormInfo.ApplyChannel);
            parameters.AddInParameter("@ApplyFinishTime", DbType.DateTime, applicationFormInfo.ApplyFinishTime);
            return parameters;
        }

        #endregion 由实体得到存储过程参数

        #region 由rdr得到实体

        /// <summary>
        /// 读取申请单
        /// </summary>
        private static ApplicationFormInfo ApplicationFormFromrdr(NullableDataReader rdr)
        {
            // Maps one reader row to an entity by column name, so the query must return every
            // column listed here, Inputer included. Integer columns are cast straight to the enum
            // types, and only ApplyFinishTime is read as nullable.
            var modelApplicationForm = new ApplicationFormInfo();
            modelApplicationForm.Id = rdr.GetInt32("Id");
            modelApplicationForm.DepartmentId = rdr.GetInt32("DepartmentId");
            modelApplicationForm.ApplyerName = rdr.GetString("ApplyerName");
            modelApplicationForm.Company = rdr.GetString("Company");
            modelApplicationForm.CertificateName = rdr.GetString("CertificateName");
            modelApplicationForm.IdentityNumber = rdr.GetString("IdentityNumber");
            modelApplicationForm.CompanyName = rdr.GetString("CompanyName");
            modelApplicationForm.OrganizationNumber = rdr.GetString("OrganizationNumber");
            modelApplicationForm.LegalRepresentative = rdr.GetString("LegalRepresentative");
            modelApplicationForm.Contact = rdr.GetString("Contact");
            modelApplicationForm.TelePhone = rdr.GetString("TelePhone");
            modelApplicationForm.ZipCode = rdr.GetString("ZipCode");
            modelApplicationForm.Address = rdr.GetString("Address");
            modelApplicationForm.Fax = rdr.GetString("Fax");
            modelApplicationForm.Email = rdr.GetString("Email");
            modelApplicationForm.ApplyerType = rdr.GetBoolean("ApplyerType");
            modelApplicationForm.Description = rdr.GetString("Description");
            modelApplicationForm.Purpose = rdr.GetString("Purpose");
            modelApplicationForm.ProvideMode = (GVProvideMode) rdr.GetInt32("ProvideMode");
            modelApplicationForm.GetMode = (GVGetMode) rdr.GetInt32("GetMode");
            modelApplicationForm.IsNotify = rdr.GetBoolean("IsNotify");
            modelApplicationForm.Status = (GVApplicationFormStatus) rdr.GetInt32("Status");
            modelApplicationForm.Results = rdr.GetString("Results");
            modelApplicationForm.ApplicationFormNumber = rdr.GetString("ApplicationFormNumber");
            modelApplicationForm.ApplyTime = rdr.GetDateTime("ApplyTime");
            modelApplicationForm.ApplyFinishTime = rdr.GetNullableDateTime("ApplyFinishTime");
            modelApplicationForm.ApplyChannel = (GVApplyChannel) rdr.GetInt32("ApplyChannel");
            modelApplicationForm.Inputer = rdr.GetString("Inputer");
            return modelApplicationForm;
        }

        #endregion 由rdr得到实体
    }
}
