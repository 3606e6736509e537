/*
 * Reads and writes work reports in PE_Work. Each report has a row in its own custom form table,
 * named by FormTable and keyed by ID equal to WorkID, and a set of next-step roles in
 * PE_WorkNextProcessRoles. Most statements run through DBHelper with Parameters. GetWorkList
 * instead calls a paging stored procedure and keeps the total row count in m_TotalOfWorkInfo, so
 * GetTotalOfWorkInfo is only meaningful after GetWorkList has run on the same instance. Add and
 * Update write PE_Work first and touch the form table only when that write succeeds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Work;
using DradeZo.SiteFactory.Model.Work;
using DradeZo.SiteFactory.SqlServerDal.Category;


namespace DradeZo.SiteFactory.SqlServerDal.Work
{

    public class WorkManage : IWorkManage
    {
        #region IWorkManage 成员

        /// <summary>
        /// Total from the most recent GetWorkList call on this instance; it is 0 until the first
        /// call.
        /// </summary>
        private int m_TotalOfWorkInfo;


        public WorkInfo GetWorkInfoById(int workId)
        {
            string sql = "SELECT * FROM PE_Work WHERE WorkID=@WorkID";
            Parameters parms = new Parameters();
            parms.AddInParameter("@WorkID", DbType.Int32, workId);

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, parms))
            {
                if (rdr.Read())
                {
                    // Only the first matching row is mapped.
                    return WorkInfoFromDataReader(rdr);
                }
            }

            // When no row matches, a WorkInfo made with the true constructor argument is returned
            // instead of null.
            return new WorkInfo(true);
        }


        /// <summary>
        /// 更新工作报告的下一步操作角色
        /// </summary>
        /// <param name="workId"></param>
        /// <param name="workFlowId"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public bool UpdateWorkNextProcessRoles(int workId, int workFlowId, int status)
        {
            // Existing role rows are cleared first, so the table afterwards lists only roles for
            // the given status and not a mix with earlier ones.
            string sql = "DELETE FROM PE_WorkNextProcessRoles WHERE WorkID=@WorkID";
            Parameters parms = new Parameters();
            parms.AddInParameter("@WorkID", DbType.Int32, workId);
            DBHelper.ExecuteNonQuerySql(sql, parms);

            sql = "SELECT ProcessID FROM PE_ProcessStatusCode WHERE FlowID=@FlowID AND StatusCode=@StatusCode";
            parms = new Parameters();
            parms.AddInParameter("@FlowID", DbType.Int32, workFlowId);
            parms.AddInParameter("@StatusCode", DbType.Int32, status);

            // Collects every ProcessID whose status code matches into a comma list, for example
            // "3,7", for the IN clause below.
            StringBuilder ids = new StringBuilder();

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, parms))
            {
                while (rdr.Read())
                {
                    if (ids.Length > 0)
                    {
                        ids.Append(",");
                    }
                    ids.Append(rdr.GetInt32("ProcessID"));
                }
            }

            // When no process matches, the work is left with no next-step roles.
            if (ids.Length > 0)
            {
                List<int> roleIds = new List<int>();

                sql = "SELECT RoleID FROM PE_Process_Roles WHERE FlowID=" + workFlowId + " AND ProcessID IN (" + ids + ")";

                using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql))
                {
                    while (rdr.Read())
                    {
                        int processRoleId = rdr.GetInt32("RoleID");
                        // A role may be attached to several of the processes, so duplicates are
                        // skipped to insert each role once per work.
                        if (!roleIds.Contains(processRoleId))
                        {
                            roleIds.Add(rdr.GetInt32("RoleID"));
                        }
                    }
                }

                if (roleIds.Count > 0)
                {
                    foreach (int roleId in roleIds)
                    {
                        sql = "INSERT INTO PE_WorkNextProcessRoles(WorkID,RoleID) VALUES(" + workId + "," + roleId + ")";

                        DBHelper.ExecuteNonQuerySql(sql);
                    }
                }
            }

            // Returns true once it reaches the end, whether or not any role was found.
            return true;
        }


        public bool Delete(int workId, string formTableName)
        {
            string sql = "DELETE FROM PE_Work WHERE WorkID=@WorkID";
            Parameters parms = new Parameters();
            parms.AddInParameter("@WorkID", DbType.Int32, workId);

            // If the PE_Work delete reports failure, the form table is not touched.
            if (!DBHelper.ExecuteSql(sql, parms))
            {
                return false;
            }

            // A table name cannot be a SQL parameter, so it is put through DBHelper.FilterBadChar
            // and concatenated, while the ID stays a parameter.
            sql = "DELETE FROM " + DBHelper.FilterBadChar(formTableName) + " WHERE ID=@ID";
            parms = new Parameters();
            parms.AddInParameter("@ID", DbType.Int32, workId);

            return DBHelper.ExecuteSql(sql, parms);
        }

        public bool UpdateByCategoryId(int categoryId, int status)
        {
            // Sets the same status on every work in the category, not on a single work.
            string sql = "UPDATE PE_Work SET Status=@Status WHERE WorkCategoryID=@WorkCategoryID ";
            Parameters parms = new Parameters();
            parms.AddInParameter("@WorkCategoryID", DbType.Int32, categoryId);
            parms.AddInParameter("@Status", DbType.Int32, status);

            return DBHelper.ExecuteSql(sql, parms);
        }

        public bool Update(WorkInfo workInfo, DataTable customFormData)
        {
            string sql = @"UPDATE PE_Work SET WorkName=@WorkName,WorkCategoryID=@WorkCategoryID,UserName=@UserName,IP=@IP,InputTime=@InputTime
                ,FormID=@FormID,FormTable=@FormTable,FlowID=@FlowID,Status=@Status WHERE WorkID=@WorkID";

            Parameters parms = new Parameters();

            parms.AddInParameter("@WorkID", DbType.Int32, workInfo.WorkId);
            parms.AddInParameter("@WorkName", DbType.String, workInfo.WorkName);
            parms.AddInParameter("@WorkCategoryID", DbType.Int32, workInfo.WorkCategoryId);
            parms.AddInParameter("@UserName", DbType.String, workInfo.UserName);
            parms.AddInParameter("@IP", DbType.String, workInfo.IP);
            parms.AddInParameter("@InputTime", DbType.DateTime, workInfo.InputTime);
            parms.AddInParameter("@FormID", DbType.Int32, workInfo.FormId);
            parms.AddInParameter("@FormTable", DbType.String, workInfo.FormTable);
            parms.AddInParameter("@FlowID", DbType.String, workInfo.FlowId);
            parms.AddInParameter("@Status", DbType.Int32, workInfo.Status);


            // The custom form row is written only after the main row is saved. Its result does not
            // affect the return value, which reflects only the PE_Work update.
            if (DBHelper.ExecuteSql(sql, parms))
            {
                // With no custom field rows there is nothing to update, so only PE_Work changes.
                if (customFormData.Rows.Count > 0)
                {
                    // The condition ID=WorkID ties the form row to this work.
                    sql = Contents.Query.GetUpdataSql(workInfo.FormTable, customFormData, "", "ID=" + workInfo.WorkId);
                    parms = Contents.Query.GetParameters(customFormData, "");
                    DBHelper.ExecuteSql(sql, parms);
                }

                return true;
            }

            return false;
        }

        public bool UpdateStatus(int workId, int status)
        {
            string sql = "UPDATE PE_Work SET Status=@Status WHERE WorkID=@WorkID";
            Parameters parms = new Parameters();
            parms.AddInParameter("@WorkID", DbType.Int32, workId);
            parms.AddInParameter("@Status", DbType.Int32, status);

            return DBHelper.ExecuteSql(sql, parms);
        }


        public DataTable GetCustomFormData(string customFormTableName, int id)
        {
            string sql = "SELECT * FROM " + DBHelper.FilterBadChar(customFormTableName) + " WHERE ID=@ID";
            Parameters parms = new Parameters();
            parms.AddInParameter("@ID", DbType.Int32, id);

            // Returns the first result table; it has zero rows when no record has that ID.
            return DBHelper.ExecuteDataSetSql(sql, parms).Tables[0];
        }

        /// <summary>
        /// 获得工作报告列表
        /// </summary>
        /// <param name="startRowIndexId">开始索引</param>
        /// <param name="maxNumberRows">返回数目</param>
        /// <param name="workCategoryId">分类ID</param>
        /// <param name="sortType">排序方式</param>
        /// <param name="status">状态</param>
        /// <param name="roleIds">登录的角色ID合集</param>
        /// <param name="searchField">搜索字段</param>
        /// <param name="keyword">搜索关键字</param>
        /// <returns>工作报告列表</returns>
        public IList<WorkInfo> GetWorkList(int startRowIndexId, int maxNumberRows, int workCategoryId, int sortType, int status, string roleIds, string searchField, string keyword)
        {
            List<WorkInfo> listWorkInfo = new List<WorkInfo>();

            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetListBySortColumn");

            // Each clause ends with " AND " so that clauses can be added in any combination; the
            // surplus is cut once at the end.
            StringBuilder strWhere = new StringBuilder();
            if (workCategoryId > 0)
            {
                strWhere.Append(" C.WorkCategoryID=" + workCategoryId + " AND ");
            }

            if (!string.IsNullOrEmpty(searchField) && !string.IsNullOrEmpty(keyword))
            {
                // Only WorkID and WorkName are searchable; any other field name adds no clause. A
                // WorkID keyword goes through DBHelper.ToNumber, and a name keyword has its quotes
                // doubled for LIKE.
                switch (searchField)
                {
                    case "WorkID":
                        strWhere.Append(" C.WorkID=" + DBHelper.ToNumber(keyword) + " AND ");
                        break;
                    case "WorkName":
                        strWhere.Append(" C.WorkName Like '%" + keyword.Replace("'", "''") + "%' AND ");
                        break;
                }

            }

            // Status values from -3 to 99 select that exact status. 100, 101 and 102 are handled
            // below as groups, and any other value adds no status filter.
            if (status < 100 && status > -4)
            {
                strWhere.Append(" C.Status = " + status + " AND ");
            }

            if (status == 100)  //待审核
            {
                strWhere.Append(" C.Status <= 99 AND C.Status >= 0 AND ");
            }

            if (status == 101)  //审核中 需要查询下一步角色ID
            {
                if (!string.IsNullOrEmpty(roleIds))
                {
                    // When roleIds are given, DBHelper.ToValidId filters them before they are put
                    // in the text, and only works whose next-step role is among them are kept.
                    // This depends on the NPR join chosen below.
                    strWhere.Append(" C.Status < 99 AND C.Status >= 0 AND NPR.RoleID IN(" + DBHelper.ToValidId(roleIds) + ") AND ");
                }
                else
                {
                    strWhere.Append(" C.Status < 99 AND C.Status >= 0 AND ");
                }

            }

            if (status == 102)  //待重审
            {
                strWhere.Append(" C.Status = 100 AND ");
            }


            // Removes the final "AND " from the text. For category 5 and status 0 the filter
            // becomes " C.WorkCategoryID=5 AND  C.Status = 0 ".
            if (strWhere.Length > 0)
            {
                strWhere.Remove(strWhere.Length - 4, 4);
            }


            string tableName = "PE_Work C";
            // The join is added only when the role clause above was written, because only that
            // clause refers to the NPR alias.
            if (status == 101 && !string.IsNullOrEmpty(roleIds))
            {
                tableName = "PE_Work C Left JOIN PE_WorkNextProcessRoles NPR ON C.WorkID=NPR.WorkID ";
            }

            string sortColumn = "C.WorkID";
            string sorts = "DESC";

            // -2 sorts by WorkID ascending, and any other value sorts descending.
            if (sortType == -2)
            {
                sorts = "ASC";
            }


            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@PrimaryColumn", DbType.String, "C.WorkID");
            db.AddInParameter(dbCommand, "@SortColumnDbType", DbType.String, "int");
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, sortColumn);
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, sorts);
            db.AddInParameter(dbCommand, "@TableName", DbType.String, tableName);
            db.AddInParameter(dbCommand, "@Filter", DbType.String, strWhere.ToString());
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);

            using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    listWorkInfo.Add(WorkInfoFromDataReader(rdr));
                }
            }

            // @Total is read only after the reader is disposed, because ADO.NET fills output
            // parameters only once the reader is closed.
            m_TotalOfWorkInfo = Convert.ToInt32(db.GetParameterValue(dbCommand, "@Total"));
            return listWorkInfo;
        }

        /// <summary>
        /// Maps one row to a WorkInfo by column name; callers must have a current row, so Read must
        /// have returned true.
        /// </summary>
        private WorkInfo WorkInfoFromDataReader(NullableDataReader rdr)
        {

            WorkInfo workInfo = new WorkInfo();

            workInfo.FlowId = rdr.GetString("FlowID");
            workInfo.FormId = rdr.GetInt32("FormID");
            workInfo.FormTable = rdr.GetString("FormTable");
            workInfo.InputTime = rdr.GetDateTime("InputTime");
            workInfo.IP = rdr.GetString("IP");
            workInfo.Status = rdr.GetInt32("status");
            workInfo.UserName = rdr.GetString("UserName");
            workInfo.WorkCategoryId = rdr.GetInt32("WorkCategoryID");
            workInfo.WorkId = rdr.GetInt32("WorkID");
            workInfo.WorkName = rdr.GetString("WorkName");

            return workInfo;
        }

        public bool Add(WorkInfo workInfo, DataTable customFormData)
        {
            // The new id is the largest existing WorkID plus one, so with a current maximum of 41
            // the work gets 42.
            workInfo.WorkId = DBHelper.GetMaxId("PE_Work", "WorkID") + 1;

            string sql = @"INSERT INTO PE_Work(WorkID,WorkName,WorkCategoryID,UserName,IP,InputTime,FormID,FormTable,FlowID,Status)
            VALUES(@WorkID,@WorkName,@WorkCategoryID,@UserName,@IP,@InputTime,@FormID,@FormTable,@FlowID,@Status)";

            Parameters parms = new Parameters();

            parms.AddInParameter("@WorkID", DbType.Int32, workInfo.WorkId);
            parms.AddInParameter("@WorkName", DbType.String, workInfo.WorkName);
            parms.AddInParameter("@WorkCategoryID", DbType.Int32, workInfo.WorkCategoryId);
            parms.AddInParameter("@UserName", DbType.String, workInfo.UserName);
            parms.AddInParameter("@IP", DbType.String, workInfo.IP);
            parms.AddInParameter("@InputTime", DbType.DateTime, workInfo.InputTime);
            parms.AddInParameter("@FormID", DbType.Int32, workInfo.FormId);
            parms.AddInParameter("@FormTable", DbType.String, workInfo.FormTable);
            parms.AddInParameter("@FlowID", DbType.String, workInfo.FlowId);
            parms.AddInParameter("@Status", DbType.Int32, workInfo.Status);

            if (DBHelper.ExecuteSql(sql, parms))
            {
                // Adds an ID field row with the new WorkId to the caller's table, changing that
                // table, so the form row shares the work's id. customFormData must already have
                // FieldName, FieldValue, FieldType and FieldLevel columns.
                DataRow dr = customFormData.NewRow();
                dr["FieldName"] = "ID";
                dr["FieldValue"] = workInfo.WorkId;
                dr["FieldType"] = Enumerations.FieldType.Number;
                dr["FieldLevel"] = 1;
                customFormData.Rows.Add(dr);

                sql = Contents.Query.GetInsertTableSql(workInfo.FormTable, customFormData, "");
                parms = Contents.Query.GetParameters(customFormData, "");
                // Returns true once the PE_Work insert succeeded; the outcome of the form insert
                // is not checked.
                DBHelper.ExecuteSql(sql, parms);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Gives the total saved by the last GetWorkList call, so that call must come first.
        /// </summary>
        public int GetTotalOfWorkInfo()
        {
            return m_TotalOfWorkInfo;
        }

        #endregion
    }
}
