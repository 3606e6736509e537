using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.AccessManage;

namespace DradeZo.SiteFactory.SqlServerDal.AccessManage
{
    /// <summary>
    /// 权限的数据访问：角色的操作权限（PE_RolePermissions）和栏目权限（PE_RoleNodePermissions）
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

        #endregion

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
