/*
 * Reads and writes CRM reminder rows in PE_RemindItem on SQL Server. Add and Update share one
 * parameter builder. Add takes the next key from the current maximum under a static lock before
 * inserting. Both list overloads build a filtered SELECT joined to PE_Client and pass it to the
 * PR_CommonPage procedure with a page number. They map rows through one reader helper and keep the
 * returned total on the instance, so GetTotal is meaningful only after a list call on the same
 * object.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.SiteFactory.IDal;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using System.Data;
using System.Data.Common;
using System.Text;

namespace DradeZo.SiteFactory.SqlServerDal.Crm
{
    /// <summary>
    /// 提醒事项SQL Server数据访问类
    /// </summary>
    public class RemindItem : IRemindItem
    {      
        private int m_Total;
        /// <summary>
        /// Static, so it is shared by every RemindItem instance in the process; Add holds it while
        /// reading the maximum key and inserting, so two concurrent adds here cannot both compute
        /// the same next RemindId.
        /// </summary>
        private static readonly object s_AddLock = new object();

        /// <summary>
        /// 构造函数
        /// </summary>
        public RemindItem()
        {
        }

        #region 写入数据===================================================

        /// <summary>
        /// 添加记录
        /// </summary>
        /// <param name="info">提醒事项实体</param>
        /// <returns>是否添加成功</returns>
        public bool Add(RemindItemInfo info)
        {
            string strSql = @"INSERT INTO [PE_RemindItem](RemindId,Creater,CreateTime,RemindTime,RemindContent,CorrelativeClient,CorrelativeContacter,RemindByTips,RemindByEmail,RemindBySms,Status,RelationType)
                            VALUES(@RemindId,@Creater,@CreateTime,@RemindTime,@RemindContent,@CorrelativeClient,@CorrelativeContacter,@RemindByTips,@RemindByEmail,@RemindBySms,@Status,@RelationType)";
            lock (s_AddLock)
            {
                // The new key is written back into the caller's object, so after Add returns
                // info.RemindId holds the id used; e.g. with a current maximum of 57 the row is
                // inserted as 58. This must come before GetParameters, which reads RemindId.
                info.RemindId = GetMaxId() + 1;//主键赋值操作            
                Parameters paras = GetParameters(info);            
                // Returns DBHelper's success flag for the insert; the lock is released when
                // control leaves the block, whether by return or by exception.
                return DBHelper.ExecuteSql(strSql, paras);
            }
        }

        /// <summary>
        /// 更新记录
        /// </summary>
        /// <returns>是否更新成功</returns>
        public bool Update(RemindItemInfo info)
        {
            // Rewrites every column except the key from the entity, so fields the caller left at
            // defaults overwrite the stored values; RemindId selects the row.
            string strSql = @"UPDATE PE_RemindItem set Creater=@Creater
                              ,RelationType=@RelationType
	                          ,CreateTime=@CreateTime
                              ,[RemindTime] = @RemindTime
                              ,[RemindContent] = @RemindContent
                              ,[CorrelativeClient] = @CorrelativeClient
                              ,[CorrelativeContacter] = @CorrelativeContacter
                              ,[RemindByTips] = @RemindByTips
                              ,[RemindByEmail] = @RemindByEmail
                              ,[RemindBySms] = @RemindBySms
                              ,[Status] = @Status
                         WHERE RemindId =@RemindId";
            // Uses the same builder as Add, which also supplies @RemindId for the WHERE clause.
            Parameters paras = GetParameters(info);            
            return DBHelper.ExecuteSql(strSql, paras);
        }

        /// <summary>
        /// 批量删除记录
        /// </summary>
        /// <param name="remindId">提醒事项ID的逗号连接字符</param>
        /// <returns>是否删除成功</returns>
        public bool Delete(string remindId)
        {
            // The whole comma-joined id string goes to PR_Crm_RemindItem_Delete as one @condition
            // value rather than being split here.
            return DBHelper.ExecuteProc("PR_Crm_RemindItem_Delete", new Parameters("@condition", DbType.String, remindId));
        }

        #endregion
        /// <summary>
        /// 根据id返回实体
        /// </summary>
        /// <param name="remindId">数据编号</param>
        /// <returns>信息实体</returns>
        public RemindItemInfo GetInfoByRemindId(int remindId)
        {
            // The inner join means a reminder whose CorrelativeClient has no PE_Client row is not
            // found; the join also supplies ClientName, which RemindItemFromRdr reads.
            string strSql = @"SELECT R.*,C.ClientName 
                            FROM PE_RemindItem R INNER JOIN PE_Client C ON R.CorrelativeClient=C.ClientID
                            WHERE R.RemindId=@RemindId";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, new Parameters("@RemindId", DbType.Int32, remindId)))
            {
                if (rdr.Read())
                {
                    return RemindItemFromRdr(rdr);
                }
                // When no row matches, returns an entity built with the true flag instead of null,
                // so callers test that object rather than checking for null.
                return new RemindItemInfo(true);                
            }
        }

        /// <summary>
        /// 分页返回提醒事项列表
        /// </summary>
        /// <param name="startRowIndex">起始行</param>
        /// <param name="maximumRows">每页记录数，0返回全部记录</param>
        /// <param name="searchType">查询类型</param>
        /// <param name="keyword">关键字</param>
        /// <param name="FieldValue">自定义字段的值</param>
        /// <param name="Field">自定义字段</param>
        /// <returns>提醒事项列表</returns>
        public IList<RemindItemInfo> GetInfoList(int startRowIndex, int maximumRows, int searchType, string keyword, string FieldValue, string Field)
        {
            // searchType picks which conditions are appended to the base query. Keyword is either
            // the value to match or, for several types, only a status flag of "1" or "0".
            Database database = DatabaseFactory.CreateDatabase();
            // WHERE 1=1 lets every filter below start with AND, whichever ones are added.
            StringBuilder strSql = new StringBuilder(@"SELECT R.*,C.ClientName FROM PE_RemindItem R INNER JOIN PE_Client C ON R.CorrelativeClient=C.ClientID WHERE 1=1 ");

            keyword = DBHelper.FilterBadChar(keyword);
            // An empty keyword after filtering skips the whole switch, so no filter is applied at
            // all, even for the types that restrict to the logged-in user.
            if (!string.IsNullOrEmpty(keyword))
            {
                // The creator filter for types 0, 7, 8 and 9 comes from the current admin, not
                // from keyword.
                string adminName = PEContext.Current.Admin.AdminName;
                switch (searchType)
                {
                    case 1://按客户名称
                        strSql.Append(" AND C.ClientName='").Append(DBHelper.FilterBadChar(keyword)).Append("'");
                        break;
                    case 2://我的超时提醒
                        // Overdue reminders of the creator named by keyword: unfinished (Status 0)
                        // with RemindTime at least five minute boundaries in the past; e.g. a
                        // RemindTime of 10:00 matches from 10:05 on.
                        strSql.Append(" AND R.Creater='").Append(keyword).Append("' AND R.Status=0 AND DATEDIFF(n,R.RemindTime,GETDATE()) >= 5");
                        break;
                    case 3://我的超时Tips
                        // Same as type 2, but only for reminders with tip notification switched
                        // on.
                        strSql.Append(" AND R.RemindByTips=1 AND R.Creater='").Append(keyword).Append("' AND R.Status=0 AND DATEDIFF(n,R.RemindTime,GETDATE()) >= 5");
                        break;
                    case 4://最近10天将过去的                        
                        // Here keyword only adds a Status filter when it is exactly "1" or "0";
                        // any other value leaves the time window as the only condition.
                        if (keyword == "1" || keyword == "0")
                        {
                            strSql.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        // The window runs from now up to, but not including, the same moment ten
                        // days ahead. Both bounds are formatted with the current culture's
                        // DateTime.ToString and embedded as string literals for SQL Server to
                        // parse.
                        strSql.Append(" AND R.RemindTime<'" + DateTime.Now.AddDays(10).ToString() + "' AND R.RemindTime >='" + DateTime.Now.ToString() + "'");
                        break;
                    case 5://最近1个月将过去的                        
                        if (keyword == "1" || keyword == "0")
                        {
                            strSql.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        // Same as type 4, with a one-month upper bound from AddMonths.
                        strSql.Append(" AND R.RemindTime<'" + DateTime.Now.AddMonths(1).ToString() + "' AND R.RemindTime>='" + DateTime.Now.ToString() + "'");
                        break;
                    case 6://相关客户                        
                        // Keyword is treated as a client id through DBHelper.ToNumber.
                        strSql.Append(" AND R.CorrelativeClient= " + DBHelper.ToNumber(keyword));
                        break;
                    case 7://当前登录用户的
                        if (keyword == "1" || keyword == "0")
                        {
                            strSql.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        strSql.Append(" AND Creater='" + adminName + "'");
                        break;
                    case 8://当前登录用户的最近10天将过去的
                        if (keyword == "1" || keyword == "0")
                        {
                            strSql.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        strSql.Append(" AND Creater='" + adminName + "'");
                        strSql.Append(" AND R.RemindTime<'" + DateTime.Now.AddDays(10).ToString() + "' AND R.RemindTime >='" + DateTime.Now.ToString() + "'");
                        break;
                    case 9://当前登录用户的最近1个月将过去的
                        if (keyword == "1" || keyword == "0")
                        {
                            strSql.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        strSql.Append(" AND Creater='" + adminName + "'");
                        strSql.Append(" AND R.RemindTime<'" + DateTime.Now.AddMonths(1).ToString() + "' AND R.RemindTime>='" + DateTime.Now.ToString() + "'");
                        break;
                    case 10://没做将要过期
                        // Unfinished reminders of the creator in keyword whose RemindTime is less
                        // than seven day boundaries ahead, including any already past. Six days
                        // ahead gives DATEDIFF -6 and matches; seven days ahead gives -7 and does
                        // not.
                        strSql.Append(" AND R.Creater='").Append(keyword).Append("' AND R.Status=0 AND DATEDIFF(d,R.RemindTime,GETDATE()) > -7");
                        break;
                    case 100: //按照自定义字段查询
                        if (!string.IsNullOrEmpty(keyword))
                        {
                            // Field names the column to search and FieldValue supplies the value;
                            // a Field not listed here adds no condition.
                            switch (Field)
                            {
                                case "ClientID":
                                    strSql.Append(" AND C.ClientID = " + DBHelper.ToNumber(FieldValue));
                                    break;
                                case "ClientName":
                                    strSql.Append(" AND C.ClientName LIKE '%" + DBHelper.FilterBadChar(FieldValue) + "%' ");
                                    break;
                                case "ContacterID":
                                    strSql.Append(" AND R.CorrelativeContacter ='" + DBHelper.FilterBadChar(FieldValue) + "'");
                                    break;
                                case "Inputer":
                                    strSql.Append(" AND R.Creater LIKE '%" + DBHelper.FilterBadChar(FieldValue) + "%'");
                                    break;
                                case "RelationTime":
                                    // A day difference of 0 keeps reminders on the same calendar
                                    // day as the date parsed from FieldValue, whatever their time
                                    // of day.
                                    strSql.Append(" AND DATEDIFF(dd, R.RemindTime, '" + DataConverter.CDate(FieldValue).ToShortDateString() + "') = 0 ");
                                    break;
                            }
                        }
                        // Type 100 also accepts a status flag in keyword, added after the field
                        // condition.
                        if (keyword == "1" || keyword == "0")
                        {
                            strSql.Append(" AND R.STATUS='" + keyword + "'");
                        }                        
                        break;
                    case 0://当前登录用户的
                        if (keyword == "1" || keyword == "0")
                        {
                            strSql.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        strSql.Append(" AND Creater='" + adminName + "'");
                        break;
                    // Any other searchType, including negative ones, only filters by status when
                    // keyword is "1" or "0".
                    default:
                        if (keyword == "1" || keyword == "0")
                        {
                            strSql.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        break;
                }
            }
            // The ORDER BY is part of the SQL text handed to PR_CommonPage.
            strSql.Append(" ORDER BY R.RemindTime DESC");
            IList<RemindItemInfo> data = new List<RemindItemInfo>();


            DbCommand dbCommand = database.GetStoredProcCommand("PR_CommonPage");

            // A page size of 0 means all rows; replacing it with int.MaxValue also keeps the
            // division below from dividing by zero.
            if (maximumRows == 0)
            {
                maximumRows = int.MaxValue;
            }

            // Converts a row offset to a 1-based page number. A start of 40 with 20 per page gives
            // page 3, and so does 45, since integer division rounds down. With the int.MaxValue
            // size, any smaller start gives page 1.
            int currentPage = startRowIndex / maximumRows + 1;
            database.AddInParameter(dbCommand, "@StrSql", DbType.String, strSql.ToString());
            database.AddInParameter(dbCommand, "@CurrentPage", DbType.Int32, currentPage);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maximumRows);
            // The procedure fills this with the total matching row count; the 0 here is the output
            // parameter's declared size argument.
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    data.Add(RemindItemFromRdr(rdr));
                }

                // If the procedure returns a second result set, its rows are appended to the same
                // list with the same column mapping.
                if (rdr.NextResult())
                {
                    while (rdr.Read())
                    {
                        data.Add(RemindItemFromRdr(rdr));
                    }
                }
            }

            // Read after the using block, because an output parameter's value is only available
            // once the data reader has been closed.
            m_Total = (int)database.GetParameterValue(dbCommand, "@Total");
            return data;

        }

        /// <summary>
        /// 分页返回提醒事项列表
        /// </summary>
        /// <param name="startRowIndex">起始行</param>
        /// <param name="maximumRows">每页记录数，0返回全部记录</param>
        /// <param name="searchType">查询类型</param>
        /// <param name="keyword">关键字</param>
        /// <returns>提醒事项列表</returns>
        public IList<RemindItemInfo> GetInfoList(int startRowIndex, int maximumRows, int searchType, string keyword)
        {
            // Same query building and paging as the overload above, without the custom-field
            // search, so a searchType of 100 falls to the default case and filters only by status.
            Database database = DatabaseFactory.CreateDatabase();
            StringBuilder strSql = new StringBuilder(@"SELECT R.*,C.ClientName FROM PE_RemindItem R INNER JOIN PE_Client C ON R.CorrelativeClient=C.ClientID WHERE 1=1 ");

            keyword = DBHelper.FilterBadChar(keyword);
            if (!string.IsNullOrEmpty(keyword))
            {
                string adminName = PEContext.Current.Admin.AdminName;
                switch (searchType)
                {
                    case 1://按客户名称
                        strSql.Append(" AND C.ClientName='").Append(DBHelper.FilterBadChar(keyword)).Append("'");
                        break;
                    case 2://我的超时提醒
                        strSql.Append(" AND R.Creater='").Append(keyword).Append("' AND R.Status=0 AND DATEDIFF(n,R.RemindTime,GETDATE()) >= 5");
                        break;
                    case 3://我的超时Tips
                        strSql.Append(" AND R.RemindByTips=1 AND R.Creater='").Append(keyword).Append("' AND R.Status=0 AND DATEDIFF(n,R.RemindTime,GETDATE()) >= 5");
                        break;
                    case 4://最近10天将过去的                        
                        if (keyword == "1" || keyword == "0")
                        {
                            strSql.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        strSql.Append(" AND R.RemindTime<'" + DateTime.Now.AddDays(10).ToString() + "' AND R.RemindTime >='" + DateTime.Now.ToString() + "'");
                        break;
                    case 5://最近1个月将过去的                        
                        if (keyword == "1" || keyword == "0")
                        {
                            strSql.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        strSql.Append(" AND R.RemindTime<'" + DateTime.Now.AddMonths(1).ToString() + "' AND R.RemindTime>='" + DateTime.Now.ToString() + "'");
                        break;
                    case 6://相关客户                        
                        strSql.Append(" AND R.CorrelativeClient= " + DBHelper.ToNumber(keyword));
                        break;
                    case 7://当前登录用户的
                        if (keyword == "1" || keyword == "0")
                        {
                            strSql.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        strSql.Append(" AND Creater='" + adminName + "'");
                        break;
                    case 8://当前登录用户的最近10天将过去的
                        if (keyword == "1" || keyword == "0")
                        {
                            strSql.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        strSql.Append(" AND Creater='" + adminName + "'");
                        strSql.Append(" AND R.RemindTime<'" + DateTime.Now.AddDays(10).ToString() + "' AND R.RemindTime >='" + DateTime.Now.ToString() + "'");
                        break;
                    case 9://当前登录用户的最近1个月将过去的
                        if (keyword == "1" || keyword == "0")
                        {
                            strSql.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        strSql.Append(" AND Creater='" + adminName + "'");
                        strSql.Append(" AND R.RemindTime<'" + DateTime.Now.AddMonths(1).ToString() + "' AND R.RemindTime>='" + DateTime.Now.ToString() + "'");
                        break;
                    case 10://没做将要过期
                        strSql.Append(" AND R.Creater='").Append(keyword).Append("' AND R.Status=0 AND DATEDIFF(d,R.RemindTime,GETDATE()) > -7");
                        break;
                    case 0://当前登录用户的
                        if (keyword == "1" || keyword == "0")
                        {
                            strSql.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        strSql.Append(" AND Creater='" + adminName + "'");
                        break;
                    default:
                        if (keyword == "1" || keyword == "0")
                        {
                            strSql.Append(" AND R.STATUS='" + keyword + "'");
                        }
                        break;
                }
            }
            strSql.Append(" ORDER BY R.RemindTime DESC");
            IList<RemindItemInfo> data = new List<RemindItemInfo>();


            DbCommand dbCommand = database.GetStoredProcCommand("PR_CommonPage");

            if (maximumRows == 0)
            {
                maximumRows = int.MaxValue;
            }

            // Page number derived as in the other overload, e.g. a start of 0 gives page 1.
            int currentPage = startRowIndex / maximumRows + 1;
            database.AddInParameter(dbCommand, "@StrSql", DbType.String, strSql.ToString());
            database.AddInParameter(dbCommand, "@CurrentPage", DbType.Int32, currentPage);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maximumRows);
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    data.Add(RemindItemFromRdr(rdr));
                }

                if (rdr.NextResult())
                {
                    while (rdr.Read())
                    {
                        data.Add(RemindItemFromRdr(rdr));
                    }
                }
            }

            // Overwrites the total left by any earlier list call on this instance.
            m_Total = (int)database.GetParameterValue(dbCommand, "@Total");
            return data;

        }

        /// <summary>
        /// 获得数据总数
        /// </summary>
        /// <returns>数据总数</returns>
        public int GetTotal()
        {
            // Reflects only the most recent GetInfoList call on this object; a fresh instance
            // returns 0.
            return m_Total;
        }

        /// <summary>
        /// 获得最大的提醒事项ID
        /// </summary>
        /// <returns>最大ID</returns>
        public int GetMaxId()
        {
            // Largest existing RemindId as reported by DBHelper.GetMaxId; Add adds 1 to it inside
            // the lock.
            return DBHelper.GetMaxId("PE_RemindItem", "RemindId");
        }



        /// <summary>
        /// 数据提醒列表
        /// </summary>
        /// <param name="condition">附加条件</param>
        /// <returns>提醒事项数据表</returns>
        public DataTable GetRemindList(string condition)
        {
            // condition is appended verbatim after WHERE 1=1, so it must begin with AND, or be
            // empty to return every row.
            string sql = "select * from pe_remindItem where 1=1 " + condition;

            // Returns the first table of the data set; no join is made, so there is no ClientName
            // column.
            return DBHelper.ExecuteDataSet(CommandType.Text, sql, null).Tables[0];
        }

        /// <summary>
        /// 设置提醒状态
        /// </summary>
        /// <param name="remindId">提醒事项ID</param>
        /// <param name="value">状态</param>
        public void SetStatus(int remindId, bool value)
        {
            // Changes only the Status column of one reminder; no affected-row count is returned to
            // the caller.
            Parameters paras = new Parameters();
            paras.AddInParameter("@RemindId", DbType.Int32, remindId);
            paras.AddInParameter("Status", DbType.Boolean, value);
            DBHelper.ExecuteNonQuerySql("UPDATE PE_RemindItem SET Status=@Status WHERE RemindId=@RemindId", paras);
        }

        /// <summary>
        /// 根据时间获取提醒事项
        /// </summary>
        /// <param name="time">时间</param>
        /// <returns>提醒事项数据集</returns>
        public DataSet GetInfoList(int time)
        {
            Database database = DatabaseFactory.CreateDatabase();
            Parameters paras = new Parameters("time", DbType.Int32, time);
            // Returns the procedure's whole DataSet for the given time value; nothing here
            // interprets its tables.
            return DBHelper.ExecuteDataSetProc("PR_Crm_RemindItem_GetInfoByTime", paras);
        }

        #region Private Methods
        private static Parameters GetParameters(RemindItemInfo info)
        {
            Parameters paras = new Parameters();

            paras.AddInParameter("@RemindId", DbType.Int32, info.RemindId);
            paras.AddInParameter("@Creater", DbType.String, info.Creater);
            paras.AddInParameter("@CreateTime", DbType.DateTime, info.CreateTime);
            paras.AddInParameter("@RemindTime", DbType.DateTime, info.RemindTime);
            paras.AddInParameter("@CorrelativeClient", DbType.Int32, info.CorrelativeClient);
            paras.AddInParameter("@CorrelativeContacter", DbType.String, info.CorrelativeContacter);
            paras.AddInParameter("@RemindContent", DbType.String, info.RemindContent);
            paras.AddInParameter("@RemindByTips", DbType.Boolean, info.RemindByTips);
            paras.AddInParameter("@RemindBySms", DbType.Boolean, info.RemindBySms);
            paras.AddInParameter("@RemindByEmail", DbType.Boolean, info.RemindByEmail);
            paras.AddInParameter("@Status", DbType.Boolean, info.Status);
            paras.AddInParameter("@RelationType", DbType.String, info.RelationType);
            return paras;
        }

        /// <summary>
        /// Maps the current row to a new entity by column name. ClientName comes from the PE_Client
        /// join, so every query whose rows reach this helper selects C.ClientName.
        /// </summary>
        private static RemindItemInfo RemindItemFromRdr(NullableDataReader rdr)
        {
            RemindItemInfo info = new RemindItemInfo();

            info.RemindId = rdr.GetInt32("RemindId");
            info.Creater = rdr.GetString("Creater");
            info.CreateTime = rdr.GetDateTime("CreateTime");
            info.RemindTime = rdr.GetDateTime("RemindTime");
            info.CorrelativeClient = rdr.GetInt32("CorrelativeClient");
            info.CorrelativeContacter = rdr.GetString("CorrelativeContacter");
            info.ClientName = rdr.GetString("ClientName");
            info.RemindContent = rdr.GetString("RemindContent");
            info.RemindByTips = rdr.GetBoolean("RemindByTips");
            info.RemindBySms = rdr.GetBoolean("RemindBySms");
            info.RemindByEmail = rdr.GetBoolean("RemindByEmail");
            info.Status = rdr.GetBoolean("Status");
            info.RelationType = rdr.GetString("RelationType");
            return info;
        }
        #endregion
    }
}
