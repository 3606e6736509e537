/*
 * Reads and writes rows of the PE_GV_Department table, turning each row into a DepartmentInfo
 * through DepartmentFromrdr and building the add and update parameter sets through GetParameters.
 * Single-row reads and full lists go through DBHelper readers. The paged search in GetList calls
 * the PR_Common_GetList procedure directly through Enterprise Library and keeps the procedure's
 * total row count in an instance field. GetTotalOfDepartment returns that stored count, so it only
 * reflects a search after GetList has run on the same instance. Add assigns the new key itself,
 * from the current highest id, before it runs its procedure.
 */
using System.Collections.Generic;
using System.Data.Common;
using DradeZo.Framework.Database;
using DradeZo.Framework.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
	/// <summary>
	/// 专区和部门的数据访问类。
	/// </summary>
	public class Department : IDepartment
	{
		#region OldPublicComponents

		private int m_TotalOfDepartment;

		/// <summary>
		/// 判断企业是否已经创建
		/// </summary>
		/// <param name="departmentId"></param>
		/// <returns></returns>
		public bool HasPublicCatalog(int departmentId)
		{
			// The id is an int formatted into the query text, and the result is true when
			// DBHelper.ExistsSql finds a department with that id.
			return DBHelper.ExistsSql(string.Format("SELECT * FROM PE_GV_Department WHERE DepartmentId = {0}", departmentId.ToString()));
		}

		/// <summary>
		/// 取得最大的专区ID
		/// </summary>
		/// <returns></returns>
		private int GetMaxDepartmentId()
		{
			// Highest DepartmentId currently stored; Add builds the next key from it.
			return DBHelper.GetMaxId("PE_GV_Department", "DepartmentId");
		}
		#endregion

		/// <summary>
		/// 增加一个部门的记录
		/// </summary>
		/// <param name="departmentInfo"></param>
		/// <returns></returns>
		public bool Add(DepartmentInfo departmentInfo)
		{
			// The key is made here and not by the database: if the highest id is 12, the new
			// department gets 13. It is written back into departmentInfo, so the caller sees the
			// assigned id after the call.
			departmentInfo.DepartmentId = GetMaxDepartmentId() + 1;
			// GetParameters sends the id together with name, category, upload directory and
			// number, so the id must be set before this call, which is why the previous line comes
			// first.
			return DBHelper.ExecuteProc("PR_GV_Department_Add", GetParameters(departmentInfo));
		}

		/// <summary>
		/// 更新数据表
		/// </summary>
		/// <param name="departmentInfo"></param>
		/// <returns></returns>
		public bool Update(DepartmentInfo departmentInfo)
		{
			// Sends the same five-parameter set as Add, including whatever DepartmentId
			// departmentInfo already carries.
			return DBHelper.ExecuteProc("PR_GV_Department_Update", GetParameters(departmentInfo));
		}

		/// <summary>
		/// 删除单条记录
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool Delete(int id)
		{
			// Removes one department by id, passed as a typed Int32 parameter.
			return DBHelper.ExecuteSql("DELETE FROM PE_GV_Department WHERE DepartmentId = @DepartmentId", new Parameters("@DepartmentId", System.Data.DbType.Int32, id));
		}

		/// <summary>
		/// 批量删除信息
		/// </summary>
		/// <param name="arrayId"></param>
		/// <returns></returns>
		public bool Delete(string arrayId)
		{
			// arrayId is a comma-separated list of ids, run through DBHelper.ToValidId before it
			// is placed inside the IN clause.
			return DBHelper.ExecuteSql("DELETE FROM PE_GV_Department WHERE DepartmentId IN(" + DBHelper.ToValidId(arrayId) + ")");
		}

		/// <summary>
		/// 检查上传目录是否存在（存在返回true 不存在返回false）
		/// </summary>
		/// <param name="uploadDir"></param>
		public bool ExistsUploadDir(string uploadDir)
		{
			// The caller's directory name is passed as a parameter and compared exactly with
			// UploadDir.
			Parameters ps = new Parameters();
			ps.AddInParameter("@UploadDir", System.Data.DbType.String, uploadDir);
			// Counts departments that already use this upload directory; true means at least one
			// does.
			return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_GV_Department WHERE UploadDir = @UploadDir", ps);
		}

		/// <summary>
		/// 检查编号是否存在（存在返回true 不存在返回false）
		/// </summary>
		/// <param name="number"></param>
		/// <returns></returns>
		public bool ExistsNumber(string number)
		{
			Parameters ps = new Parameters();
			ps.AddInParameter("@Number", System.Data.DbType.String, number);
			// Same count check as ExistsUploadDir, but on the Number column.
			return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_GV_Department WHERE Number = @Number", ps);
		}

		/// <summary>
		/// 获得一条信息
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public DepartmentInfo GetDepartmentById(int id)
		{
			DepartmentInfo departmentInfo = new DepartmentInfo();
			// The id is bound as an Int32 parameter, and at most the first matching row is read.
			using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_Department WHERE DepartmentId=@DepartmentId", new Parameters("@DepartmentId", System.Data.DbType.Int32, id)))
			{
				if (rdr.Read())
				{
					departmentInfo = DepartmentFromrdr(rdr);
				}
				else
				{
					// When no row matches, the method returns a DepartmentInfo built with the
					// constructor argument true instead of null, so callers always get an object
					// back.
					departmentInfo = new DepartmentInfo(true);
				}
			}
			return departmentInfo;
		}

		/// <summary>
		/// 得到专区列表
		/// </summary>
		/// <param name="startRowIndexId"></param>
		/// <param name="maxNumberRows"></param>
		/// <param name="categoryName"></param>
		/// <param name="searchType">搜索类型 1为按部门名称搜索  2为按部门id搜索</param>
		/// <param name="searchKeyword">搜索关键词</param>
		/// <param name="arrayDepartmentId">部门id列表</param>
		/// <returns></returns>
		public IList<DepartmentInfo> GetList(int startRowIndexId, int maxNumberRows, string categoryName, string searchType, string searchKeyword, string arrayDepartmentId)
		{
			IList<DepartmentInfo> DepartmentList = new List<DepartmentInfo>();
			// Seeding the filter with " 1=1 " lets every later condition start with " AND ",
			// whichever of them apply, so the filter is valid even when none are added.
			System.Text.StringBuilder StrTemp = new System.Text.StringBuilder(" 1=1 ");
			// An empty category or the value "All" adds no category condition.
			if (!string.IsNullOrEmpty(categoryName) && categoryName != "All")
			{
				StrTemp.Append(" AND CategoryName='" + DBHelper.FilterBadChar(categoryName) + "'");
			}

			if (!string.IsNullOrEmpty(searchKeyword))
			{
				// The keyword only counts for searchType "1" (DepartmentName contains the keyword)
				// or "2" (exact id). Any other searchType adds nothing, even when a keyword is
				// given.
				switch (searchType)
				{
					//按部门名称搜索
					case "1":
						StrTemp.Append(" AND DepartmentName LIKE '%" + DBHelper.FilterBadChar(searchKeyword) + "%'");
						break;
					//按部门Id搜索		
					case "2":
						// The keyword goes through DataConverter.CLng and is compared with
						// DepartmentId as a number, not as quoted text.
						StrTemp.Append(" AND DepartmentId =" + DradeZo.Framework.Common.DataConverter.CLng(searchKeyword));
						break;
				}
			}

			//执行其他搜索（如果不为空的话）
			if (!string.IsNullOrEmpty(arrayDepartmentId) && arrayDepartmentId != "0")
			{
				// An arrayDepartmentId of "0" is treated like an empty one and leaves out the id
				// restriction.
				StrTemp.Append(" AND DepartmentId IN(" + DBHelper.ToValidId(arrayDepartmentId) + ")");
			}

			// The command is kept in a local so that @Total can be read from it once the reader
			// has been disposed.
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
			// @StartRows and @PageSize receive the caller's paging values unchanged. Rows come
			// back sorted by DepartmentID descending, with all columns.
			db.AddInParameter(dbCommand, "@StartRows", System.Data.DbType.Int32, startRowIndexId);
			db.AddInParameter(dbCommand, "@PageSize", System.Data.DbType.Int32, maxNumberRows);
			db.AddInParameter(dbCommand, "@SortColumn", System.Data.DbType.String, "DepartmentID");
			db.AddInParameter(dbCommand, "@StrColumn", System.Data.DbType.String, "*");
			db.AddInParameter(dbCommand, "@Sorts", System.Data.DbType.String, "DESC");
			db.AddInParameter(dbCommand, "@Filter", System.Data.DbType.String, StrTemp.ToString());
			db.AddInParameter(dbCommand, "@TableName", System.Data.DbType.String, "PE_GV_Department");
			db.AddOutParameter(dbCommand, "@Total", System.Data.DbType.Int32, maxNumberRows);
			using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (rdr.Read())
				{
					DepartmentList.Add(DepartmentFromrdr(rdr));
				}
			}
			// With ADO.NET, output parameters of a reader command are filled only after the reader
			// is closed, so this read has to come after the using block.
			m_TotalOfDepartment = (int)db.GetParameterValue(dbCommand, "@Total");
			return DepartmentList;
		}

		/// <summary>
		/// 得到一个列表信息
		/// </summary>
		public IList<DepartmentInfo> GetAllList()
		{
			IList<DepartmentInfo> DepartmentList = new List<DepartmentInfo>();
			// Returns every department in ascending id order, unlike GetList's descending order.
			using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_Department ORDER BY DepartmentId ASC"))
			{
				while (rdr.Read())
				{
					DepartmentList.Add(DepartmentFromrdr(rdr));
				}
			}
			return DepartmentList;
		}

		/// <summary>
		/// 得到一个列表信息
		/// </summary>
		public IList<DepartmentInfo> GetListExceptInputId(int departmentId)
		{
			IList<DepartmentInfo> DepartmentList = new List<DepartmentInfo>();
			// Passing 4 returns every department except the one with id 4, in ascending id order.
			using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(string.Format("SELECT * FROM PE_GV_Department Where DepartmentId <> {0} ORDER BY DepartmentId ASC", departmentId.ToString())))
			{
				while (rdr.Read())
				{
					DepartmentList.Add(DepartmentFromrdr(rdr));
				}
			}
			return DepartmentList;
		}

		/// <summary>
		/// 得到一组部门列表
		/// </summary>
		/// <param name="departmentIds"></param>
		/// <returns></returns>
		public IList<DepartmentInfo> GetListByDepartmentId(string departmentIds)
		{
			IList<DepartmentInfo> DepartmentList = new List<DepartmentInfo>();
			string sql = string.Empty;
			// A null or empty id list returns every department, not an empty list.
			if (!string.IsNullOrEmpty(departmentIds))
			{
				sql = string.Format("select * from PE_GV_Department where DepartmentID in ({0}) order by DepartmentId asc", DBHelper.ToValidId(departmentIds));

			}
			else
			{
				sql = "select * from PE_GV_Department order by DepartmentId asc";
			}
			using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql))
			{
				while (rdr.Read())
				{
					DepartmentList.Add(DepartmentFromrdr(rdr));
				}
			}
			return DepartmentList;
		}

		/// <summary>
		/// 取得专区的总数
		/// </summary>
		/// <returns></returns>
		public int GetTotalOfDepartment(string categoryName, string searchType, string searchKeyword)
		{
			// The three arguments do not change the result. It returns zero if GetList has not run
			// on this object.
			return m_TotalOfDepartment;
		}

		/// <summary>
		/// 获得专区分类名称列表
		/// </summary>
		/// <returns>IList string</returns>
		public IList<string> GetCategoryNameList()
		{
			// GROUP BY gives one row per distinct category name.
			string sql = "SELECT CategoryName FROM PE_GV_Department GROUP BY CategoryName";
			IList<string> categoryNameList = new List<string>();
			using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql))
			{
				while (rdr.Read())
				{
					// Null or empty category names are skipped, so the list holds only non-empty,
					// distinct names.
					if (!string.IsNullOrEmpty(rdr.GetString("CategoryName")))
					{
						categoryNameList.Add(rdr.GetString("CategoryName"));
					}
				}
			}
			return categoryNameList;
		}

		/// <summary>
		/// 获取专区和部门内部外部参数
		/// </summary>
		/// <param name="departmentInfo"></param>
		/// <returns></returns>
		private static Parameters GetParameters(DepartmentInfo departmentInfo)
		{
			// The parameter names must match those expected by PR_GV_Department_Add and
			// PR_GV_Department_Update, which both take this set.
			Parameters ps = new Parameters();
			ps.AddInParameter("@DepartmentId", System.Data.DbType.Int32, departmentInfo.DepartmentId);
			ps.AddInParameter("@DepartmentName", System.Data.DbType.String, departmentInfo.DepartmentName);
			ps.AddInParameter("@CategoryName", System.Data.DbType.String, departmentInfo.CategoryName);
			ps.AddInParameter("@UploadDir", System.Data.DbType.String, departmentInfo.UploadDir);
			ps.AddInParameter("@Number", System.Data.DbType.String, departmentInfo.Number);
			return ps;
		}

		/// <summary>
		/// 从rdr返回一个实体对象
		/// </summary>
		/// <param name="rdr"></param>
		/// <returns></returns>
		private static DepartmentInfo DepartmentFromrdr(NullableDataReader rdr)
		{

			// Every query that feeds this method selects *, so each result must contain these five
			// columns.
			DepartmentInfo departmentInfo = new DepartmentInfo();
			departmentInfo.DepartmentId = rdr.GetInt32("DepartmentId");
			departmentInfo.DepartmentName = rdr.GetString("DepartmentName");
			departmentInfo.CategoryName = rdr.GetString("CategoryName");
			departmentInfo.UploadDir = rdr.GetString("UploadDir");
			departmentInfo.Number = rdr.GetString("Number");
			return departmentInfo;
		}
	}
}
