/*
 * Provides data access for the PE_GV_ApplicationFormHistory table: records are inserted and
 * updated through stored procedures, deleted by id, by id list or by end date, and read back
 * either singly or as pages. Single reads and paged lists both turn each row into an
 * ApplicationFormHistoryInfo through ApplicationFormHistoryFromrdr, and writes build their
 * parameters through GetParameters. Paging goes through the shared PR_Common_GetList procedure,
 * whose total row count is stored in an instance field. That total can only be read after a list
 * method has run on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.SiteFactory.Model.Government;
using Microsoft.Practices.EnterpriseLibrary.Data;
namespace DradeZo.SiteFactory.SqlServerDal.Government
{
	/// <summary>
	/// 表PE_GV_ApplicationFormHistory的数据访问层。
	/// </summary>
	public class ApplicationFormHistory : IApplicationFormHistory
	{
		private int m_TotalOfApplicationFormHistory;
		/// <summary>
		/// 得到当前PE_GV_ApplicationFormHistory表中最大的ID号。
		/// </summary>
		private int GetMaxId()
		{
			return DBHelper.GetMaxId("PE_GV_ApplicationFormHistory", "Id");
		}
        #region Add/Update/Delete



		/// <summary>
		/// 插入一条数据。
		/// </summary>
		public bool Add(ApplicationFormHistoryInfo applicationFormHistoryInfo)
		{
			// The Id is always overwritten with the current maximum plus one, for example 42 when
			// the highest stored Id is 41, so after the call the caller's object carries the new
			// Id.
			applicationFormHistoryInfo.Id=GetMaxId()+1;
			return DBHelper.ExecuteProc("PR_GV_ApplicationFormHistory_Add", GetParameters(applicationFormHistoryInfo));
		}
		/// <summary>
		/// 更新一条数据。
		/// </summary>
		public bool Update(ApplicationFormHistoryInfo applicationFormHistoryInfo)
		{
			// Update sends the same parameter set as Add, including @Id, so the caller must supply
			// the Id of an existing row.
			return DBHelper.ExecuteProc("PR_GV_ApplicationFormHistory_Update", GetParameters(applicationFormHistoryInfo));
		}
		/// <summary>
		/// 删除一条数据。
		/// </summary>
		public bool Delete(int id)
		{
				
			string sqlStr="DELETE FROM PE_GV_ApplicationFormHistory WHERE Id = @Id";
			return DBHelper.ExecuteSql(sqlStr,new Parameters("@Id",DbType.Int32,id));
		}
		/// <summary>
		/// 删除一批数据。
		/// </summary>
		public bool Delete(string ids)
		{
			ids=DBHelper.ToValidId(ids);
			// Whatever string ToValidId returns is placed as text inside the IN list rather than
			// passed as a parameter.
			string sqlStr="DELETE FROM PE_GV_ApplicationFormHistory "+" WHERE ID IN("+ids+")";
			return DBHelper.ExecuteSql(sqlStr);
		}
		/// <summary>
		/// 删除某个日期之前的历史记录。
		/// </summary>
		public bool TimeDelete(DateTime tempDate)
		{
			// The comparison is strict, so rows whose EndTime equals tempDate are kept. Rows with
			// a NULL EndTime never satisfy the comparison and are not deleted.
			string sqlStr="DELETE FROM PE_GV_ApplicationFormHistory WHERE EndTime < @Date";
			return DBHelper.ExecuteSql(sqlStr,new Parameters("@Date",DbType.DateTime,tempDate));
		}
		#endregion
		/// <summary>
		/// 根据ID得到ApplicationFormHistoryInfo实例。
		/// </summary>
		public ApplicationFormHistoryInfo GetApplicationFormHistoryById(int id)
		{
			ApplicationFormHistoryInfo applicationFormHistoryInfo=new ApplicationFormHistoryInfo();
			string strsql="SELECT * FROM PE_GV_ApplicationFormHistory WHERE Id=@Id";
			using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strsql, new Parameters("@Id", DbType.Int32, id)))
			{
				if (rdr.Read())
				{
				    // The reader must already be positioned on a row by Read before the mapper is
				    // called.
				    applicationFormHistoryInfo = ApplicationFormHistoryFromrdr(rdr);
				}
				else
				{
					// When no row matches, the method returns an instance built with the
					// true-argument constructor instead of null, and the object created above is
					// discarded.
					return new ApplicationFormHistoryInfo(true);
				}
			}
			return applicationFormHistoryInfo;
		}

        public ApplicationFormHistoryInfo GetLateApplyHistoryById(int applyId)
        {
            var parameter = new Parameters();
            parameter.AddInParameter("@ApplyId", DbType.Int32, applyId);
            var applicationFormHistoryInfo = new ApplicationFormHistoryInfo();
            // Because Add assigns ascending Ids, ordering by Id DESC with TOP 1 picks the most
            // recently added history for that apply.
            var strsql = "SELECT TOP 1 * FROM PE_GV_ApplicationFormHistory WHERE ApplyId=@ApplyId ORDER BY Id DESC";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strsql, parameter))
            {
                if (rdr.Read())
                {
                    applicationFormHistoryInfo = ApplicationFormHistoryFromrdr(rdr);
                }
                else
                {
                    return new ApplicationFormHistoryInfo(true);
                }
            }
            return applicationFormHistoryInfo;
        }

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public IList<ApplicationFormHistoryInfo> GetList(int startRowIndexId, int maxNumberRows,string filter)
		{
			Database database = DatabaseFactory.CreateDatabase();
			IList<ApplicationFormHistoryInfo> applicationFormHistoryList = new List<ApplicationFormHistoryInfo>();
			// The generic paging procedure receives the table, the column list, the sort column
			// and direction, and the filter as its input parameters.
			DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
			database.AddInParameter(dbCommand,"@StartRows",System.Data.DbType.Int32, startRowIndexId);
			database.AddInParameter(dbCommand,"@PageSize",System.Data.DbType.Int32, maxNumberRows);
			database.AddInParameter(dbCommand,"@SortColumn",System.Data.DbType.String, "Id");
			database.AddInParameter(dbCommand,"@StrColumn",System.Data.DbType.String, "*");
			database.AddInParameter(dbCommand,"@Sorts",System.Data.DbType.String, "DESC");
			database.AddInParameter(dbCommand,"@Filter",System.Data.DbType.String, filter);
			database.AddInParameter(dbCommand,"@TableName",System.Data.DbType.String, "PE_GV_ApplicationFormHistory");
			database.AddOutParameter(dbCommand,"@Total",System.Data.DbType.Int32,maxNumberRows);
			using(NullableDataReader rdr=new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (rdr.Read())
				{
					applicationFormHistoryList.Add(ApplicationFormHistoryFromrdr(rdr));
				}
			}
			// The output value is read after the using block has closed the reader, because output
			// parameters are only filled in once the reader is closed.
			m_TotalOfApplicationFormHistory = (int)database.GetParameterValue(dbCommand, "@Total");
			return applicationFormHistoryList;
		}

        public IList<ApplicationFormHistoryInfo> GetListByDepartment(int startRowIndexId, int maxNumberRows, string departmentIdList)
        {
            string filter = string.Empty;
            // A null or empty list leaves the filter as an empty string, so no department
            // condition is sent.
            if (!string.IsNullOrEmpty(departmentIdList))
            {
                // For example, "1,2" yields " DepartmentId IN (1,2)" if ToValidId keeps the list
                // unchanged.
                filter = string.Format(" DepartmentId IN ({0})", DBHelper.ToValidId(departmentIdList));
            }
            return GetList(startRowIndexId, maxNumberRows, filter);
        }


		public IList<ApplicationFormHistoryInfo> GetList(int startRowIndexId, int maxNumberRows, int departmentId)
		{
			// The integer is formatted straight into the filter, for example departmentId 7 gives
			// " DepartmentId = 7".
			string filter = string.Format(" DepartmentId = {0}",departmentId);
			return GetList(startRowIndexId, maxNumberRows, filter);
		}

		public IList<ApplicationFormHistoryInfo> GetListByApplyId(int startRowIndexId, int maxNumberRows, int applyId)
		{
			string filter = string.Format(" ApplyId = {0}", applyId);
			return GetList(startRowIndexId, maxNumberRows, filter);
		}

		/// <summary>
		/// 得到总记录数。
		/// </summary>
		public int GetTotalOfApplicationFormHistory()
		{
			// This returns the count stored by the last list call, not a fresh query, so a list
			// method must be called first.
			return m_TotalOfApplicationFormHistory;
		}

		/// <summary>
		/// 得到针对某个申请的总记录数。
		/// </summary>
		public int GetTotalOfApplicationFormHistoryByApplyId(int applyId)
		{
			// The applyId argument is not read. The value is the one stored by the last list call,
			// so GetListByApplyId must run first on this instance for this count to refer to that
			// apply.
			return m_TotalOfApplicationFormHistory;
		}

		#region 辅助方法

			/// <summary>
			/// Builds the eight named input parameters shared by Add and Update. Status is sent as
			/// an integer and cast back to the enum when read at the mapping step.
			/// </summary>
			private static Parameters GetParameters(ApplicationFormHistoryInfo applicationFormHistoryInfo)
			{

				Parameters parameters = new Parameters();
   				parameters.AddInParameter("@Id", DbType.Int32, applicationFormHistoryInfo.Id);
   				parameters.AddInParameter("@ApplyId", DbType.Int32, applicationFormHistoryInfo.ApplyId);
   				parameters.AddInParameter("@DepartmentId", DbType.Int32, applicationFormHistoryInfo.DepartmentId);
				parameters.AddInParameter("@Status", DbType.Int32, applicationFormHistoryInfo.Status);
   				parameters.AddInParameter("@AdminName", DbType.String, applicationFormHistoryInfo.AdminName);
   				parameters.AddInParameter("@StartTime", DbType.DateTime, applicationFormHistoryInfo.StartTime);
				parameters.AddInParameter("@EndTime", DbType.DateTime, applicationFormHistoryInfo.EndTime);
   				parameters.AddInParameter("@Remark", DbType.String, applicationFormHistoryInfo.Remark);

					return parameters;
			}
			private static ApplicationFormHistoryInfo ApplicationFormHistoryFromrdr(NullableDataReader rdr)
			{
				ApplicationFormHistoryInfo applicationFormHistoryInfo = new ApplicationFormHistoryInfo();
				applicationFormHistoryInfo.Id = rdr.GetInt32("Id");
				applicationFormHistoryInfo.ApplyId = rdr.GetInt32("ApplyId");
				applicationFormHistoryInfo.DepartmentId = rdr.GetInt32("DepartmentId");
				applicationFormHistoryInfo.Status =(DradeZo.SiteFactory.Enumerations.GVApplicationFormStatus)rdr.GetInt32("Status");
				applicationFormHistoryInfo.AdminName = rdr.GetString("AdminName");
				applicationFormHistoryInfo.StartTime = rdr.GetDateTime("StartTime");
				// EndTime is the only column read as nullable; every other column is read with a
				// non-nullable getter.
				applicationFormHistoryInfo.EndTime = rdr.GetNullableDateTime("EndTime");
				applicationFormHistoryInfo.Remark = rdr.GetString("Remark");
				return applicationFormHistoryInfo;
			}
			#endregion

	}
}
