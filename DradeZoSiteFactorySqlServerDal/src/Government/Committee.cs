/*
 * Keeps the meeting members stored in PE_GV_Committee, each linked to a meeting and a user name,
 * and lists them a page at a time. Exist lets callers check a user name and meeting pair before
 * adding. The search overload of GetList joins PE_Users so it can match on user name or real name.
 * Each name search is first resolved to a list of CommitteeId values, and then all conditions are
 * combined into one filter string for the shared paging procedure. Both list overloads store the
 * procedure's row total in an instance field that GetTotalOfCommittee returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.SiteFactory.Model.Government;
using DradeZo.Framework.Database;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
	public class Committee : ICommittee
	{
        /// <summary>
        /// Row total from the last GetList call on this instance, whichever overload ran; 0 before
        /// any.
        /// </summary>
        private int m_TotalOfCommittee;

        private int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_GV_Committee", "CommitteeId");
        }

		/// <summary>
		/// 增加记录
		/// </summary>
		/// <param name="committeeInfo">实体信息对象</param>
		/// <returns> 是否成功 </returns>
        public bool Add(CommitteeInfo committeeInfo)
		{
            // The new key, one above the current maximum, is written into the caller's object
            // before the insert; a maximum of 20 gives CommitteeId 21.
            committeeInfo.CommitteeId = GetMaxId() + 1;
            return DBHelper.ExecuteProc("PR_GV_Committee_Add", GetParameters(committeeInfo));
		}


		/// <summary>
		/// 更新记录
		/// </summary>
		/// <param name="committeeInfo">实体信息对象</param>
		/// <returns> 是否成功 </returns>
        public bool Update(CommitteeInfo committeeInfo)
		{
            return DBHelper.ExecuteProc("PR_GV_Committee_Update", GetParameters(committeeInfo));
		}

        /// <summary>
        /// 验证某成员是否重复录入非常会相同会议的参会人
        /// </summary>
        public bool Exist(int meetingId, string userName)
        {
            // True when any row already has this user name in this meeting; both values are bound
            // as parameters.
            string sqlExist = "SELECT * FROM PE_GV_Committee WHERE [UserName]=@UserName AND [MeetingId]=@MeetingId";
            Parameters parms = new Parameters();
            parms.AddInParameter("@UserName", DbType.String, userName);
            parms.AddInParameter("@MeetingId", DbType.Int32, meetingId);
            return DBHelper.ExistsSql(sqlExist,parms);
        }

        /// <summary>
        /// 根据ID，删除记录
        /// </summary>
        /// <param name="id">会员ID</param>
        public bool Delete(int id)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_Committee WHERE CommitteeId = @CommitteeId", new Parameters("@CommitteeId", DbType.Int32, id));
        }
        /// <summary>
        /// 根据ID列表批量删除
        /// </summary>
        /// <param name="idList">会员ID列表</param>
        /// <returns>true成功，false失败</returns>
        public bool Delete(string idList)
        {
            // The id list is normalised by ToValidId and then placed in the IN clause.
            return DBHelper.ExecuteSql(string.Format("DELETE FROM PE_GV_Committee WHERE CommitteeId IN ({0})", DBHelper.ToValidId(idList)));
        }
        /// <summary>
        /// Returns null when no member has this CommitteeId.
        /// </summary>
        public CommitteeInfo GetCommitteeById(int id)
        {
            CommitteeInfo committeeInfo = new CommitteeInfo();
            string cmdText = "SELECT * FROM PE_GV_Committee WHERE CommitteeId=@CommitteeId";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(cmdText, new Parameters("@CommitteeId", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    committeeInfo = CommitteeFromrdr(rdr);
                }
                else
                {

                    committeeInfo = null;
                }
            }
            return committeeInfo;
        }

        /// <summary>
        /// 根据Ids获取
        /// </summary>
        public IList<CommitteeInfo> GetCommitteeByIds(string ids)
        {
            IList<CommitteeInfo> committeeInfoInfoList = new List<CommitteeInfo>();
            // Rows come back in database order, which need not match the order of the given ids;
            // ids with no row are simply absent.
            string sqlString = "SELECT * FROM PE_GV_Committee WHERE CommitteeId IN(" + DBHelper.ToValidId(ids) + ")";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sqlString))
            {
                while (rdr.Read())
                {
                    committeeInfoInfoList.Add(CommitteeFromrdr(rdr));
                }
            }
            return committeeInfoInfoList;
        }
        /// <summary>
        /// 获取记录列表
        /// </summary>
        /// <param name="startRowIndexId">开始记录索引号</param>
        /// <param name="maxNumberRows">返回结果集中的最大行数</param>
        /// <returns>数据列表</returns>
        public IList<CommitteeInfo> GetList(int meetingId,int memberType, string userName, string trueName, int startRowIndexId, int maxNumberRows)
        {
            // Each condition below is appended to this start. The user-name and real-name searches
            // go through GetCommitteeIdFilter, so the typed text stays a bound parameter instead
            // of entering the filter string.
            string filter = "1=1";
            if (meetingId > 0)
            {
                filter += string.Format("AND MeetingId={0}", meetingId.ToString());
            }
            if (memberType > 0)
            {
                // memberType is offset by one against MeetingType: memberType 2 selects meetings
                // whose MeetingType is 1, and a value of 0 or less skips this condition.
                filter += string.Format("AND MeetingId IN (SELECT MeetingId FROM PE_GV_Meeting WHERE MeetingType = {0})", (memberType - 1).ToString());
            }
            if (!string.IsNullOrEmpty(userName))
            {
                // A user-name search becomes a CommitteeId list. When both name searches are
                // given, a member must appear in both lists.
                filter += string.Format("AND {0}", GetCommitteeIdFilter("SELECT C.CommitteeId FROM PE_GV_Committee C INNER JOIN PE_Users U ON C.UserName = U.UserName WHERE C.UserName LIKE '%' + @UserName + '%'",
                    new Parameters("@UserName", DbType.String, userName)));
            }
            if (!string.IsNullOrEmpty(trueName))
            {
                filter += string.Format("AND {0}", GetCommitteeIdFilter("SELECT C.CommitteeId FROM PE_GV_Committee C INNER JOIN PE_Users U ON C.UserName = U.UserName WHERE U.TrueName LIKE '%' + @TrueName + '%'",
                    new Parameters("@TrueName", DbType.String, trueName)));
            }
            Database database = DatabaseFactory.CreateDatabase();
            IList<CommitteeInfo> committeeInfoList = new List<CommitteeInfo>();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "CommitteeID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            // The table expression joins PE_Users under the aliases C and U, which is why the id
            // filter is written as C.CommitteeId. Members whose UserName has no PE_Users row never
            // appear in this list.
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_Committee C INNER JOIN PE_Users U ON C.UserName = U.UserName");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader dr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (dr.Read())
                {
                    committeeInfoList.Add(CommitteeFromrdr(dr));
                }
            }
            // Read after the reader is closed, since output parameters are filled only then; this
            // overwrites any total left by the other overload.
            m_TotalOfCommittee = (int)database.GetParameterValue(dbCommand, "@Total");
            return committeeInfoList;
        }

        /// <summary>
        /// Unfiltered paging: the empty filter goes to the private overload, which reads
        /// PE_GV_Committee alone, without the PE_Users join.
        /// </summary>
        public IList<CommitteeInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            return GetList(startRowIndexId, maxNumberRows, string.Empty);
        }

         /// <summary>
        /// 获取记录列表
        /// </summary>
        /// <param name="startRowIndexId">开始记录索引号</param>
        /// <param name="maxNumberRows">返回结果集中的最大行数</param>
        /// <returns> 数据列表 </returns>
        private IList<CommitteeInfo> GetList(int startRowIndexId, int maxNumberRows,string filter)
        {
            Database database = DatabaseFactory.CreateDatabase();
            IList<CommitteeInfo> committeeInfoList = new List<CommitteeInfo>();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "CommitteeID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_Committee");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    committeeInfoList.Add(CommitteeFromrdr(rdr));
                }
            }
            m_TotalOfCommittee = (int)database.GetParameterValue(dbCommand, "@Total");
            return committeeInfoList;
        }



        /// <summary>
        /// 获取记录总数
        /// </summary>
        /// <returns> 总记录数 </returns>
        public int GetTotalOfCommittee()
        {
            return m_TotalOfCommittee;
        }

        /// <summary>
        /// Collects CommitteeId values from the given query, e.g. 3 and 11 give "C.CommitteeId IN
        /// (3,11)". With no rows it yields "1=0", so the page comes back empty rather than
        /// unfiltered.
        /// </summary>
        private static string GetCommitteeIdFilter(string sqlString, Parameters parms)
        {
            StringBuilder committeeIdList = new StringBuilder();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sqlString, parms))
            {
                while (rdr.Read())
                {
                    if (committeeIdList.Length > 0)
                    {
                        committeeIdList.Append(",");
                    }
                    committeeIdList.Append(rdr.GetInt32("CommitteeId").ToString());
                }
            }
            return committeeIdList.Length > 0 ? "C.CommitteeId IN (" + committeeIdList.ToString() + ")" : "1=0";
        }


		/// <summary>
		/// Maps the four entity fields to the add and update procedure parameters by name.
		/// </summary>
		private static Parameters GetParameters(CommitteeInfo committeeInfo)
		{
			Parameters parms = new Parameters();
			
			parms.AddInParameter("@CommitteeId", DbType.Int32, committeeInfo.CommitteeId);
			parms.AddInParameter("@MeetingId", DbType.Int32, committeeInfo.MeetingId);
			parms.AddInParameter("@UserName", DbType.String, committeeInfo.UserName);
			parms.AddInParameter("@MemberType", DbType.Int32, committeeInfo.MemberType);
			return parms;
		}


        /// <summary>
        /// 将SqlDataReader转换为CommitteeInfo类型对像
        /// </summary>
        /// <param name="rdr"> 连接或游标的读取器 </param>
        /// <returns> CommitteeInfo </returns>
        private static CommitteeInfo CommitteeFromrdr(NullableDataReader rdr)
		{
            // Reads the four committee columns by name; on rows from the PE_Users join, the extra
            // columns are ignored.
            CommitteeInfo committeeInfo = new CommitteeInfo();
           
			    committeeInfo.CommitteeId = rdr.GetInt32("CommitteeId");
			    committeeInfo.MeetingId = rdr.GetInt32("MeetingId");
			    committeeInfo.UserName = rdr.GetString("UserName");
			    committeeInfo.MemberType = rdr.GetInt32("MemberType");
			return committeeInfo;
		}
	}
}
