/*
 * Reads and writes rows of the PE_GV_PublicCatalog table. The rows form trees of catalog entries
 * grouped by department, and each row carries ParentID, RootID, Depth, OrderId, a ParentPath and
 * an arrChild list of ids. Query methods map each result row to a PublicCatalogInfo through
 * PublicCatalogFromrdr, while Add and Update send every field to stored procedures through
 * GetParameters. The smaller update methods change RootID, OrderID or arrChild one at a time, so a
 * caller reshaping the tree combines them itself. GetList stores the row total in an instance
 * field that GetTotalOfPublicCatalog returns later, so both must be called in that order on the
 * same instance.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
	/// <summary>
	/// 数据访问类:PublicCatalog。
	/// </summary>
	public class PublicCatalog : IPublicCatalog
	{
		private int m_TotalOfPublicCatalog;

		/// <summary>
		/// Static, so Add is serialized across every instance in the process, not just across calls
		/// on one instance.
		/// </summary>
		private static readonly object s_AddLock = new object();
		
		 public int GetMaxRootIdByDepartmentId(int departmentId)
		{
			// departmentId is an int, so formatting it into the SQL text yields only digits and an
			// optional minus sign.
			string strSql = string.Format("select max(RootId) from PE_GV_PublicCatalog where DepartmentId={0}",departmentId.ToString());
			return DataConverter.CLng(DBHelper.ExecuteScalarSql(strSql));
		}
		
		#region 是否存在String SQL
		/// <summary>
		/// 是否存在String SQL
		/// </summary>
        public bool ExistsNumber(string number)
		{
			// The filter is on Number alone, so a match in any department or under any parent
			// counts.
			const string strsql = "SELECT COUNT(*) FROM PE_GV_PublicCatalog WHERE Number = @Number";
		    var parms = new Parameters();
            parms.AddInParameter("@Number", DbType.String, number);
            return DBHelper.ExistsSql(strsql, parms);
		}
		#endregion
		
		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxPublicCatalogId()
		{
			// Add uses this value plus one as the id of the next row.
			return DBHelper.GetMaxId("PE_GV_PublicCatalog", "PublicCatalogId");
		}

        public int GetPrevOrderId(string arrChildId)
        {
            // Returns the highest OrderID among the listed ids. For example, ids 5,8,9 with
            // OrderIDs 3,4,7 yield 7. The id list is passed through DBHelper.ToValidId before it
            // is spliced into the IN clause.
            string strSql = "select max(OrderID) from PE_GV_PublicCatalog where PublicCatalogId in ( " + DBHelper.ToValidId(arrChildId) + " )";
			
			return DataConverter.CLng(DBHelper.ExecuteScalarSql(strSql));
        }

        /// <summary>
        /// 根据Id得到ArrChildId
        /// </summary>
        public string GetArrChildIdById(int publicCatalogId)
        {
			const string strsql = "SELECT arrChild FROM PE_GV_PublicCatalog WHERE PublicCatalogId = @PublicCatalogId";
		    var parms = new Parameters("@PublicCatalogId", DbType.Int32, publicCatalogId);
            // Reads the single arrChild column of the row and converts the returned object with
            // ToString.
            return DBHelper.ExecuteScalarSql(strsql, parms).ToString();
        }

        /// <summary>
        /// 得到父路径的ArrChild
        /// </summary>
        public Dictionary<int, string> GetParentPathArrChildId(string parentPath)
        {
            var dic = new Dictionary<int, string>();
            // parentPath is treated as a list of ids, and the result maps each listed id to its
            // own arrChild text.
            string sqlStr = "select PublicCatalogId, arrChild from PE_GV_PublicCatalog where PublicCatalogId in ( " + DBHelper.ToValidId(parentPath) + " )";

            // The statement has no parameters, so null is passed for the parameter set.
            using (NullableDataReader rdr = DBHelper.ExecuteReader(CommandType.Text, sqlStr, null))
            {
                while (rdr.Read())
                {
                    // Rows are keyed by PublicCatalogId, and Dictionary.Add throws
                    // ArgumentException if the same key arrives twice.
                    dic.Add(rdr.GetInt32("PublicCatalogId"), rdr.GetString("ArrChild"));
                }
            }
            return dic;
        }
        
        /// <summary>
        /// 更新ArrChildId
        /// </summary>
        public bool UpdateArrChildId(int publicCatalogId, string arrChildId)
        {
            var parms = new Parameters();
            parms.AddInParameter("@PublicCatalogId", DbType.Int32, publicCatalogId);
            parms.AddInParameter("@ArrChild", DbType.String, arrChildId);
            // Replaces the whole arrChild text of one row. Any merging with the old value must
            // happen before this call.
            return DBHelper.ExecuteSql("update PE_GV_PublicCatalog set ArrChild = @ArrChild where PublicCatalogId = @PublicCatalogId", parms);
        }

        /// <summary>
        /// 更新排序ID
        /// </summary>
        public bool UpdateOrderId(int rootId, int orderId, int addNum)
        {
            // Shifts OrderID by addNum for every row in the given root whose OrderID is strictly
            // greater than orderId. For example, with rootId 2, orderId 5 and addNum 1, rows
            // ordered 6 and 7 become 7 and 8, which frees slot 6 for an entry placed after
            // position 5. Rows at 5 or below stay as they are.
            var parms = new Parameters();
            parms.AddInParameter("@RootID", DbType.Int32, rootId);
            parms.AddInParameter("@OrderID", DbType.Int32, orderId);
            parms.AddInParameter("@AddNum", DbType.Int32, addNum);
            return
                DBHelper.ExecuteSql("update PE_GV_PublicCatalog set OrderID = OrderID + @AddNum where RootID = @RootId AND OrderID > @OrderID", parms);
        }

        /// <summary>
        /// 更新排序ID
        /// </summary>		
        public bool UpdateOrderId(string publicCatalogId, int addNum)
        {
            // Adds addNum to the OrderID of each listed id, whatever root the row belongs to. The
            // id list goes through DBHelper.ToValidId before it is spliced into the IN clause.
            string strSql = string.Format("update PE_GV_PublicCatalog set OrderID = OrderID + {0} where PublicCatalogId in ({1})",
                DataConverter.CLng(addNum), DBHelper.ToValidId(publicCatalogId));
            return DBHelper.ExecuteSql(strSql);
        }

        /// <summary>
        /// 更新排序ID
        /// </summary>
        public bool UpdateOrderId(int publicCatalogId, int orderId)
        {
            // Sets an absolute OrderID on one row, unlike the other two overloads, which add an
            // offset. A call with two ints binds to this overload, not to the string one.
            const string strsql = "update PE_GV_PublicCatalog set OrderID=@OrderID where PublicCatalogId=@PublicCatalogId";
            var parms = new Parameters();
		    parms.AddInParameter("@PublicCatalogId", DbType.Int32, publicCatalogId);
            parms.AddInParameter("@OrderID", DbType.Int32, orderId);
            return DBHelper.ExecuteSql(strsql,parms);
        }

        /// <summary>
        /// 更新RootId
        /// </summary>
        /// <param name="parentId">父Id</param>
        /// <param name="newRootId">新的RootId</param>
        public bool UpdateRootId(int parentId, int newRootId)
        {
            // Only rows whose ParentID equals parentId are changed. The parent row itself and
            // deeper descendants keep their RootID.
            const string strsql = "update PE_GV_PublicCatalog set RootID = @RootID where ParentID = @ParentID";
            var parms = new Parameters();
		    parms.AddInParameter("@RootID", DbType.Int32, newRootId);
            parms.AddInParameter("@ParentID", DbType.Int32, parentId);
            return DBHelper.ExecuteSql(strsql, parms);
        }

        #region Add
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(PublicCatalogInfo publicCatalogInfo)
		{
			// The new id is the current maximum plus one, read in a separate query before the
			// insert, so adds in this process run one at a time to keep the ids distinct.
			lock (s_AddLock)
			{
				publicCatalogInfo.PublicCatalogId = GetMaxPublicCatalogId()+1;
				// The generated id is written into the caller's object before the procedure runs,
				// so the caller sees it after the call whatever the procedure returns.
				return DBHelper.ExecuteProc("PR_GV_PublicCatalog_Add", GetParameters(publicCatalogInfo));
			}
		}
		#endregion

		#region Update
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(PublicCatalogInfo publicCatalogInfo)
		{
			// Sends the same parameter set as Add. Here PublicCatalogId is taken from the object
			// as it stands, not generated.
			return DBHelper.ExecuteProc("PR_GV_PublicCatalog_Update", GetParameters(publicCatalogInfo));
		}
		#endregion

		#region Delete
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int id)
		{
			// Removes only this row. Its children and any arrChild lists that mention it are not
			// touched here.
			const string strsql = "Delete From PE_GV_PublicCatalog where PublicCatalogId = @PublicCatalogId";
		    var parms = new Parameters("@PublicCatalogId", DbType.Int32, id);
		    return DBHelper.ExecuteSql(strsql, parms);
		}
		
		/// <summary>		
		/// 按Id列表删除数据
		/// </summary>
		public bool Delete(string publicCatalogId)
		{
			// Takes a list of ids, which goes through DBHelper.ToValidId before it reaches the IN
			// clause.
			string strSql = string.Format("Delete From PE_GV_PublicCatalog where PublicCatalogId in ({0})",DBHelper.ToValidId(publicCatalogId));
			return DBHelper.ExecuteSql(strSql);
		}
		
		/// <summary>
		/// 按部门Id删除数据
		/// </summary>
		public bool DeleteByDepartmentId(int id)
		{
			// Removes every entry of the department, whatever its position in the tree.
			const string strsql = "DELETE FROM PE_GV_PublicCatalog WHERE DepartmentId = @DepartmentId";
		    var parms = new Parameters("@DepartmentId", DbType.Int32, id);
		    return DBHelper.ExecuteSql(strsql, parms);
		}

        /// <summary>		
        /// 按部门Id删除数据
        /// </summary>
        public bool DeleteByDepartmentId(string arrayId)
		{
            // arrayId is a list of department ids, passed through DBHelper.ToValidId into the IN
            // clause.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_PublicCatalog WHERE DepartmentId IN(" + DBHelper.ToValidId(arrayId) + ")");
		}
		#endregion

		#region GetModelById
		/// <summary>
		/// 得到实体类，按Key
		/// </summary>
		public PublicCatalogInfo GetPublicCatalogById(int id)
		{
            // This instance is always replaced below, either by the mapped row or by the
            // constructed one.
            var modelInfo = new PublicCatalogInfo();
			using (var rdr = DBHelper.ExecuteReaderSql("select * from PE_GV_PublicCatalog where PublicCatalogId=@PublicCatalogId", new Parameters("@PublicCatalogId", DbType.Int32, id)))
		    {
		        if (rdr.Read())
		        {
		            modelInfo = PublicCatalogFromrdr(rdr);
		        }
		        else
		        {
                    // When no row matches, the result is a PublicCatalogInfo built with true, not
                    // null, so callers test that object instead of checking for null.
                    modelInfo = new PublicCatalogInfo(true);
		        }
		    }
		    return modelInfo;
		}
        #endregion

		#region GetPublicCatalogByParentId
		/// <summary>
		/// 按父Id,部门Id得到实体类IList
		/// </summary>
		public IList<PublicCatalogInfo> GetPublicCatalogOrderByParentId(int parentId, int departmentId)
		{
            IList<PublicCatalogInfo> list = new List<PublicCatalogInfo>();
            string strSql = string.Empty;
		    // A departmentId of zero or less drops the department filter, which returns children
		    // of parentId from every department. Results are ordered by OrderId alone.
		    if (departmentId > 0)
		    {
                strSql = string.Format("select * from PE_GV_PublicCatalog where DepartmentId={0} and parentId={1} order by OrderId asc",
                    departmentId.ToString(),parentId.ToString());
		    }
		    else
		    {
                strSql =
                    string.Format("select * from PE_GV_PublicCatalog where parentId={0} order by OrderId asc",
                    parentId.ToString());
		    }
		    using (var rdr = DBHelper.ExecuteReaderSql(strSql))
			{
				while (rdr.Read()) 
				{
					list.Add(PublicCatalogFromrdr(rdr));
				}
			}
			return list;
		}

        /// <summary>
		/// 按父Id得到实体类IList
        /// 以树状的形式排序
		/// </summary>
		public IList<PublicCatalogInfo> GetPublicCatalogByParentId(int parentId, int departmentId)
		{
			IList<PublicCatalogInfo> list = new List<PublicCatalogInfo>();
            string strSql = string.Empty;
		    if (departmentId > 0)
		    {
                // Same filtering as GetPublicCatalogOrderByParentId, but sorted by RootId first.
                // Entries of one root therefore stay together and follow OrderId inside it; for
                // example, roots 1 and 2 list all of root 1's entries before any of root 2's.
                strSql = string.Format("select * from PE_GV_PublicCatalog where DepartmentId={0} and parentId={1} order by RootId, OrderId asc",
                    departmentId.ToString(), parentId.ToString());
		    }
		    else
		    {
                strSql =
                    string.Format("select * from PE_GV_PublicCatalog where parentId={0} order by RootId, OrderId asc",
                    parentId.ToString());
		    }
		    using (var rdr = DBHelper.ExecuteReaderSql(strSql))
			{
				while (rdr.Read()) 
				{
					list.Add(PublicCatalogFromrdr(rdr));
				}
			}
			return list;
		}
		#endregion

        #region 判断同一父栏目下的栏目名称是否存在
        /// <summary>
        /// 判断同一父栏目下的栏目名称是否存在
        /// </summary>
        /// <param name="parentId">父栏目Id</param>
        /// <param name="publicCatalogName">栏目名称</param>
        /// <param name="departmentId">部门Id</param>
        public bool ExistsPublicCatalogName(int parentId, string publicCatalogName, int departmentId)
        {
            var parms = new Parameters();
            parms.AddInParameter("@ParentId", DbType.Int32, parentId);
            parms.AddInParameter("@PublicCatalogName", DbType.String, publicCatalogName);
            parms.AddInParameter("@DepartmentId", DbType.Int32, departmentId);
            // Only a row with the same name under the same parent and the same department counts
            // as a match.
            string strsql = "select * from PE_GV_PublicCatalog where ParentId = @ParentId and DepartmentId = @DepartmentId and PublicCatalogName = @PublicCatalogName";
            return DBHelper.ExistsSql(strsql, parms);
        }
        #endregion
		
		#region GetList
		public IList<PublicCatalogInfo> GetList(int startRowIndexId, int maxNumberRows)
		{
			// Uses the Enterprise Library Database directly instead of DBHelper, because the paged
			// procedure returns the row count through an output parameter.
			Database database = DatabaseFactory.CreateDatabase();
			IList<PublicCatalogInfo> list = new List<PublicCatalogInfo>();
			DbCommand dbCommand = database.GetStoredProcCommand("PE_Common_GetList");
			database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
			database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
			// The page is sorted by PublicCatalogID in descending order, with all columns and an
			// empty filter, so it spans every department.
			database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "PublicCatalogID");
			database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
			database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
			database.AddInParameter(dbCommand, "@Filter", DbType.String, "");
			database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_PublicCatalog");
			// maxNumberRows is passed as the size argument of the @Total output parameter.
			database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
			using (var nrdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (nrdr.Read())list.Add(PublicCatalogFromrdr(nrdr));
			}
			// With ADO.NET, output parameters are only filled once the reader is closed, which is
			// why this read comes after the using block. The cast throws if the value is DBNull.
			m_TotalOfPublicCatalog = (int)database.GetParameterValue(dbCommand, "@Total");
			return list;
		}
		#endregion
        		#region GetList
		public IList<PublicCatalogInfo> GetListByDepartmentId(string departmentIds)
		{
            IList<PublicCatalogInfo> list = new List<PublicCatalogInfo>();

            // Sorting by RootID and then OrderID keeps each tree's entries together in display
            // order across all the listed departments.
            string strSql = string.Format("select * from PE_GV_PublicCatalog where DepartmentId in ({0}) order by RootID, OrderID asc",DBHelper.ToValidId(departmentIds));
            using (var rdr = DBHelper.ExecuteReaderSql(strSql))
			{
				while (rdr.Read()) 
				{
					list.Add(PublicCatalogFromrdr(rdr));
				}
			}
			return list;
		}
		#endregion
		
		#region GetTotalOfPublicCatalog
		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetTotalOfPublicCatalog()
		{
			// Returns 0 if GetList has not yet run on this instance.
			return m_TotalOfPublicCatalog;
		}
		#endregion
		
		#region GetParameters
		private static Parameters GetParameters(PublicCatalogInfo publicCatalogInfo)
        {
            var parms = new Parameters();			
			parms.AddInParameter("@PublicCatalogId", DbType.Int32, publicCatalogInfo.PublicCatalogId);
			parms.AddInParameter("@PublicCatalogName", DbType.String, publicCatalogInfo.PublicCatalogName);
			parms.AddInParameter("@ParentID", DbType.Int32, publicCatalogInfo.ParentID);
			parms.AddInParameter("@RootID", DbType.Int32, publicCatalogInfo.RootID);
			parms.AddInParameter("@Depth", DbType.Int32, publicCatalogInfo.Depth);
			parms.AddInParameter("@arrChild", DbType.String, publicCatalogInfo.ArrChild);
			parms.AddInParameter("@ParentPath", DbType.String, publicCatalogInfo.ParentPath);
			parms.AddInParameter("@OrderId", DbType.Int32, publicCatalogInfo.OrderId);
			parms.AddInParameter("@DepartmentId", DbType.Int32, publicCatalogInfo.DepartmentId);
			parms.AddInParameter("@Number", DbType.String, publicCatalogInfo.Number);
			parms.AddInParameter("@Year", DbType.String, publicCatalogInfo.Year);
			parms.AddInParameter("@SerialNumber", DbType.String, publicCatalogInfo.SerialNumber);
   			return parms;
		}		
		#endregion
		
		#region PublicCatalogFromrdr
		/// <summary>
		/// 按NullableDataReader得到实体类
		/// </summary>
		private static PublicCatalogInfo PublicCatalogFromrdr(NullableDataReader rdr)
		{
            // Columns are read by name, so each name here must match a column returned by the
            // select * queries and by PE_Common_GetList.
            var publicCatalogInfo = new PublicCatalogInfo();
		    publicCatalogInfo.PublicCatalogId = rdr.GetInt32("PublicCatalogId");
			publicCatalogInfo.PublicCatalogName = rdr.GetString("PublicCatalogName");
			publicCatalogInfo.ParentID = rdr.GetInt32("ParentID");
			publicCatalogInfo.RootID = rdr.GetInt32("RootID");
			publicCatalogInfo.Depth = rdr.GetInt32("Depth");
			publicCatalogInfo.ArrChild = rdr.GetString("arrChild");
			publicCatalogInfo.ParentPath = rdr.GetString("ParentPath");
			publicCatalogInfo.OrderId = rdr.GetInt32("OrderId");
			publicCatalogInfo.DepartmentId = rdr.GetInt32("DepartmentId");
			publicCatalogInfo.Number = rdr.GetString("Number");
			publicCatalogInfo.Year = rdr.GetString("Year");
			publicCatalogInfo.SerialNumber = rdr.GetString("SerialNumber");
			return publicCatalogInfo;
		}
		#endregion
	}
}
