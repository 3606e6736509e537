/*
 * Provides SQL Server data access for two tables, PE_QA_Honor and PE_QA_HonorType, through the
 * Honor and HonorType classes. Honor rows belong to a type through their Type column and carry a
 * MinPoint to MaxPoint range. Honor has queries that check these ranges for overlap and find the
 * highest MaxPoint within one type. Both classes page through their table with the shared
 * PR_Common_GetList procedure and keep its @Total output in an instance field, which their
 * GetTotal methods return afterwards. Inserts and updates go through add and update stored
 * procedures, using parameter sets built by private GetParameters helpers. New ids in both classes
 * are taken as the current column maximum plus one.
 */
using System;
using System.Collections.Generic;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.QA;
using DradeZo.SiteFactory.Model.QA;

namespace DradeZo.SiteFactory.SqlServerDal.QA
{
	public class Honor : IHonor
	{
		private int m_TotalOfHonor;
		
		public int GetMaxId()
		{
			return DBHelper.GetMaxId("PE_QA_Honor", "HonorID");
		}


		/// <summary>
		/// True when any honor still refers to the given type, which lets a caller check for
		/// dependent honors before removing that type.
		/// </summary>
		public bool Exist(int honorTypeId)
		{
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_QA_Honor WHERE Type = " + honorTypeId.ToString());
		}

		public bool Add(HonorInfo honorInfo)
		{
			// A positive HonorID supplied by the caller is kept; only zero or a negative value is
			// replaced with a generated id.
			if (honorInfo.HonorID <= 0)
            {
                // Writes the generated id back onto the caller's object, so the caller can read
                // the new id once Add returns.
                honorInfo.HonorID = GetMaxId() + 1;
            }
            return DBHelper.ExecuteProc("PR_QA_Honor_Add", GetParameters(honorInfo));
		}


		public bool Update(HonorInfo honorInfo)
		{
             // PR_QA_Honor_Update receives the same six parameters as the add procedure, including
             // HonorID.
             return DBHelper.ExecuteProc("PR_QA_Honor_Update", GetParameters(honorInfo));
		}
		


		///  <summary>
		///  修改称号
		///  </summary>
		///  <param name="honorId">称号ID</param>
		///  <param name="type">所属类型ID</param>
		///  <param name="grade">等级</param>
		///  <param name="honor">中文称号</param>
		///  <param name="minPoint">最小积分</param>
		///  <param name="maxPoint">最大积分</param>
		///  <returns></returns>
		public bool UpdateHonor(int honorId, int type, string grade, string honor, int minPoint, int maxPoint)
		{
			Parameters parms = new Parameters();
			parms.AddInParameter("@honorId", System.Data.DbType.Int32, honorId);
			parms.AddInParameter("@type", System.Data.DbType.Int32, type);
			parms.AddInParameter("@grade", System.Data.DbType.String, grade);
			parms.AddInParameter("@honor", System.Data.DbType.String, honor);
			parms.AddInParameter("@minPoint", System.Data.DbType.Int32, minPoint);
			parms.AddInParameter("@maxPoint", System.Data.DbType.Int32, maxPoint);
			// The row is matched by honorId; the statement writes Type, Grade, Honor, MinPoint and
			// MaxPoint.
			string strSql = "UPDATE PE_QA_Honor SET HonorID=@honorId,Type=@type,Grade=@grade,Honor=@honor,MinPoint=@minPoint,MaxPoint=@maxPoint WHERE HonorID=@honorId";
            return DBHelper.ExecuteSql(strSql, parms);
		}

		///  <summary>
		///  删除称号
		///  </summary>
		///  <param name="id">称号ID</param>
		///  <returns></returns>
		public bool Delete(string id)
		{
            // id may hold several ids; DBHelper.ToValidId prepares them for the IN (...) list.
            return DBHelper.ExecuteSql("Delete From PE_QA_Honor WHERE HonorID IN (" + DBHelper.ToValidId(id) + ")");
		}


