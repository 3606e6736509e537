/*
 * Stores and queries application forms in PE_GV_ApplicationForm on SQL Server. Add assigns the
 * next Id from the current maximum under a static lock. Add and Update send the fields through one
 * parameter builder to a stored procedure, with Inputer passed only on Add. GetList builds a WHERE
 * filter from status, departments, a search type and a date range, and passes it to
 * PR_Common_GetList with a start row and page size. It stores the reported total on the instance,
 * which GetTotalOfApplicationForm then returns.
 */
using System.Collections.Generic;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.IDal;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.SiteFactory.Model.Government;
using DradeZo.SiteFactory.Enumerations;
using System.Data;
using System.Text;
namespace DradeZo.SiteFactory.SqlServerDal.Government
{
    /// <summary>
    /// 政务中心事件法理委装SQL Server数据访问类
    /// </summary>
    public class ApplicationForm : IApplicationForm
    {

        #region 成员变量

        /// <summary>
        /// 信息总数
        /// </summary>
        private int m_TotalOfApplicationForm;

        /// <summary>
        /// 添加信息时的同步对象
        /// </summary>
        private static readonly object s_AddLock = new object();

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public ApplicationForm()
        {

        }

        #endregion 

        #region Exists(检查事件法理委装是否存在)

        /// <summary>
        /// 检查事件法理委装是否存在
        /// </summary>
        /// <param name="id">事件法理委装ID</param>
        /// <returns>是否存在</returns>
        public bool ExistsApplicationFormById(int id)
        {
            string strSql = "SELECT * FROM PE_GV_ApplicationForm WHERE ID = @ID";

            Parameters paras = new Parameters("@ID", DbType.Int32, id);

            // Selects the row by Id and lets DBHelper.ExistsSql turn that query into a yes/no
            // answer.
            return DBHelper.ExistsSql(strSql, paras);
        }
        #endregion

        #region GetMaxId(得到最新添加的信息的最大ID)

        /// <summary>
        /// 得到最新添加的信息的最大ID
        /// </summary>
        /// <returns>最大ID</returns>
        private int GetMaxId()
        {
            // Private; used only by Add, which takes this value plus 1 as the next key.
            return DBHelper.GetMaxId("PE_GV_ApplicationForm", "Id");
        }

        #endregion

        #region Add(添加事件法理委装信息)

        /// <summary>
        /// 添加事件法理委装信息
        /// </summary>
        /// <param name="applicationFormInfo">事件法理委装信息实体</param>
        /// <returns>是否添加成功</returns>
        public bool Add(ApplicationFormInfo applicationFormInfo)
        {
            lock (s_AddLock)
            {
                // Written back into the caller's entity, so after Add it carries the new Id; e.g.
                // a current maximum of 120 gives 121. Must come before GetParameters, which reads
                // Id.
                applicationFormInfo.Id = GetMaxId() + 1;

                Parameters paras = GetParameters(applicationFormInfo);

                // Inputer is added only for inserts; the shared builder leaves it out, so Update
                // never passes it.
                paras.AddInParameter("@Inputer", DbType.String, applicationFormInfo.Inputer);
                return DBHelper.ExecuteProc("PR_GV_ApplicationForm_Add", paras);
            }
        }

        #endregion

        #region Update(更新事件法理委装信息)

        /// <summary>
        /// 更新事件法理委装信息
        /// </summary>
        /// <param name="applicationFormInfo">事件法理委装信息实体</param>
        /// <returns>是否更新成功</returns>
        public bool Update(ApplicationFormInfo applicationFormInfo)
        {
            // Sends the same field set as Add minus @Inputer, with @Id carrying the key of the
            // form to update.
            return DBHelper.ExecuteProc("PR_GV_ApplicationForm_Update", GetParameters(applicationFormInfo));
        }

        #endregion

        #region Delete(删除事件法理委装信息)

