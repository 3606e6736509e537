/*
 * Reads and writes rows of PE_GV_DepartmentPermissions, each linking an administrator id, a
 * department id and a GVOperateCode value. New rows are added through a stored procedure, and
 * deletes and lookups use SQL text. Most lookups map rows through DepartmentPermissionsIFromrdr.
 * GetAdminIdListByGVOperateCode serves two public methods: its type argument chooses between
 * filtering by department and filtering by admin, and each caller then joins one column of the
 * results into a comma-separated string. CheckPermissions tests for one exact admin, department
 * and operation triple.
 */
using System.Collections.Generic;
using System.Text;
using DradeZo.Framework.Database;
using DradeZo.Framework.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
	/// <summary>
	/// 部门发布权限数据访问类
	/// </summary>
	public class DepartmentPermissions : IDepartmentPermissions
	{
		/// <summary>
		/// 新增加一个部门权限记录
		/// </summary>
		/// <param name="adminId"></param>
		/// <param name="departmentId"></param>
		/// <param name="gvOperateCode"></param>
		/// <returns></returns>
		public bool AddDepartmentPermission(int adminId, int departmentId, int gvOperateCode)
		{
			Parameters ps = new Parameters();
			ps.AddInParameter("@AdminId", System.Data.DbType.Int32, adminId);
			ps.AddInParameter("@DepartmentId", System.Data.DbType.Int32, departmentId);
			ps.AddInParameter("@gvOperateCode", System.Data.DbType.Int32, gvOperateCode);
			// The operation code is passed as a plain int together with the admin and department
			// ids.
			return DBHelper.ExecuteProc("PR_GV_DepartmentPermissions_Add", ps);
		}

		/// <summary>
		/// 删除指定部门下的所有部门权限
		/// </summary>
		/// <param name="departmentId"></param>
		/// <returns></returns>
		public bool DeleteDepartmentPermission(int departmentId)
		{
			// Removes every permission row of the department, for all admins and all operation
			// codes.
			return DBHelper.ExecuteSql("DELETE FROM PE_GV_DepartmentPermissions WHERE DepartmentId = @DepartmentId", new Parameters("@DepartmentId", System.Data.DbType.Int32, departmentId));
		}

		/// <summary>
		/// 删除指定多个部门下的所有部门权限
		/// </summary>
		/// <param name="departmentIdList"></param>
		/// <returns></returns>
		public bool DeleteDepartmentPermission(string departmentIdList)
		{
			// departmentIdList is a comma-separated list of ids, run through DBHelper.ToValidId
			// before it goes into the IN clause.
			string sql = string.Format("DELETE FROM PE_GV_DepartmentPermissions WHERE DepartmentId in ({0})", DBHelper.ToValidId(departmentIdList));
			return DBHelper.ExecuteSql(sql);
		}

		/// <summary>
		/// 获取某一部门权限的管理员记录
		/// </summary>
		/// <param name="gvOperateCode"></param>
		/// <param name="Ids"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		private IList<DepartmentPermissionsInfo> GetAdminIdListByGVOperateCode(GVOperateCode gvOperateCode, int Ids, int type)
		{
			Parameters ps = new Parameters();
			// type 0 filters by department. Any other value filters by admin, so Ids holds a
			// department id or an admin id depending on type.
			if (type == 0)
			{
				ps.AddInParameter("@DepartmentId", System.Data.DbType.Int32, Ids);
			}
			else
			{
				ps.AddInParameter("@AdminId", System.Data.DbType.Int32, Ids);
			}
			ps.AddInParameter("@GVOperateCode", System.Data.DbType.Int32, gvOperateCode);
			string sql = string.Empty;
			// The same type test is made a second time to pick the SQL text that matches the
			// parameter added above.
			if (type == 0)
			{
				sql = "select * from PE_GV_DepartmentPermissions where DepartmentId = @DepartmentId and GVOperateCode = @GVOperateCode";
			}
			else
			{
				sql = "select * from PE_GV_DepartmentPermissions where AdminId = @AdminId and GVOperateCode = @GVOperateCode";
			}
			IList<DepartmentPermissionsInfo> departmentPermissionsList = new List<DepartmentPermissionsInfo>();
			using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, ps))
			{
				while (rdr.Read())
				{
					departmentPermissionsList.Add(DepartmentPermissionsIFromrdr(rdr));
				}
			}
			return departmentPermissionsList;
		}

		/// <summary>
		/// 获得指定部门下的某一部门权限的管理员ID用逗号隔开的字符串
		/// </summary>
		/// <param name="gvOperateCode"></param>
		/// <param name="departmentId"></param>
		/// <returns></returns>
		public string GetAdminIdListByDepartmentId(GVOperateCode gvOperateCode, int departmentId)
		{
			// type 0 selects rows for this department and operation, and their AdminIds are
			// joined. Rows with AdminId 2 and 7 give "2,7", and no rows give an empty string.
			IList<DepartmentPermissionsInfo> departmentPermissionsList = GetAdminIdListByGVOperateCode(gvOperateCode, departmentId, 0);
			StringBuilder builder = new StringBuilder();
			foreach (DepartmentPermissionsInfo departmentPermissions in departmentPermissionsList)
			{
				// An empty builder means this is the first id, so no comma goes in front of it.
				if (builder.Length == 0)
				{
					builder.Append(departmentPermissions.AdminId.ToString());
				}
				else
				{
					builder.Append(",").Append(departmentPermissions.AdminId.ToString());
				}

			}
			return builder.ToString();
		}

		/// <summary>
		/// 通过管理员Id获得某一部门发布权限的部门Id
		/// </summary>
		/// <param name="gvOperateCode"></param>
		/// <param name="adminId"></param>
		/// <returns></returns>
		public string GetDepartmentIdListByAdminId(GVOperateCode gvOperateCode, int adminId)
		{
			// type 1 selects rows for this admin and operation, and their DepartmentIds are joined
			// the same way.
			IList<DepartmentPermissionsInfo> departmentPermissionsList = GetAdminIdListByGVOperateCode(gvOperateCode, adminId, 1);
			StringBuilder builder = new StringBuilder();
			foreach (DepartmentPermissionsInfo departmentPermissions in departmentPermissionsList)
			{
				if (builder.Length == 0)
				{
					builder.Append(departmentPermissions.DepartmentId.ToString());
				}
				else
				{
					builder.Append(",").Append(departmentPermissions.DepartmentId.ToString());
				}

			}
			return builder.ToString();
		}

		/// <summary>
		/// 获取某个管理员对所有部门的权限信息
		/// </summary>
		/// <param name="gvOperateCodeList"></param>
		/// <param name="adminId"></param>
		/// <returns></returns>
		public IList<DepartmentPermissionsInfo> GetDepartmentIdByAdminId(string gvOperateCodeList, int adminId)
		{
			IList<DepartmentPermissionsInfo> departmentPermissionsList = new List<DepartmentPermissionsInfo>();

			// adminId is an int formatted into the text. gvOperateCodeList is a comma-separated
			// list of numeric codes, run through DBHelper.ToValidId, and rows matching any of
			// those codes are returned.
			string sql = string.Format("select * from PE_GV_DepartmentPermissions where AdminId = {0} and GVOperateCode IN ({1})", adminId, DBHelper.ToValidId(gvOperateCodeList));
			using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql))
			{
				while (rdr.Read())
				{
					departmentPermissionsList.Add(DepartmentPermissionsIFromrdr(rdr));
				}
			}
			return departmentPermissionsList;
		}

		/// <summary>
		/// 得到该管理员下能操作的部门列表（以逗号分割）
		/// </summary>
		/// <param name="adminId"></param>
		/// <returns></returns>
		public string GetDepartmentIdListByAdminId(int adminId)
		{
			Parameters ps = new Parameters();
			ps.AddInParameter("@AdminId", System.Data.DbType.Int32, adminId);

			// No operation code filter applies here, so a department appears once per permission
			// row. An admin holding two codes on department 5 gives "5,5".
			string sql = "select * from PE_GV_DepartmentPermissions where AdminId = @AdminId";
			StringBuilder builder = new StringBuilder();
			using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, ps))
			{
				while (rdr.Read())
				{
					if (builder.Length == 0)
					{
						builder.Append(rdr.GetInt32("DepartmentId"));
					}
					else
					{
						builder.Append(",").Append(rdr.GetInt32("DepartmentId"));
					}

				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// 检查部门权限
		/// </summary>
		/// <param name="gvOperateCode"></param>
		/// <param name="departmentId"></param>
		/// <param name="adminId"></param>
		/// <returns></returns>
		public bool CheckPermissions(GVOperateCode gvOperateCode, int departmentId, int adminId)
		{
			Parameters ps = new Parameters();
			ps.AddInParameter("@GVOperateCode", System.Data.DbType.Int32, (int)gvOperateCode);
			ps.AddInParameter("@DepartmentId", System.Data.DbType.Int32, departmentId);
			ps.AddInParameter("@AdminId", System.Data.DbType.Int32, adminId);
			// Counts rows matching all three values; true only when this admin holds this exact
			// operation on this exact department.
			string sql = "select count(*) from PE_GV_DepartmentPermissions where GVOperateCode = @GVOperateCode and DepartmentId = @DepartmentId and AdminId = @AdminId";
			return DBHelper.ExistsSql(sql, ps);
		}

		/// <summary>
		/// 根据部门Id和管理员Id，得到列表
		/// </summary>
		/// <param name="departmentId"></param>
		/// <param name="adminId"></param>
		/// <returns></returns>
		public IList<DepartmentPermissionsInfo> GetDepartmentPermissionListByDepartmentId(int departmentId, int adminId)
		{
			IList<DepartmentPermissionsInfo> departmentPermissionsList = new List<DepartmentPermissionsInfo>();
			Parameters ps = new Parameters();
			ps.AddInParameter("@DepartmentId", System.Data.DbType.Int32, departmentId);
			ps.AddInParameter("@AdminId", System.Data.DbType.Int32, adminId);
			// Returns every operation code this admin holds on the department, one entry per row.
			string sql = "select * from PE_GV_DepartmentPermissions where DepartmentId = @DepartmentId and AdminId = @AdminId";
			using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, ps))
			{
				while (rdr.Read())
				{
					departmentPermissionsList.Add(DepartmentPermissionsIFromrdr(rdr));
				}
			}
			return departmentPermissionsList;
		}


		/// <summary>
		/// 获取部门发布权限参数
		/// </summary>
		/// <param name="departmentPermissionsInfo"></param>
		/// <returns></returns>
		private static Parameters GetParameters(DepartmentPermissionsInfo departmentPermissionsInfo)
		{
			// Builds the same three values that AddDepartmentPermission passes separately, under
			// the name @GVOperateCode.
			Parameters ps = new Parameters();
			ps.AddInParameter("@AdminId", System.Data.DbType.Int32, departmentPermissionsInfo.AdminId);
			ps.AddInParameter("@DepartmentId", System.Data.DbType.Int32, departmentPermissionsInfo.DepartmentId);
			ps.AddInParameter("@GVOperateCode", System.Data.DbType.Int32, departmentPermissionsInfo.GVOperateCode);
			return ps;
		}

		/// <summary>
		/// 从rdr返回一个实体对象
		/// </summary>
		/// <param name="rdr"></param>
		/// <returns></returns>
		private static DepartmentPermissionsInfo DepartmentPermissionsIFromrdr(NullableDataReader rdr)
		{
			DepartmentPermissionsInfo departmentPermissionsInfo = new DepartmentPermissionsInfo();
			departmentPermissionsInfo.AdminId = rdr.GetInt32("AdminId");
			departmentPermissionsInfo.DepartmentId = rdr.GetInt32("DepartmentId");
			// The stored int is cast back to GVOperateCode; a C# enum cast does not check that the
			// value is defined in the enum.
			departmentPermissionsInfo.GVOperateCode = (GVOperateCode)rdr.GetInt32("GVOperateCode");
			return departmentPermissionsInfo;
		}
	}
}
