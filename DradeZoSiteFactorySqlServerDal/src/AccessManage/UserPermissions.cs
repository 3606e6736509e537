using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.AccessManage;
using DradeZo.SiteFactory.Model.AccessManage;

namespace DradeZo.SiteFactory.SqlServerDal.AccessManage
{
    /// <summary>
    /// 权限的数据访问：角色的操作权限（PE_RolePermissions）、栏目权限（PE_RoleNodePermissions）、字段权限
    /// （PE_RoleFieldPermissions）和专题权限（PE_RoleSpecialPermissions）
    /// </summary>
    public class UserPermissions : IUserPermissions
    {
        #region IUserPermissions 成员

        public bool AccessCheck(string roleIds, string operateCode)
        {
            Parameters parameters = new Parameters();
            string roleIdList = AddRoleIdParameters(roleIds, parameters);
            if (roleIdList.Length == 0)
            {
                return false;
            }
            parameters.AddInParameter("@OperateCode", DbType.String, operateCode);
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_RolePermissions WHERE RoleID IN (" + roleIdList + ") AND OperateCode = @OperateCode", parameters);
        }

        public string GetRoleNodeId(string roleIds, string operateCode, int idType)
        {
            Parameters parameters = new Parameters();
            string roleIdList = AddRoleIdParameters(roleIds, parameters);
            if (roleIdList.Length == 0)
            {
                return string.Empty;
            }
            parameters.AddInParameter("@OperateCode", DbType.String, operateCode);
            parameters.AddInParameter("@IdType", DbType.Int32, idType);
            List<string> nodeIds = new List<string>();
            string sql = "SELECT DISTINCT NodeID FROM PE_RoleNodePermissions WHERE RoleID IN (" + roleIdList + ") AND OperateCode = @OperateCode AND IdType = @IdType ORDER BY NodeID";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, parameters))
            {
                while (rdr.Read())
                {
                    nodeIds.Add(rdr.GetInt32("NodeID").ToString());
                }
            }
            return string.Join(",", nodeIds.ToArray());
        }

        public bool AddNodePermissions(int roleId, string operateCode, string nodeIds, int idType)
        {
            bool result = true;
            foreach (string nodeId in nodeIds.Split(','))
            {
                int id;
                if (int.TryParse(nodeId.Trim(), out id))
                {
                    Parameters parameters = new Parameters();
                    parameters.AddInParameter("@RoleID", DbType.Int32, roleId);
                    parameters.AddInParameter("@IdType", DbType.Int32, idType);
                    parameters.AddInParameter("@NodeID", DbType.Int32, id);
                    parameters.AddInParameter("@OperateCode", DbType.String, operateCode);
                    result &= DBHelper.ExecuteSql("INSERT INTO PE_RoleNodePermissions (RoleID, IdType, NodeID, OperateCode) VALUES (@RoleID, @IdType, @NodeID, @OperateCode)", parameters);
                }
            }
            return result;
        }

        public bool DeleteNodePermissions(int roleId, string operateCode, int idType)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@RoleID", DbType.Int32, roleId);
            parameters.AddInParameter("@IdType", DbType.Int32, idType);
            parameters.AddInParameter("@OperateCode", DbType.String, operateCode);
            return DBHelper.ExecuteSql("DELETE FROM PE_RoleNodePermissions WHERE RoleID = @RoleID AND IdType = @IdType AND OperateCode = @OperateCode", parameters);
        }

        public IList<RoleNodePermissionsInfo> GetNodePermissions(string roleIds, int nodeId, int idType)
        {
            Parameters parameters = new Parameters("@IdType", DbType.Int32, idType);
            string sql = "SELECT RoleID, IdType, NodeID, OperateCode FROM PE_RoleNodePermissions WHERE IdType = @IdType" + GetFilter(roleIds, "NodeID", nodeId, parameters) + " ORDER BY NodeID";
            List<RoleNodePermissionsInfo> list = new List<RoleNodePermissionsInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, parameters))
            {
                while (rdr.Read())
                {
                    RoleNodePermissionsInfo info = new RoleNodePermissionsInfo();
                    info.RoleId = rdr.GetInt32("RoleID");
                    info.IdType = rdr.GetInt32("IdType");
                    info.NodeId = rdr.GetInt32("NodeID");
                    info.OperateCode = ToOperateCode(rdr.GetString("OperateCode"));
                    list.Add(info);
                }
            }
            return list;
        }

        public IList<RoleFieldPermissionsInfo> GetFieldPermissions(int roleId, int idType)
        {
            Parameters parameters = new Parameters("@IdType", DbType.Int32, idType);
            parameters.AddInParameter("@RoleID", DbType.Int32, roleId);
            List<RoleFieldPermissionsInfo> list = new List<RoleFieldPermissionsInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT RoleID, IdType, ModelID, FieldName, OperateCode FROM PE_RoleFieldPermissions WHERE IdType = @IdType AND RoleID = @RoleID ORDER BY ModelID, FieldName", parameters))
            {
                while (rdr.Read())
                {
                    RoleFieldPermissionsInfo info = new RoleFieldPermissionsInfo();
                    info.RoleId = rdr.GetInt32("RoleID");
                    info.IdType = rdr.GetInt32("IdType");
                    info.ModelId = rdr.GetInt32("ModelID");
                    info.FieldName = rdr.GetString("FieldName");
                    info.OperateCode = ToOperateCode(rdr.GetString("OperateCode"));
                    list.Add(info);
                }
            }
            return list;
        }

        public bool AddFieldPermissions(int roleId, string modelIds, string fieldNames, string operateCode, int idType)
        {
            bool result = true;
            string[] models = (modelIds ?? string.Empty).Split(',');
            string[] fields = (fieldNames ?? string.Empty).Split(',');
            for (int i = 0; i < models.Length && i < fields.Length; i++)
            {
                int modelId;
                if (int.TryParse(models[i].Trim(), out modelId) && fields[i].Trim().Length > 0)
                {
                    Parameters parameters = new Parameters("@RoleID", DbType.Int32, roleId);
                    parameters.AddInParameter("@IdType", DbType.Int32, idType);
                    parameters.AddInParameter("@ModelID", DbType.Int32, modelId);
                    parameters.AddInParameter("@FieldName", DbType.String, fields[i].Trim());
                    parameters.AddInParameter("@OperateCode", DbType.String, operateCode);
                    result &= DBHelper.ExecuteSql("INSERT INTO PE_RoleFieldPermissions (RoleID, IdType, ModelID, FieldName, OperateCode) VALUES (@RoleID, @IdType, @ModelID, @FieldName, @OperateCode)", parameters);
                }
            }
            return result;
        }

        public bool DeleteFieldPermissions(int roleId, int idType)
        {
            Parameters parameters = new Parameters("@RoleID", DbType.Int32, roleId);
            parameters.AddInParameter("@IdType", DbType.Int32, idType);
            return DBHelper.ExecuteSql("DELETE FROM PE_RoleFieldPermissions WHERE RoleID = @RoleID AND IdType = @IdType", parameters);
        }

        public IList<RoleSpecialPermissionsInfo> GetSpecialPermissions(string roleIds, int specialId, int idType)
        {
            Parameters parameters = new Parameters("@IdType", DbType.Int32, idType);
            string sql = "SELECT RoleID, IdType, SpecialID, OperateCode FROM PE_RoleSpecialPermissions WHERE IdType = @IdType" + GetFilter(roleIds, "SpecialID", specialId, parameters) + " ORDER BY SpecialID";
            List<RoleSpecialPermissionsInfo> list = new List<RoleSpecialPermissionsInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, parameters))
            {
                while (rdr.Read())
                {
                    RoleSpecialPermissionsInfo info = new RoleSpecialPermissionsInfo();
                    info.GroupId = rdr.GetInt32("RoleID");
                    info.IdType = rdr.GetInt32("IdType");
                    info.SpecialId = rdr.GetInt32("SpecialID");
                    info.OperateCode = ToOperateCode(rdr.GetString("OperateCode"));
                    list.Add(info);
                }
            }
            return list;
        }

        public bool AddSpecialPermissions(int roleId, string operateCode, string specialIds, int idType)
        {
            bool result = true;
            foreach (string specialId in (specialIds ?? string.Empty).Split(','))
            {
                int id;
                if (int.TryParse(specialId.Trim(), out id))
                {
                    Parameters parameters = new Parameters("@RoleID", DbType.Int32, roleId);
                    parameters.AddInParameter("@IdType", DbType.Int32, idType);
                    parameters.AddInParameter("@SpecialID", DbType.Int32, id);
                    parameters.AddInParameter("@OperateCode", DbType.String, operateCode);
                    result &= DBHelper.ExecuteSql("INSERT INTO PE_RoleSpecialPermissions (RoleID, IdType, SpecialID, OperateCode) VALUES (@RoleID, @IdType, @SpecialID, @OperateCode)", parameters);
                }
            }
            return result;
        }

        public bool DeleteSpecialPermissions(int roleId, int idType)
        {
            Parameters parameters = new Parameters("@RoleID", DbType.Int32, roleId);
            parameters.AddInParameter("@IdType", DbType.Int32, idType);
            return DBHelper.ExecuteSql("DELETE FROM PE_RoleSpecialPermissions WHERE RoleID = @RoleID AND IdType = @IdType", parameters);
        }

        #endregion

        /// <summary>
        /// 角色ID（roleIds 为 null 时不限）和 idColumn 列（id 为 -2 时不限）的条件，以 AND 开头
        /// </summary>
        private static string GetFilter(string roleIds, string idColumn, int id, Parameters parameters)
        {
            string filter = string.Empty;
            if (roleIds != null)
            {
                string roleIdList = AddRoleIdParameters(roleIds, parameters);
                filter += roleIdList.Length == 0 ? " AND 1 = 0" : " AND RoleID IN (" + roleIdList + ")";
            }
            if (id != -2)
            {
                parameters.AddInParameter("@ID", DbType.Int32, id);
                filter += " AND " + idColumn + " = @ID";
            }
            return filter;
        }

        /// <summary>
        /// 保存的操作码名称所表示的操作
        /// </summary>
        private static OperateCode ToOperateCode(string operateCode)
        {
            OperateCode code;
            return Enum.TryParse(operateCode, out code) ? code : default(OperateCode);
        }

        /// <summary>
        /// 把以逗号分隔的角色ID中的整数作为参数 @RoleID0、@RoleID1…加入，返回这些参数名组成的列表（没有时为空字符串）
        /// </summary>
        private static string AddRoleIdParameters(string roleIds, Parameters parameters)
        {
            List<string> names = new List<string>();
            foreach (string roleId in (roleIds ?? string.Empty).Split(','))
            {
                int id;
                if (int.TryParse(roleId.Trim(), out id))
                {
                    string name = "@RoleID" + names.Count;
                    parameters.AddInParameter(name, DbType.Int32, id);
                    names.Add(name);
                }
            }
            return string.Join(",", names.ToArray());
        }
    }
}
