/*
 * Stores and reads public-information records in two places: a main table,
 * PE_GV_PublicInformation, and a per-model content table whose name comes from the public-info
 * model (ModelDal). Add, Update and Delete work on both tables, with the content table's columns
 * supplied as a FieldName/FieldValue/FieldType/FieldLevel DataTable. The queries filter by
 * department, catalog, status, expiry and keyword, and they page through the PR_Common_GetList
 * stored procedure. Statistics methods count records with Status = 2 and IsExpired = 0, grouped by
 * year, month or day. The filtered GetList stores its total row count in an instance field, so
 * GetTotalOfPublicInformation must be called after it on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Globalization;

using Microsoft.Practices.EnterpriseLibrary.Data;

using DradeZo.Framework.Common;
using DradeZo.Framework.Database;

using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.IDal;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Government;
using DradeZo.SiteFactory.SqlServerDal.CommonModel;
using DradeZo.SiteFactory.SqlServerDal.Contents;
using DradeZo.SiteFactory.IDal.Government;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
    /// <summary>
    /// 公共信息数据访问层
    /// </summary>
    public class PublicInformation : IPublicInformation
    {

        private int m_TotalOfPublicInformation;
              
     
        /// <summary>
        /// 公共信息--索引号是否重复
        /// </summary>
        /// <param name="indexNumber">索引号</param>
        /// <returns></returns>
        public bool ExistsIndexNumber(string indexNumber)
        {
            // The index number is passed as a typed parameter, so the value is not pasted into the
            // SQL text; the COUNT(*) result is handed to ExistsSql to decide the answer.
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@IndexNumber", DbType.String, indexNumber);
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_GV_PublicInformation WHERE IndexNumber = @IndexNumber", parameters);
        }

        #region 增加

        /// <summary>
        /// 增加信息
        /// </summary>
        /// <param name="publicInformationInfo">待增加的信息</param>
        /// <returns></returns>
        private bool Add(PublicInformationInfo publicInformationInfo)
        {
            // Sends every field from GetParameters, including @Id, to the add procedure, so the
            // caller must set Id before calling; the public Add does that through GetNewId.
            return DBHelper.ExecuteProc("PR_GV_PublicInformation_Add", GetParameters(publicInformationInfo));
        }

        /// <summary>
        /// 公共信息添加，内容字段操作
        /// </summary>
        /// <param name="publicInformationInfo"></param>
        /// <param name="dataTable"></param>
        /// <returns></returns>
        public bool Add(PublicInformationInfo publicInformationInfo, DataTable dataTable)
        {
            // The content table's name is not fixed; it comes from the model registered for
            // ModelTypePublicInfo, and with no such model nothing is written and the method
            // returns false.
            ModelDal modelDal = new ModelDal();
            ModelInfo modelInfo = modelDal.GetModelInfoByModeType(ModelType.ModelTypePublicInfo);
            if (!modelInfo.IsNull)
            {
                // The new Id is assigned to the caller's object before either insert, so the main
                // row and the content row share one Id and the caller can read it afterwards.
                publicInformationInfo.Id = GetNewId();
                // && short-circuits, so the content insert runs only if the main insert returned
                // true; a false from AddContent does not remove the main row already written.
                return Add(publicInformationInfo) && AddContent(modelInfo.TableName, dataTable, publicInformationInfo.Id);
            }
            return false;
        }

        /// <summary>
        /// 内容数据的添加
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="contentData"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private static bool AddContent(string tableName, DataTable contentData, int id)
        {
            // Adds an Id row with FieldLevel 1 to the caller's table, so the content row's key
            // equals the main record's Id; the table keeps this extra row after the call returns.
            string filter = "FieldName='Id'";
            DataRow dataRow = contentData.NewRow();
            dataRow["FieldName"] = "Id";
            dataRow["FieldValue"] = id;
            dataRow["FieldType"] = FieldType.Num;
            dataRow["FieldLevel"] = 1;
            contentData.Rows.Add(dataRow);

            // Only FieldLevel 1 rows become insert columns and parameters, which is why the added
            // Id row is given level 1.
            filter = "FieldLevel=1";
            // Query builds the INSERT statement and its matching parameters from the same filtered
            // rows, so the column list and the parameter list line up.
            string sqlStr = Query.GetInsertTableSql(tableName, contentData, filter);
            Parameters parameters = Query.GetParameters(contentData, filter);

            return DBHelper.ExecuteSql(sqlStr, parameters);
        }


        /// <summary>
        /// 将内容数据赋值给公共模型数据表
        /// </summary>
        /// <param name="filedNames">字段名称</param>
        /// <param name="filedValues">字段值</param>
        /// <param name="fieldType">字段类型</param>
        /// <param name="contentData"></param>
        private static void GetCommonModelDataTable(string[] filedNames, string[] filedValues, FieldType[] fieldType, DataTable contentData)
        {
            // filedValues and fieldType are indexed with the same i, so both must be at least as
            // long as filedNames or an IndexOutOfRangeException is thrown.
            int arrayLength = filedNames.Length;

            for (int i = 0; i < arrayLength; i++)
            {
                // Looks for an existing row with this field name so that each name appears in the
                // table at most once.
                DataRow[] rows = contentData.Select("FieldName= '" + filedNames[i] + "'");
                if (rows.Length == 0)
                {
                    //新建一行
                    DataRow dataRow = contentData.NewRow();
                    dataRow["FieldName"] = filedNames[i];
                    dataRow["FieldValue"] = filedValues[i];
                    dataRow["FieldType"] = fieldType[i];
                    // New rows are given FieldLevel 0, so the FieldLevel = 1 filter used by
                    // AddContent and UpdateContent leaves them out of the SQL.
                    dataRow["FieldLevel"] = 0;
                    contentData.Rows.Add(dataRow);
                }
                else
                {
                    //重新赋值
                    rows[0][1] = filedValues[i];
                }
            }

        }

        #endregion

        #region 修改

        /// <summary>
        /// 修改信息
        /// </summary>
        /// <param name="publicInformationInfo">待修改的信息</param>
        /// <returns></returns>
        private bool Update(PublicInformationInfo publicInformationInfo)
        {
            // Uses the same parameter set as the add procedure; the update procedure selects the
            // row by @Id.
            return DBHelper.ExecuteProc("PR_GV_PublicInformation_Update", GetParameters(publicInformationInfo));
        }

        /// <summary>
        /// 设置信息状态
        /// </summary>
        /// <param name="id">信息Id</param>
        /// <param name="status">状态</param>
        /// <returns></returns>
        public bool UpdateStatus(int id, GVPublicInfoType status)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@Id", DbType.Int32, id);
            // The enum is cast to its integer value because Status is stored as an int column.
            parameters.AddInParameter("@Status", DbType.Int32, (int)status);
            return DBHelper.ExecuteSql("UPDATE PE_GV_PublicInformation SET Status = @Status WHERE ID = @Id", parameters);
        }

        /// <summary>
        /// 批量设置信息状态
        /// </summary>
        /// <param name="ids">信息Id数组</param>
        /// <param name="status">状态</param>
        /// <returns></returns>
        public bool UpdateStatus(string ids, GVPublicInfoType status)
        {
            // The comma-separated ids pass through ToValidId before they are put into the IN list,
            // while the status value is still bound as a parameter.
            return DBHelper.ExecuteSql("UPDATE PE_GV_PublicInformation SET Status = @Status WHERE ID IN (" + DBHelper.ToValidId(ids) + ")", new Parameters("@Status", DbType.Int32, (int)status));
        }


        /// <summary>
        /// 设置是否已过期
        /// </summary>
        /// <param name="id">信息Id</param>
        /// <param name="isExpired">是否已过期</param>
        /// <returns></returns>
        public bool UpdateExpired(int id, int isExpired)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@Id", DbType.Int32, id);
            // The flag is bound as Int32 here, while GetParameters binds the same column as
            // Boolean.
            parameters.AddInParameter("@IsExpired", DbType.Int32, isExpired);
            return DBHelper.ExecuteSql("UPDATE PE_GV_PublicInformation SET IsExpired = @IsExpired WHERE ID = @Id", parameters);
        }

        /// <summary>
        ///批量设置是否已过期
        /// </summary>
        /// <param name="ids">信息Id数组</param>
        /// <param name="isExpired">是否已过期</param>
        /// <returns></returns>
        public bool UpdateExpired(string ids, int isExpired)
        {
            // Batch form of UpdateExpired: the ids go through ToValidId and the flag value is
            // bound as a parameter.
            return DBHelper.ExecuteSql("UPDATE PE_GV_PublicInformation SET IsExpired = @IsExpired WHERE ID IN (" + DBHelper.ToValidId(ids) + ")", new Parameters("@IsExpired", DbType.Int32, isExpired));
        }

        /// <summary>
        /// 公共信息修改，内容字段操作
        /// </summary>
        /// <param name="publicInformationInfo"></param>
        /// <param name="dataTable"></param>
        /// <returns></returns>
        public bool Update(PublicInformationInfo publicInformationInfo, DataTable dataTable)
        {
            // Looks up the content table the same way Add does; when the model is missing, neither
            // table is changed and the result is false.
            ModelDal modelDal = new ModelDal();
            ModelInfo modelInfo = modelDal.GetModelInfoByModeType(ModelType.ModelTypePublicInfo);
            if (!modelInfo.IsNull)
            {
                // The order is the reverse of Add: the content row is updated first, and the main
                // row is updated only if that update returned true.
                return UpdateContent(publicInformationInfo.Id, modelInfo.TableName, dataTable) && Update(publicInformationInfo);
            }
            return false;
        }


        /// <summary>
        /// 内容数据的修改
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="tableName"></param>
        /// <param name="contentData"></param>
        /// <returns></returns>
        private static bool UpdateContent(int Id,string tableName, DataTable contentData)
        {
            // Adds the Id row as a FieldLevel 1 entry to the caller's table, just as AddContent
            // does, so the Id is also one of the filtered rows passed to Query.
            DataRow dataRow = contentData.NewRow();
            dataRow["FieldName"] = "Id";
            dataRow["FieldValue"] = Id;
            dataRow["FieldType"] = FieldType.Num;
            dataRow["FieldLevel"] = 1;
            contentData.Rows.Add(dataRow);

            string filter = "FieldLevel = 1";
            // The row is chosen by the literal condition "Id = n", built from the int argument,
            // while the field values come from the FieldLevel 1 rows.
            string sqlStr = Query.GetUpdataSql(tableName, contentData, filter, "Id = " + Id);
            Parameters parameters = Query.GetParameters(contentData, filter);

            return DBHelper.ExecuteSql(sqlStr, parameters);

        }

        #endregion

        #region 删除

        /// <summary>
        /// 删除信息
        /// </summary>
        /// <param name="id">待删除信息Id</param>
        /// <returns></returns>
        public bool Delete(int id)
        {
            // The content table name comes from the model; with no model, neither table is touched
            // and false is returned.
            ModelDal modelDal = new ModelDal();
            ModelInfo modelInfo = modelDal.GetModelInfoByModeType(ModelType.ModelTypePublicInfo);
            if (modelInfo.IsNull)
            {
                return false;
            }

            // The int id is formatted straight into the text, and the table name is the model's
            // own table.
            string sqlStr = string.Format("Delete FROM {0} WHERE Id = {1}", modelInfo.TableName, id);

            // The content row is deleted first; the main row is deleted only if that delete
            // returned true.
            return DBHelper.ExecuteSql(sqlStr)
                //删除信息系统表
                && DBHelper.ExecuteSql("Delete FROM PE_GV_PublicInformation WHERE Id = @PublicInformationId", new Parameters("@PublicInformationId", DbType.Int32, id));
                
        }

        /// <summary>
        /// 删除信息
        /// </summary>
        /// <param name="ids">待删除信息Id</param>
        /// <returns></returns>
        public bool Delete(string ids)
        {
            //通过ID删除内容数据
            ModelDal modelDal = new ModelDal();
            // Batch delete in the same order as Delete(int): content rows first, then main rows,
            // both using the id list cleaned by ToValidId.
            ModelInfo modelInfo = modelDal.GetModelInfoByModeType(ModelType.ModelTypePublicInfo);
            if (!modelInfo.IsNull)
            {
               string  sqlStr = string.Format("DELETE FROM {0} WHERE ID IN({1})", modelInfo.TableName, DBHelper.ToValidId(ids));

                // ToValidId is applied separately for each statement, and both statements get the
                // same ids string.
                return DBHelper.ExecuteSql(sqlStr) 
                    //删除公共信息表信息
                    && DBHelper.ExecuteSql("DELETE FROM PE_GV_PublicInformation  WHERE ID IN(" + DBHelper.ToValidId(ids) + ")");

            }
            return false;
        }

        /// <summary>
        /// 删除信息（通过单位Id）
        /// </summary>
        /// <param name="id">待删除信息所属单位Id</param>
        /// <returns></returns>
        public bool DeleteByDepartmentId(int id)
        {
            // Only main-table rows of the department are removed; the model content table is not
            // touched here.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_PublicInformation WHERE DepartmentId = @DepartmentId", new Parameters("@DepartmentId", DbType.Int32, id));
        }

        /// <summary>
        /// 批量删除信息（通过单位Id）
        /// </summary>
        /// <param name="arrayId">待删除信息所属单位Ids</param>
        /// <returns></returns>
        public bool DeleteByDepartmentId(string arrayId)
        {
            // Batch form that takes a comma-separated department id list cleaned by ToValidId; as
            // above, only the main table is affected.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_PublicInformation WHERE DepartmentId IN(" + DBHelper.ToValidId(arrayId) + ")");
        }

        #endregion

        #region 查询
        /// <summary>
        /// 获取最大Id
        /// </summary>
        /// <returns></returns>
        private static int GetNewId()
        {
            // The next Id is the current maximum Id in the main table plus one, read at the time
            // of the call.
            return DBHelper.GetMaxId("PE_GV_PublicInformation", "Id") + 1;
        }

        /// <summary>
        /// 根据公共信息的Id获得一个公共信息信息实体
        /// </summary>
        /// <param name="id">公共信息Id</param>
        /// <returns></returns>
        public PublicInformationInfo GetPublicInformationById(int id)
        {
            PublicInformationInfo item = new PublicInformationInfo ();

            // Reads the main table only; PublicInformationFromrdr maps the first row read.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_PublicInformation WHERE Id=@PublicInformationId", new Parameters("@PublicInformationId", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    item = PublicInformationFromrdr(rdr);
                }
                else
                {
                    // The PublicInformationInfo(true) object is the not-found result;
                    // GetPublicInformationDataById checks for it through IsNull.
                    item = new PublicInformationInfo (true);
                }
            }
            return item;
        }


        /// <summary>
        /// 根据公共信息Id获取信息公共模型内容
        /// </summary>
        /// <param name="id">公共信息Id</param>
        /// <returns></returns>
        public DataTable GetPublicInformationDataById(int id)
        {
            // The main record is looked up first, so an Id with no main row gives back an empty
            // table and the content table is never queried.
            PublicInformationInfo item = GetPublicInformationById(id);
            if (item.IsNull)
            {
                // The empty table has the four FieldName/FieldValue/FieldType/FieldLevel columns
                // with no rows, so callers that bind to those column names still work.
                DataTable dt = new DataTable();
                dt.Columns.Add("FieldName");
                dt.Columns.Add("FieldValue");
                dt.Columns.Add("FieldType");
                dt.Columns.Add("FieldLevel");
                return dt;
            }


            //查询相应表的内容
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@Id", DbType.Int32, id);
            // This query reads the fixed table PE_U_PublicInformation and not the model's
            // TableName; its result has that table's own columns, one per field.
            string sqlStr = "SELECT * FROM PE_U_PublicInformation WHERE ID = @Id";

            // Returns the first table of the DataSet, which holds zero or one row for this Id.
            return DBHelper.ExecuteDataSetSql(sqlStr, parameters).Tables[0];
        }

        /// <summary>
        /// 根据过滤表达式、排序号码、排序字段和起始位置取得公共信息列表
        /// </summary>
        public IList<PublicInformationInfo> GetList(int startRowIndexId, int maxNumberRows, string filter, int total)
        {

            // This overload uses the Enterprise Library Database directly and not DBHelper,
            // because it needs to read an output parameter after the reader has finished.
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = DatabaseFactory.CreateDatabase();
            IList<PublicInformationInfo> list = new List<PublicInformationInfo>();


            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");

            // @StartRows and @PageSize go to the shared paging procedure unchanged; the sort is
            // fixed to P.ID descending, so the newest Ids come first.
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "P.ID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "P.*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            // filter is passed as raw WHERE text over alias P, so the caller's conditions must use
            // P. or unprefixed column names from PE_GV_PublicInformation.
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_PublicInformation P");
            // The value of total is passed as the size argument of AddOutParameter, not as an
            // input value; the actual count comes back through @Total.
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, total);

            // P.* returns every main-table column, which PublicInformationFromrdr needs because it
            // reads each field by name.
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    list.Add(PublicInformationFromrdr(rdr));
                }

            }

            // The output parameter is read only after the using block has closed the reader,
            // because ADO.NET fills output parameters only after the result set is closed.
            m_TotalOfPublicInformation = (int)database.GetParameterValue(dbCommand, "@Total");

            return list;

        }

        /// <summary>
        /// 根据查询条件、起始行号和最大行号取得公共信息列表
        /// </summary>
        /// <param name="startRowIndexId">获取记录的起始行号</param>
        /// <param name="maxNumberRows">最大行记录数</param>
        /// <param name="total">总记录数</param>
        /// <returns></returns>
        public IList<PublicInformationInfo> GetList(int startRowIndexId, int maxNumberRows, string departmentId, string catalogId, int status, bool isExpired, string searchType, string keyword, IList<FieldInfo> fieldList, int total, string themeId)
        {
            // Starting with "1=1" lets every optional condition below begin with " AND " whether
            // or not an earlier condition was added.
            StringBuilder strWhere = new StringBuilder("1=1");
            if (!string.IsNullOrEmpty(departmentId))
            {
                // departmentId, themeId and catalogId are comma-separated lists, each cleaned by
                // ToValidId and placed in an IN list.
                strWhere.Append(" AND DepartmentId IN (");
                strWhere.Append(DBHelper.ToValidId(departmentId)).Append(") ");
            }

            if (!string.IsNullOrEmpty(themeId))
            {
                strWhere.Append(" AND ThemeId IN(" + DBHelper.ToValidId(themeId) + ")");
            }

            if (!string.IsNullOrEmpty(catalogId))
            {
                strWhere.Append(" AND P.PublicCatalogId IN (");
                strWhere.Append(DBHelper.ToValidId(catalogId)).Append(") ");
            }

            // Only status 1 or 2 adds a condition; 0, negative numbers and any value above 2 leave
            // status unfiltered.
            if (status > 0 && status < 3)
            {
                if (status == 1)
                {
                    strWhere.Append(" AND P.Status = 1");
                }
                else
                {
                    strWhere.Append(" AND P.Status = 2");
                }
            }

            // false does not filter for unexpired records; it leaves the expiry flag unfiltered.
            if (isExpired)
            {
                strWhere.Append(" AND P.IsExpired = 1");
            }

            // An empty or null keyword skips the whole search branch, whatever searchType is.
            if (!string.IsNullOrEmpty(keyword))
            {
                // The five built-in searchType names map to main-table columns and use a contains
                // match; the keyword goes through ToSqlLiteralText first.
                if (searchType == "Title")
                {
                    strWhere.Append(" AND P.Title LIKE '%" + ToSqlLiteralText(keyword) + "%'");
                }
                else if (searchType == "Inputer")
                {
                    strWhere.Append(" AND P.Inputer LIKE '%" + ToSqlLiteralText(keyword) + "%'");
                }
                else if (searchType == "Keyword")
                {
                    strWhere.Append(" AND P.Keyword LIKE '%" + ToSqlLiteralText(keyword) + "%'");
                }
                else if (searchType == "IndexNumber")
                {
                    strWhere.Append(" AND P.IndexNumber LIKE '%" + ToSqlLiteralText(keyword) + "%'");
                }
                else if (searchType == "DocumentNumber")
                {
                    strWhere.Append(" AND P.DocumentNumber LIKE '%" + ToSqlLiteralText(keyword) + "%'");
                }
                else
                {
                    // Any other searchType is treated as a custom field name and is used only if
                    // fieldList has a FieldLevel 1 field with that exact name; with no match, no
                    // keyword condition is added.
                    if (fieldList != null)
                    {
                        foreach (FieldInfo fieldInfo in fieldList)
                        {
                            if (fieldInfo.FieldLevel == 1 && fieldInfo.FieldName == searchType)
                            {
                                if (fieldInfo.FieldType == FieldType.Date)
                                {
                                    // A date field matches one whole day: the keyword is read as
                                    // day D, and the subquery keeps ids whose field is greater
                                    // than D and less than D plus one day.
                                    strWhere.Append(" AND P.ID IN (SELECT ID FROM PE_U_PublicInformation WHERE " + searchType + " > '" + DataConverter.CDate(keyword) + "'");
                                    DateTime searchTime = DataConverter.CDate(keyword);
                                    searchTime = searchTime.AddDays(1);
                                    // The upper bound is written as text using the current
                                    // culture's date format before it is appended.
                                    keyword = searchTime.ToString(CultureInfo.CurrentCulture);
                                    strWhere.Append("AND " + searchType + " < '" + keyword + "')");
                                }
                                else if (fieldInfo.FieldType == FieldType.Bool)
                                {
                                    // A bool field is compared for equality with the keyword
                                    // converted by CBoolean.
                                    strWhere.Append(" AND P.ID IN (SELECT ID FROM PE_U_PublicInformation WHERE " + searchType + " = '" + DataConverter.CBoolean(DBHelper.FilterBadChar(keyword)) + "')");
                                }
                                else
                                {
                                    // Any other custom field type uses a contains match against
                                    // the content table.
                                    strWhere.Append(" AND P.ID IN (SELECT ID FROM PE_U_PublicInformation WHERE " + searchType + " LIKE '%" + ToSqlLiteralText(keyword) + "%')");

                                }
                                // Stops at the first field whose name matches, so only one custom
                                // condition is ever added.
                                break;
                            }
                        }
                    }
                }
            }

            // The built WHERE text is handed to the paging overload, which also sets the total
            // that GetTotalOfPublicInformation returns.
            return GetList(startRowIndexId, maxNumberRows, strWhere.ToString(), total);

        }

        /// <summary>
        /// 将关键字转换为可放入单引号字符串常量中的文本
        /// </summary>
        private static string ToSqlLiteralText(string keyword)
        {
            // FilterBadChar runs first; each single quote left after that is doubled so the text
            // stays inside a '...' literal, for example a'b becomes a''b.
            string filtered = DBHelper.FilterBadChar(keyword);
            // null or empty input is returned unchanged, so Replace is never called on null.
            return string.IsNullOrEmpty(filtered) ? filtered : filtered.Replace("'", "''");
        }



        /// <summary>
        /// 获取总记录数
        /// </summary>
        public int GetTotalOfPublicInformation()
        {
            // Returns the count from the most recent paged GetList on this instance, or 0 if
            // GetList has not run.
            return m_TotalOfPublicInformation;
        }



        /// <summary>
        /// 根据指定信息获得指定单位的上一条信息实体
        /// </summary>
        /// <param name="id">指定信息Id</param>
        /// <param name="departmentId">指定单位Id</param>
        /// <returns></returns>
        public PublicInformationInfo GetPrevInfo(int id, int departmentId)
        {
            PublicInformationInfo item = new PublicInformationInfo();

            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ID", DbType.Int32, id);
            parameters.AddInParameter("@DepartmentId", DbType.Int32, departmentId);

            // The previous record is the one with the highest Id below the given Id in the same
            // department; status and expiry are not checked.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT TOP 1 * FROM PE_GV_PublicInformation WHERE DepartmentId = @DepartmentId AND ID < @ID ORDER BY ID DESC", parameters))
            {
                if (rdr.Read())
                {
                    item = PublicInformationFromrdr(rdr);
                }
                else
                {
                    // When no lower Id exists in the department, the not-found object is returned
                    // instead of null.
                    item = new PublicInformationInfo(true);
                }
            }
            return item;
        }

        /// <summary>
        /// 根据指定信息获得指定单位的下一条信息实体
        /// </summary>
        /// <param name="id">指定信息Id</param>
        /// <param name="departmentId">指定单位Id</param>
        /// <returns></returns>
        public PublicInformationInfo GetNextInfo(int id, int departmentId)
        {
            PublicInformationInfo item = new PublicInformationInfo();

            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ID", DbType.Int32, id);
            parameters.AddInParameter("@DepartmentId", DbType.Int32, departmentId);

            // The mirror of GetPrevInfo: the lowest Id above the given Id in the same department,
            // sorted ascending so TOP 1 picks the nearest one.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT TOP 1 * FROM PE_GV_PublicInformation WHERE DepartmentId = @DepartmentId AND ID > @ID ORDER BY ID ASC", parameters))
            {
                if (rdr.Read())
                {
                    item = PublicInformationFromrdr(rdr);
                }
                else
                {
                    // When no higher Id exists in the department, the not-found object is
                    // returned.
                    item = new PublicInformationInfo(true);
                }
            }
            return item;
        }

        /// <summary>
        /// 得到一个指定公共类型和所属单位的记录总数
        /// </summary>
        /// <param name="publicType"></param>
        /// <param name="departmentId"></param>
        /// <returns></returns>
        public int GetTotalOfPublicInformationByPublicType(int publicType, int departmentId)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@PublicType", DbType.Int32, publicType);
            parameters.AddInParameter("@DepartmentId", DbType.Int32, departmentId);

            // Counts only records with Status 2 and IsExpired 0, the same filter used by the
            // statistics queries; ObjectToInt32 converts the scalar result.
            return DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql("SELECT COUNT(*) FROM PE_GV_PublicInformation WHERE Status = 2 AND IsExpired = 0 AND PublicType = @PublicType AND DepartmentId = @DepartmentId", parameters));

        }


        /// <summary>
        /// 得到统计表数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetStatistics()
        {
            // The table is built by hand with int columns so that each grouped row keeps typed
            // DepartmentId, PublicType and Count values.
            DataTable statisticsTable = new DataTable();

            DataColumn dataColumn = new DataColumn("DepartmentId", typeof(int));
            statisticsTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn("PublicType", typeof(int));
            statisticsTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn("Count", typeof(int));
            statisticsTable.Columns.Add(dataColumn);


            // Gives one row per department and type pair, counting only records with Status 2 and
            // IsExpired 0.
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql("SELECT DepartmentId, PublicType, COUNT(*) AS count FROM PE_GV_PublicInformation WHERE Status = 2 AND IsExpired = 0 GROUP BY DepartmentId, PublicType"))
            {
                while (reader.Read())
                {
                    DataRow dataRow = statisticsTable.NewRow();
                    dataRow["DepartmentId"] = reader.GetInt32("DepartmentId");
                    dataRow["PublicType"] = reader.GetInt32("PublicType");
                    dataRow["Count"] = reader.GetInt32("Count");

                    statisticsTable.Rows.Add(dataRow);
                }
            }

            return statisticsTable;

        }


        /// <summary>
        /// 得到指定单位、时间、统计方式、公共信息类型的统计数据
        /// </summary>
        public void GetStatistics(string departmentIds, DateTime beginDate, DateTime endDate, int statisticsType, int publicType, DataTable dataTable)
        {
            // Fills a table supplied by the caller, which must already have DepartmentId,
            // InputTime, Count and PublicType columns; nothing is returned.
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@BeginDate", DbType.DateTime, beginDate);
            parameters.AddInParameter("@EndDate", DbType.DateTime, endDate);
            string sqlStr = string.Empty;
            switch (statisticsType)
            {
                // Type 1 groups by a four-character year label, 2 by year and month, 3 by year,
                // month and day, and any other value falls back to year and month.
                case 1://按年
                    sqlStr = "SELECT DepartmentId, CONVERT(char(4), year(InputTime)) AS Date, COUNT(*) AS count, PublicType FROM PE_GV_PublicInformation WHERE (InputTime >= @BeginDate AND InputTime< = @EndDate) AND Status = 2 AND IsExpired = 0 {0} GROUP BY DepartmentId, CONVERT(char(4), year(InputTime)), PublicType";
                    break;
                case 2://按年月
                    // Labels are built from char(4) and char(2) with no zero padding; month 3
                    // becomes "3 " with a trailing space. So these labels do not sort in date
                    // order as text. This query groups by department, month label and type.
                    sqlStr = "SELECT DepartmentId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime)) AS Date, COUNT(*) AS count, PublicType FROM PE_GV_PublicInformation WHERE (InputTime >= @BeginDate AND InputTime< = @EndDate) AND Status = 2 AND IsExpired = 0 {0} GROUP BY DepartmentId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime)), PublicType";
                    break;
                // The day label adds a third part made the same way as the month part, so it
                // follows the same formatting as the year-and-month label.
                case 3://按年月日
                    sqlStr = "SELECT DepartmentId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime))+'-'+CONVERT(char(2), day(InputTime)) AS Date, COUNT(*) AS count, PublicType FROM PE_GV_PublicInformation WHERE (InputTime >= @BeginDate AND InputTime< = @EndDate) AND Status = 2 AND IsExpired = 0 {0} GROUP BY DepartmentId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime))+'-'+CONVERT(char(2), day(InputTime)), PublicType";
                    break;
                default:
                    sqlStr = "SELECT DepartmentId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime)) AS Date, COUNT(*) AS count, PublicType FROM PE_GV_PublicInformation WHERE (InputTime >= @BeginDate AND InputTime< = @EndDate) AND Status = 2 AND IsExpired = 0 {0} GROUP BY DepartmentId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime)), PublicType";
                    break;
            }

            // Each query has a {0} slot inside its WHERE clause, and the optional conditions built
            // below are placed there by string.Format.
            string selectCondition = string.Empty;
            if (!string.IsNullOrEmpty(departmentIds))
            {
                selectCondition = selectCondition + " AND DepartmentId IN(" + DBHelper.ToValidId(departmentIds) + ")";
            }

            // Only publicType 1 or 2 adds a type condition and its parameter; any other value
            // counts all types.
            if (publicType > 0 && publicType < 3)
            {
                selectCondition += " AND PublicType = @PublicType";
                parameters.AddInParameter("@PublicType", DbType.Int32, publicType);
            }

            // Any braces in the department text would be read as format items, but ToValidId has
            // already cleaned that text.
            sqlStr = string.Format(sqlStr, selectCondition);

            using (NullableDataReader reader = DBHelper.ExecuteReaderSql(sqlStr, parameters))
            {
                while (reader.Read())
                {
                    DataRow dataRow = dataTable.NewRow();
                    dataRow["DepartmentId"] = reader.GetInt32("DepartmentId");
                    // The date label is stored in the caller's InputTime column as a string and
                    // not as a DateTime.
                    dataRow["InputTime"] = reader.GetString("Date");
                    dataRow["Count"] = reader.GetInt32("Count");
                    dataRow["PublicType"] = reader.GetInt32("PublicType");
                    dataTable.Rows.Add(dataRow);
                }
            }
        }



        /// <summary>
        /// 根据参数得到统计数据
        /// </summary>
        /// <param name="departmentId">单位Id</param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="statisticsType">统计类型</param>
        /// <returns></returns>
        public DataTable GetStatistics(int departmentId, DateTime beginDate, DateTime endDate, string statisticsType)
        {

            // Covers one department, grouped by catalog instead of department; the department is
            // bound as a parameter in every query.
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@DepartmentId", DbType.Int32, departmentId);
            parameters.AddInParameter("@BeginDate", DbType.DateTime, beginDate);
            parameters.AddInParameter("@EndDate", DbType.DateTime, endDate);


            string sqlStr = string.Empty;
            switch (statisticsType)
            {
                // "YYYY", "MM" and "DD" choose year, year-month or year-month-day grouping; any
                // other string, including null, falls back to year-month.
                case "YYYY"://按年统计
                    sqlStr = "SELECT PublicCatalogId, CONVERT(char(4), year(InputTime)) AS Date, COUNT(*) AS count, PublicType FROM PE_GV_PublicInformation WHERE (InputTime >= @BeginDate AND InputTime< = @EndDate) AND Status = 2 AND IsExpired = 0 AND @DepartmentId=DepartmentId GROUP BY PublicCatalogId, CONVERT(char(4), year(InputTime)), PublicType";
                    break;
                case "MM"://按年月统计
                    sqlStr = "SELECT PublicCatalogId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime)) AS Date, COUNT(*) AS count, PublicType FROM PE_GV_PublicInformation WHERE (InputTime >= @BeginDate AND InputTime< = @EndDate) AND Status = 2 AND IsExpired = 0 AND @DepartmentId=DepartmentId GROUP BY PublicCatalogId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime)), PublicType";
                    break;
                case "DD"://按年月日统计
                    sqlStr = "SELECT PublicCatalogId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime))+'-'+CONVERT(char(2), day(InputTime)) AS Date, COUNT(*) AS count, PublicType FROM PE_GV_PublicInformation WHERE (InputTime >= @BeginDate AND InputTime< = @EndDate) AND Status = 2 AND IsExpired = 0 AND @DepartmentId=DepartmentId GROUP BY PublicCatalogId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime))+'-'+CONVERT(char(2), day(InputTime)), PublicType";
                    break;
                default:
                    sqlStr = "SELECT PublicCatalogId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime)) AS Date, COUNT(*) AS count, PublicType FROM PE_GV_PublicInformation WHERE (InputTime >= @BeginDate AND InputTime< = @EndDate) AND Status = 2 AND IsExpired = 0 AND @DepartmentId=DepartmentId GROUP BY PublicCatalogId, CONVERT(char(4), year(InputTime))+'-'+CONVERT(char(2), month(InputTime)), PublicType";
                    break;
            }

            // Unlike the department overload, this one builds and returns its own table, and the
            // date label goes into a string InputTime column.
            DataTable statisticsData = new DataTable();

            DataColumn dataColumn = new DataColumn("PublicCatalogId", typeof(int));
            statisticsData.Columns.Add(dataColumn);

            dataColumn = new DataColumn("InputTime", typeof(string));
            statisticsData.Columns.Add(dataColumn);

            dataColumn = new DataColumn("Count", typeof(int));
            statisticsData.Columns.Add(dataColumn);

            dataColumn = new DataColumn("PublicType", typeof(int));
            statisticsData.Columns.Add(dataColumn);

            // Each row read is copied into the new table; with no matching records, the table is
            // returned with its columns and no rows.
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql(sqlStr, parameters))
            {
                while (reader.Read())
                {
                    DataRow dataRow = statisticsData.NewRow();
                    dataRow["PublicCatalogId"] = reader.GetInt32("PublicCatalogId");
                    dataRow["InputTime"] = reader.GetString("Date");
                    dataRow["Count"] = reader.GetInt32("Count");
                    dataRow["PublicType"] = reader.GetInt32("PublicType");
                    statisticsData.Rows.Add(dataRow);
                }
            }


            return statisticsData;
        }

        #endregion

        #region 参数化及数据转换
        /// <summary>
        /// 获取一个公共信息的参数数组
        /// </summary>
        /// <param name="publicInformationInfo">公共信息</param>
        /// <returns></returns>
        private static Parameters GetParameters(PublicInformationInfo publicInformationInfo)
        {
            // The same set of 17 parameters is used by both the add and update procedures, so
            // their parameter names must match these exactly.
            Parameters parameters = new Parameters();

            parameters.AddInParameter("@Id", DbType.Int32, publicInformationInfo.Id);
            parameters.AddInParameter("@DepartmentId", DbType.Int32, publicInformationInfo.DepartmentId);
            parameters.AddInParameter("@PublicCatalogId", DbType.Int32, publicInformationInfo.PublicCatalogId);
            parameters.AddInParameter("@ThemeId", DbType.Int32, publicInformationInfo.ThemeId);
            parameters.AddInParameter("@IndexNumber", DbType.String, publicInformationInfo.IndexNumber);
            parameters.AddInParameter("@Title", DbType.String, publicInformationInfo.Title);
            parameters.AddInParameter("@Keyword", DbType.String, publicInformationInfo.Keyword);
            parameters.AddInParameter("@DocumentNumber", DbType.String, publicInformationInfo.DocumentNumber);
            parameters.AddInParameter("@Abstract", DbType.String, publicInformationInfo.Abstract);
            parameters.AddInParameter("@InputTime", DbType.DateTime, publicInformationInfo.InputTime);
            parameters.AddInParameter("@PublicTime", DbType.DateTime, publicInformationInfo.PublicTime);
            parameters.AddInParameter("@Content", DbType.String, publicInformationInfo.Content);
            parameters.AddInParameter("@PublicType", DbType.Int32, publicInformationInfo.PublicType);
            // IsExpired is bound as Boolean here, so the model's flag goes to the procedures as a
            // bit value.
            parameters.AddInParameter("@IsExpired", DbType.Boolean, publicInformationInfo.IsExpired);
            parameters.AddInParameter("@Status", DbType.Int32, publicInformationInfo.Status);
            parameters.AddInParameter("@Inputer", DbType.String, publicInformationInfo.Inputer);
            parameters.AddInParameter("@UpdateTime", DbType.DateTime, publicInformationInfo.UpdateTime);
            return parameters;
        }


        /// <summary>
        /// 转换一个公共信息
        /// </summary>
        /// <param name="rdr">包含公共信息的NullableDataReader</param>
        /// <returns></returns>
        private static PublicInformationInfo PublicInformationFromrdr(NullableDataReader rdr)
        {

            // Reads the same 17 columns by name that GetParameters writes, so every query that
            // uses this mapper must select all of them, as the SELECT * and P.* queries do.
            PublicInformationInfo item = new PublicInformationInfo();
            item.Id = rdr.GetInt32("Id");
            item.DepartmentId = rdr.GetInt32("DepartmentId");
            item.PublicCatalogId = rdr.GetInt32("PublicCatalogId");
            item.ThemeId = rdr.GetInt32("ThemeId");
            item.IndexNumber = rdr.GetString("IndexNumber");
            item.Title = rdr.GetString("Title");
            item.Keyword = rdr.GetString("Keyword");
            item.DocumentNumber = rdr.GetString("DocumentNumber");
            item.Abstract = rdr.GetString("Abstract");
            item.InputTime = rdr.GetDateTime("InputTime");
            item.PublicTime = rdr.GetDateTime("PublicTime");
            item.Content = rdr.GetString("Content");
            item.PublicType = rdr.GetInt32("PublicType");
            // IsExpired is read as a Boolean, matching how GetParameters binds it.
            item.IsExpired = rdr.GetBoolean("IsExpired");
            item.Status = rdr.GetInt32("Status");
            item.Inputer = rdr.GetString("Inputer");
            item.UpdateTime = rdr.GetDateTime("UpdateTime");

            return item;
        }
        #endregion
    }
}
