/*
 * Stores and reads complaint letters, their categories and the replies to them in three SQL Server
 * tables: PE_GV_Complaints, PE_GV_ComplaintsClass and PE_GV_ComplaintsResults. Single-row reads,
 * inserts, updates and deletes go through DBHelper with named parameters. Paged lists call the
 * stored procedure PR_Common_GetList, passing a table name, sort column, sort order and a filter
 * string built in code. Inserts take the next ID as GetMaxId plus one and write it back onto the
 * caller's object. Each paged call keeps the procedure's @Total output in an instance field, so a
 * total must be read from the same instance after the list call that produced it.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
	/// <summary>
	/// Complaints类。
	/// </summary>
	public  class Complaints : IComplaints
	{
		
		/// <summary>
		/// Total row count from the latest GetList, GetInfoList or GetSearchContentList call on
		/// this instance. Each of those overwrites it, so it always describes whichever of them ran
		/// last.
		/// </summary>
		private int m_TotalOfClass = 0;

		public bool Add(ComplaintsInfo complaintsinfo)
		{
		    Parameters parms = new Parameters();
            // The new ID is one above the current maximum CID and is assigned onto the passed
            // object, so the caller sees it after the insert. It must be set before GetParameters,
            // which copies CID into @CID. For example, with a highest CID of 41 the new letter
            // gets 42.
            complaintsinfo.CID = DBHelper.GetMaxId("PE_GV_Complaints", "CID") + 1;
            GetParameters(complaintsinfo, parms);
			// CAdminID is written as the literal 0, so a new letter has no handling administrator
			// until UpdateState sets one. The method returns whatever ExecuteSql reports.
			return DBHelper.ExecuteSql("INSERT INTO [PE_GV_Complaints]" +
						"(CID, CNO, CName, CType, CDType, CContent, CContact, CTime, CIP, CState,CAdminID) VALUES " +
						"(@CID, @CNO, @CName, @CType, @CDType, @CContent,@CContact, @CTime, @CIP, @CState,0) ", parms);
		}

		public bool AddResults(ComplaintsResultsInfo complaintsResultsInfo)
		{
		    Parameters parms = new Parameters();
		    // Uses the same numbering as Add, over RID in the replies table. The RID is assigned
		    // back onto the passed object before the parameters are built from it.
		    complaintsResultsInfo.RID = DBHelper.GetMaxId("PE_GV_ComplaintsResults", "RID") + 1;
		    parms.AddInParameter("@RID", DbType.Int32, complaintsResultsInfo.RID);
            parms.AddInParameter("@CID", DbType.Int32, complaintsResultsInfo.CID);
		    parms.AddInParameter("@RAdminID", DbType.Int32, complaintsResultsInfo.RAdminID);
            parms.AddInParameter("@RContent", DbType.String, complaintsResultsInfo.RContent);
            parms.AddInParameter("@RTime", DbType.DateTime, complaintsResultsInfo.RTime);
            parms.AddInParameter("@RState", DbType.String, complaintsResultsInfo.RState);
            // CID links the reply to its letter; nothing here checks that the letter exists.
            return DBHelper.ExecuteSql("INSERT INTO [PE_GV_ComplaintsResults]" +
						"(RID,CID, RAdminID, RContent, RTime, RState) VALUES " +
						"(@RID, @CID, @RAdminID, @RContent, @RTime, @RState)", parms);
		}

		/// <summary>
		/// 设置SQL参数
		/// </summary>
		/// <param name="complaintsinfo">信件信息</param>
		/// <param name="parms">SQL参数集合</param>
		private static void GetParameters(ComplaintsInfo complaintsinfo, Parameters parms)
		{
			// Fills every column Add inserts except CAdminID, which Add supplies as a constant.
			// Parameter names must match the placeholders in Add's INSERT text.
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

		public ComplaintsInfo GetInfoByCNO(string CNO)
		{
			Parameters parms = new Parameters();
            parms.AddInParameter("@CNO", DbType.String, CNO);
            ComplaintsInfo complaintsinfo = new ComplaintsInfo();
            // Only the first matching row is read, so if several letters share a CNO the others
            // are ignored.
            using (NullableDataReader dr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_Complaints WHERE CNO = @CNO", parms))
            {
                if (dr.Read())
                {
                    complaintsinfo = ComplaintsInfoFromDataReader(dr);
                }
                else
                {
                    // When no row matches, a ComplaintsInfo built with the true argument is
                    // returned instead of null. Callers therefore get an object in both cases and
                    // must tell them apart through that object.
                    complaintsinfo = new ComplaintsInfo(true);
                }
            }

            return complaintsinfo;
		}

        public ComplaintsInfo GetInfoByCID(int CID)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@CID", DbType.String, CID);
            ComplaintsInfo complaintsinfo = new ComplaintsInfo();
            // Looks up by CID and handles a missing row the same way as GetInfoByCNO.
            using (NullableDataReader dr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_Complaints WHERE CID = @CID", parms))
            {
                if (dr.Read())
                {
                    complaintsinfo = ComplaintsInfoFromDataReader(dr);
                }
                else
                {
                    complaintsinfo = new ComplaintsInfo(true);
                }
            }

            return complaintsinfo;
        }

        private static ComplaintsInfo ComplaintsInfoFromDataReader(NullableDataReader dr)
        {
            // Shared mapper for both single-letter lookups and both letter lists. It reads every
            // column named below, so any query whose reader is passed here must return all of
            // them.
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

        public ComplaintsClassInfo GetClassInfoByCID(int CID)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@CID", DbType.String, CID);
            ComplaintsClassInfo classinfo = new ComplaintsClassInfo();
            // Class rows use a CID column of their own holding category IDs. The letter column
            // CType refers to these IDs, as DelClass and GetSearchContentList show.
            using (NullableDataReader dr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_ComplaintsClass WHERE CID = @CID", parms))
            {
                if (dr.Read())
                {
                    classinfo.CID = dr.GetInt32("CID");
                    classinfo.CDType = dr.GetInt32("CDType");
                    classinfo.CName = dr.GetString("CName");
                }
                else
                {
                    // A missing class yields a ComplaintsClassInfo built with true, never null; a
                    // found row fills CID, CDType and CName.
                    classinfo = new ComplaintsClassInfo(true);
                }
            }
            return classinfo;
        }


        /// <summary>
        /// 根据CDType取得分类ID和分类名称
        /// </summary>
        public ComplaintsClassInfo GetClassInfoByCDType(int cdtype)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@CDType", DbType.String, cdtype);
            ComplaintsClassInfo classinfo = new ComplaintsClassInfo();
            // Only the first class with this CDType is used. Unlike GetClassInfoByCID, the
            // returned object's CDType is not filled from the row.
            using (NullableDataReader dr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_ComplaintsClass WHERE CDType = @CDType", parms))
            {
                if (dr.Read())
                {
                    classinfo.CID = dr.GetInt32("CID");
                    classinfo.CName = dr.GetString("CName");
                }
                else
                {
                    classinfo = new ComplaintsClassInfo(true);
                }
            }
            return classinfo;
        }
		/// <summary>
		/// 增加分类
		/// </summary>
		/// <returns></returns>
		public bool AddClass(ComplaintsClassInfo complaintsclassinfo)
		{
            Parameters parms = new Parameters();
            // The next class ID is one above the current maximum and is written back onto
            // complaintsclassinfo. No name check happens here; CheckName is the separate call for
            // that.
            complaintsclassinfo.CID = DBHelper.GetMaxId("PE_GV_ComplaintsClass", "CID") + 1;
            parms.AddInParameter("@CID", DbType.Int32, complaintsclassinfo.CID);
            parms.AddInParameter("@CDType", DbType.Int32, complaintsclassinfo.CDType);
            parms.AddInParameter("@CName", DbType.String, complaintsclassinfo.CName);
			return DBHelper.ExecuteSql("INSERT INTO [PE_GV_ComplaintsClass] (CID,CDType"
				+ ", CName)"
				+ " VALUES (@CID,@CDType"
				+ ", @CName)", parms);
		}

		/// <summary>
		/// 删除一个留言板和其中的所有内容
		/// </summary>
		/// <param name="CID"></param>
		/// <returns></returns>
		public bool DelClass(int CID)
		{
            Parameters parms = new Parameters();
            parms.AddInParameter("@CID", DbType.Int32, CID);
            // Letters whose CType equals the class ID are deleted first, reusing the same @CID
            // parameter set. The method's result reflects only the second statement, so an outcome
            // reported by the first is not returned.
            DBHelper.ExecuteSql("DELETE FROM PE_GV_Complaints WHERE CType = @CID", parms);
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_ComplaintsClass WHERE CID = @CID", parms);
		}


        /// <summary>
        /// 删除一个留言板内容
        /// </summary>
        /// <returns></returns>
        public bool DelInfo(int CID,int CDType)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@CID", DbType.Int32, CID);
            parms.AddInParameter("@CDType", DbType.Int32, CDType);
            // Both the ID and the CDType must match, so an ID that belongs to a different CDType
            // deletes nothing.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_Complaints WHERE CID = @CID AND CDType=@CDType", parms);
        }


        public bool DelInfo(string CID, int CDType)
        {

            Parameters parms = new Parameters();
            // The comma-separated ID list is passed through ToValidId, and the result becomes the
            // contents of IN(...). @CDType still restricts which of those letters are deleted.
            CID = DBHelper.ToValidId(CID);
            parms.AddInParameter("@CDType", DbType.Int32, CDType);
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_Complaints WHERE CDType=@CDType AND CID IN(" + CID + ")", parms);
        }

		/// <summary>
		/// 删除一个留言板回复内容
		/// </summary>
		/// <param name="CID"></param>
		/// <returns></returns>
		public bool DelInfoResults(int CID)
		{
            Parameters parms = new Parameters();
            parms.AddInParameter("@CID", DbType.Int32, CID);
		    // Removes every reply of one letter rather than a single reply; DelInfoResultsByRID
		    // removes one by its RID.
		    return DBHelper.ExecuteSql("DELETE FROM PE_GV_ComplaintsResults WHERE CID = @CID", parms);
		}

        /// <summary>
        /// 删除一个留言板回复内容
        /// </summary>
        /// <param name="RID"></param>
        /// <returns></returns>
        public bool DelInfoResultsByRID(int RID)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@RID", DbType.Int32, RID);
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_ComplaintsResults WHERE RID = @RID", parms);
		}

		/// <summary>
		/// 删除多个信件的回复内容
		/// </summary>
		/// <param name="CID"></param>
		/// <returns></returns>
		public bool DelInfoResults(string CID)
		{
			CID = DBHelper.ToValidId(CID);
			// Handles the ID list the same way as the string DelInfo overload, but with no CDType
			// restriction and no parameter collection.
			return DBHelper.ExecuteSql("DELETE FROM PE_GV_ComplaintsResults WHERE CID IN (" + CID + ")");
		}

		/// <summary>
		/// 取得指定回复
		/// </summary>
		public ComplaintsResultsInfo GetResultsInfo(int RID)
		{
            Parameters parms = new Parameters();
            parms.AddInParameter("@RID", DbType.Int32, RID);
		    ComplaintsResultsInfo resultsInfo = new ComplaintsResultsInfo();
            // A missing reply gives a ComplaintsResultsInfo built with true; when a row is found
            // all six columns are copied.
            using (NullableDataReader dr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_ComplaintsResults WHERE RID= @RID", parms))
            {
                if (dr.Read())
                {
                    resultsInfo.RID = dr.GetInt32("RID");
                    resultsInfo.RAdminID = dr.GetInt32("RAdminID");
                    resultsInfo.RContent = dr.GetString("RContent");
                    resultsInfo.RState = dr.GetString("RState");
                    resultsInfo.RTime = dr.GetDateTime("RTime");
                    resultsInfo.CID = dr.GetInt32("CID");
                }
                else
                {
                    resultsInfo = new ComplaintsResultsInfo(true);
                }
            }
            return resultsInfo;
        }

        /// <summary>
        /// 修改一个分类
        /// </summary>
        public bool UpdataClassByID(ComplaintsClassInfo classinfo)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@CID", DbType.Int32, classinfo.CID);
            parms.AddInParameter("@CName", DbType.String, classinfo.CName);
            // Only the name changes; the class's CDType and the letters linked to it are left as
            // they are.
            return DBHelper.ExecuteSql("UPDATE PE_GV_ComplaintsClass SET CName = @CName WHERE CID = @CID", parms);
        }

        /// <summary>
        /// 修改一个回复的状态
        /// </summary>
        /// <param name="resultsInfo"></param>
        /// <returns></returns>
        public bool UpdataResults(ComplaintsResultsInfo resultsInfo)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@RID", DbType.Int32, resultsInfo.RID);
            parms.AddInParameter("@RState", DbType.String, resultsInfo.RState);
            parms.AddInParameter("@RContent", DbType.String, resultsInfo.RContent);
            // Overwrites both state and content, leaving RAdminID, RTime and CID unchanged.
            return DBHelper.ExecuteSql("UPDATE PE_GV_ComplaintsResults SET RState = @RState , RContent=@RContent WHERE RID = @RID", parms);
        }

		/// <summary>
		/// 取得分类列表
		/// </summary>
		public IList<ComplaintsClassInfo> GetClassList(int cdtype)
		{
            Parameters parms = new Parameters();
            parms.AddInParameter("@CDType", DbType.Int32, cdtype);
            IList<ComplaintsClassInfo> list = new List<ComplaintsClassInfo>();
            // Returns every class of one CDType without paging, in whatever order the database
            // yields. It returns an empty list, not null, when none match.
            using (NullableDataReader dr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_ComplaintsClass WHERE CDType = @CDType", parms))
            {
                while (dr.Read())
                {
                    ComplaintsClassInfo classinfo = new ComplaintsClassInfo();
                    classinfo.CID = dr.GetInt32("CID");
                    classinfo.CName = dr.GetString("CName");
                    list.Add(classinfo);
                }
            }
            return list;
		}





        /// <summary>
        /// 分页取得分类列表
        /// </summary>
        ///
        public IList<ComplaintsClassInfo> GetList( int startRowIndexId, int maxNumberRows, int CDType)
        {
            Database database = DatabaseFactory.CreateDatabase();
            IList<ComplaintsClassInfo> list = new List<ComplaintsClassInfo>();
            // PR_Common_GetList receives the table, columns, sort and a WHERE-style filter as
            // strings. Here the filter becomes, for example, "CDType=3" for CDType 3, and rows
            // come in ascending CID order.
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "CID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "ASC");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_ComplaintsClass");
            // In Enterprise Library's AddOutParameter the last argument is the parameter size, not
            // an input value; @Total carries the procedure's row count back.
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@Filter", DbType.String, "CDType=" + CDType);
            using (NullableDataReader dr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (dr.Read())
                {
                    ComplaintsClassInfo classinfo = new ComplaintsClassInfo();
                    classinfo.CID = dr.GetInt32("CID");
                    classinfo.CName = dr.GetString("CName");
                    list.Add(classinfo);
                }
            }

            // Read after the using block has closed the reader, because ADO.NET fills output
            // parameters only once the reader is closed.
            m_TotalOfClass = (int)database.GetParameterValue(dbCommand, "@Total");
            return list;
        }



        /// <summary>
        /// 分页取得信件内容列表
        /// </summary>
        /// <returns></returns>
        public IList<ComplaintsInfo> GetInfoList(int startRowIndexId, int maxNumberRows, int CDType)
        {
            Database database = DatabaseFactory.CreateDatabase();
            IList<ComplaintsInfo> list = new List<ComplaintsInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "CID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "ASC");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_Complaints");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            // Uses the same procedure and ascending CID order as GetList, against the letters
            // table. Each row goes through ComplaintsInfoFromDataReader.
            database.AddInParameter(dbCommand, "@Filter", DbType.String, "CDType=" + CDType);
            using (NullableDataReader dr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (dr.Read())
                {
                    list.Add(ComplaintsInfoFromDataReader(dr));
                }
            }
            // Writes the same field as GetList, so a caller paging letters and classes on one
            // instance sees only the latest total.
            m_TotalOfClass = (int)database.GetParameterValue(dbCommand, "@Total");
            return list;
        }




		/// <summary>
		/// 判断分类名称是否存在
		/// </summary>
		public bool CheckName(string CName,int CDType)
		{
            Parameters parms = new Parameters();
            parms.AddInParameter("@CDType", DbType.Int32, CDType);
            parms.AddInParameter("@CName", DbType.String, CName);
            // Name matching is scoped to a CDType, so the same name may exist under different
            // CDType values. The result comes from ExistsSql on the COUNT query.
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_GV_ComplaintsClass WHERE CName = @CName AND CDType=@CDType", parms);
        }

        /// <summary>
        /// 取得搜索结果的表
        /// </summary>
        ///
        public IList<ComplaintsInfo> GetSearchContentList(int startRowIndexId, int maxNumberRows, string sortType, int status, string searchType, string keyword,int CDType,int CType)
        {
            string filter = string.Empty;
            // Both the keyword and searchType pass through DataSecurity.FilterBadChar before use.
            // The text branches below also apply DBHelper.FilterBadChar to the keyword.
            keyword = DataSecurity.FilterBadChar(keyword);
            searchType = DataSecurity.FilterBadChar(searchType);
            if (!string.IsNullOrEmpty(keyword))
            {
                // searchType picks the column: ID compares CID with the keyword converted by CLng,
                // CNO matches exactly, and CName and Content match anywhere in the text. Any other
                // searchType leaves filter empty, so the keyword is ignored.
                if (searchType == "ID")
                {
                    filter = "CID =" + DataConverter.CLng(keyword);
                }
                else if (searchType == "CNO")
                {
                    filter = "CNO='" + DBHelper.FilterBadChar(keyword) + "'";
                }
                else if (searchType == "CName")
                {
                    filter = "CName LIKE '%" + DBHelper.FilterBadChar(keyword) + "%'";
                }
                else if (searchType == "Content")
                {
                    filter = "CContent LIKE '%" + DBHelper.FilterBadChar(keyword) + "%'";
                }
            }

            string filte = string.Empty;
            //按状态搜索
            filte = "CDType=" + CDType + " and CState=" + status;
            if (status == -1)
            {
                filte = "CDType=" + CDType;
            }

            //如果有类别有值，则按类别搜索
            if (CType != 0)
            {
                // A CType of 0 means no category restriction. For example, CDType 1, status -1,
                // CType 3, searchType CName and keyword abc give "CDType=1 and CType=3 and CName
                // LIKE '%abc%'". With status 0, CType 0 and no keyword, the result is "CDType=1
                // and CState=0".
                filte += " and CType=" + CType;
            }
            //如果keyword不为空，则追加查找keyword的值
            if (!string.IsNullOrEmpty(filter))
            {
                filte +=" and "+filter;
            }

            // Only the exact string ASC sorts ascending. Null, "asc" or any other value becomes
            // DESC, so @Sorts always receives one of the two.
            if (sortType != "ASC")
            {
                sortType = "DESC";
            }
            else
            {
                sortType = "ASC";
            }
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "CID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, sortType);
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_Complaints");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filte);
            IList<ComplaintsInfo> list = new List<ComplaintsInfo>();
            using (NullableDataReader dr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (dr.Read())
                {
                    list.Add(ComplaintsInfoFromDataReader(dr));
                }
            }

            // Writes the same field as GetList and GetInfoList, read only after the reader is
            // closed.
            m_TotalOfClass = (int)database.GetParameterValue(dbCommand, "@Total");
            return list;
        }

        /// <summary>
        /// 获取回复的操作者ID
        /// </summary>
        ///<param name="RID">RID</param>
        public int GetOperatorID(int RID)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@RID", DbType.Int32, RID);
            int AdminID;
            // Returns 0 when no reply has this RID, so that case cannot be told apart from a
            // stored RAdminID of 0.
            using (NullableDataReader dr = DBHelper.ExecuteReaderSql("SELECT RAdminID FROM PE_GV_ComplaintsResults WHERE RID= @RID", parms))
            {
                if (dr.Read())
                {
                    AdminID = dr.GetInt32("RAdminID");
                }
                else
                {
                    AdminID = 0;
                }
            }

            return AdminID;
        }

        /// <summary>
        /// 判断cid下回复条数为num的回复的状态
        /// </summary>
        ///<param name="cid">cid</param>
        public string GetState(int cid, int num)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@CID", DbType.Int32, cid);
            string rstate = string.Empty;
            // Fetches at most the two newest replies by RID. num 2 returns the second newest
            // state, or an empty string when the letter has only one reply. Any other num returns
            // the newest state, and no replies at all gives an empty string. For example, with
            // replies RID 7 and 9, num 1 gives RID 9's state and num 2 gives RID 7's.
            using (NullableDataReader dr = DBHelper.ExecuteReaderSql("SELECT TOP 2 RState FROM PE_GV_ComplaintsResults WHERE CID= @CID ORDER BY RID DESC", parms))
            {
                if (dr.Read())
                {
                    rstate = dr.GetString("RState");
                    if (num == 2)
                    {
                        if (dr.Read())
                        {
                            rstate = dr.GetString("RState");
                        }
                        else
                        {
                            // Returning from inside the using block still disposes the reader.
                            return string.Empty;
                        }
                    }
                }
            }
            return rstate;
        }

        /// <summary>
        /// 取得cid下最新回复
        /// </summary>
        public string GetResultsCotent(int cid)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@CID", DbType.Int32, cid);
            string content = string.Empty;
            // Newest here means highest RID, not latest RTime; an empty string is returned when
            // the letter has no replies.
            using (NullableDataReader dr = DBHelper.ExecuteReaderSql("SELECT TOP 1 RContent FROM PE_GV_ComplaintsResults WHERE CID= @CID ORDER BY RID DESC", parms))
            {
                if (dr.Read())
                {
                    content = dr.GetString("RContent");
                }
            }
            return content;
        }


        /// <summary>
        /// 修改一个信件的状态
        /// </summary>
        public void UpdateState(int CID,int State,int CAdminID)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@CID", DbType.Int32, CID);
            parms.AddInParameter("@CState", DbType.String, State);
            // Only a positive administrator ID is written; 0 or a negative value leaves CAdminID
            // as stored and changes the state alone. The ExecuteSql result is discarded, so
            // callers get no success flag.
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
        /// 分页取得信件回复列表
        /// </summary>
        /// <returns></returns>
        public IList<ComplaintsResultsInfo> GetResultsList(int startRowIndexId, int maxNumberRows, int CID)
        {
            Database database = DatabaseFactory.CreateDatabase();
            IList<ComplaintsResultsInfo> list = new List<ComplaintsResultsInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            // Replies are sorted by RID descending, newest first, and filtered with a string such
            // as "CID=42".
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "RID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_ComplaintsResults");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@Filter", DbType.String, "CID=" + CID);
            using (NullableDataReader dr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (dr.Read())
                {
                    ComplaintsResultsInfo resultsInfo = new ComplaintsResultsInfo();
                    resultsInfo.RID = dr.GetInt32("RID");
                    resultsInfo.CID = dr.GetInt32("CID");
                    resultsInfo.RAdminID = dr.GetInt32("RAdminID");
                    resultsInfo.RContent = dr.GetString("RContent");
                    resultsInfo.RTime = dr.GetDateTime("RTime");
                    resultsInfo.RState = dr.GetString("RState");
                    list.Add(resultsInfo);
                }
            }

            // Stored in its own field, separate from m_TotalOfClass, so reply totals are not
            // overwritten by class or letter lists.
            m_TotalOfInfoResults = (int)database.GetParameterValue(dbCommand, "@Total");
            return list;
        }

        private int m_TotalOfInfoResults = 0;
        /// <summary>
        /// 用于公用方法中判断等以起始结束ID取存储过程的数据时传回的记录总数
        /// </summary>
        public int GetTotalOfresultsInfo()
        {
            // Meaningful only after GetResultsList has run on this instance; before that it
            // returns 0.
            return m_TotalOfInfoResults;
        }
	}
}
