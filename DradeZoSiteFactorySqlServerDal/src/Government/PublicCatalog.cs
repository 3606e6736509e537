/*
 * Works with the category tree stored in PE_GV_PublicCatalog, where each catalog entry belongs to
 * a department and has a parent and an order. The queries treat a row whose ParentId equals its
 * own PublicCatalogId as a top-level entry. Child queries add parentId<>publicCatalogId so that
 * such a root is never listed as its own child. Single-row reads and list reads all map rows
 * through PublicCatalogFromrdr. The paged GetList stores its total in m_TotalOfPublicCatalog, and
 * GetTotalOfPublicCatalog returns that value. The tree naming hook SetNameForTreeItems is
 * overridden for the BaseCategory parent class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.SiteFactory.Model.Government;
using DradeZo.SiteFactory.Model.Category;
using DradeZo.SiteFactory.SqlServerDal.Category;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
	public class PublicCatalog : BaseCategory, IPublicCatalog
	{
        /// <summary>
        /// Total from the last paged GetList call on this instance. It is zero before any call.
        /// </summary>
        private int m_TotalOfPublicCatalog;


		/// <summary>
		/// Hands BaseCategory the table name and the key, parent and order column names used by
		/// this tree.
		/// </summary>
		public PublicCatalog():base("PE_GV_PublicCatalog", "PublicCatalogId", "ParentId", "OrderId")
		{ }

		public  bool ExistsNumber(string number)
		{
            var parameters = new Parameters();
            parameters.AddInParameter("@Number", DbType.String, number);
			// The number is passed as a parameter. The check is against the whole table, not per
			// department.
			return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_GV_PublicCatalog WHERE Number = @Number", parameters);
		}



		public int  GetMaxPublicCatalogId()
		{
			// Returns the current largest key without adding one. The caller must derive the next
			// id itself.
			return DBHelper.GetMaxId("PE_GV_PublicCatalog", "PublicCatalogId");
		}



        public bool Delete(string publicCatalogId)
        {
            // A comma-separated id list is passed through DBHelper.ToValidId and used as the IN
            // list.
            string strSql = string.Format("Delete From PE_GV_PublicCatalog where PublicCatalogId in ({0})", DBHelper.ToValidId(publicCatalogId));
            return DBHelper.ExecuteSql(strSql);
        }

        public bool DeleteByDepartmentId(int id)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@DepartmentId", DbType.Int32, id);
            string cmdText = "DELETE FROM PE_GV_PublicCatalog WHERE DepartmentId = @DepartmentId";
            return DBHelper.ExecuteSql(cmdText, parameters);
        }

        public bool DeleteByDepartmentId(string arrayId)
        {
            // Removes every catalog row of all the listed departments in one statement.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_PublicCatalog WHERE DepartmentId IN(" + DBHelper.ToValidId(arrayId) + ")");
        }

		public  PublicCatalogInfo GetPublicCatalogById (int id)
		{
			string strSql = "select * from PE_GV_PublicCatalog where PublicCatalogId=@PublicCatalogId";
            var parameters = new Parameters("@PublicCatalogId", DbType.Int32, id);

			PublicCatalogInfo publicCatalogInfo;
			using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, parameters))
			{
				if (rdr.Read())
				{
					publicCatalogInfo = PublicCatalogFromrdr(rdr);
				}
				else
				{
					// When no row matches, a PublicCatalogInfo built with true is returned instead
					// of null, so callers get an object in either case.
					publicCatalogInfo = new PublicCatalogInfo(true);
				}
			}
            return publicCatalogInfo;
		}

        public IList<PublicCatalogInfo> GetPublicCatalogOrderByParentId(int parentId, int departmentId)
        {
            var result = new List<PublicCatalogInfo>();
            string strSql = string.Empty;
            // With a department, the query returns that department's children of parentId. Without
            // one (zero or less), parentId is ignored and the top-level rows of all departments
            // are returned. For example, (3, 0) returns every root.
            if (departmentId > 0)
            {
                // Unlike GetPublicCatalogByParentId, this branch does not exclude self-parented
                // rows. A root with parentId equal to its own id therefore appears when that id is
                // requested.
                strSql = string.Format("select * from PE_GV_PublicCatalog where DepartmentId={0} and parentId={1} order by OrderId asc", departmentId.ToString(), parentId.ToString());
            }
            else
            {
                // The format string has no placeholders, so it comes back unchanged.
                strSql = string.Format("select * from PE_GV_PublicCatalog where parentId=publicCatalogId order by OrderId asc", new object[0]);
            }
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql))
            {
                while (rdr.Read())
                {
                    result.Add(PublicCatalogFromrdr(rdr));
                }
            }
            return result;
        }
        /// <summary>
        /// Four cases depend on whether departmentId and parentId are positive. For example, (7, 0)
        /// returns department 7's roots, and (7, 3) returns department 7's children of 3 without
        /// root 3 itself.
        /// </summary>
        public IList<PublicCatalogInfo> GetPublicCatalogByParentId(int parentId, int departmentId)
        {
            var result = new List<PublicCatalogInfo>();
            string strSql = string.Empty;
            if (departmentId > 0)
            {
                if (parentId > 0)
                {
                    strSql = string.Format("select * from PE_GV_PublicCatalog where DepartmentId={0} and parentId={1} and parentId<>publicCatalogId order by OrderId asc", departmentId.ToString(), parentId.ToString());
                }
                else
                {
                    strSql = string.Format("select * from PE_GV_PublicCatalog where DepartmentId={0} and parentId=publicCatalogId order by OrderId asc", departmentId.ToString());
                }
            }
            else
            {
                if (parentId > 0)
                {
                    strSql = string.Format("select * from PE_GV_PublicCatalog where parentId = {0} and parentId<>publicCatalogId order by OrderId asc", parentId.ToString());
                }
                else
                {
                    strSql = string.Format("select * from PE_GV_PublicCatalog where parentId=publicCatalogId order by OrderId asc", new object[0]);
                }
            }
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql))
            {
                while (rdr.Read())
                {
                    result.Add(PublicCatalogFromrdr(rdr));
                }
            }
            return result;
        }
        public IList<PublicCatalogInfo> GetChildList(int parentId)
        {
            var result = new List<PublicCatalogInfo>();
            string strSql = string.Empty;
            // A root with id 3 stores parentId 3. The <> test keeps it out of its own child list.
            strSql = string.Format("select * from PE_GV_PublicCatalog where parentId={0} and parentId <> publicCatalogId order by OrderId asc", parentId.ToString());  
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql))
            {
                while (rdr.Read())
                {
                    result.Add(PublicCatalogFromrdr(rdr));
                }
            }
            return result;
        }

        public bool ExistsPublicCatalogName(int parentId,string publicCatalogName ,int departmentId)
        {
            var parameters = new Parameters();
            parameters.AddInParameter("@ParentId", DbType.Int32, parentId);
            parameters.AddInParameter("@PublicCatalogName", DbType.String, publicCatalogName);
            parameters.AddInParameter("@DepartmentId", DbType.Int32, departmentId);
            // All three values must match, so the same name may repeat under another parent or in
            // another department.
            var strSql = "select * from PE_GV_PublicCatalog where ParentId = @ParentId and DepartmentId = @DepartmentId and PublicCatalogName = @PublicCatalogName";
            return DBHelper.ExistsSql(strSql, parameters);
        }

        public IList<PublicCatalogInfo> GetList(int startRowIndexId, int maxNumberRows)
		{
            var db = DatabaseFactory.CreateDatabase();
            IList<PublicCatalogInfo> result = new List<PublicCatalogInfo>();
            // The procedure name here is PE_Common_GetList. The other classes call
            // PR_Common_GetList.
            var dbCommand = db.GetStoredProcCommand("PE_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "PublicCatalogID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_PublicCatalog");
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (var rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    result.Add(PublicCatalogFromrdr(rdr));
                }
            }
            // The total is read after the reader is closed, which is when output parameters become
            // available.
            m_TotalOfPublicCatalog = (int)db.GetParameterValue(dbCommand, "@Total");
            return result;
		}

        public IList<PublicCatalogInfo> GetListByDepartmentId(string departmentIds)
        {
            IList<PublicCatalogInfo> result = new List<PublicCatalogInfo>();
            // Rows of all listed departments come back in one list, ascending by OrderID.
            string strSql = string.Format("select * from PE_GV_PublicCatalog where DepartmentId in ({0}) order by OrderID asc", DBHelper.ToValidId(departmentIds));
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql))
            {
                while (rdr.Read())
                {
                    result.Add(PublicCatalogFromrdr(rdr));
                }
            }
            return result;
        }

        public IList<PublicCatalogInfo> GetListByDepartmentIdOrderByDES(string departmentIds)
        {
            IList<PublicCatalogInfo> result = new List<PublicCatalogInfo>();
            // Same as GetListByDepartmentId, but in descending OrderID order.
            string strSql = string.Format("select * from PE_GV_PublicCatalog where DepartmentId in ({0}) order by OrderID desc", DBHelper.ToValidId(departmentIds));
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql))
            {
                while (rdr.Read())
                {
                    result.Add(PublicCatalogFromrdr(rdr));
                }
            }
            return result;
        }

        public int GetTotalOfPublicCatalog()
        {
            return m_TotalOfPublicCatalog;
        }

        private static Parameters GetParameters(PublicCatalogInfo publicCatalogInfo)
		{
			var parameters = new Parameters();
			parameters.AddInParameter("@PublicCatalogId",DbType.Int32,publicCatalogInfo.PublicCatalogId);
			parameters.AddInParameter("@PublicCatalogName",DbType.String,publicCatalogInfo.PublicCatalogName);
			parameters.AddInParameter("@ParentID",DbType.Int32,publicCatalogInfo.ParentId);
			parameters.AddInParameter("@OrderId",DbType.Int32,publicCatalogInfo.OrderId);
			parameters.AddInParameter("@DepartmentId",DbType.Int32,publicCatalogInfo.DepartmentId);
			parameters.AddInParameter("@Number",DbType.String,publicCatalogInfo.Number);
			parameters.AddInParameter("@Year",DbType.String,publicCatalogInfo.Year);
			parameters.AddInParameter("@SerialNumber", DbType.String, publicCatalogInfo.SerialNumber);
			return parameters;
		}

        private static PublicCatalogInfo PublicCatalogFromrdr(NullableDataReader rdr)
		{
			var info = new PublicCatalogInfo();
			info.PublicCatalogId = rdr.GetInt32("PublicCatalogId");
			info.PublicCatalogName = rdr.GetString("PublicCatalogName");
			info.ParentId = rdr.GetInt32("ParentId");
			info.OrderId = rdr.GetInt32("OrderId");
			info.DepartmentId = rdr.GetInt32("DepartmentId");
			info.Number = rdr.GetString("Number");
			info.Year = rdr.GetString("Year");
			info.SerialNumber = rdr.GetString("SerialNumber");
			return info;
		}


        /// <summary>
        /// Changes the passed object in place and returns it. A prefix "--" with the name "Finance"
        /// gives "--Finance". The cast throws if the item is not a PublicCatalogInfo.
        /// </summary>
        protected override BaseCategoryInfo SetNameForTreeItems(string prefix, BaseCategoryInfo baseInfo)
        {
            var info = (PublicCatalogInfo)baseInfo;
            info.PublicCatalogName = prefix + info.PublicCatalogName;
            return info;
        }
	}
}