        /// <summary>
        /// 删除事件法理委装信息
        /// </summary>
        /// <param name="id">事件法理委装ID</param>
        /// <returns>是否删除成功</returns>
        public bool Delete(int id)
        {
            string strSql = "DELETE FROM PE_GV_ApplicationForm WHERE Id = @Id";
            Parameters paras = new Parameters("@Id", DbType.Int32, id);

            // Removes a single form by key and returns DBHelper's success flag.
            return DBHelper.ExecuteSql(strSql, paras);
        }


        /// <summary>
        /// 批量删除信息
        /// </summary>
        /// <param name="arrayId">页面传来的多个id以逗号隔开的参数</param>
        /// <returns>是否删除成功</returns>
        public bool Delete(string arrayId)
        {
            // The comma-separated ids pass through DBHelper.ToValidId before being placed inside
            // the IN list.
            string strSql = "DELETE FROM PE_GV_ApplicationForm WHERE Id IN(" + DBHelper.ToValidId(arrayId) + ")";

            return DBHelper.ExecuteSql(strSql);
        }

        #endregion 

        #region GetApplicationFormById(根据事件法理委装ID，提取信息实体)

        /// <summary>
        /// 根据事件法理委装ID，提取信息实体
        /// </summary>
        /// <param name="id">事件法理委装ID</param>
        /// <returns>信息实体</returns>
        public ApplicationFormInfo GetApplicationFormById(int id)
        {

            ApplicationFormInfo applicationFormInfo = null;
            string strSql = "SELECT * FROM PE_GV_ApplicationForm WHERE Id=@Id";

            Parameters paras = new Parameters("@Id", DbType.Int32, id);

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, paras))
            {
                if (rdr.Read())
                {
                    applicationFormInfo = ApplicationFormFromrdr(rdr);
                }
                else
                {
                    // A missing row yields an entity built with the true flag instead of null.
                    applicationFormInfo = new ApplicationFormInfo(true);
                }
            }
            return applicationFormInfo;
        }

        #endregion

        #region GetApplicationFormList(在线办公-取栏目的事务列表)

        /// <summary>
        /// 在线办公-取栏目的事务列表
        /// </summary>
        /// <param name="startRowIndexId">起始行ID</param>
        /// <param name="maxNumberRows">每页记录数</param>
        /// <returns>事务列表</returns>
        public IList<ApplicationFormInfo> GetList(int startRowIndexId, int maxNumberRows, int status, string departmentIdList, int searchType, string searchKeyword, string beginDate, string endDate)
        {
            // Starts with 1=1 so every later condition can begin with AND.
            StringBuilder strWhere = new StringBuilder("1=1");


            #region 构造条件

            IList<ApplicationFormInfo> data = new List<ApplicationFormInfo>();



            // A null or empty department list means no department restriction.
            if (!string.IsNullOrEmpty(departmentIdList))
            {
                strWhere.Append(" AND DepartmentId IN (" + DBHelper.ToValidId(departmentIdList) + ")");
            }

            // A negative status disables the status filter; 0 and above must match exactly.
            if (status >= 0)
            {
                strWhere.Append(" AND Status =" + status);
            }

            // searchType values other than 1 to 5 add no condition.
            switch (searchType)
            {
                case 1:
                    // For types 1 to 3, an empty keyword still adds LIKE '%%', which matches every
                    // non-null value of the column.
                    strWhere.Append("  AND ApplyerName LIKE '%" + DBHelper.FilterBadChar(searchKeyword) + "%'");
                    break;

                case 2:
                    strWhere.Append(" AND CompanyName LIKE '%" + DBHelper.FilterBadChar(searchKeyword) + "%'");
                    break;
                case 3:
                    strWhere.Append(" AND Description LIKE '%" + DBHelper.FilterBadChar(searchKeyword) + "%'");
                    break;
                case 4:

                    // Exact form-number match, added only when a keyword is given.
                    if (!string.IsNullOrEmpty(searchKeyword))
                    {
                        strWhere.Append(" AND ApplicationFormNumber = '" + DBHelper.FilterBadChar(searchKeyword) + "'");
                    }
                    break;
                case 5:
                    // Date range on ApplyTime with either end optional. The end date is moved one
                    // day forward and compared with <, so the whole end day is included: an end
                    // date of the 10th becomes ApplyTime before the 11th, which keeps a record at
                    // 23:59 on the 10th.
                    if (string.IsNullOrEmpty(beginDate))
                    {
                        if (!string.IsNullOrEmpty(endDate))
                        {
                            strWhere.Append(" AND ApplyTime <'" + DataConverter.CDate(endDate).AddDays(1).ToShortDateString() + "'");
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(endDate))
                        {
                            // Only a begin date: from midnight of that day onward.
                            strWhere.Append(" AND ApplyTime >='" + DataConverter.CDate(beginDate).ToShortDateString() + "'");
                        }
                        else
                        {
                            strWhere.Append(" AND ApplyTime >='" + DataConverter.CDate(beginDate).ToShortDateString() + "' AND ApplyTime <'" + DataConverter.CDate(endDate).AddDays(1).ToShortDateString() + "'");
                        }
                    }
                    break;
            }

            #endregion

            Database database = DatabaseFactory.CreateDatabase();

            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            // This procedure takes the raw start row, not a page number. It also takes the page
            // size, Id as the descending sort column, all columns, the filter text and the table
            // name.
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "Id");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, strWhere.ToString());
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_ApplicationForm");
            // Receives the total matching row count; the last argument is the parameter's declared
            // size.
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    data.Add(ApplicationFormFromrdr(rdr));
                }
            }

            // Read after the reader is disposed, because output parameter values are only
            // available once it is closed; kept for GetTotalOfApplicationForm.
            m_TotalOfApplicationForm = (int)database.GetParameterValue(dbCommand, "@Total");


            return data;
        }




        /// <summary>
        /// 取事务总数
        /// </summary>
        /// <returns>事务总数</returns>
        public int GetTotalOfApplicationForm(int status, int departmentId, int searchType, string searchKeyword, string beginDate, string endDate)
        {
            // Ignores all its arguments and returns the total stored by the last GetList call on
            // this instance. It therefore has to follow GetList on the same object; a new instance
            // returns 0.
            return m_TotalOfApplicationForm;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// 写参数信息
        /// </summary>
        /// <param name="applicationFormInfo">事件法理委装信息实体</param>
        /// <returns>参数集合</returns>
        private static Parameters GetParameters(ApplicationFormInfo applicationFormInfo)
        {
            // Shared by Add and Update. Enum fields are sent as Int32, and ApplyFinishTime, which
            // the reader loads as nullable, is passed as it stands.
            Parameters paras = new Parameters();

            paras.AddInParameter("@Id", DbType.Int32, applicationFormInfo.Id);
            paras.AddInParameter("@DepartmentId", DbType.Int32, applicationFormInfo.DepartmentId);
            paras.AddInParameter("@ApplyerName", DbType.String, applicationFormInfo.ApplyerName);
            paras.AddInParameter("@Company", DbType.String, applicationFormInfo.Company);
            paras.AddInParameter("@CertificateName", DbType.String, applicationFormInfo.CertificateName);
            paras.AddInParameter("@IdentityNumber", DbType.String, applicationFormInfo.IdentityNumber);
            paras.AddInParameter("@CompanyName", DbType.String, applicationFormInfo.CompanyName);
            paras.AddInParameter("@OrganizationNumber", DbType.String, applicationFormInfo.OrganizationNumber);
            paras.AddInParameter("@LegalRepresentative", DbType.String, applicationFormInfo.LegalRepresentative);
            paras.AddInParameter("@Contact", DbType.String, applicationFormInfo.Contact);
            paras.AddInParameter("@TelePhone", DbType.String, applicationFormInfo.TelePhone);
            paras.AddInParameter("@ZipCode", DbType.String, applicationFormInfo.ZipCode);
            paras.AddInParameter("@Address", DbType.String, applicationFormInfo.Address);
            paras.AddInParameter("@Fax", DbType.String, applicationFormInfo.Fax);
            paras.AddInParameter("@Email", DbType.String, applicationFormInfo.Email);
            paras.AddInParameter("@ApplyerType", DbType.Boolean, applicationFormInfo.ApplyerType);
            paras.AddInParameter("@Description", DbType.String, applicationFormInfo.Description);
            paras.AddInParameter("@Purpose", DbType.String, applicationFormInfo.Purpose);
            paras.AddInParameter("@ProvideMode", DbType.Int32, applicationFormInfo.ProvideMode);
            paras.AddInParameter("@GetMode", DbType.Int32, applicationFormInfo.GetMode);
            paras.AddInParameter("@IsNotify", DbType.Boolean, applicationFormInfo.IsNotify);
            paras.AddInParameter("@Status", DbType.Int32, applicationFormInfo.Status);
            paras.AddInParameter("@Results", DbType.String, applicationFormInfo.Results);
            paras.AddInParameter("@ApplicationFormNumber", DbType.String, applicationFormInfo.ApplicationFormNumber);
            paras.AddInParameter("@ApplyTime", DbType.DateTime, applicationFormInfo.ApplyTime);
            paras.AddInParameter("@ApplyChannel", DbType.Int32, applicationFormInfo.ApplyChannel);
            paras.AddInParameter("@ApplyFinishTime", DbType.DateTime, applicationFormInfo.ApplyFinishTime);
            return paras;
        }



        /// <summary>
        /// 读信息实体
        /// </summary>
        /// <param name="rdr">数据读取器</param>
        /// <returns>信息实体</returns>
        private static ApplicationFormInfo ApplicationFormFromrdr(NullableDataReader rdr)
        {
            // Maps one row by column name, casting the stored integers back to their enums.
            // ApplyFinishTime is read as nullable, and Inputer is read even though the parameter
            // builder does not write it.
            ApplicationFormInfo applicationFormInfo = new ApplicationFormInfo();

            applicationFormInfo.Id = rdr.GetInt32("Id");
            applicationFormInfo.DepartmentId = rdr.GetInt32("DepartmentId");
            applicationFormInfo.ApplyerName = rdr.GetString("ApplyerName");
            applicationFormInfo.Company = rdr.GetString("Company");
            applicationFormInfo.CertificateName = rdr.GetString("CertificateName");
            applicationFormInfo.IdentityNumber = rdr.GetString("IdentityNumber");
            applicationFormInfo.CompanyName = rdr.GetString("CompanyName");
            applicationFormInfo.OrganizationNumber = rdr.GetString("OrganizationNumber");
            applicationFormInfo.LegalRepresentative = rdr.GetString("LegalRepresentative");
            applicationFormInfo.Contact = rdr.GetString("Contact");
            applicationFormInfo.TelePhone = rdr.GetString("TelePhone");
            applicationFormInfo.ZipCode = rdr.GetString("ZipCode");
            applicationFormInfo.Address = rdr.GetString("Address");
            applicationFormInfo.Fax = rdr.GetString("Fax");
            applicationFormInfo.Email = rdr.GetString("Email");
            applicationFormInfo.ApplyerType = rdr.GetBoolean("ApplyerType");
            applicationFormInfo.Description = rdr.GetString("Description");
            applicationFormInfo.Purpose = rdr.GetString("Purpose");
            applicationFormInfo.ProvideMode = (GVProvideMode)rdr.GetInt32("ProvideMode");
            applicationFormInfo.GetMode = (GVGetMode)rdr.GetInt32("GetMode");
            applicationFormInfo.IsNotify = rdr.GetBoolean("IsNotify");
            applicationFormInfo.Status = (GVApplicationFormStatus)rdr.GetInt32("Status");
            applicationFormInfo.Results = rdr.GetString("Results");
            applicationFormInfo.ApplicationFormNumber = rdr.GetString("ApplicationFormNumber");
            applicationFormInfo.ApplyTime = rdr.GetDateTime("ApplyTime");
            applicationFormInfo.ApplyFinishTime = rdr.GetNullableDateTime("ApplyFinishTime");
            applicationFormInfo.ApplyChannel = (GVApplyChannel)rdr.GetInt32("ApplyChannel");
            applicationFormInfo.Inputer = rdr.GetString("Inputer");
            return applicationFormInfo;
        }

        #endregion

    }
}
