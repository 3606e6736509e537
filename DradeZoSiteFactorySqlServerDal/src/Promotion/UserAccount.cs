/*
 * Reads and writes rows of the PE_PM_UserAccount table for the IUserAccount interface. The two
 * list methods page through the table with the shared PR_Common_GetList stored procedure, using a
 * LIKE filter built from the caller's keywords. Each of them also stores the procedure's @Total
 * output in an instance field. GetTotalOfUserAccount only reports that stored value, so it must be
 * called after a list call on the same instance. Single-row reads and the insert, update and
 * exists methods go through DBHelper with bound parameters, and all row mapping is done by one
 * shared reader-to-model helper.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Promotion;
using DradeZo.SiteFactory.Model.Promotion;

namespace DradeZo.SiteFactory.SqlServerDal.Promotion
{
	public class UserAccount : IUserAccount
	{
		/// <summary>
		/// Row count from the most recent GetUserAccountInfoList or GetUserNameList call on this
		/// instance; it stays 0 until one of them has run.
		/// </summary>
		private int m_TotalOfUserAccount;
		
		#region IUserAccount 成员

		/// <summary>
		/// The isAll flag picks between a list of ids and a single id; the result is whatever
		/// DBHelper.ExecuteSql reports for the statement.
		/// </summary>
		public bool Delete(string id, bool isAll)
		{
			bool retval = false;
			if (isAll)
			{
				// With isAll set, id is a list of ids that DBHelper.ToValidId prepares for an IN
				// (...) clause, so several rows can go in one statement.
				string strSql = "DELETE PE_PM_UserAccount WHERE id in(" + DBHelper.ToValidId(id) + ")";
				retval = DBHelper.ExecuteSql(strSql);				
			}
			else
			{
				Parameters parms = new Parameters();
				// With isAll unset, id is bound as one Int32 parameter, so only the row with that
				// id can match.
				parms.AddInParameter("@id", System.Data.DbType.Int32, id);
				string strSql = "DELETE PE_PM_UserAccount WHERE id =@id";
				retval = DBHelper.ExecuteSql(strSql, parms);
			}
			return retval;
		}

		/// <summary>
		/// Returns one page of full account rows ordered by Id descending, filtered by a keyword on
		/// a column chosen by keyType, and records the overall match count in m_TotalOfUserAccount.
		/// </summary>
		public IList<UserAccountInfo> GetUserAccountInfoList(int startRowIndexId, int maxNumberRows, string keyType, string keyWords)
		{
			Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();			
			string sqlFilter = "";
			string keyTypeFilter = "";
			
			// keyType codes map to columns as "0" Account, "1" UserName, "2" HolderName and "3"
			// Bank; any other value, including null, falls back to Account.
			switch (keyType)
			{
				case "0":
					keyTypeFilter = "Account";
					break;
				case "1":
					keyTypeFilter = "UserName";
					break;
				case "2":
					keyTypeFilter = "HolderName";
					break;
				case "3":
					keyTypeFilter = "Bank";
					break;
				default:
					keyTypeFilter = "Account";
					break;
			}
            // The keyword is spliced into the filter text rather than bound, so ToFilterLiteral
            // escapes it first; a keyword O'Neil that reaches the quote step becomes the filter
            // Account like '%O''Neil%'.
            sqlFilter = keyTypeFilter + " like '%" + ToFilterLiteral(keyWords) + "%'";
			
			IList<UserAccountInfo> beans = new List<UserAccountInfo>();

            // PR_Common_GetList takes the table, column list, sort column and direction, and the
            // filter as plain text, and returns the page together with @Total.
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", System.Data.DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", System.Data.DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", System.Data.DbType.String, "Id");
            database.AddInParameter(dbCommand, "@StrColumn", System.Data.DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", System.Data.DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@TableName", System.Data.DbType.String, "PE_PM_UserAccount");
            database.AddOutParameter(dbCommand, "@Total", System.Data.DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@Filter", System.Data.DbType.String, sqlFilter);
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (rdr.Read())
				{
					beans.Add(userAccountInfoFromrdr(rdr));
				}
			}			
			// The output parameter is read only after the using block has disposed the reader,
			// because ADO.NET fills output parameters only once the reader is closed.
			m_TotalOfUserAccount = Convert.ToInt32(database.GetParameterValue(dbCommand, "@Total"));
			return beans;
		}

		/// <summary>
		/// Reports the count stored by the most recent list call on this instance, not a fresh
		/// count.
		/// </summary>
		public int GetTotalOfUserAccount()
		{
			return m_TotalOfUserAccount;
		}

		/// <summary>
		/// The user name goes through DataSecurity.FilterBadChar and is then bound as a parameter;
		/// only the first matching row is mapped.
		/// </summary>
		public UserAccountInfo GetUserAccountInfoByUserName(string userName)
		{
			UserAccountInfo model = new UserAccountInfo();
			Parameters parms = new Parameters();
			parms.AddInParameter("@UserName", System.Data.DbType.String, DradeZo.Framework.Common.DataSecurity.FilterBadChar(userName));
			string strSql = "SELECT  * FROM PE_PM_UserAccount WHERE UserName=@UserName";
			using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, parms))
			{
				if (rdr.Read())
				{
					model = userAccountInfoFromrdr(rdr);
				}
				else
				{
					// When no row matches, a model built with the true flag is returned, so the
					// caller never receives null.
					model = new UserAccountInfo(true);
				}
			}
			return model;
		}

		/// <summary>
		/// Maps the current reader row onto a new UserAccountInfo, reading the columns ID,
		/// HolderName, UserName, Account, Bank, OpeningBank and CardNum by name.
		/// </summary>
		private static UserAccountInfo userAccountInfoFromrdr(NullableDataReader rdr)
		{
			UserAccountInfo model = new UserAccountInfo();
			model.ID = rdr.GetInt32("ID");
			model.HolderName = rdr.GetString("HolderName");
			model.UserName = rdr.GetString("UserName");
			model.Account = rdr.GetString("Account");
			model.Bank = rdr.GetString("Bank");
			model.OpeningBank = rdr.GetString("OpeningBank");
			model.CardNum = rdr.GetString("CardNum");
			return model;
		}

		private int GetMaxId()
		{
			return DBHelper.GetMaxId("PE_PM_UserAccount", "ID");
		}

		/// <summary>
		/// After DBHelper.FilterBadChar, single quotes are doubled for use inside a SQL string
		/// literal; a null or empty result is returned unchanged and adds nothing to the LIKE
		/// pattern, leaving '%%'.
		/// </summary>
		private static string ToFilterLiteral(string keyWords)
		{
			string value = DBHelper.FilterBadChar(keyWords);
			return string.IsNullOrEmpty(value) ? value : value.Replace("'", "''");
		}

		/// <summary>
		/// Same paging as GetUserAccountInfoList, but it selects only the UserName column and
		/// always filters on UserName.
		/// </summary>
		public IList<string> GetUserNameList(int startRowIndexId, int maxNumberRows, string keyWords)
		{
			Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
			string sqlFilter = "";
		
			sqlFilter = "UserName like '%" + ToFilterLiteral(keyWords) + "%'";

			IList<string> beans = new List<string>();

            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", System.Data.DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", System.Data.DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", System.Data.DbType.String, "Id");
            database.AddInParameter(dbCommand, "@StrColumn", System.Data.DbType.String, "UserName");
            database.AddInParameter(dbCommand, "@Sorts", System.Data.DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@TableName", System.Data.DbType.String, "PE_PM_UserAccount");
            database.AddOutParameter(dbCommand, "@Total", System.Data.DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@Filter", System.Data.DbType.String, sqlFilter);
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (rdr.Read())
				{
					beans.Add(rdr.GetString("UserName"));
				}
			}
			// Overwrites the same shared total, so GetTotalOfUserAccount reflects whichever list
			// method ran last.
			m_TotalOfUserAccount = Convert.ToInt32(database.GetParameterValue(dbCommand, "@Total"));
			return beans;
		}

		public bool Add(UserAccountInfo userAccountInfo)
		{
			Parameters parms = new Parameters();
			// The new ID is the table's current maximum ID plus one, read just before the insert;
			// for example, a maximum of 41 gives the new row ID 42.
			parms.AddInParameter("@Id", System.Data.DbType.Int32, GetMaxId() + 1);
			parms.AddInParameter("@HolderName", System.Data.DbType.String, userAccountInfo.HolderName);
			parms.AddInParameter("@Bank", System.Data.DbType.String, userAccountInfo.Bank);
			parms.AddInParameter("@Account", System.Data.DbType.String, userAccountInfo.Account);
			parms.AddInParameter("@UserName", System.Data.DbType.String, userAccountInfo.UserName);
			parms.AddInParameter("@OpeningBank", System.Data.DbType.String, userAccountInfo.OpeningBank);
			parms.AddInParameter("@CardNum", System.Data.DbType.String, userAccountInfo.CardNum);
			string strSql = "INSERT INTO PE_PM_UserAccount(ID,HolderName,Bank,Account,UserName,OpeningBank,CardNum) VALUES(@ID,@HolderName,@Bank,@Account,@UserName,@OpeningBank,@CardNum)";
			return DBHelper.ExecuteSql(strSql, parms);
		}

		public bool Update(UserAccountInfo userAccountInfo)
		{
			Parameters parms = new Parameters();
			parms.AddInParameter("@Id", System.Data.DbType.Int32, userAccountInfo.ID);
			parms.AddInParameter("@HolderName", System.Data.DbType.String, userAccountInfo.HolderName);
			parms.AddInParameter("@Bank", System.Data.DbType.String, userAccountInfo.Bank);
			parms.AddInParameter("@Account", System.Data.DbType.String, userAccountInfo.Account);
			parms.AddInParameter("@UserName", System.Data.DbType.String, userAccountInfo.UserName);
			parms.AddInParameter("@OpeningBank", System.Data.DbType.String, userAccountInfo.OpeningBank);
			parms.AddInParameter("@CardNum", System.Data.DbType.String, userAccountInfo.CardNum);
			// Matches the row by ID and overwrites all six other columns, so every property on the
			// model must already hold its intended value.
			string strSql = "UPDATE PE_PM_UserAccount SET HolderName=@HolderName,Bank=@Bank,Account=@Account,UserName=@UserName,OpeningBank=@OpeningBank,CardNum=@CardNum WHERE ID=@Id";
			return DBHelper.ExecuteSql(strSql, parms);
		}

		public bool Exists(string userName)
		{
			Parameters parms = new Parameters();
			parms.AddInParameter("@UserName", System.Data.DbType.String, DradeZo.Framework.Common.DataSecurity.FilterBadChar(userName));
			string strSql = "SELECT COUNT(*) FROM PE_PM_UserAccount WHERE UserName = @UserName";
			// DBHelper.ExistsSql evaluates the COUNT(*) query to decide the result.
			return DBHelper.ExistsSql(strSql, parms);
		}

		#endregion
	}
}
