using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.WorkFlow;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.SqlServerDal.WorkFlows
{
    /// <summary>
    /// 数据访问类:流程步骤（PE_FlowProcess），步骤可处理的状态（PE_ProcessStatusCode）与角色（PE_Process_Roles）
    /// </summary>
    public class FlowProcess : IFlowProcess
    {
        #region IFlowProcess 成员

        public bool Add(FlowProcessInfo flowProcessInfo, string statusCodes, string roles)
        {
            var parameters = new Parameters("@FlowID", DbType.Int32, flowProcessInfo.FlowId);
            parameters.AddInParameter("@ProcessID", DbType.Int32, flowProcessInfo.ProcessId);
            parameters.AddInParameter("@ProcessName", DbType.String, flowProcessInfo.ProcessName);
            parameters.AddInParameter("@Description", DbType.String, flowProcessInfo.Description);
            parameters.AddInParameter("@PassActionName", DbType.String, flowProcessInfo.PassActionName);
            parameters.AddInParameter("@PassActionStatus", DbType.Int32, flowProcessInfo.PassActionStatus);
            parameters.AddInParameter("@RejectActionName", DbType.String, flowProcessInfo.RejectActionName);
            parameters.AddInParameter("@RejectActionStatus", DbType.Int32, flowProcessInfo.RejectActionStatus);
            if (!DBHelper.ExecuteSql("INSERT INTO PE_FlowProcess (FlowID, ProcessID, ProcessName, Description, PassActionName, PassActionStatus, "
                + "RejectActionName, RejectActionStatus) VALUES (@FlowID, @ProcessID, @ProcessName, @Description, @PassActionName, "
                + "@PassActionStatus, @RejectActionName, @RejectActionStatus)", parameters))
            {
                return false;
            }
            AddIds("INSERT INTO PE_ProcessStatusCode (FlowID, ProcessID, StatusCode) VALUES (@FlowID, @ProcessID, @Id)", flowProcessInfo, statusCodes);
            AddIds("INSERT INTO PE_Process_Roles (FlowID, ProcessID, RoleID) VALUES (@FlowID, @ProcessID, @Id)", flowProcessInfo, roles);
            return true;
        }

        public bool Delete(int flowId)
        {
            var parameters = new Parameters("@FlowID", DbType.Int32, flowId);
            DBHelper.ExecuteSql("DELETE FROM PE_ProcessStatusCode WHERE FlowID = @FlowID", parameters);
            DBHelper.ExecuteSql("DELETE FROM PE_Process_Roles WHERE FlowID = @FlowID", parameters);
            return DBHelper.ExecuteSql("DELETE FROM PE_FlowProcess WHERE FlowID = @FlowID", parameters);
        }

        public bool ExistWorkFlowInFlowProcess(int flowId)
        {
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_FlowProcess WHERE FlowID = @FlowID", new Parameters("@FlowID", DbType.Int32, flowId));
        }

        public IList<FlowProcessInfo> GetFlowProcessList(int flowId)
        {
            return GetList("SELECT * FROM PE_FlowProcess WHERE FlowID = @FlowID ORDER BY ProcessID", new Parameters("@FlowID", DbType.Int32, flowId));
        }

        public FlowProcessInfo GetFlowProcessByRoles(int flowId, string roles)
        {
            IList<FlowProcessInfo> list = GetList("SELECT P.* FROM PE_FlowProcess P WHERE P.FlowID = @FlowID AND P.ProcessID IN "
                + "(SELECT ProcessID FROM PE_Process_Roles WHERE FlowID = @FlowID AND RoleID IN (" + DBHelper.ToValidId(roles) + ")) "
                + "ORDER BY P.PassActionStatus DESC", new Parameters("@FlowID", DbType.Int32, flowId));
            return list.Count > 0 ? list[0] : new FlowProcessInfo(true);
        }

        public IList<StatusInfo> GetProcessStatusCodeList(int flowId, int processId)
        {
            IList<StatusInfo> list = new List<StatusInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT P.StatusCode, S.StatusName, S.StatusType FROM PE_ProcessStatusCode P "
                + "LEFT JOIN PE_Status S ON P.StatusCode = S.StatusCode WHERE P.FlowID = @FlowID AND P.ProcessID = @ProcessID ORDER BY P.StatusCode",
                GetParameters(flowId, processId)))
            {
                while (rdr.Read())
                {
                    var info = new StatusInfo();
                    info.StatusCode = rdr.GetInt32("StatusCode");
                    info.StatusName = rdr.GetString("StatusName");
                    info.StatusType = rdr.GetInt32("StatusType");
                    list.Add(info);
                }
            }
            return list;
        }

        public IList<int> GetProcessRoleIdList(int flowId, int processId)
        {
            IList<int> list = new List<int>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT RoleID FROM PE_Process_Roles WHERE FlowID = @FlowID AND ProcessID = @ProcessID ORDER BY RoleID",
                GetParameters(flowId, processId)))
            {
                while (rdr.Read())
                {
                    list.Add(rdr.GetInt32("RoleID"));
                }
            }
            return list;
        }

        #endregion

        #region 私有方法

        private static Parameters GetParameters(int flowId, int processId)
        {
            var parameters = new Parameters("@FlowID", DbType.Int32, flowId);
            parameters.AddInParameter("@ProcessID", DbType.Int32, processId);
            return parameters;
        }

        private static void AddIds(string strSql, FlowProcessInfo flowProcessInfo, string ids)
        {
            if (string.IsNullOrEmpty(ids))
            {
                return;
            }
            foreach (string id in DBHelper.ToValidId(ids).Split(','))
            {
                Parameters parameters = GetParameters(flowProcessInfo.FlowId, flowProcessInfo.ProcessId);
                parameters.AddInParameter("@Id", DbType.Int32, int.Parse(id));
                DBHelper.ExecuteSql(strSql, parameters);
            }
        }

        private static IList<FlowProcessInfo> GetList(string strSql, Parameters parameters)
        {
            IList<FlowProcessInfo> list = new List<FlowProcessInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, parameters))
            {
                while (rdr.Read())
                {
                    var info = new FlowProcessInfo();
                    info.FlowId = rdr.GetInt32("FlowID");
                    info.ProcessId = rdr.GetInt32("ProcessID");
                    info.ProcessName = rdr.GetString("ProcessName");
                    info.Description = rdr.GetString("Description");
                    info.PassActionName = rdr.GetString("PassActionName");
                    info.PassActionStatus = rdr.GetInt32("PassActionStatus");
                    info.RejectActionName = rdr.GetString("RejectActionName");
                    info.RejectActionStatus = rdr.GetInt32("RejectActionStatus");
                    list.Add(info);
                }
            }
            return list;
        }

        #endregion
    }
}
