/*
 * Stores and reads complaints, their categories and their replies in the tables PE_GV_Complaints,
 * PE_GV_ComplaintsClass and PE_GV_ComplaintsResults. Replies point to a complaint through CID, and
 * complaints point to their category through CType. Inserts choose a new key as the current
 * maximum plus one and write it back into the passed model. Single-row reads map columns by name
 * through NullableDataReader. Paged lists call the PR_Common_GetList stored procedure with a
 * filter string and keep its @Total output in instance fields, so a total is only meaningful after
 * the list call that sets it, on the same instance.
 */
using System;
using System.Collections.Generic;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.SiteFactory.Model.Government;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Common;
using System.Data;
using System.Data.Common;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
    /// <summary>
    /// 数据访问类:投诉
    /// </summary>
    public class Complaints : IComplaints
    {
        /// <summary>
        /// Row total from the most recent GetList, GetInfoList or GetSearchContentList call on this
        /// instance. All three calls overwrite it, so it holds the total of whichever ran last.
        /// </summary>
        private int m_TotalOfClass;
        /// <summary>
        /// Reply total from the most recent GetResultsList call. GetTotalOfresultsInfo returns it,
        /// and it stays 0 until GetResultsList has run.
        /// </summary>
        private int m_TotalOfInfoResults;

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(ComplaintsInfo complaintsinfo)
        {
            // The key is computed before the parameters are built, because GetParameters reads
            // complaintsinfo.CID. The caller's object therefore carries the new id after the call.
            Parameters parms = new Parameters();
            // If the current maximum CID is 41, the new complaint gets 42.
            complaintsinfo.CID = DBHelper.GetMaxId("PE_GV_Complaints", "CID") + 1;
            GetParameters(complaintsinfo, parms);

            // CAdminID is written as the literal 0, so a new complaint starts with no handling
            // admin. UpdateState can set an admin later. CAdminID is also the only column not
            // taken from GetParameters.
            return DBHelper.ExecuteSql("INSERT INTO [PE_GV_Complaints](CID, CNO, CName, CType, CDType, CContent, CContact, CTime, CIP, CState,CAdminID) VALUES (@CID, @CNO, @CName, @CType, @CDType, @CContent,@CContact, @CTime, @CIP, @CState,0)", parms);

        }

        /// <summary>
        /// 增加一条回复数据
        /// </summary>
        public bool AddResults(ComplaintsResultsInfo complaintsResultsInfo)
        {

            Parameters parms = new Parameters();

            // This uses the same max-plus-one scheme as Add, on the replies table. The RID is
            // stored back into complaintsResultsInfo so the caller can refer to the new reply.
            complaintsResultsInfo.RID = DBHelper.GetMaxId("PE_GV_ComplaintsResults", "RID") + 1;
            parms.AddInParameter("@RID", DbType.Int32, complaintsResultsInfo.RID);
            parms.AddInParameter("@CID", DbType.Int32, complaintsResultsInfo.CID);
            parms.AddInParameter("@RAdminID", DbType.Int32, complaintsResultsInfo.RAdminID);
            parms.AddInParameter("@RContent", DbType.String, complaintsResultsInfo.RContent);
            parms.AddInParameter("@RTime", DbType.DateTime, complaintsResultsInfo.RTime);
            // RState is bound as a string here, and GetState and GetResultsList read it back as a
            // string.
            parms.AddInParameter("@RState", DbType.String, complaintsResultsInfo.RState);

            return DBHelper.ExecuteSql("INSERT INTO [PE_GV_ComplaintsResults](RID, CID, RAdminID, RContent, RTime, RState) VALUES (@RID, @CID, @RAdminID, @RContent, @RTime, @RState)", parms);


        }

        /// <summary>
        /// Binds every complaint column except CAdminID. The parameter names must match the
        /// placeholders in Add's INSERT. CState is bound as a string even though
        /// ComplaintsInfoFromDataReader reads it back with GetInt32.
        /// </summary>
        private static void GetParameters(ComplaintsInfo complaintsinfo, Parameters parms)
        {

            parms.AddInParameter("@CID", DbType.Int32, complaintsinfo.CID);
            parms.AddInParameter("@CNO", DbType.String, complaintsinfo.CNO);
            parms.AddInParameter("@CName", DbType.String, complaintsinfo.CName);
            parms.AddInParameter("@CType", DbType.Int32, complaintsinfo.CType);
            parms.AddInParameter("@CDType", DbType.Int32, complaintsinfo.CDType);
            parms.AddInParameter("@CContent", DbType.String, complaintsinfo.CContent);
            parms.AddInParameter("@CContact", DbType.String, complaintsinfo.CContact);
            parms.AddInParameter("@CTime", DbType.DateTime, complaintsinfo.CTime);
            parms.AddInParameter("@CIP", DbType.String, complaintsinfo.CIP);
            parms.AddInParameter("@CState", DbType.String, complaintsinfo.CState);

        }

        /// <summary>
        /// 取得一条数据
        /// </summary>
        public ComplaintsInfo GetInfoByCNO(string CNO)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@CNO", DbType.String, CNO);
            ComplaintsInfo model = new ComplaintsInfo();
            // Only the first matching row is mapped. Any further rows with the same CNO are
            // ignored.
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_Complaints WHERE CNO = @CNO", parms))
            {
                if (reader.Read())
                {
                    model = ComplaintsInfoFromDataReader(reader);
                }
                else
                {
                    // When no row matches, the caller gets an object built with the true-argument
                    // constructor instead of null. Callers must tell the two cases apart through
                    // that object.
                    model = new ComplaintsInfo(true);

                }
            }
            return model;
        }

        /// <summary>
        /// 取得一条数据
        /// </summary>
        public ComplaintsInfo GetInfoByCID(int CID)
        {
            Parameters parms = new Parameters();
            // The integer CID is bound with DbType.String and compared with the CID column.
            parms.AddInParameter("@CID", DbType.String, CID);
            ComplaintsInfo model = new ComplaintsInfo();
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_Complaints WHERE CID = @CID", parms))
            {
                if (reader.Read())
                {
                    model = ComplaintsInfoFromDataReader(reader);
                }
                else
                {
                    // A missing complaint yields the true-argument ComplaintsInfo rather than
                    // null, the same as GetInfoByCNO.
                    model = new ComplaintsInfo(true);

                }
            }
            return model;

        }

        /// <summary>
        /// 返回一个实体类对象
        /// </summary>
        private static ComplaintsInfo ComplaintsInfoFromDataReader(NullableDataReader dr)
        {
            ComplaintsInfo complaintsinfo = new ComplaintsInfo();

            complaintsinfo.CID = dr.GetInt32("CID");
            complaintsinfo.CNO = dr.GetString("CNO");
            complaintsinfo.CName = dr.GetString("CName");
            complaintsinfo.CContent = dr.GetString("CContent");
            complaintsinfo.CContact = dr.GetString("CContact");
            complaintsinfo.CTime = dr.GetDateTime("CTime");
            complaintsinfo.CType = dr.GetInt32("CType");
            complaintsinfo.CDType = dr.GetInt32("CDType");
            complaintsinfo.CState = dr.GetInt32("CState");
            complaintsinfo.CIP = dr.GetString("CIP");
            complaintsinfo.CAdminID = dr.GetInt32("CAdminID");

            return complaintsinfo;
        }

        /// <summary>
        /// 取得某种类型的一条数据
        /// </summary>
        public ComplaintsClassInfo GetClassInfoByCID(int CID)
        {
            Parameters parms = new Parameters();
            // As in GetInfoByCID, the integer key is bound as a string.
            parms.AddInParameter("@CID", DbType.String, CID);
            ComplaintsClassInfo model = new ComplaintsClassInfo();
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_ComplaintsClass WHERE CID = @CID", parms))
            {
                if (reader.Read())
                {
                    // All three category columns are copied here. GetClassInfoByCDType and
                    // GetClassList copy only CID and CName.
                    model.CID = reader.GetInt32("CID");
                    model.CDType = reader.GetInt32("CDType");
                    model.CName = reader.GetString("CName");
                }
                else
                {
                    // When no category has this CID, the method returns ComplaintsClassInfo(true)
                    // instead of null.
                    model = new ComplaintsClassInfo(true);
                }
            }
            return model;
        }

        /// <summary>
        /// 根据信息类别取得一条数据
        /// </summary>
        public ComplaintsClassInfo GetClassInfoByCDType(int cdtype)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@CDType", DbType.String, cdtype);
            ComplaintsClassInfo model = new ComplaintsClassInfo();
            // Several categories can share one CDType. Only the first row the reader returns is
            // used, and the query sets no ORDER BY.
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_ComplaintsClass WHERE CDType = @CDType", parms))
            {
                if (reader.Read())
                {
                    // CDType is not copied from the row, so the model keeps whatever value its
                    // default constructor gives.
                    model.CID = reader.GetInt32("CID");
                    model.CName = reader.GetString("CName");
                }
                else
                {
                    model = new ComplaintsClassInfo(true);
                }
            }
            return model;
        }

        /// <summary>
        /// 增加一条数据类别
        /// </summary>
        public bool AddClass(ComplaintsClassInfo complaintsclassinfo)
        {

            Parameters parms = new Parameters();
            // The new category id is the maximum existing CID plus one. It is assigned to
            // complaintsclassinfo before binding, so the caller sees it afterwards.
            complaintsclassinfo.CID = DBHelper.GetMaxId("PE_GV_ComplaintsClass", "CID") + 1;
            parms.AddInParameter("@CID", DbType.Int32, complaintsclassinfo.CID);
            parms.AddInParameter("@CDType", DbType.Int32, complaintsclassinfo.CDType);
            parms.AddInParameter("@CName", DbType.String, complaintsclassinfo.CName);
            return DBHelper.ExecuteSql("INSERT INTO [PE_GV_ComplaintsClass](CID, CDType, CName) VALUES (@CID, @CDType, @CName)", parms);

        }


        /// <summary>
        /// 新增时取得新的ID
        /// </summary>
        /// <returns></returns>
        public int GetNewId()
        {
            // Reports the id that AddClass would currently assign. Nothing is inserted or
            // reserved, so AddClass recomputes its own id when it runs.
            return DBHelper.GetMaxId("PE_GV_ComplaintsClass", "CID") + 1;
        }


        /// <summary>
        /// 删除一条数据类别
        /// </summary>
        public bool DelClass(int CID)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@CID", DbType.Int32, CID);
            // Complaints in this category are deleted first, matched where their CType equals the
            // category's CID. The same parms object serves both statements, and only the second
            // statement's result is returned.
            DBHelper.ExecuteSql("DELETE FROM PE_GV_Complaints WHERE CType = @CID", parms);
            // Returns the outcome of the category delete alone. The complaint delete above may
            // affect zero rows without changing the result.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_ComplaintsClass WHERE CID = @CID", parms);

        }

        /// <summary>
        /// 删除一条投诉数据
        /// </summary>
        public bool DelInfo(int CID, int CDType)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@CID", DbType.Int32, CID);
            parms.AddInParameter("@CDType", DbType.Int32, CDType);
            // A row is deleted only when both CID and CDType match. A complaint id passed with the
            // wrong CDType deletes nothing.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_Complaints WHERE CID = @CID AND CDType=@CDType", parms);

        }

        /// <summary>
        /// Deletes several complaints at once. The CID string goes through DBHelper.ToValidId and
        /// its result is placed inside the IN list, while CDType is still bound as a parameter.
        /// </summary>
        public bool DelInfo(string CID, int CDType)
        {
            Parameters parms = new Parameters();
            CID = DBHelper.ToValidId(CID);
            parms.AddInParameter("@CDType", DbType.Int32, CDType);
            // The IN clause is built by string concatenation because a single parameter cannot
            // hold a list of values.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_Complaints WHERE CDType=@CDType AND CID IN(" + CID + ")",parms);

        }

        /// <summary>
        /// 刪除基类ID删除一条回复信息
        /// </summary>
        public bool DelInfoResults(int CID)
        {
            Parameters parms = new Parameters();

            parms.AddInParameter("@CID", DbType.Int32, CID);
            // Removes every reply of the complaint, not only one. Use DelInfoResultsByRID to
            // remove a single reply.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_ComplaintsResults WHERE CID = @CID", parms);

        }

        /// <summary>
        /// 刪除记录ID删除一条回复信息
        /// </summary>
        public bool DelInfoResultsByRID(int RID)
        {
            Parameters parms = new Parameters();

            parms.AddInParameter("@RID", DbType.Int32, RID);
            // Deletes at most one reply, since RID is the key that AddResults assigns.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_ComplaintsResults WHERE RID = @RID", parms);

        }

        /// <summary>
        /// 刪除基类ID删除一条回复信息
        /// </summary>
        public bool DelInfoResults(string CID)
        {
            // The id list passes through DBHelper.ToValidId and is placed into the IN clause, so
            // all replies of every listed complaint are removed. No parameters are bound.
            CID = DBHelper.ToValidId(CID);
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_ComplaintsResults WHERE CID IN (" + CID + ")");
        }

        /// <summary>
        /// 获取一条回复信息ID
        /// </summary>
        public ComplaintsResultsInfo GetResultsInfo(int RID)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@RID", DbType.Int32, RID);

            ComplaintsResultsInfo model = new ComplaintsResultsInfo();
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_ComplaintsResults WHERE RID= @RID", parms))
            {
                if (reader.Read())
                {
                    model.RID = reader.GetInt32("RID");
                    model.RAdminID = reader.GetInt32("RAdminID");
                    model.RContent = reader.GetString("RContent");
                    model.RState = reader.GetString("RState");
                    model.RTime = reader.GetDateTime("RTime");
                    model.CID = reader.GetInt32("CID");
                }
                else
                {
                    // When no reply has this RID, the method returns ComplaintsResultsInfo(true)
                    // instead of null.
                    model = new ComplaintsResultsInfo(true);

                }
            }
            return model;



        }

        /// <summary>
        /// 更新一条数据信息
        /// </summary>
        public bool UpdataClassByID(ComplaintsClassInfo classinfo)
        {
            Parameters parms = new Parameters();

            parms.AddInParameter("@CID", DbType.Int32, classinfo.CID);
            parms.AddInParameter("@CName", DbType.String, classinfo.CName);
            // Only CName changes. The category's CDType stays fixed after AddClass.
            return DBHelper.ExecuteSql("UPDATE PE_GV_ComplaintsClass SET CName = @CName WHERE CID = @CID", parms);

        }

        /// <summary>
        /// 更新一条回复数据信息
        /// </summary>
        /// <param name="resultsInfo"></param>
        /// <returns></returns>
        public bool UpdataResults(ComplaintsResultsInfo resultsInfo)
        {
            Parameters parms = new Parameters();

            parms.AddInParameter("@RID", DbType.Int32, resultsInfo.RID);
            parms.AddInParameter("@RState", DbType.String, resultsInfo.RState);
            parms.AddInParameter("@RContent", DbType.String, resultsInfo.RContent);

            // Only RState and RContent are updated. RTime, RAdminID and CID keep the values
            // written by AddResults.
            return DBHelper.ExecuteSql("UPDATE PE_GV_ComplaintsResults SET RState = @RState , RContent=@RContent WHERE RID = @RID", parms);

        }

        /// <summary>
        /// 取得类型列表
        /// </summary>
        public IList<ComplaintsClassInfo> GetClassList(int cdtype)
        {
            // This unpaged list returns every category of one CDType, filled with CID and CName
            // only. An unknown CDType yields an empty list, never null.
            Parameters parms = new Parameters();
            parms.AddInParameter("@CDType", DbType.Int32, cdtype);
            List<ComplaintsClassInfo> complaintsclassinfo = new List<ComplaintsClassInfo>();

            using (NullableDataReader reader = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_ComplaintsClass WHERE CDType = @CDType", parms))
            {
                while (reader.Read())
                {
                    ComplaintsClassInfo model = new ComplaintsClassInfo();
                    model.CID = reader.GetInt32("CID");
                    model.CName = reader.GetString("CName");
                    complaintsclassinfo.Add(model);
                }
            }
            return complaintsclassinfo;
        }

        /// <summary>
        /// 投诉建议类别分页
        /// </summary>
        public IList<ComplaintsClassInfo> GetList(int startRowIndexId, int maxNumberRows, int CDType)
        {
            // The list goes through PR_Common_GetList, with the table, columns, sort and filter
            // passed in as strings. Paging is applied inside that procedure.
            Database db = DatabaseFactory.CreateDatabase();
            IList<ComplaintsClassInfo> list = new List<ComplaintsClassInfo>();
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "CID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "ASC");
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_ComplaintsClass");
            // @Total is registered as an output parameter. Its value is read only after the reader
            // is disposed, because ADO.NET fills output parameters once the data reader is closed.
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            // The filter is text that the procedure applies. CDType is an int, so concatenating it
            // yields text such as "CDType=2".
            db.AddInParameter(dbCommand, "@Filter", DbType.String, "CDType=" + CDType);
            using (NullableDataReader dr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (dr.Read())
                {
                    ComplaintsClassInfo entity = new ComplaintsClassInfo();
                    entity.CID = dr.GetInt32("CID");
                    entity.CName = dr.GetString("CName");
                    list.Add(entity);
                }
            }
            // The total is stored in m_TotalOfClass instead of being returned, so a caller that
            // needs it must read it after this call.
            m_TotalOfClass = (int)db.GetParameterValue(dbCommand, "@Total");
            return list;

        }

        /// <summary>
        ///信息管理分页
        /// </summary>
        public IList<ComplaintsInfo> GetInfoList(int startRowIndexId, int maxNumberRows, int CDType)
        {
            // This is the same paging call as GetList, run against PE_GV_Complaints. Each row is
            // mapped through ComplaintsInfoFromDataReader into a full complaint.
            Database db = DatabaseFactory.CreateDatabase();
            IList<ComplaintsInfo> list = new List<ComplaintsInfo>();
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "CID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "ASC");
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_Complaints");
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@Filter", DbType.String, "CDType=" + CDType);
            using (NullableDataReader dr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (dr.Read())
                {
                    list.Add(ComplaintsInfoFromDataReader(dr));
                }
            }
            // This also writes m_TotalOfClass, so the total of complaints and the total of
            // categories share one field.
            m_TotalOfClass = (int)db.GetParameterValue(dbCommand, "@Total");
            return list;

        }

        /// <summary>
        /// 检测类别是否重复
        /// </summary>
        /// <param name="CName"></param>
        /// <param name="CDType"></param>
        /// <returns></returns>
        public bool CheckName(string CName, int CDType)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@CDType", DbType.Int32, CDType);
            parms.AddInParameter("@CName", DbType.String, CName);
            // The count covers category names within one CDType only. The same name under a
            // different CDType does not count as a duplicate. The method returns the result of
            // DBHelper.ExistsSql for this query.
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_GV_ComplaintsClass WHERE CName = @CName AND CDType=@CDType", parms);


        }

        /// <summary>
        /// 根据关键字取得-后台搜索
        /// </summary>
        public IList<ComplaintsInfo> GetSearchContentList(int startRowIndexId, int maxNumberRows, string sortType, int status, string searchType, string keyword, int CDType, int CType)
        {

            string strWhere = string.Empty;
            // Both inputs go through DataSecurity.FilterBadChar before any comparison. The
            // searchType checks below therefore see the filtered text.
            keyword = DataSecurity.FilterBadChar(keyword);
            searchType = DataSecurity.FilterBadChar(searchType);
            if (!string.IsNullOrEmpty(keyword))
            {
                // Only the four values "ID", "CNO", "CName" and "Content" add a keyword condition.
                // Any other searchType ignores the keyword entirely.
                if (searchType == "ID")
                {
                    // For ID searches the keyword is converted with DataConverter.CLng, so the
                    // condition holds a number rather than quoted text.
                    strWhere = "CID =" + DataConverter.CLng(keyword);
                }
                else if (searchType == "CNO")
                {
                    strWhere = "CNO='" + DBHelper.FilterBadChar(keyword) + "'";

                }
                else if (searchType == "CName")
                {
                    // Name and content searches match the keyword anywhere in the field through
                    // surrounding % wildcards. CNO needs an exact match.
                    strWhere = "CName LIKE '%" + DBHelper.FilterBadChar(keyword) + "%'";
                }
                else if (searchType == "Content")
                {
                    strWhere = "CContent LIKE '%" + DBHelper.FilterBadChar(keyword) + "%'";

                }
            }
            string filter = string.Empty;
            // Status -1 stands for any state and drops the CState condition. CType 0 stands for
            // any category. For example, CDType 1, status 0, CType 0 and no keyword give "CDType=1
            // and CState=0". Status -1 with CType 3 gives "CDType=1 and CType=3".
            filter = "CDType=" + CDType + " and CState=" + status;
            if (status == -1)
            {
                filter = "CDType=" + CDType;
            }
            if (CType != 0)
            {
                filter = filter + " and CType=" + CType;

            }
            if (!string.IsNullOrEmpty(strWhere))
            {
                filter = filter + " and " + strWhere;
            }
            // Any value other than exactly "ASC", including null or "asc", becomes "DESC". Only
            // these two strings ever reach @Sorts.
            if (sortType != "ASC")
            {
                sortType = "DESC";
            }
            else
            {
                sortType = "ASC";
            }
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            // Results are always ordered by CID. sortType chooses only the direction.
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "CID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, sortType);
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_Complaints");
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            IList<ComplaintsInfo> list = new List<ComplaintsInfo>();
            using (NullableDataReader dr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (dr.Read())
                {
                    list.Add(ComplaintsInfoFromDataReader(dr));
                }
            }
            // The search total also goes to m_TotalOfClass, overwriting any total from GetList or
            // GetInfoList.
            m_TotalOfClass = (int)db.GetParameterValue(dbCommand, "@Total");
            return list;

        }

        /// <summary>
        /// 根据入ID取得处理人ID
        /// </summary>
        public int GetOperatorID(int RID)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@RID", DbType.Int32, RID);
            int AdminID;
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql("SELECT RAdminID FROM PE_GV_ComplaintsResults WHERE RID= @RID", parms))
            {
                if (reader.Read())
                {
                    // Returns the RAdminID stored on the reply. When no reply has this RID, the
                    // method returns 0.
                    AdminID = reader.GetInt32("RAdminID");

                }
                else
                {
                    AdminID = 0;
                }
            }
            return AdminID;

        }

        /// <summary>
        /// 获取状态
        /// </summary>
        public string GetState(int cid, int num)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@CID", DbType.Int32, cid);
            string State = string.Empty;
            // Replies are taken newest first by descending RID, and at most two rows are read. num
            // chooses between them: num 2 returns the second-newest state, and any other value
            // returns the newest.
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql("SELECT TOP 2 RState FROM PE_GV_ComplaintsResults WHERE CID= @CID ORDER BY RID DESC", parms))
            {
                if (reader.Read())
                {

                    State = reader.GetString("RState");
                    // For example, replies with RID 5 (state "A") and RID 7 (state "B") give "B"
                    // when num is 1 and "A" when num is 2. With only one reply, num 2 returns an
                    // empty string.
                    if (num == 2)
                    {
                        if (reader.Read())
                        {
                            State = reader.GetString("RState");
                        }
                        else
                        {
                            // The early return inside the using block still disposes the reader.
                            return string.Empty;
                        }
                    }

                }
            }
            return State;

        }

        /// <summary>
        /// 获取回复内容
        /// </summary>
        public string GetResultsCotent(int cid)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@CID", DbType.Int32, cid);
            string State = string.Empty;
            // Returns the content of the reply with the highest RID. When the complaint has no
            // replies, the method returns an empty string.
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql("SELECT TOP 1 RContent FROM PE_GV_ComplaintsResults WHERE CID= @CID ORDER BY RID DESC", parms))
            {
                if (reader.Read())
                {

                    State = reader.GetString("RContent");

                }
            }
            return State;

        }

        /// <summary>
        /// 更新状态
        /// </summary>
        public void UpdateState(int CID, int State, int CAdminID)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@CID", DbType.Int32, CID);
            // The integer state is bound as a string, the same way GetParameters binds CState.
            parms.AddInParameter("@CState", DbType.String, State);
            // When CAdminID is 0 or negative, the stored handling admin is left unchanged. Only a
            // positive id replaces it.
            if (CAdminID > 0)
            {
                parms.AddInParameter("@CAdminID", DbType.Int32, CAdminID);
                DBHelper.ExecuteSql("UPDATE PE_GV_Complaints SET CState = @CState ,CAdminID=@CAdminID WHERE CID = @CID", parms);
            }
            else
            {
                DBHelper.ExecuteSql("UPDATE PE_GV_Complaints SET CState = @CState WHERE CID = @CID", parms);
            }
        }

        /// <summary>
        /// 得到一个对象（获取回复）
        /// </summary>
        /// <param name="startRowIndexId"></param>
        /// <param name="maxNumberRows"></param>
        /// <param name="CID"></param>
        /// <returns></returns>
        public IList<ComplaintsResultsInfo> GetResultsList(int startRowIndexId, int maxNumberRows, int CID)
        {

            Database db = DatabaseFactory.CreateDatabase();
            IList<ComplaintsResultsInfo> list = new List<ComplaintsResultsInfo>();
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            // Replies are ordered by RID in descending order, so page one holds the newest
            // replies. The filter limits them to one complaint's CID.
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "RID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_ComplaintsResults");
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@Filter", DbType.String, "CID=" + CID);
            using (NullableDataReader dr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (dr.Read())
                {
                    ComplaintsResultsInfo modelTemp = new ComplaintsResultsInfo();

                    modelTemp.RID = dr.GetInt32("RID");
                    modelTemp.CID = dr.GetInt32("CID");
                    modelTemp.RAdminID = dr.GetInt32("RAdminID");
                    modelTemp.RContent = dr.GetString("RContent");
                    modelTemp.RTime = dr.GetDateTime("RTime");
                    modelTemp.RState = dr.GetString("RState");
                    list.Add(modelTemp);
                }
            }
            // This fills m_TotalOfInfoResults and does not touch m_TotalOfClass, so the reply
            // total and the complaint totals are kept apart.
            m_TotalOfInfoResults = (int)db.GetParameterValue(dbCommand, "@Total");
            return list;
        }

        /// <summary>
        /// Returns the reply total stored by the last GetResultsList call on this instance. It
        /// gives 0 before any such call.
        /// </summary>
        public int GetTotalOfresultsInfo()
        {
            return m_TotalOfInfoResults;
        }

        /// <summary>
        /// 统计数据
        /// </summary>
        /// <param name="complaintsIds"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="statisticsType"></param>
        /// <param name="status"></param>
        /// <param name="dataTable"></param>
        public void GetStatistics(string complaintsIds, DateTime beginDate, DateTime endDate, int statisticsType, int status, DataTable dataTable)
        {
            // Only the two dates are bound as parameters. The category list and the state
            // condition are formatted into the SQL text through the {0} placeholder.
            Parameters parms = new Parameters();
            parms.AddInParameter("@BeginDate", DbType.DateTime, beginDate);
            parms.AddInParameter("@EndDate", DbType.DateTime, endDate);

            string strSQL = string.Empty;

            //统计类型：1年份统计2月统计
            switch (statisticsType)
            {
                // Type 1 groups counts by CDType and year, type 2 by CDType and year-month, and
                // any other value falls back to yearly grouping. Both ends of the date range are
                // inclusive.
                case 1:
                    strSQL = "SELECT CDType, CONVERT(char(4), year(CTime)) AS Date, COUNT(*) AS count FROM PE_GV_Complaints WHERE (CTime >= @BeginDate AND CTime <= @EndDate) {0} GROUP BY CDType, CONVERT(char(4), year(CTime))";
                    break;
                case 2:
                    strSQL = "SELECT CDType, CONVERT(char(4), year(CTime))+'-'+CONVERT(char(2), month(CTime)) AS Date, COUNT(*) AS count FROM PE_GV_Complaints WHERE (CTime >= @BeginDate AND CTime <= @EndDate) {0} GROUP BY CDType, CONVERT(char(4), year(CTime))+'-'+CONVERT(char(2), month(CTime))";
                    break;
                default:
                    strSQL = "SELECT CDType, CONVERT(char(4), year(CTime)) AS Date, COUNT(*) AS count FROM PE_GV_Complaints WHERE (CTime >= @BeginDate AND CTime <= @EndDate) {0} GROUP BY CDType, CONVERT(char(4), year(CTime))";
                    break;
            }

            string wStr = string.Empty;
            if (!string.IsNullOrEmpty(complaintsIds))
            {
                // complaintsIds lists CDType values, not complaint CIDs. It passes through
                // DBHelper.ToValidId before being placed into the IN clause.
                wStr = wStr + " AND CDType IN(" + DBHelper.ToValidId(complaintsIds) + ")";
            }

            switch (status)
            { 
                // Status 1 counts complaints in state 0 or 1 together, while 2 and 3 match a
                // single state. Any other status, such as 0, adds no state condition.
                case 1:
                    wStr += " AND (CState = 0 OR CState =1)";
                    break;
                case 2:
                    wStr += " AND CState = 2";
                    break;
                case 3:
                    wStr += " AND CState = 3";
                    break;
            }

            // wStr starts with " AND", or is empty, so it fits directly after the date condition
            // in the WHERE clause. For example, status 2 with no category list inserts " AND
            // CState = 2".
            strSQL = string.Format(strSQL, wStr);
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql(strSQL, parms))
            {
                while (reader.Read())
                {
                    // The caller's DataTable must already have the columns CDType, InputTime,
                    // Count and Status. Rows are appended to it, and existing rows are not
                    // cleared.
                    DataRow dataRow = dataTable.NewRow();
                    dataRow["CDType"] = reader.GetInt32("CDType");
                    // The grouped label, for example a four-digit year, is stored as a string
                    // under InputTime.
                    dataRow["InputTime"] = reader.GetString("Date");
                    dataRow["Count"] = reader.GetInt32("Count");
                    // Each row records the status argument that was requested, not the CState of
                    // the complaints it counts.
                    dataRow["Status"] = status;
                    dataTable.Rows.Add(dataRow);
                }
            }
        }
    }
}
