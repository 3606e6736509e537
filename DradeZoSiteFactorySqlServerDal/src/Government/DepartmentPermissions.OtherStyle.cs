/*
 * Manages rows of PE_GV_DepartmentPermissions, each of which links an administrator, a department
 * and a GVOperateCode permission item. Grants are added through a stored procedure, and they are
 * removed by SQL using one department id or a list of ids. Reads return either
 * DepartmentPermissionsInfo objects built by DepartmentPermissionsIFromrdr or comma-joined id
 * strings. The two-argument lookups GetAdminIdListByDepartmentId and GetDepartmentIdListByAdminId
 * share one private query helper, whose type argument picks the filter column, and then join the
 * opposite id from each row. CheckPermissions reports whether one exact admin, department and code
 * combination is stored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Text;

using DradeZo.Framework.Common;

using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Government;
using IDepartmentPermissions = DradeZo.SiteFactory.IDal.Government.IDepartmentPermissions;
using NullableDataReader = DradeZo.SiteFactory.SqlServerDal.NullableDataReader;
using Parameters = DradeZo.SiteFactory.SqlServerDal.Parameters;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
    /// <summary>
    /// 单位权限
    /// </summary>
    public class DepartmentPermissions : IDepartmentPermissions
    {
        /// <summary>
        /// 增加一个实体.
        /// </summary>
        /// <param name="adminId">管理员Id.</param>
        /// <param name="departmentId">单位Id.</param>
        /// <param name="gvOperateCode">权限项Code.</param>
        public bool AddDepartmentPermission(int adminId, int departmentId, int gvOperateCode)
        {
            Parameters sqlParams = new Parameters();
            sqlParams.AddInParameter("@AdminId", DbType.Int32, adminId);
            sqlParams.AddInParameter("@DepartmentId", DbType.Int32, departmentId);
            sqlParams.AddInParameter("@gvOperateCode", DbType.Int32, gvOperateCode);

            return DBHelper.ExecuteProc(@"PR_GV_DepartmentPermissions_Add", sqlParams);
        }

        /// <summary>
        /// 删除（根据DepartmentId）
        /// </summary>
        /// <param name="departmentId">单位Id.</param>
        public bool DeleteDepartmentPermission(int departmentId)
        {
            // Removes every grant for the department, across all admins and codes.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_DepartmentPermissions WHERE DepartmentId = @DepartmentId",
                                        new Parameters("@DepartmentId", DbType.Int32, departmentId));
        }


        /// <summary>
        /// 删除单位权限
        /// </summary>
        /// <param name="departmentIdList">单位Id列表.</param>
        public bool DeleteDepartmentPermission(string departmentIdList)
        {
            // The id list passes through DBHelper.ToValidId before it is spliced into the IN
            // clause, since a list cannot be bound as a single parameter.
            string sqlCmd = string.Format("DELETE FROM PE_GV_DepartmentPermissions WHERE DepartmentId in ({0})", DBHelper.ToValidId(departmentIdList));

            return DBHelper.ExecuteSql(sqlCmd);
        }


        /// <summary>
        /// 取得权限列表（根据权限项gvOperateCode和单位Id或管理员Id）
        /// </summary>
        /// <param name="gvOperateCode">权限项Code.</param>
        /// <param name="Ids">单位Id或者管理员Id.</param>
        /// <param name="type">0:单位Id,1:管理员Id</param>
        private IList<DepartmentPermissionsInfo> GetAdminIdListByGVOperateCode(GVOperateCode gvOperateCode, int Ids, int type)
        {
            Parameters sqlParams = new Parameters();
            // A type of 0 filters by department; any other value, not only 1, filters by admin.
            if (type == 0)
            {
                sqlParams.AddInParameter("@DepartmentId", DbType.Int32, Ids);
            }
            else
            {
                sqlParams.AddInParameter("@AdminId", DbType.Int32, Ids);
            }

            sqlParams.AddInParameter("@GVOperateCode", DbType.Int32, gvOperateCode);

            string sqlCmd = string.Empty;

            // The query text must follow the same branch as the parameter above, because each
            // query names only the parameter added for its type.
            if (type == 0)
            {
                sqlCmd = @"select * from PE_GV_DepartmentPermissions where DepartmentId = @DepartmentId and GVOperateCode = @GVOperateCode";
            }
            else
            {
                sqlCmd = @"select * from PE_GV_DepartmentPermissions where AdminId = @AdminId and GVOperateCode = @GVOperateCode";
            }

            IList<DepartmentPermissionsInfo> departmentPermissionsIList = new List<DepartmentPermissionsInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sqlCmd, sqlParams))
            {
                while (rdr.Read())
                {
                    departmentPermissionsIList.Add(DepartmentPermissionsIFromrdr(rdr));
                }
            }

            return departmentPermissionsIList;
        }


        /// <summary>
        /// 根据权限项Code和单位Id构造管理员Id列表
        /// </summary>
        /// <param name="gvOperateCode">权限项Code.</param>
        /// <param name="departmentId">Department id.</param>
        public string GetAdminIdListByDepartmentId(GVOperateCode gvOperateCode, int departmentId)
        {
            // A type of 0 makes the helper match rows on departmentId, and the AdminId of each
            // matching row is collected.
            IList<DepartmentPermissionsInfo> departmentPermissionsIList = GetAdminIdListByGVOperateCode(gvOperateCode, departmentId, 0);

            StringBuilder ids = new StringBuilder();
            foreach (var departmentPermissions in departmentPermissionsIList)
            {
                // A comma goes before every id except the first, so rows with AdminId 3 and then 7
                // give "3,7"; no rows gives an empty string.
                if (ids.Length == 0)
                {
                    ids.Append(departmentPermissions.AdminId.ToString());
                }
                else
                {
                    ids.Append(",").Append(departmentPermissions.AdminId.ToString());
                }
            }
            return ids.ToString();
        }


        /// <summary>
        /// 根据权限项Code和管理员Id构造单位Id列表
        /// </summary>
        /// <param name="gvOperateCode">GVOperateCode.</param>
        /// <param name="adminId">Admin id.</param>
        public string GetDepartmentIdListByAdminId(GVOperateCode gvOperateCode, int adminId)
        {
            // A type of 1 makes the helper match rows on adminId, and the DepartmentId of each row
            // is joined in the same comma-separated way.
            IList<DepartmentPermissionsInfo> departmentPermissionsIList = GetAdminIdListByGVOperateCode(gvOperateCode, adminId, 1);

            StringBuilder ids = new StringBuilder();
            foreach (var departmentPermissions in departmentPermissionsIList)
            {
                if (ids.Length == 0)
                {
                    ids.Append(departmentPermissions.DepartmentId.ToString());
                }
                else
                {
                    ids.Append(",").Append(departmentPermissions.DepartmentId.ToString());
                }
            }
            return ids.ToString();
        }



        /// <summary>
        /// 获取权限列表
        /// </summary>
        public IList<DepartmentPermissionsInfo> GetDepartmentIdByAdminId(string gvOperateCodeList, int adminId)
        {
            IList<DepartmentPermissionsInfo> departmentPermissionsIList = new List<DepartmentPermissionsInfo>();
            // adminId is an int and formats as a plain number, while the code list goes through
            // DBHelper.ToValidId before filling the IN clause, so several codes can be matched in
            // one query.
            string cmdText = string.Format("select * from PE_GV_DepartmentPermissions where AdminId = {0} and GVOperateCode IN ({1})", adminId, DBHelper.ToValidId(gvOperateCodeList));
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(cmdText))
            {
                while (rdr.Read())
                {
                    departmentPermissionsIList.Add(DepartmentPermissionsIFromrdr(rdr));
                }
            }
            return departmentPermissionsIList;
        }



        /// <summary>
        /// 获取单位Id列表
        /// </summary>
        public string GetDepartmentIdListByAdminId(int adminId)
        {
            Parameters sqlParams = new Parameters();
            sqlParams.AddInParameter("@AdminId", DbType.Int32, adminId);
            // Unlike the overload that takes a GVOperateCode, this query ignores the permission
            // item, so a department granted under several codes appears once per row, for example
            // "5,5,9".
            string cmdText = @"select * from PE_GV_DepartmentPermissions where AdminId = @AdminId";
            StringBuilder ids = new StringBuilder();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(cmdText, sqlParams))
            {
                while (rdr.Read())
                {
                    if (ids.Length == 0)
                    {
                        ids.Append(rdr.GetInt32("DepartmentId"));
                    }
                    else
                    {
                        ids.Append(",").Append(rdr.GetInt32("DepartmentId"));
                    }
                }
            }
            return ids.ToString();
        }


        /// <summary>
        /// 检查权限是否存在。
        /// </summary>
        /// <param name="gvOperateCode">GVOperateCode.</param>
        /// <param name="departmentId">Department id.</param>
        /// <param name="adminId">Admin id.</param>
        public bool CheckPermissions(GVOperateCode gvOperateCode, int departmentId, int adminId)
        {
            Parameters sqlParams = new Parameters();
            // The enum is cast to its int value to match the integer column.
            sqlParams.AddInParameter("@GVOperateCode", DbType.Int32, (int)gvOperateCode);
            sqlParams.AddInParameter("@DepartmentId", DbType.Int32, departmentId);
            sqlParams.AddInParameter("@AdminId", DbType.Int32, adminId);
            string cmdText = @"select count(*) from PE_GV_DepartmentPermissions where GVOperateCode = @GVOperateCode and DepartmentId = @DepartmentId and AdminId = @AdminId";
            // True only when a single row matches all three values at once.
            return DBHelper.ExistsSql(cmdText, sqlParams);
        }


        /// <summary>
        /// 获取管理员权限列表
        /// </summary>
        /// <param name="departmentId">Department id.</param>
        /// <param name="adminId">Admin id.</param>
        public IList<DepartmentPermissionsInfo> GetDepartmentPermissionListByDepartmentId(int departmentId, int adminId)
        {
            IList<DepartmentPermissionsInfo> departmentPermissionsIList = new List<DepartmentPermissionsInfo>();
            Parameters sqlParams = new Parameters();

            sqlParams.AddInParameter("@DepartmentId", DbType.Int32, departmentId);
            sqlParams.AddInParameter("@AdminId", DbType.Int32, adminId);

            // Returns every code that this admin holds for this department, one object per row.
            string cmdText = "select * from PE_GV_DepartmentPermissions where DepartmentId = @DepartmentId and AdminId = @AdminId";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(cmdText, sqlParams))
            {
                while (rdr.Read())
                {
                    departmentPermissionsIList.Add(DepartmentPermissionsIFromrdr(rdr));
                }
            }
            return departmentPermissionsIList;
        }


        /// <summary>
        /// 构造参数
        /// </summary>
        /// <param name="departmentPermissionsInfo">单位权限实体</param>
        private static Parameters GetParameters(DepartmentPermissionsInfo departmentPermissionsInfo)
        {
            Parameters sqlParams = new Parameters();

            // Maps the entity's three fields to parameters named after the table's columns.
            sqlParams.AddInParameter("@AdminId", DbType.Int32, departmentPermissionsInfo.AdminId);
            sqlParams.AddInParameter("@DepartmentId", DbType.Int32, departmentPermissionsInfo.DepartmentId);
            sqlParams.AddInParameter("@GVOperateCode", DbType.Int32, departmentPermissionsInfo.GVOperateCode);

            return sqlParams;
        }

        /// <summary>
        /// 实体类赋值
        /// </summary>
        /// <param name="rdr">数据读取器</param>
        private static DepartmentPermissionsInfo DepartmentPermissionsIFromrdr(NullableDataReader rdr)
        {
            var model = new DepartmentPermissionsInfo();

            model.AdminId = rdr.GetInt32("AdminId");
            model.DepartmentId = rdr.GetInt32("DepartmentId");
            // The stored integer is cast to GVOperateCode; the cast does not check that the number
            // is a defined member, so an unknown code comes through as a plain number.
            model.GVOperateCode = (GVOperateCode)rdr.GetInt32("GVOperateCode");

            return model;
        }


    }
}
