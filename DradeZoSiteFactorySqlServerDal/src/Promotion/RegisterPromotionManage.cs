/*
 * Reads and writes registration-promotion records in PE_PM_RegisterPromotion. Each record links a
 * recommending UserName to a RegisterUserName, with IP, time, commission, approval State and a
 * GatheringID. Single-row work goes through DBHelper, using parameter sets from GetParameters. The
 * paged list methods build a WHERE filter string, pass it to the PR_Common_GetList stored
 * procedure and map each row with RegisterPromotionFromrdr. Each paged query stores the
 * procedure's @Total output in an instance field, so GetTotalOfRegisterPromotion is read after the
 * list call on the same instance.
 */
namespace DradeZo.SiteFactory.SqlServerDal.Promotion
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlTypes;
	using System.Text;

	using DradeZo.Framework.Common;
	using DradeZo.Framework.Components;
	using DradeZo.Framework.Database;
	using DradeZo.SiteFactory.Enumerations;
	using DradeZo.SiteFactory.IDal.Promotion;
	using DradeZo.SiteFactory.Model.Promotion;
	using Microsoft.Practices.EnterpriseLibrary.Data;
	using System.Data.Common;
	public class RegisterPromotionManage : IRegisterPromotion
	{
		#region 变量
		private int m_TotalOfRegisterPromotion = 0;
		#endregion
		/// <summary>
		/// 取得新ID号
		/// </summary>
		/// <returns>新ID号</returns>
		public int GetMaxId()
		{
			// Asks DBHelper for the largest current value of the ID column; Add derives new IDs
			// from it.
			return DBHelper.GetMaxId("PE_PM_RegisterPromotion", "ID");
		}

		/// <summary>
		/// 添加对象
		/// </summary>
		/// <param name="registerPromotionInfo">RegisterPromotionInfo实体类</param>
		/// <returns>成功返回true，失败返回faluse</returns>
		public bool Add(RegisterPromotionInfo registerPromotionInfo)
		{
			// The new ID is one above the current maximum, e.g. a maximum of 41 gives 42. It is
			// written back into the passed object, so the caller sees the assigned ID after the
			// call.
			registerPromotionInfo.ID = GetMaxId() + 1;
			string sql = @"INSERT INTO PE_PM_RegisterPromotion (ID,UserName,RegisterUserName,RegisterIP, RegisterTime,Commission, State,GatheringID) VALUES
		(@ID,@UserName,@RegisterUserName,@RegisterIP,@RegisterTime,@Commission,@State,@GatheringID)";
			// GetParameters supplies all eight named values, including @ID, matching the
			// placeholders in the statement above.
			return DBHelper.ExecuteSql(sql, GetParameters(registerPromotionInfo));
		}
		/// <summary>
		/// 更新对象
		/// </summary>
		/// <param name="registerPromotionInfo">RegisterPromotionInfo实体类</param>
		/// <returns>成功返回true，失败返回faluse</returns>
		public bool Update(RegisterPromotionInfo registerPromotionInfo)
		{
			Parameters parms = GetParameters(registerPromotionInfo);
			parms.AddInParameter("@ID", DbType.Int32, registerPromotionInfo.ID);
			// Every column except ID is overwritten from the object; ID only selects the row.
			string sql = @"UPDATE PE_PM_RegisterPromotion SET UserName=@UserName,RegisterUserName=@RegisterUserName,RegisterIP=@RegisterIP,
				          RegisterTime=@RegisterTime,Commission=@Commission,State=@State,GatheringID=@GatheringID WHERE ID=@ID";
			return DBHelper.ExecuteSql(sql, GetParameters(registerPromotionInfo));
		}

		/// <summary>
		/// 删除一个或多个RegisterPromotionInfo实体类
		/// </summary>
		/// <param name="id">ID，多个用逗号,隔开</param>
		/// <returns>成功返回true，失败返回faluse</returns>
		public bool Delete(string id)
		{
			// Only rows whose GatheringID is zero or negative are removed, so records already
			// stamped by UpdateGatheringID survive even when their IDs are listed. The
			// comma-separated list goes through DBHelper.ToValidId before it is placed in the IN
			// clause.
			return DBHelper.ExecuteSql("DELETE FROM PE_PM_RegisterPromotion WHERE GatheringID <= 0 AND  ID IN (" + DBHelper.ToValidId(id) + ")");
		}

		/// <summary>
		/// 获得单条纪录对象
		/// </summary>
		/// <param name="id">ID</param>
		/// <returns>RegisterPromotionInfo实体类，失败返回null</returns>
		public RegisterPromotionInfo GetRegisterPromotionById(int id)
		{
			RegisterPromotionInfo registerPromotionInfo = new RegisterPromotionInfo();
			string sql = "SELECT * FROM PE_PM_RegisterPromotion WHERE ID=@ID";
			// ID is bound as a parameter, and at most the first returned row is read.
			using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, new Parameters("@ID", DbType.Int32, id)))
			{
				if (rdr.Read())
				{
					registerPromotionInfo = RegisterPromotionFromrdr(rdr);
				}
				else
				{
					// A missing row yields an object from the RegisterPromotionInfo(bool)
					// constructor with true rather than null, so callers inspect the returned
					// object instead of testing for null.
					registerPromotionInfo = new RegisterPromotionInfo(true);
				}
			}
			return registerPromotionInfo;
		}

		/// <summary>
		/// 取得RegisterPromotionInfo实体类分页对象——得到对象
		/// </summary>
		/// <param name="startRowIndexId">起始记录数</param>
		/// <param name="maxNumberRows">要取记录数</param>
		/// <returns>RegisterPromotionInfo实体类，失败返回一个空的对象</returns>
		public IList<RegisterPromotionInfo> GetList(int startRowIndexId, int maxNumberRows)
		{
			// The stored procedure gets the start row, page size, sort column ID in DESC order,
			// all columns and an empty filter, so this overload pages the whole table with the
			// newest IDs first.
			Database db = DatabaseFactory.CreateDatabase();
			IList<RegisterPromotionInfo> registerPromotionInfoList = new List<RegisterPromotionInfo>();
			DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
			db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
			db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
			db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ID");
			db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
			db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
			db.AddInParameter(dbCommand, "@Filter", DbType.String, "");
			db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_PM_RegisterPromotion");
			db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
			using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (rdr.Read())
					registerPromotionInfoList.Add(RegisterPromotionFromrdr(rdr));
			}
			// The output value is read after the using block has closed the reader, because
			// ADO.NET fills output parameters only once the reader is closed. Reading it inside
			// the block would not yet see the total.
			m_TotalOfRegisterPromotion = (int)db.GetParameterValue(dbCommand, "@Total");
			return registerPromotionInfoList;
		}

		#region 会员注册佣金管理
		/// <summary>
		/// Builds a filter from three inputs. listType picks a recent-time window or an approval
		/// state. filed is a keyword whose meaning depends on searchType: 1 recommender name, 2
		/// registered name, 3 minimum login count. startTime and endTime add a whole-day range when
		/// both are set.
		/// </summary>
		public IList<RegisterPromotionInfo> GetList(int startRowIndexId, int maxNumberRows, string filed, int listType, int searchType, DateTime startTime, DateTime endTime)
		{
			StringBuilder filter = new StringBuilder("");
			// The constant 1=1 starts the filter so every later clause can begin with AND.
			filter.Append(" 1=1 ");
			// filed is cleaned by DBHelper.FilterBadChar and then has its single quotes doubled,
			// so it can sit between quotes in the LIKE clauses below; e.g. a'b becomes a''b.
			filed = EscapeQuote(DBHelper.FilterBadChar(filed));


			switch (listType)
			{
				// listType 1 and any value outside 10 to 13 add no clause here.
				case 1:
					break;
				case 10:
				case 11:
				case 12:
				case 13:
					#region 查询类型
					// searchType 3 queries the join of this table (alias R) with PE_Users (alias
					// U), so these clauses carry the R. prefix to match the table expression
					// passed to the procedure at the end.
					if (searchType == 3)
					{
						#region 推荐会员查询
						switch (listType)
						{
							case 1:
								filter.Append("");
								break;
							case 10:
								// The window runs from ten days before now up to now. The DateTime
								// values become text in the current culture's default format.
								filter.Append(" AND R.RegisterTime >= '" + DateTime.Now.AddDays(-10) + "' AND R.RegisterTime <='" + DateTime.Now + "'");
								break;
							case 11:
								filter.Append(" AND R.RegisterTime >= '" + DateTime.Now.AddMonths(-1) + "' AND R.RegisterTime <='" + DateTime.Now + "'");
								break;
							case 12:
								// 12 keeps rows with State 0 and 13 keeps rows with State 1, the
								// two values RegisterApproval writes when rejecting or approving.
								filter.Append(" AND R.State=0");
								break;
							case 13:
								filter.Append(" AND R.State=1");
								break;
							default:
								break;
						}
						#endregion

					}
					else
					{
						#region 非推荐会员查询
						switch (listType)
						{
							case 1:
								filter.Append("");
								break;
							case 10:
								filter.Append(" AND RegisterTime >= '" + DateTime.Now.AddDays(-10) + "' AND RegisterTime <='" + DateTime.Now + "'");
								break;
							case 11:
								filter.Append(" AND RegisterTime >= '" + DateTime.Now.AddMonths(-1) + "' AND RegisterTime <='" + DateTime.Now + "'");
								break;
							case 12:
								filter.Append(" AND State=0");
								break;
							case 13:
								filter.Append(" AND State=1");
								break;
							default:
								break;
						}
						#endregion

					}
					#endregion
					break;
				default:
					break;
			}



			// With no keyword, only the date range can narrow the result further.
			if (string.IsNullOrEmpty(filed))
			{
				#region 按时间查询
				// DateTime.MinValue in either bound means no date range; both bounds must be set
				// for the range to apply.
				if (startTime == DateTime.MinValue || endTime == DateTime.MinValue)
				{
					filter.Append("");
				}
				else
				{
					// Each bound covers whole days: the start date at 00:00:00 and the end date at
					// 23:59:59, both taken from their short-date forms.
					filter.Append(" AND RegisterTime >= '" + startTime.ToShortDateString() + " 00:00:00' AND  RegisterTime <='" + endTime.ToShortDateString() + " 23:59:59'");
				}
				#endregion
			}
			else
			{

				if (startTime == DateTime.MinValue || endTime == DateTime.MinValue)
				{
					switch (searchType)
					{
						case 1:
							#region 愿推荐会员用户名
							filter.Append(" AND UserName like '%" + filed + "%'");
							#endregion
							break;
						case 2:
							#region 被推荐会员用户名
							filter.Append("  AND RegisterUserName like '%" + filed + "%'");
							#endregion
							break;
						case 3:
							#region 区分推荐注册会员和非推荐注册会员（规定登录次数）
							// searchType 3 reads filed as a number: e.g. filed "5" appends " AND
							// U.LoginTimes>5", keeping registrants whose user row shows more than
							// five logins.
							filter.Append("  AND U.LoginTimes>" + DataConverter.CDecimal(filed));
							#endregion
							break;

						default:
							break;
					}
				}
				else
				{
					// The same three search types as the branch above, each combined with the
					// whole-day range.
					switch (searchType)
					{
						case 1:
							filter.Append(" AND UserName like '%" + filed + "%' AND  RegisterTime >= '" + startTime.ToShortDateString() + " 00:00:00' AND  RegisterTime <='" + endTime.ToShortDateString() + " 23:59:59'");
							break;
						case 2:
							filter.Append("  AND RegisterUserName like '%" + filed + "%' AND  RegisterTime >= '" + startTime.ToShortDateString() + " 00:00:00' AND  RegisterTime <='" + endTime.ToShortDateString() + " 23:59:59'");
							break;
						case 3:
							filter.Append("  AND U.LoginTimes>" + DataConverter.CDecimal(filed) + " AND  R.RegisterTime >= '" + startTime.ToShortDateString() + " 00:00:00' AND  R.RegisterTime <='" + endTime.ToShortDateString() + " 23:59:59'");
							break;
						default:
							break;
					}
				}
			}




			Database db = DatabaseFactory.CreateDatabase();
			IList<RegisterPromotionInfo> registerPromotionInfoList = new List<RegisterPromotionInfo>();

			DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
			db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
			db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
			// Only searchType 3 needs the join, since its filter can refer to U.LoginTimes; the
			// other types page the single table.
			if (searchType != 3)
			{
				db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ID");
				db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
				db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
				db.AddInParameter(dbCommand, "@Filter", DbType.String, filter.ToString());
				db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_PM_RegisterPromotion");



			}
			else
			{
				db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "R.ID");
				// R.* limits the columns to the promotion table, so RegisterPromotionFromrdr finds
				// the same column names as on the single-table path.
				db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "R.*");
				db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
				db.AddInParameter(dbCommand, "@Filter", DbType.String, filter.ToString());
				db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_PM_RegisterPromotion R INNER JOIN PE_Users U ON U.UserName=R.RegisterUserName");
			}


			db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
			using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (rdr.Read())
					registerPromotionInfoList.Add(RegisterPromotionFromrdr(rdr));
			}
			// As in the first overload, the total is taken only after the reader has been closed.
			m_TotalOfRegisterPromotion = (int)db.GetParameterValue(dbCommand, "@Total");
			return registerPromotionInfoList;
		}
		#endregion



		/// <summary>
		/// 获得总记录数
		/// </summary>
		/// <returns>总记录数</returns>
		public int GetTotalOfRegisterPromotion()
		{
			// Returns the value stored by the most recent paged query on this instance, or 0 if
			// none has run yet; it does not touch the database.
			return m_TotalOfRegisterPromotion;
		}

		/// <summary>
		/// 获取参数集合
		/// </summary>
		/// <param name="registerPromotionInfo"></param>
		/// <returns></returns>
		private static Parameters GetParameters(RegisterPromotionInfo registerPromotionInfo)
		{
			// Builds the eight named values used by Add: Commission is bound as DbType.Currency,
			// and GatheringID is taken from the GatheringId property.
			Parameters parms = new Parameters();
			parms.AddInParameter("@ID", DbType.Int32, registerPromotionInfo.ID);
			parms.AddInParameter("@UserName", DbType.String, registerPromotionInfo.UserName);
			parms.AddInParameter("@RegisterUserName", DbType.String, registerPromotionInfo.RegisterUserName);
			parms.AddInParameter("@RegisterIP", DbType.String, registerPromotionInfo.RegisterIP);
			parms.AddInParameter("@RegisterTime", DbType.DateTime, registerPromotionInfo.RegisterTime);
			parms.AddInParameter("@Commission", DbType.Currency, registerPromotionInfo.Commission);
			parms.AddInParameter("@State", DbType.Int32, registerPromotionInfo.State);
			parms.AddInParameter("@GatheringID", DbType.Int32, registerPromotionInfo.GatheringId);
			return parms;
		}

		/// <summary>
		/// 转义字符串中的单引号，用于SQL字符串常量
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string EscapeQuote(string value)
		{
			// Null passes through as null; otherwise each single quote is doubled, the SQL Server
			// escape inside a string literal.
			return value == null ? null : value.Replace("'", "''");
		}


		/// <summary>
		/// 绑定数据
		/// </summary>
		/// <param name="rdr">NullableDataReader</param>
		/// <returns>RegisterPromotionInfo对象</returns>
		private static RegisterPromotionInfo RegisterPromotionFromrdr(NullableDataReader rdr)
		{
			// Maps columns by name, so any result set passed in must contain all eight columns.
			// Every list method and GetRegisterPromotionById build their objects through it.
			RegisterPromotionInfo registerPromotionInfo = new RegisterPromotionInfo();
			registerPromotionInfo.ID = rdr.GetInt32("ID");
			registerPromotionInfo.UserName = rdr.GetString("UserName");
			registerPromotionInfo.RegisterUserName = rdr.GetString("RegisterUserName");
			registerPromotionInfo.RegisterIP = rdr.GetString("RegisterIP");
			registerPromotionInfo.RegisterTime = rdr.GetDateTime("RegisterTime");
			registerPromotionInfo.Commission = rdr.GetDecimal("Commission");
			registerPromotionInfo.State = rdr.GetInt32("State");
			registerPromotionInfo.GatheringId = rdr.GetInt32("GatheringID");
			return registerPromotionInfo;
		}

		/// <summary>
		/// 批量审核推广注册记录
		/// </summary>
		/// <param name="id">ID,以,号分隔</param>
		/// <param name="approvalState">审核状态</param>
		/// <returns>成功返回true</returns>
		public bool RegisterApproval(string id, bool approvalState)
		{
			// The approved commission is read from site configuration at call time, so rows
			// approved under different settings can hold different amounts.
			decimal registerCommission = SiteConfig.PromotionConfig.RegisterCommission;
			string sqlStr = "";
			// Approval sets State 1 with the configured commission. Rejection sets State 0 and
			// zeroes the commission, so rejected rows add nothing to the commission sums.
			if (approvalState)
				sqlStr = "UPDATE PE_PM_RegisterPromotion SET State=1,Commission=" + registerCommission + " WHERE ID IN (" + DBHelper.ToValidId(id) + ")";
			else
				sqlStr = "UPDATE PE_PM_RegisterPromotion SET State=0,Commission=0 WHERE ID IN (" + DBHelper.ToValidId(id) + ")";
			return DradeZo.Framework.Database.DBHelper.ExecuteSql(sqlStr);
		}


		/// <summary>
		/// 判断推荐佣金ID是否维一
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool IsExsitGatheringID(int id)
		{
			// The check is on a promotion record ID. It reports a match when that row exists and
			// already has a GatheringID above zero, which is the case after UpdateGatheringID has
			// stamped it with a positive value.
			Parameters parms = new Parameters("@ID", DbType.Int32, id);
			string sqlStr = "SELECT COUNT(*) FROM PE_PM_RegisterPromotion WHERE ID = @ID AND GatheringID>0";
			return DradeZo.Framework.Database.DBHelper.ExistsSql(sqlStr, parms);
		}

		/// <summary>
		/// 取得会员佣金列表
		/// </summary>
		/// <param name="startRowIndexId">起始记录数</param>
		/// <param name="maxNumberRows">要取记录数</param>
		/// <param name="commissionStatus">查询的类型:1没有结算，2已经结算，其他全部状态显示</param>
		/// <param name="listType">查询分类 1.推广会员用户名 2.被推荐会员用户名 3.注册日期 10.最近10天 11.最近一个月</param>
		/// <param name="keyWord">关键字</param>
		/// <returns></returns>
		public IList<RegisterPromotionInfo> GetRegisterCommissionInfoList(int startRowIndexId, int maxNumberRows, int commissionStatus, int listType, string keyWord)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
			StringBuilder filter = new StringBuilder();
			filter.Append(" 1=1 ");
			// commissionStatus 1 keeps approved rows with GatheringID 0 (unsettled); 2 keeps
			// approved rows with GatheringID above 0 (settled); any other value keeps all approved
			// rows.
			switch (commissionStatus)
			{
				case 1:
					filter.Append(" AND State=1 AND GatheringID = 0");
					break;
				case 2:
					filter.Append(" AND State=1 AND GatheringID > 0");
					break;
				default:
					filter.Append(" AND State=1");
					break;
			}

			// Each case repeats State=1, so whatever the combination, only approved rows are
			// listed.
			switch (listType)
			{
				case 1:
					filter.Append(" AND State=1 AND UserName like '%" + EscapeQuote(DBHelper.FilterBadChar(keyWord)) + "%'");
					break;
				case 2:
					filter.Append(" AND State=1 AND RegisterUserName LIKE '%" + EscapeQuote(DBHelper.FilterBadChar(keyWord)) + "%' ");
					break;
				case 3:
					// listType 3 reads keyWord as a date: a DATEDIFF of 0 days keeps rows
					// registered on that same calendar day.
					filter.Append(" AND State=1 AND DATEDIFF(dd, RegisterTime, '" + EscapeQuote(DBHelper.FilterBadChar(keyWord)) + "') = 0 ");
					break;
				case 10:
					// 10 and 11 are sliding windows of ten days and one month ending at the
					// current time.
					filter.Append(" AND State=1 AND RegisterTime >= '" + DateTime.Now.AddDays(-10) + "' AND RegisterTime <='" + DateTime.Now + "'");
					break;
				case 11:
					filter.Append(" AND State=1 AND RegisterTime >= '" + DateTime.Now.AddMonths(-1) + "' AND RegisterTime <='" + DateTime.Now + "'");
					break;
				default:
					filter.Append(" AND State=1");
					break;
			}



			IList<RegisterPromotionInfo> registerPromotionInfoList = new List<RegisterPromotionInfo>();

			db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
			db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
			db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ID");
			db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
			db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
			db.AddInParameter(dbCommand, "@Filter", DbType.String, filter.ToString());
			db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_PM_RegisterPromotion");
			db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
			using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (rdr.Read())
					registerPromotionInfoList.Add(RegisterPromotionFromrdr(rdr));
			}
			m_TotalOfRegisterPromotion = (int)db.GetParameterValue(dbCommand, "@Total");
			return registerPromotionInfoList;
		}

		/// <summary>
		/// 取得注册佣金
		/// </summary>
		/// <param name="commissionStatus">注册佣金状态:1未结算，2已结算，其他为全部</param>
		/// <returns>返回注册佣金总和</returns>
		public decimal GetTotalOfCommission(int commissionStatus)
		{
			Parameters parms = new Parameters();
			StringBuilder wherestring = new StringBuilder();
			wherestring.Append("SELECT SUM(Commission) FROM PE_PM_RegisterPromotion");
			// No State filter applies here, so unapproved rows count too. Status 1 sums rows with
			// GatheringID 0, status 2 rows above 0, and any other value sums the whole table.
			switch (commissionStatus)
			{
				case 1:
					wherestring.Append(" WHERE GatheringID = 0");
					break;
				case 2:
					wherestring.Append(" WHERE GatheringID > 0");
					break;
				default:
					break;
			}
			// parms is empty. SUM over no matching rows yields NULL, which is handed to
			// DataConverter.CDecimal as is.
			object commission = DBHelper.ExecuteScalarSql(wherestring.ToString(), parms);
			return DataConverter.CDecimal(commission);
		}

		/// <summary>
		/// 取特定用户的注册佣金
		/// </summary>
		/// <param name="userName">用户名</param>
		/// <param name="commissionStatus">注册佣金状态:1未结算，2已结算，其他为全部</param>
		/// <returns>返回注册佣金总和</returns>
		public decimal GetTotalOfCommission(string userName, int commissionStatus)
		{
			Parameters parms = new Parameters();
			StringBuilder wherestring = new StringBuilder();
			// The user name goes through FilterBadChar and is then bound as a parameter; every
			// WHERE variant below ends with UserName=@UserName.
			userName = DBHelper.FilterBadChar(userName);
			parms.AddInParameter("@UserName", DbType.String, userName);
			wherestring.Append("SELECT SUM(Commission) FROM PE_PM_RegisterPromotion");
			switch (commissionStatus)
			{
				case 1:
					wherestring.Append(" WHERE GatheringID = 0 AND UserName=@UserName");
					break;
				case 2:
					wherestring.Append(" WHERE GatheringID > 0 AND UserName=@UserName");
					break;
				default:
					wherestring.Append(" WHERE UserName=@UserName");
					break;
			}
			object commission = DBHelper.ExecuteScalarSql(wherestring.ToString(), parms);
			return DataConverter.CDecimal(commission);
		}

		/// <summary>
		/// 根据UserName取得佣金
		/// </summary>
		/// <param name="userName"></param>
		/// <returns></returns>
		public DataTable GetCommissionByUserName(string userName)
		{

			Parameters parms = new Parameters();
			parms.AddInParameter("@userName", DbType.String, userName);
			#region 代码
			// Builds one display text per row: the user name cut to 10 characters, the
			// registration date as yyyy-mm-dd (style 20 cut to 10 characters), then the commission
			// followed by 元, joined with full-width spaces. Only approved rows with GatheringID 0
			// are returned, each with its id.
			string sqlStr = @"SELECT convert(varchar(10), UserName)+'　　　'+convert(varchar(10), RegisterTime,20) +'　　　'+
            convert(varchar(50), Commission)+'元'+'　　　'+
            '　　　' as longfiled,id FROM PE_PM_RegisterPromotion WHERE UserName=@userName AND GatheringID=0 AND State=1";
			#endregion
			// The statement has a single result set, so the first table of the DataSet holds it.
			return DBHelper.ExecuteDataSetSql(sqlStr, parms).Tables[0];
		}

		/// <summary>
		/// 根据UserName取得佣金(时间)
		/// </summary>
		/// <param name="userName"></param>
		/// <param name="starTime"></param>
		/// <param name="overTime"></param>
		/// <returns></returns>
		public DataTable GetCommissionByUserName(string userName, DateTime starTime, DateTime overTime)
		{
			// The day range is written into the SQL text as whole days, from 00:00:00 of starTime
			// to 23:59:59 of overTime.
			string strTime = " RegisterTime >= '" + starTime.ToShortDateString() + " 00:00:00' AND  RegisterTime <='" + overTime.ToShortDateString() + " 23:59:59'";
			Parameters parms = new Parameters();
			parms.AddInParameter("@userName", DbType.String, userName);
			parms.AddInParameter("@starTime", DbType.DateTime, starTime);
			parms.AddInParameter("@overTime", DbType.DateTime, overTime);
			#region 代码
			string sqlStr = @"SELECT convert(varchar(10), UserName)+'　　　'+convert(varchar(10), RegisterTime,20) +'　　　'+
            convert(varchar(50), Commission)+'元'+'　　　' 
            as longfiled,id FROM PE_PM_RegisterPromotion WHERE UserName=@userName AND State=1 AND GatheringID=0 AND " + strTime;
			#endregion
			return DBHelper.ExecuteDataSetSql(sqlStr, parms).Tables[0];
		}

		/// <summary>
		/// 计算金额
		/// </summary>
		/// <param name="id">推广记录id</param>
		/// <returns>dToal</returns>
		public decimal GetSumCommissionById(string id)
		{
			// ISNULL turns the NULL of an empty match into 0, so an ID list matching nothing gives
			// 0. State and GatheringID are not checked, so any listed row's commission is added.
			object dTotal = DBHelper.ExecuteScalarSql("SELECT ISNULL(SUM(Commission),0) FROM PE_PM_RegisterPromotion WHERE id in (" + DBHelper.ToValidId(id) + ")");
			return DataConverter.CDecimal(dTotal);
		}

		/// <summary>
		/// 更新状态加入流水号
		/// </summary>
		/// <param name="gatheringID"></param>
		/// <param name="commissionDetailId"></param>
		/// <returns></returns>
		public bool UpdateGatheringID(int gatheringID, string commissionDetailId)
		{
			Parameters parms = new Parameters();

			parms.AddInParameter("@GatheringID", DbType.Int32, gatheringID);
			// Stamps the listed records with the gathering ID. With a positive ID, Delete then
			// leaves them, IsExsitGatheringID reports them, and the status-1 (GatheringID 0)
			// queries stop counting them as unsettled.
			return DBHelper.ExecuteSql("UPDATE PE_PM_RegisterPromotion SET GatheringID=@GatheringID WHERE ID in(" + DBHelper.ToValidId(commissionDetailId) + ")", parms);
		}


		/// <summary>
		/// 验证指定小时内是否有用这个IP注册的记录
		/// </summary>
		/// <param name="hours"></param>
		/// <param name="registerIP"></param>
		/// <returns></returns>
		public bool isExistRecordAtDate(double hours, string registerIP)
		{
			Parameters parameters = new Parameters("@registerIP", DbType.String, registerIP);
			// The window runs from the given number of hours before now up to now, e.g. hours 24
			// covers the last day. The IP is bound as a parameter while the two bounds are written
			// into the text.
			string strWhere = "SELECT * FROM PE_PM_RegisterPromotion  WHERE  RegisterIP=@registerIP AND  RegisterTime >= '" + DateTime.Now.AddHours(-hours) + "' AND RegisterTime <='" + DateTime.Now + "'";
			return DBHelper.ExistsSql(strWhere, parameters);

		}

		/// <summary>
		/// 判断是否已被推荐
		/// </summary>
		/// <param name="registerUserName"></param>
		/// <returns></returns>
		public bool isExistRegister(string registerUserName)
		{
			Parameters parameters = new Parameters("@registerUserName", DbType.String, registerUserName);
			// Any row with this RegisterUserName counts, whatever its State or GatheringID.
			string strWhere = "SELECT * FROM PE_PM_RegisterPromotion  WHERE  RegisterUserName=@registerUserName";
			return DBHelper.ExistsSql(strWhere, parameters);
		}

		/// <summary>
		/// 取得注册赚取佣金
		/// </summary>
		/// <param name="userName"></param>
		/// <returns></returns>
		public decimal GetCommission(string userName)
		{
			Parameters parms = new Parameters();
			parms.AddInParameter("@UserName", DbType.String, userName);
			// Sums every row for the user regardless of State and GatheringID; ISNULL makes a user
			// with no rows give 0.
			object commission = DBHelper.ExecuteScalarSql("SELECT ISNULL(SUM(Commission),0) FROM PE_PM_RegisterPromotion WHERE UserName=@UserName", parms);
			return DataConverter.CDecimal(commission);
		}

		/// <summary>
		/// 根据用户名返回member的信息
		/// </summary>
		/// <param name="startRowIndexId"></param>
		/// <param name="maxNumberRows"></param>
		/// <param name="userName"></param>
		/// <param name="startTime"></param>
		/// <param name="endTime"></param>
		/// <returns></returns>
		public IList<RegisterPromotionInfo> GetList(int startRowIndexId, int maxNumberRows, string userName, DateTime startTime, DateTime endTime)
		{
			string filter = "";
			// The name is cleaned with DataSecurity.FilterBadChar and then has its quotes doubled,
			// because it is embedded in a quoted literal in the filter.
			userName = EscapeQuote(DataSecurity.FilterBadChar(userName));
			if (startTime == DateTime.MinValue || endTime == DateTime.MinValue)
			{
				// Matches the user name exactly, unlike the LIKE searches above. Without both
				// dates, every row for the user is paged.
				filter = "UserName = '" + userName + "'";
			}
			else
			{
				filter = " UserName = '" + userName + "' AND RegisterTime >= '" + startTime.ToShortDateString() + " 00:00:00' AND  RegisterTime <='" + endTime.ToShortDateString() + " 23:59:59'";
			}

			Database db = DatabaseFactory.CreateDatabase();
			IList<RegisterPromotionInfo> registerPromotionInfoList = new List<RegisterPromotionInfo>();
			DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
			db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
			db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
			db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ID");
			db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
			db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
			db.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
			db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_PM_RegisterPromotion");
			db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
			using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (rdr.Read())
					registerPromotionInfoList.Add(RegisterPromotionFromrdr(rdr));
			}
			m_TotalOfRegisterPromotion = (int)db.GetParameterValue(dbCommand, "@Total");
			return registerPromotionInfoList;
		}



		/// <summary>
		/// 根据用户名返回recommend的信息
		/// </summary>
		/// <param name="startRowIndexId"></param>
		/// <param name="maxNumberRows"></param>
		/// <param name="commissionStatus"></param>
		/// <param name="userName"></param>
		/// <param name="listType"></param>
		/// <param name="startTime"></param>
		/// <param name="endTime"></param>
		/// <returns></returns>
		public IList<RegisterPromotionInfo> GetList(int startRowIndexId, int maxNumberRows, int commissionStatus, string userName, int listType, DateTime startTime, DateTime endTime)
		{
			StringBuilder filter = new StringBuilder();
			userName = EscapeQuote(DataSecurity.FilterBadChar(userName));



			// All three cases fix the user and State=1. Status 1 adds GatheringID 0 (unsettled),
			// status 2 adds GatheringID above 0 (settled), and any other value adds neither.
			switch (commissionStatus)
			{
				case 1:
					filter.Append(" UserName='" + userName + "' AND GatheringID = 0 AND State=1");
					break;
				case 2:
					filter.Append(" UserName='" + userName + "' AND GatheringID > 0 AND State=1");
					break;
				default:
					filter.Append(" UserName='" + userName + "' AND State=1");
					break;
			}




			// Any positive listType turns on the date range; its exact value makes no difference
			// here. The upper bound is strict and one day past endTime, so the whole end day is
			// included: for an end day D the clause reads RegisterTime < D+1.
			if (listType > 0)
			{
				filter.Append(" AND State=1 AND RegisterTime >='" + startTime.ToShortDateString() + "' AND RegisterTime < '" + endTime.AddDays(1).ToShortDateString() + "'");
			}


			Database db = DatabaseFactory.CreateDatabase();
			IList<RegisterPromotionInfo> registerPromotionInfoList = new List<RegisterPromotionInfo>();
			DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
			db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
			db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
			db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ID");
			db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
			db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
			db.AddInParameter(dbCommand, "@Filter", DbType.String, filter.ToString());
			db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_PM_RegisterPromotion");
			db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
			using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (rdr.Read())
					registerPromotionInfoList.Add(RegisterPromotionFromrdr(rdr));
			}
			// The total is read after the reader closes, as in the other paged queries, and
			// replaces the value kept for GetTotalOfRegisterPromotion.
			m_TotalOfRegisterPromotion = (int)db.GetParameterValue(dbCommand, "@Total");
			return registerPromotionInfoList;
		}
	}
}
