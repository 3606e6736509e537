/*
 * Stores, edits, lists and counts public-information records in SQL Server, keeping each record
 * split between the base table PE_GV_PublicInformation and a model table whose name comes from the
 * Public model definition. Add and Update write the fixed fields through stored procedures fed by
 * GetParameters, and write the model's custom fields from a DataTable of FieldName, FieldValue,
 * FieldType and FieldLevel rows. Reads map rows back through PublicInformationFromrdr, and a
 * record that is not found comes back as an info object built with true rather than as null. The
 * filtered GetList overload turns search options into a WHERE clause for the paged GetList, whose
 * total count stays on the instance until GetTotalOfPublicInformation reads it. The GetStatistics
 * overloads count rows with Status 2 and IsExpired 0, grouped by department, catalog, public type
 * and a year, month or day label.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model;
using System.Collections.Generic;
using System.Data.Common;
using DradeZo.SiteFactory.Model.Government;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.SqlServerDal.CommonModel;
using DradeZo.SiteFactory.SqlServerDal.Contents;
using DradeZo.Framework.Common;
using System.Text;
using System.Globalization;
using DradeZo.SiteFactory.IDal.Government;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
	/// <summary>
	/// Each instance keeps the total from its most recent paged query, so one instance should not
	/// serve overlapping list requests whose totals are read separately.
	/// </summary>
	public class PublicInformation : IPublicInformation
	{
	    private int m_TotalOfPublicInformation;

        /// <summary>
        /// The result depends on DBHelper.ExistsSql applied to a COUNT(*) of base-table rows
        /// carrying this index number, so any number of matches is treated alike.
        /// </summary>
        public bool ExistsIndexNumber(string indexNumber)
        {
            Parameters sp = new Parameters();
            sp.AddInParameter("@IndexNumber", DbType.String, indexNumber);

            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_GV_PublicInformation WHERE IndexNumber = @IndexNumber", sp);

        }

        /// <summary>
        /// Writes only the base-table row; the model-table row is written separately by AddContent.
        /// </summary>
        private bool Add(PublicInformationInfo publicInformationInfo)
        {
            Parameters sp = GetParameters(publicInformationInfo);

            return DBHelper.ExecuteProc("PR_GV_PublicInformation_Add", sp);
        }

        #region 添加信息
        /// <summary>
        /// The model definition is looked up first because its TableName says where the custom
        /// fields go; if no Public model exists the method returns false and writes nothing.
        /// </summary>
        public bool Add(PublicInformationInfo publicInformationInfo, DataTable dataTable)
        {
            ModelDal modelDal = new ModelDal();
            ModelInfo modelInfo = modelDal.GetModelInfoByModeType(ModelType.Public);

            if (!modelInfo.IsNull)
            {
                // The new id is assigned before either write so that the base row and the model
                // row share the same Id.
                publicInformationInfo.Id = PublicInformation.GetNewId();
                // The && stops the model-table insert if the base insert fails, but a base row
                // that was written stays in place if the model insert then fails.
                return Add(publicInformationInfo) && PublicInformation.AddContent(modelInfo.TableName, dataTable, publicInformationInfo.Id);
            }
            return false;
        }

        /// <summary>
        /// The caller's DataTable is changed in place: an Id row is appended to it, so passing the
        /// same table twice would add a second Id row.
        /// </summary>
        private static bool AddContent(string tableName, DataTable contentData, int id)
		{
            string filter;
            DataRow dr = contentData.NewRow();
            dr["FieldName"] = "Id";
            dr["FieldValue"] = id;
            dr["FieldType"] = FieldType.Int;
            // Level 1 marks a row as belonging to the model table, so giving the Id row level 1
            // makes it part of the generated INSERT.
            dr["FieldLevel"] = 1;
            contentData.Rows.Add(dr);

            // Only rows with FieldLevel 1 become columns in the INSERT and its parameters; rows at
            // level 0 are left out.
            filter = "FieldLevel=1";
            string sql = DradeZo.SiteFactory.SqlServerDal.Contents.Query.GetInsertTableSql(tableName, contentData, filter);
            Parameters sp = DradeZo.SiteFactory.SqlServerDal.Contents.Query.GetParameters(contentData, filter);

            return DBHelper.ExecuteSql(sql, sp);
		}
        #endregion

        /// <summary>
        /// 添加基本表的数据
        /// </summary>
        private static void GetCommonModelDataTable(string[] filedNames, string[] filedValues, FieldType[] fieldType, DataTable contentData)
        {
            int count = filedNames.Length;
            for (int i = 0; i < count; i++)
            {
                DataRow[] dr = contentData.Select("FieldName= '" + filedNames[i] + "'");
                if (dr.Length == 0)
                {
                    DataRow dr2 = contentData.NewRow();
                    dr2["FieldName"] = filedNames[i];
                    dr2["FieldValue"] = filedValues[i];
                    dr2["FieldType"] = fieldType[i];
                    dr2["FieldLevel"] = 0;
                    contentData.Rows.Add(dr2);

                }
                else
                {
                    // Only the first match is changed, and the stored FieldType and FieldLevel of
                    // that row are kept as they were.
                    dr[0][1] = filedValues[i];
                }
            }
        }
        /// <summary>
        /// Uses the same parameter set as Add, so the stored procedure receives every fixed field,
        /// including Id, to pick the row to change.
        /// </summary>
        private bool Update(PublicInformationInfo publicInformationInfo)
        {
            Parameters sp = GetParameters(publicInformationInfo);

            return DBHelper.ExecuteProc("PR_GV_PublicInformation_Update", sp);
        }

        public bool UpdateStatus(int id, GVPublicInfoType status)
        {
            Parameters sp = new Parameters();
            sp.AddInParameter("@Id", DbType.Int32, id);
            sp.AddInParameter("@Status", DbType.Int32, (int)status);

            return DBHelper.ExecuteSql("UPDATE PE_GV_PublicInformation SET Status = @Status WHERE ID = @Id", sp);
        }

        /// <summary>
        /// The id list is passed through DBHelper.ToValidId before being placed in the IN clause,
        /// while the status value travels as a parameter.
        /// </summary>
        public bool UpdateStatus(string ids, GVPublicInfoType status)
        {
            string sql = "UPDATE PE_GV_PublicInformation SET Status = @Status WHERE ID IN (" + DBHelper.ToValidId(ids) + ")";
            Parameters sp = new Parameters("@Status", DbType.Int32, (int)status);

            return DBHelper.ExecuteSql(sql, sp);
        }

        /// <summary>
        /// isExpired is stored as given, with no check that it is 0 or 1.
        /// </summary>
        public bool UpdateExpired(int id, int isExpired)
        {
            Parameters sp = new Parameters();
            sp.AddInParameter("@Id", DbType.Int32, id);
            sp.AddInParameter("@IsExpired", DbType.Int32, isExpired);

            return DBHelper.ExecuteSql("UPDATE PE_GV_PublicInformation SET IsExpired = @IsExpired WHERE ID = @Id", sp);
        }

        public bool UpdateExpired(string ids, int isExpired)
        {
            string sql = "UPDATE PE_GV_PublicInformation SET IsExpired = @IsExpired WHERE ID IN (" + DBHelper.ToValidId(ids) + ")";
            Parameters sp = new Parameters("@IsExpired", DbType.Int32, isExpired);

            return DBHelper.ExecuteSql(sql, sp);
        }

        /// <summary>
        /// Runs in the reverse order of Add: the model-table row is updated first, and the base row
        /// is updated only if that succeeds.
        /// </summary>
        public bool Update(PublicInformationInfo publicInformationInfo, DataTable dataTable)
        {
            ModelDal modelDal = new ModelDal();
            ModelInfo modelInfo = modelDal.GetModelInfoByModeType(ModelType.Public);

            if (!modelInfo.IsNull)
            {
                return PublicInformation.UpdateContent(publicInformationInfo.Id, modelInfo.TableName, dataTable) && Update(publicInformationInfo);
            }
            return false;
        }

        /// <summary>
        /// As in AddContent, an Id row at level 1 is appended to the caller's table, and the WHERE
        /// clause is built from the same id as "Id = " plus its number.
        /// </summary>
        private static bool UpdateContent(int Id, string tableName, DataTable contentData)
        {
            DataRow dr = contentData.NewRow();
            dr["FieldName"] = "Id";
            dr["FieldValue"] = Id;
            dr["FieldType"] = FieldType.Int;
            dr["FieldLevel"] = 1;
            contentData.Rows.Add(dr);

            string filter = "FieldLevel = 1";
            string sql = DradeZo.SiteFactory.SqlServerDal.Contents.Query.GetUpdataSql(tableName, contentData, filter, "Id = " + Id);
            Parameters sp = DradeZo.SiteFactory.SqlServerDal.Contents.Query.GetParameters(contentData, filter);
            return DBHelper.ExecuteSql(sql, sp);
        }

        /// <summary>
        /// Deletes the model-table row first and the base row second; if the first delete reports
        /// failure the base row is left untouched, and with no Public model nothing is deleted.
        /// </summary>
        public bool Delete(int id)
        {
            ModelDal modelDal = new ModelDal();
            ModelInfo modelInfo = modelDal.GetModelInfoByModeType(ModelType.Public);

            if (!modelInfo.IsNull)
            {
                string sql = string.Format("Delete FROM {0} WHERE Id = {1}", modelInfo.TableName, id);

                return (DBHelper.ExecuteSql(sql) && DBHelper.ExecuteSql("Delete FROM PE_GV_PublicInformation WHERE Id = @PublicInformationId", new Parameters("@PublicInformationId", DbType.Int32, id)));
            }

            return false;
        }

        /// <summary>
        /// The same id list, passed through DBHelper.ToValidId, is used for both tables, and the
        /// base rows are removed only after the model-table delete succeeds.
        /// </summary>
        public bool Delete(string ids)
        {
            ModelDal modelDal = new ModelDal();
            ModelInfo modelInfo = modelDal.GetModelInfoByModeType(ModelType.Public);

            if (!modelInfo.IsNull)
            {
                string sql = string.Format("DELETE FROM {0} WHERE ID IN({1})", modelInfo.TableName, DBHelper.ToValidId(ids));

                return (DBHelper.ExecuteSql(sql) && DBHelper.ExecuteSql("DELETE FROM PE_GV_PublicInformation  WHERE ID IN(" + DBHelper.ToValidId(ids) + ")"));
            }

            return false;
        }

        /// <summary>
        /// Removes only base-table rows for the department; the matching model-table rows are not
        /// touched here.
        /// </summary>
        public bool DeleteByDepartmentId(int id)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_PublicInformation WHERE DepartmentId = @DepartmentId", new Parameters("@DepartmentId", DbType.Int32, id));
        }

        public bool DeleteByDepartmentId(string arrayId)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_PublicInformation WHERE DepartmentId IN(" + DBHelper.ToValidId(arrayId) + ")");
        }

        /// <summary>
        /// The next id is one more than the current highest Id, so an empty table whose maximum is
        /// reported as 0 yields 1.
        /// </summary>
        private static int GetNewId()
        {
            return DBHelper.GetMaxId("PE_GV_PublicInformation", "Id") + 1;
        }

        #region 获取信息实体
        /// <summary>
        /// When no row matches, the result is an info object built with true, which callers such as
        /// GetPublicInformationDataById test through IsNull.
        /// </summary>
        public PublicInformationInfo GetPublicInformationById(int id)
        {
            PublicInformationInfo publicInformationInfo = new PublicInformationInfo();

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_PublicInformation WHERE Id=@PublicInformationId", new Parameters("@PublicInformationId", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    publicInformationInfo = PublicInformationFromrdr(rdr);
                }
                else
                {
                    publicInformationInfo = new PublicInformationInfo(true);
                }
            }

            return publicInformationInfo;
        }

        /// <summary>
        /// When the record is missing, an empty table with the four field-description columns is
        /// returned; otherwise the row from PE_U_PublicInformation is returned with that table's
        /// own columns, so callers get a different shape in the two cases.
        /// </summary>
        public DataTable GetPublicInformationDataById(int id)
        {
            PublicInformationInfo publicInformationInfo = GetPublicInformationById(id);
            if (publicInformationInfo.IsNull)
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("FieldName");
                dt.Columns.Add("FieldValue");
                dt.Columns.Add("FieldType");
                dt.Columns.Add("FieldLevel");
                return dt;
            }

            Parameters sp = new Parameters();
            sp.AddInParameter("@Id", DbType.Int32, id);
            string sql = "SELECT * FROM PE_U_PublicInformation WHERE ID = @Id";

            return DBHelper.ExecuteDataSetSql(sql, sp).Tables[0];
        }
        #endregion

        public IList<PublicInformationInfo> GetList(int startRowIndexId, int maxNumberRows, string filter, int total)
        {
            Database database = DatabaseFactory.CreateDatabase();
            IList<PublicInformationInfo> publicInformationList = new List<PublicInformationInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "P.ID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "P.*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_PublicInformation P");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, total);

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    publicInformationList.Add(PublicInformationFromrdr(rdr));
                }
            }

            // The output parameter is read after the reader is disposed because ADO.NET fills
            // output parameters only once the reader is closed; the value is kept for
            // GetTotalOfPublicInformation.
            m_TotalOfPublicInformation = (int)database.GetParameterValue(dbCommand, "@Total");
            return publicInformationList;
        }

        /// <summary>
        /// Builds a filter from the search options and hands it to the paged overload; empty or
        /// null department, theme and catalog lists, a status outside 1 to 2, and a false isExpired
        /// add no condition at all.
        /// </summary>
        public IList<PublicInformationInfo> GetList(int startRowIndexId, int maxNumberRows, string departmentId, string catalogId, int status, bool isExpired, string searchType, string keyword, IList<FieldInfo> fieldList, int total, string themeId)
        {
            // Starting from "1=1" lets every later condition begin with AND whether or not an
            // earlier one was added.
            StringBuilder filter = new StringBuilder("1=1");
            if (!String.IsNullOrEmpty(departmentId))
            {
                filter.Append(" AND DepartmentId IN (");
                filter.Append(DBHelper.ToValidId(departmentId)).Append(") ");
            }

            if (!string.IsNullOrEmpty(themeId))
                filter.Append(" AND ThemeId IN(" + DBHelper.ToValidId(themeId) + ")");

            if (!String.IsNullOrEmpty(catalogId))
            {
                filter.Append(" AND P.PublicCatalogId IN (");
                filter.Append(DBHelper.ToValidId(catalogId)).Append(") ");
            }
            // Only statuses 1 and 2 filter; 0, 3 or any other value lists records of every status.
            if (status > 0 && status < 3)
            {
                if (status == 1)
                {
                    filter.Append(" AND P.Status = 1");
                }
                else
                {
                    filter.Append(" AND P.Status = 2");
                }
            }
            // A false isExpired does not restrict to unexpired records; it simply leaves expiry
            // out of the filter.
            if (isExpired)
            {
                filter.Append(" AND P.IsExpired = 1");
            }
            // searchType picks the column: five fixed base-table columns are matched with LIKE,
            // and any other value is looked up among the model's level 1 fields. If it names no
            // such field, the keyword is ignored.
            if (!String.IsNullOrEmpty(keyword))
            {
                if (searchType == "Title")
                {
                    filter.Append(" AND P.Title LIKE '%" + QuoteLiteral(keyword) + "%'");
                }
                else if (searchType == "Inputer")
                {
                    filter.Append(" AND P.Inputer LIKE '%" + QuoteLiteral(keyword) + "%'");
                }
                else if (searchType == "Keyword")
                {
                    filter.Append(" AND P.Keyword LIKE '%" + QuoteLiteral(keyword) + "%'");
                }
                else if (searchType == "IndexNumber")
                {
                    filter.Append(" AND P.IndexNumber LIKE '%" + QuoteLiteral(keyword) + "%'");
                }
                else if (searchType == "DocumentNumber")
                {
                    filter.Append(" AND P.DocumentNumber LIKE '%" + QuoteLiteral(keyword) + "%'");
                }
                else if (fieldList != null)
                {
                    foreach (FieldInfo fieldInfo in fieldList)
                    {
                        if (fieldInfo.FieldLevel == 1 && fieldInfo.FieldName == searchType)
                        {
                            // For a date field the keyword is treated as a single day: a keyword
                            // that converts to day D gives the condition field > D and field < D
                            // plus one day, both bounds exclusive, against the model table.
                            if (fieldInfo.FieldType == FieldType.DateTime)
                            {
                                filter.Append(" AND P.ID IN (SELECT ID FROM PE_U_PublicInformation WHERE " + searchType + " > '" + DataConverter.CDate(keyword) + "'");
                                keyword = DataConverter.CDate(keyword).AddDays(1).ToString(CultureInfo.CurrentCulture);
                                filter.Append("AND " + searchType + " < '" + keyword + "')");
                            }
                            else if (fieldInfo.FieldType == FieldType.Bool)
                            {
                                filter.Append(" AND P.ID IN (SELECT ID FROM PE_U_PublicInformation WHERE " + searchType + " = '" + DataConverter.CBoolean(DBHelper.FilterBadChar(keyword)) + "')");
                            }
                            else
                            {
                                filter.Append(" AND P.ID IN (SELECT ID FROM PE_U_PublicInformation WHERE " + searchType + " LIKE '%" + QuoteLiteral(keyword) + "%')");
                            }
                            // Only the first field whose name matches searchType contributes a
                            // condition.
                            break;
                        }
                    }
                }
            }
            return GetList(startRowIndexId, maxNumberRows, filter.ToString(), total);
        }

        /// <summary>
        /// After DBHelper.FilterBadChar, each single quote is doubled so the keyword stays inside a
        /// SQL string literal; for example it's becomes it''s.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            return DBHelper.FilterBadChar(value).Replace("'", "''");
        }

        /// <summary>
        /// Meaningful only after a paged GetList call on the same instance; it returns that call's
        /// total, not a fresh count.
        /// </summary>
        public int GetTotalOfPublicInformation()
        {
            return m_TotalOfPublicInformation;
        }

        /// <summary>
        /// Finds the nearest lower Id in the same department, so the previous record is the one
        /// with the next smaller Id, not an earlier date; with none, the not-found object is
        /// returned.
        /// </summary>
        public PublicInformationInfo GetPrevInfo(int id, int departmentId)
        {
            PublicInformationInfo publicInformationInfo = new PublicInformationInfo();
            Parameters sp = new Parameters();
            sp.AddInParameter("@ID", DbType.Int32, id);
            sp.AddInParameter("@DepartmentId", DbType.Int32, departmentId);
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT TOP 1 * FROM PE_GV_PublicInformation WHERE DepartmentId = @DepartmentId AND ID < @ID ORDER BY ID DESC", sp))
            {
                if (rdr.Read())
                {
                    publicInformationInfo = PublicInformationFromrdr(rdr);
                }
                else
                {
                    publicInformationInfo = new PublicInformationInfo(true);
                }
            }
            return publicInformationInfo;
        }

        /// <summary>
        /// Mirror of GetPrevInfo: the smallest Id above the given one within the department, or the
        /// not-found object.
        /// </summary>
        public PublicInformationInfo GetNextInfo(int id, int departmentId)
        {
            PublicInformationInfo publicInformationInfo = new PublicInformationInfo();
            Parameters sp = new Parameters();
            sp.AddInParameter("@ID", DbType.Int32, id);
            sp.AddInParameter("@DepartmentId", DbType.Int32, departmentId);
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT TOP 1 * FROM PE_GV_PublicInformation WHERE DepartmentId = @DepartmentId AND ID > @ID ORDER BY ID ASC", sp))
            {
                if (rdr.Read())
                {
                    publicInformationInfo = PublicInformationFromrdr(rdr);
                }
                else
                {
                    publicInformationInfo = new PublicInformationInfo(true);
                }
            }
            return publicInformationInfo;
        }

        /// <summary>
        /// Counts only rows with Status 2 and IsExpired 0 for the given public type and department.
        /// </summary>
        public int GetTotalOfPublicInformationByPublicType(int publicType, int departmentId)
        {
            Parameters sp = new Parameters();
            sp.AddInParameter("@PublicType", DbType.Int32, publicType);
            sp.AddInParameter("@DepartmentId", DbType.Int32, departmentId);
            return DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql("SELECT COUNT(*) FROM PE_GV_PublicInformation WHERE Status = 2 AND IsExpired = 0 AND PublicType = @PublicType AND DepartmentId = @DepartmentId", sp));
        }

        /// <summary>
        /// One row per department and public type pair, counting rows with Status 2 and IsExpired
        /// 0; pairs with no such rows do not appear.
        /// </summary>
        public DataTable GetStatistics()
        {
            DataTable dt = new DataTable();
            DataColumn dc = new DataColumn("DepartmentId", typeof(int));
            dt.Columns.Add(dc);
            dc = new DataColumn("PublicType", typeof(int));
            dt.Columns.Add(dc);
            dc = new DataColumn("Count", typeof(int));
            dt.Columns.Add(dc);
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT DepartmentId, PublicType, COUNT(*) AS count FROM PE_GV_PublicInformation WHERE Status = 2 AND IsExpired = 0 GROUP BY DepartmentId, PublicType"))
            {
                while (rdr.Read())
                {
                    DataRow dr = dt.NewRow();
                    dr["DepartmentId"] = rdr.GetInt32("DepartmentId");
                    dr["PublicType"] = rdr.GetInt32("PublicType");
                    dr["Count"] = rdr.GetInt32("Count");
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }

        /// <summary>
        /// statisticsType picks the date label: 1 groups by year, 3 by year, month and day, and 2
        /// or any other value by year and month. Both date bounds are inclusive.
        /// </summary>
        public DataTable GetStatistics(string themeIds, System.DateTime beginDate, System.DateTime endDate, int statisticsType, int departmentId)
        {
            Parameters sp = new Parameters();
            sp.AddInParameter("@BeginDate", DbType.DateTime, beginDate);
            sp.AddInParameter("@EndDate", DbType.DateTime, endDate);
            string selectSql = string.Empty;
            switch (statisticsType)
            { 
                case 1:
                    selectSql = "SELECT DepartmentId, PublicCatalogId, CONVERT(char(4), year(InputTime)) AS Date, COUNT(*) AS count, PublicType FROM PE_GV_PublicInformation WHERE (InputTime >= @BeginDate AND InputTime< = @EndDate) AND Status = 2 AND IsExpired = 0 {0} GROUP BY DepartmentId, PublicCatalogId, CONVERT(char(4), year(InputTime)), PublicType";
                    break;
                case 2:
                    selectSql = "SELECT DepartmentId, PublicCatalogId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime)) AS Date, COUNT(*) AS count, PublicType FROM PE_GV_PublicInformation WHERE (InputTime >= @BeginDate AND InputTime< = @EndDate) AND Status = 2 AND IsExpired = 0 {0} GROUP BY DepartmentId, PublicCatalogId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime)), PublicType";
                    break;
                case 3:
                    selectSql = "SELECT DepartmentId, PublicCatalogId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime))+'-'+CONVERT(char(2), day(InputTime)) AS Date, COUNT(*) AS count, PublicType FROM PE_GV_PublicInformation WHERE (InputTime >= @BeginDate AND InputTime< = @EndDate) AND Status = 2 AND IsExpired = 0 {0} GROUP BY DepartmentId, PublicCatalogId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime))+'-'+CONVERT(char(2), day(InputTime)), PublicType";
                    break;
                default:
                    selectSql = "SELECT DepartmentId, PublicCatalogId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime)) AS Date, COUNT(*) AS count, PublicType FROM PE_GV_PublicInformation WHERE (InputTime >= @BeginDate AND InputTime< = @EndDate) AND Status = 2 AND IsExpired = 0 {0} GROUP BY DepartmentId, PublicCatalogId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime)), PublicType";
                    break;
            }

            string filter = string.Empty;
            // A themeIds value of exactly "0" means no theme filter; any other value, including an
            // empty string, is placed in an IN list after DBHelper.ToValidId.
            if (themeIds != "0")
                filter += " AND ThemeId IN(" + DBHelper.ToValidId(themeIds) + ")";
            // The department condition and its parameter are added together, so a departmentId of
            // 0 or less counts every department.
            if (departmentId > 0)
            {
                filter += " AND DepartmentId = @DepartmentId";
                sp.AddInParameter("@DepartmentId", DbType.Int32, departmentId);
            }
            // The optional conditions replace the {0} placeholder in the chosen query, which sits
            // just before its GROUP BY.
            selectSql = string.Format(selectSql, filter);

            DataTable dt = new DataTable();
            DataColumn dc = new DataColumn("DepartmentId", typeof(int));
            dt.Columns.Add(dc);
            dc = new DataColumn("PublicCatalogId", typeof(int));
            dt.Columns.Add(dc);
            // The grouped date label from the query's Date column is stored under the name
            // InputTime in the result.
            dc = new DataColumn("InputTime", typeof(string));
            dt.Columns.Add(dc);
            dc = new DataColumn("Count", typeof(int));
            dt.Columns.Add(dc);
            dc = new DataColumn("PublicType", typeof(int));
            dt.Columns.Add(dc);

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(selectSql, sp))
            {
                while (rdr.Read())
                {
                    DataRow dr = dt.NewRow();
                    dr["DepartmentId"] = rdr.GetInt32("DepartmentId");
                    dr["PublicCatalogId"] = rdr.GetInt32("PublicCatalogId");
                    dr["InputTime"] = rdr.GetString("Date");
                    dr["Count"] = rdr.GetInt32("Count");
                    dr["PublicType"] = rdr.GetInt32("PublicType");
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }

        /// <summary>
        /// Like the theme overload but always limited to one department, so the result has no
        /// department column; statisticsType is matched by the exact strings YYYY, MM and DD, and
        /// any other string groups by year and month.
        /// </summary>
        public DataTable GetStatistics(int departmentId, System.DateTime beginDate, System.DateTime endDate, string statisticsType)
        {
            Parameters sp = new Parameters();
            sp.AddInParameter("@DepartmentId", DbType.Int32, departmentId);
            sp.AddInParameter("@BeginDate", DbType.DateTime, beginDate);
            sp.AddInParameter("@EndDate", DbType.DateTime, endDate);
            string selectSql = string.Empty;
            switch (statisticsType)
            {
                case "YYYY":
                    selectSql = "SELECT PublicCatalogId, CONVERT(char(4), year(InputTime)) AS Date, COUNT(*) AS count, PublicType FROM PE_GV_PublicInformation WHERE (InputTime >= @BeginDate AND InputTime< = @EndDate) AND Status = 2 AND IsExpired = 0 AND @DepartmentId=DepartmentId GROUP BY PublicCatalogId, CONVERT(char(4), year(InputTime)), PublicType";
                    break;
                case "MM":
                    selectSql = "SELECT PublicCatalogId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime)) AS Date, COUNT(*) AS count, PublicType FROM PE_GV_PublicInformation WHERE (InputTime >= @BeginDate AND InputTime< = @EndDate) AND Status = 2 AND IsExpired = 0 AND @DepartmentId=DepartmentId GROUP BY PublicCatalogId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime)), PublicType";
                    break;
                case "DD":
                    selectSql = "SELECT PublicCatalogId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime))+'-'+CONVERT(char(2), day(InputTime)) AS Date, COUNT(*) AS count, PublicType FROM PE_GV_PublicInformation WHERE (InputTime >= @BeginDate AND InputTime< = @EndDate) AND Status = 2 AND IsExpired = 0 AND @DepartmentId=DepartmentId GROUP BY PublicCatalogId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime))+'-'+CONVERT(char(2), day(InputTime)), PublicType";
                    break;
                default:
                    selectSql = "SELECT PublicCatalogId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime)) AS Date, COUNT(*) AS count, PublicType FROM PE_GV_PublicInformation WHERE (InputTime >= @BeginDate AND InputTime< = @EndDate) AND Status = 2 AND IsExpired = 0 AND @DepartmentId=DepartmentId GROUP BY PublicCatalogId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime)), PublicType";
                    break;
            }

            DataTable dt = new DataTable();
            DataColumn dc = new DataColumn("PublicCatalogId", typeof(int));
            dt.Columns.Add(dc);
            dc = new DataColumn("InputTime", typeof(string));
            dt.Columns.Add(dc);
            dc = new DataColumn("Count", typeof(int));
            dt.Columns.Add(dc);
            dc = new DataColumn("PublicType", typeof(int));
            dt.Columns.Add(dc);

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(selectSql, sp))
            {
                while (rdr.Read())
                {
                    DataRow dr = dt.NewRow();
                    dr["PublicCatalogId"] = rdr.GetInt32("PublicCatalogId");
                    dr["InputTime"] = rdr.GetString("Date");
                    dr["Count"] = rdr.GetInt32("Count");
                    dr["PublicType"] = rdr.GetInt32("PublicType");
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }

        #region 参数
        /// <summary>
        /// Supplies all seventeen fixed fields, Id included, to both the Add and Update stored
        /// procedures, so a field added to the model must be added here and in
        /// PublicInformationFromrdr.
        /// </summary>
        private static Parameters GetParameters(PublicInformationInfo publicInformationInfo)
        {
            Parameters sp = new Parameters();
            sp.AddInParameter("@Id", DbType.Int32, publicInformationInfo.Id);
            sp.AddInParameter("@DepartmentId", DbType.Int32, publicInformationInfo.DepartmentId);
            sp.AddInParameter("@PublicCatalogId", DbType.Int32, publicInformationInfo.PublicCatalogId);
            sp.AddInParameter("@ThemeId", DbType.Int32, publicInformationInfo.ThemeId);
            sp.AddInParameter("@IndexNumber", DbType.String, publicInformationInfo.IndexNumber);
            sp.AddInParameter("@Title", DbType.String, publicInformationInfo.Title);
            sp.AddInParameter("@Keyword", DbType.String, publicInformationInfo.Keyword);
            sp.AddInParameter("@DocumentNumber", DbType.String, publicInformationInfo.DocumentNumber);
            sp.AddInParameter("@Abstract", DbType.String, publicInformationInfo.Abstract);
            sp.AddInParameter("@InputTime", DbType.DateTime, publicInformationInfo.InputTime);
            sp.AddInParameter("@PublicTime", DbType.DateTime, publicInformationInfo.PublicTime);
            sp.AddInParameter("@Content", DbType.String, publicInformationInfo.Content);
            sp.AddInParameter("@PublicType", DbType.Int32, publicInformationInfo.PublicType);
            sp.AddInParameter("@IsExpired", DbType.Boolean, publicInformationInfo.IsExpired);
            sp.AddInParameter("@Status", DbType.Int32, publicInformationInfo.Status);
            sp.AddInParameter("@Inputer", DbType.String, publicInformationInfo.Inputer);
            sp.AddInParameter("@UpdateTime", DbType.DateTime, publicInformationInfo.UpdateTime);
            return sp;
        }

        /// <summary>
        /// The reverse of GetParameters: reads the same seventeen columns by name from the current
        /// reader row, so any query passed here must return all of them.
        /// </summary>
        private static PublicInformationInfo PublicInformationFromrdr(NullableDataReader rdr)
        {
            PublicInformationInfo publicInformationInfo = new PublicInformationInfo();

            publicInformationInfo.Id = rdr.GetInt32("Id");
            publicInformationInfo.DepartmentId = rdr.GetInt32("DepartmentId");
            publicInformationInfo.PublicCatalogId = rdr.GetInt32("PublicCatalogId");
            publicInformationInfo.ThemeId = rdr.GetInt32("ThemeId");
            publicInformationInfo.IndexNumber = rdr.GetString("IndexNumber");
            publicInformationInfo.Title = rdr.GetString("Title");
            publicInformationInfo.Keyword = rdr.GetString("Keyword");
            publicInformationInfo.DocumentNumber = rdr.GetString("DocumentNumber");
            publicInformationInfo.Abstract = rdr.GetString("Abstract");
            publicInformationInfo.InputTime = rdr.GetDateTime("InputTime");
            publicInformationInfo.PublicTime = rdr.GetDateTime("PublicTime");
            publicInformationInfo.Content = rdr.GetString("Content");
            publicInformationInfo.PublicType = rdr.GetInt32("PublicType");
            publicInformationInfo.IsExpired = rdr.GetBoolean("IsExpired");
            publicInformationInfo.Status = rdr.GetInt32("Status");
            publicInformationInfo.Inputer = rdr.GetString("Inputer");
            publicInformationInfo.UpdateTime = rdr.GetDateTime("UpdateTime");
            return publicInformationInfo;
        }
        #endregion

    }
}