		///  <summary>
		///  获取某一称号类别中的最大积分值
		///  </summary>
		///  <param name="honorTypeId">称号类别ID</param>
		///  <returns></returns>
		public int GetMaxPointByHonorTypeId(int honorTypeId)
		{
			int retval = 0;
            // The type id is an int, so concatenating it into the statement only ever adds digits
            // and a possible minus sign.
            string strSql = "SELECT max(MaxPoint) AS 'MaxPoint' FROM PE_QA_Honor WHERE Type = " + honorTypeId.ToString();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql))
            {
                if (rdr.Read())
                {
                    // Stays at the initial 0 only when no row is read; MAX over an empty set still
                    // yields one row, so for a type with no honors the result depends on how
                    // NullableDataReader.GetInt32 handles NULL.
                    retval = rdr.GetInt32("MaxPoint");
                }
            }
            return retval;
		}
	
		

		///  <summary>
		///  检查指定范围内是否包含在了称号可以范围之内(排除本称号)
		///  </summary>
		///  <param name="honorId">称号ID</param>
		///  <param name="honorTypeId">称号类别ID</param>
		///  <param name="minPoint">最小积分</param>
		///  <param name="maxPoint">最大积分</param>
		///  <returns></returns>
		public bool CheckIsIncluded(int honorId, int honorTypeId, int minPoint, int maxPoint)
		{
			// This is the standard interval-overlap test. An existing range overlaps the new one
			// when its MinPoint is at most the new maxPoint and its MaxPoint is at least the new
			// minPoint. The row whose id is honorId is left out.
			string strSql = "SELECT TOP 1 * FROM PE_QA_Honor WHERE Type = {0} AND HonorId <> {1} AND MinPoint <= {2} AND MaxPoint >= {3}";
			// The placeholders take maxPoint before minPoint. For example, an existing range of
			// 100–199 and a new range of 150–250 give 100 <= 250 and 199 >= 150, so the result is
			// true. A new range of 200–300 fails 199 >= 200 and does not count as overlapping.
			strSql = string.Format(strSql,honorTypeId.ToString(),honorId.ToString(),maxPoint.ToString(),minPoint.ToString());
            return DBHelper.ExistsSql(strSql);

		}


		///  <summary>
		///  通过称号类别ID得到称号
		///  </summary><param name="honorTypeId">称号类别ID</param>
		///  <returns></returns>
		public string GetHonorId(string honorTypeId)
		{
			System.Text.StringBuilder strId = new System.Text.StringBuilder();
			// honorTypeId may be a list of type ids; honors from all listed types are returned
			// together.
			string strSql = "SELECT HonorID FROM PE_QA_Honor WHERE Type IN(" + DBHelper.ToValidId(honorTypeId) + ")";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql))
            {
                while (rdr.Read())
                {
                    // Each HonorID is added to one string through StringHelper.AppendString; when
                    // no row matches, the result is an empty string.
                    StringHelper.AppendString(strId, rdr.GetInt32("HonorID").ToString());
                }
            }
			return strId.ToString();
		}


		public HonorInfo GetHonorById(int id)
		{
			HonorInfo model = new HonorInfo();
			string strSql = "SELECT * FROM PE_QA_Honor WHERE HonorID=@HonorID";
            // The id is bound as an Int32 parameter, and only the first matching row is mapped.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql,new Parameters("@HonorID", System.Data.DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    model = HonorFromrdr(rdr);
                }
                else
                {
                    // A missing row yields a model built with the true flag rather than null.
                    model = new HonorInfo(true);
                }
            }
            return model;
		}


		/// <summary>
		/// Returns one page of honors ordered by MinPoint ascending and records the total match
		/// count for GetTotalOfHonor.
		/// </summary>
		public IList<HonorInfo> GetList(int startRowIndexId, int maxNumberRows, int honorTypeId)
		{
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
			IList<HonorInfo> beans = new List<HonorInfo>();

            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", System.Data.DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", System.Data.DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", System.Data.DbType.String, "MinPoint");
            database.AddInParameter(dbCommand, "@StrColumn", System.Data.DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", System.Data.DbType.String, "ASC");
            // A honorTypeId of 0 sends an empty filter, so honors of every type are paged; any
            // other value limits the page to that type, for example Type=3.
            if (honorTypeId == 0)
            {
                database.AddInParameter(dbCommand, "@Filter", System.Data.DbType.String, "");
            }
            else
            {
                database.AddInParameter(dbCommand, "@Filter", System.Data.DbType.String, "Type=" + honorTypeId);
            }
            database.AddInParameter(dbCommand, "@TableName", System.Data.DbType.String, "PE_QA_Honor");
            database.AddOutParameter(dbCommand, "@Total", System.Data.DbType.Int32, maxNumberRows);
            
            using(NullableDataReader rdr=new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    beans.Add(HonorFromrdr(rdr));
                }
            }
            // Read after the reader is disposed, because output parameters are filled only once
            // the reader is closed.
            m_TotalOfHonor = Convert.ToInt32(database.GetParameterValue(dbCommand, "@Total"));
			return beans;
		}
		

		/// <summary>
		/// Returns the count from the last GetList call on this instance, not a new query.
		/// </summary>
		public int GetTotalOfHonor()
		{
			return m_TotalOfHonor;
		}
		
		
		#region 私有方法

        /// <summary>
        /// Builds the six parameters shared by the add and update procedures; their names must
        /// match those the procedures declare.
        /// </summary>
        private static Parameters GetParameters(HonorInfo honorInfo)
		{
			Parameters parms = new Parameters();
            parms.AddInParameter("@HonorID", System.Data.DbType.Int32, honorInfo.HonorID);
			parms.AddInParameter("@Type", System.Data.DbType.Int32, honorInfo.Type);
			parms.AddInParameter("@Grade", System.Data.DbType.String, honorInfo.Grade);
			parms.AddInParameter("@Honor", System.Data.DbType.String, honorInfo.Honor);
			parms.AddInParameter("@MinPoint", System.Data.DbType.Int32, honorInfo.MinPoint);
			parms.AddInParameter("@MaxPoint", System.Data.DbType.Int32, honorInfo.MaxPoint);
			return parms;
		}
        /// <summary>
        /// Maps the current reader row onto a new HonorInfo by column name.
        /// </summary>
        private static HonorInfo HonorFromrdr(NullableDataReader rdr)
		{
			HonorInfo model = new HonorInfo();
            model.HonorID = rdr.GetInt32("HonorID");
			model.Type = rdr.GetInt32("Type");
			model.Grade = rdr.GetString("Grade");
			model.Honor = rdr.GetString("Honor");
			model.MinPoint = rdr.GetInt32("MinPoint");
			model.MaxPoint = rdr.GetInt32("MaxPoint");
			return model;
		}

		#endregion
	}

	/// <summary>
	/// Manages rows of PE_QA_HonorType, where each type has an id, a name, a sort position in
	/// OrderID and an Enable flag.
	/// </summary>
	public class HonorType : IHonorType
	{
		/// <summary>
		/// Set only by the paged GetList; the parameterless GetList leaves it unchanged.
		/// </summary>
		private int m_TotalOfHonorType;

        public int GetMaxId()
		{	
			return DBHelper.GetMaxId("PE_QA_HonorType", "HonorTypeID");
		}

        /// <summary>
        /// Uses the same max-value helper on the OrderID column, so it returns the highest sort
        /// position instead of the highest id.
        /// </summary>
        public int GetMaxOrderId()
        {	
			return DBHelper.GetMaxId("PE_QA_HonorType", "OrderID");
		}
      
		public bool Add(HonorTypeInfo honorTypeInfo)
		{			
			// Any id or order set by the caller is always replaced. A new type therefore gets the
			// next id, and it is placed after every existing type in OrderID order.
			honorTypeInfo.HonorTypeID = GetMaxId() + 1;
			honorTypeInfo.OrderID = GetMaxOrderId() + 1;
            return DBHelper.ExecuteProc("PR_QA_HonorType_Add", GetParameters(honorTypeInfo));
		}


		public bool Update(HonorTypeInfo honorTypeInfo)
		{
            return DBHelper.ExecuteProc("PR_QA_HonorType_Update", GetParameters(honorTypeInfo));
		}
		
		public bool Delete(string id)
		{
			// id may be a list of ids; DBHelper.ToValidId prepares them for the IN (...) clause.
			return DBHelper.ExecuteSql("Delete From PE_QA_HonorType WHERE HonorTypeID IN (" + DBHelper.ToValidId(id) + ")");
		}

		///  <summary>
		///  启用或者禁用称号类型
		///  </summary>
		///  <param name="honorTypeId">称号类型Id</param>
		///  <param name="IsEnable">true or false</param>
		///  <returns></returns>
		public bool Enable(int honorTypeId, bool IsEnable)
		{
			Parameters parms = new Parameters();
			parms.AddInParameter("@HonorTypeID", System.Data.DbType.Int32, honorTypeId);
			// The single-id overload binds both values as parameters.
			parms.AddInParameter("@IsEnable", System.Data.DbType.Boolean, IsEnable);
			string strSql = "UPDATE PE_QA_HonorType SET Enable=@IsEnable WHERE  HonorTypeID=@HonorTypeID";
			return DBHelper.ExecuteSql(strSql, parms);
		}


		///  <summary>
		///  启用或者禁用称号类型
		///  </summary>
		///  <param name="arrayId">称号类型Id列表</param>
		///  <param name="IsEnable">true or false</param>
		///  <returns></returns>
		public bool Enable(string arrayId, bool IsEnable)
		{
			Parameters parms = new Parameters();
			parms.AddInParameter("@IsEnable", System.Data.DbType.Boolean, IsEnable);
			// The list overload binds only the flag; the id list is spliced into an IN (...)
			// clause after DBHelper.ToValidId.
			string strSql = "UPDATE PE_QA_HonorType SET Enable=@IsEnable WHERE  HonorTypeID IN(" + DBHelper.ToValidId(arrayId) + ")";
			return DBHelper.ExecuteSql(strSql, parms);
		}
		

		public HonorTypeInfo GetHonorTypeById(int id)
		{
            HonorTypeInfo model = new HonorTypeInfo();
			string strSql = "SELECT * FROM PE_QA_HonorType WHERE HonorTypeID=@HonorTypeID";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, new Parameters("@HonorTypeID", System.Data.DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    model = HonorTypeFromrdr(rdr);
                }
                else
                {
                    // A missing row yields a model built with the true flag rather than null.
                    model = new HonorTypeInfo(true);
                }
            }
            return model;
		}

		/// <summary>
		/// Pages through all types in OrderID ascending order, with no filter, and records the
		/// total count for GetTotalOfHonorType.
		/// </summary>
		public IList<HonorTypeInfo> GetList(int startRowIndexId, int maxNumberRows)
		{
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
			IList<HonorTypeInfo> beans = new List<HonorTypeInfo>();

            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", System.Data.DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", System.Data.DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", System.Data.DbType.String, "OrderID");
            database.AddInParameter(dbCommand, "@StrColumn", System.Data.DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", System.Data.DbType.String, "ASC");
            database.AddInParameter(dbCommand, "@Filter", System.Data.DbType.String, "");
            database.AddInParameter(dbCommand, "@TableName", System.Data.DbType.String, "PE_QA_HonorType");
            database.AddOutParameter(dbCommand, "@Total", System.Data.DbType.Int32, maxNumberRows);
            using(NullableDataReader rdr=new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    beans.Add(HonorTypeFromrdr(rdr));
                }
            }
            m_TotalOfHonorType = Convert.ToInt32(database.GetParameterValue(dbCommand, "@Total"));
			return beans;
		}

		/// <summary>
		/// Returns a two-column table holding only enabled types, in the same order as the
		/// parameterless GetList.
		/// </summary>
		public System.Data.DataTable GetTypeName()
		{
			// 创建表结构
			System.Data.DataTable roleTable = new System.Data.DataTable();
			System.Data.DataColumn dc0 = new System.Data.DataColumn("HonorTypeID", typeof(int));
			System.Data.DataColumn dc1 = new System.Data.DataColumn("TypeName", typeof(string));
			roleTable.Columns.Add(dc0);
			roleTable.Columns.Add(dc1);
            // Sorts by OrderID ascending and then by HonorTypeID descending, so among types with
            // equal OrderID the newer id comes first.
            string strSql = "SELECT * FROM PE_QA_HonorType WHERE Enable=1 ORDER BY OrderID,HonorTypeID DESC";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql))
            {
                while (rdr.Read())
                {
                    System.Data.DataRow newRow = roleTable.NewRow();
                    newRow["HonorTypeID"] = rdr.GetInt32("HonorTypeID");
                    newRow["TypeName"] = rdr.GetString("TypeName");
                    roleTable.Rows.Add(newRow);
                }
            }
            return roleTable;
		}
		
		/// <summary>
		/// Reads every type, enabled or not, in a single query with no paging, and does not update
		/// the stored total.
		/// </summary>
		public IList<HonorTypeInfo> GetList()
		{
            string strSql = "SELECT * FROM PE_QA_HonorType ORDER BY OrderID,HonorTypeID DESC";
			IList<HonorTypeInfo> beans = new List<HonorTypeInfo>();
            using(NullableDataReader rdr=DBHelper.ExecuteReaderSql(strSql))
            {
                while (rdr.Read())
                {
                    beans.Add(HonorTypeFromrdr(rdr));
                }
            }
			return beans;
		}

		/// <summary>
		/// Returns the count from the last paged GetList call on this instance.
		/// </summary>
		public int GetTotalOfHonorType()
		{
			return m_TotalOfHonorType;
		}

		#region 私有方法

        /// <summary>
        /// Builds the four parameters shared by PR_QA_HonorType_Add and PR_QA_HonorType_Update.
        /// </summary>
        private static Parameters GetParameters(HonorTypeInfo honorTypeInfo)
		{
			Parameters parms = new Parameters();
			parms.AddInParameter("@HonorTypeID", System.Data.DbType.Int32, honorTypeInfo.HonorTypeID);
			parms.AddInParameter("@TypeName", System.Data.DbType.String, honorTypeInfo.TypeName);
			parms.AddInParameter("@OrderID", System.Data.DbType.Int32, honorTypeInfo.OrderID);
			parms.AddInParameter("@Enable", System.Data.DbType.Boolean, honorTypeInfo.Enable);
			return parms;
		}
        /// <summary>
        /// Maps the current reader row onto a new HonorTypeInfo by column name, reading Enable as a
        /// boolean.
        /// </summary>
        private static HonorTypeInfo HonorTypeFromrdr(NullableDataReader rdr)
		{
			HonorTypeInfo model = new HonorTypeInfo();
			model.HonorTypeID = rdr.GetInt32("HonorTypeID");
			model.TypeName = rdr.GetString("TypeName");
			model.OrderID = rdr.GetInt32("OrderID");
			model.Enable = rdr.GetBoolean("Enable");
			return model;
		}
		#endregion
	}

}
