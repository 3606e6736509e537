using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.WorkFlow;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.SqlServerDal.WorkFlows
{
    /// <summary>
    /// 数据访问类:审核流程（PE_WorkFlows）
    /// </summary>
    public class WorkFlow : IWorkFlows
    {
        #region IWorkFlows 成员

        public bool Add(WorkFlowsInfo workFlowsInfo)
        {
            return DBHelper.ExecuteSql("INSERT INTO PE_WorkFlows (FlowID, FlowName, Description) VALUES (@FlowID, @FlowName, @Description)",
                GetParameters(workFlowsInfo));
        }

        public bool Update(WorkFlowsInfo workFlowsInfo)
        {
            return DBHelper.ExecuteSql("UPDATE PE_WorkFlows SET FlowName = @FlowName, Description = @Description WHERE FlowID = @FlowID",
                GetParameters(workFlowsInfo));
        }

        public bool Delete(int workFlowsId)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_WorkFlows WHERE FlowID = @FlowID", new Parameters("@FlowID", DbType.Int32, workFlowsId));
        }

        public IList<WorkFlowsInfo> GetWorkFlowsList()
        {
            return GetList("SELECT * FROM PE_WorkFlows ORDER BY FlowID", new Parameters());
        }

        public WorkFlowsInfo GetWorkFlowsById(int workFlowsId)
        {
            IList<WorkFlowsInfo> list = GetList("SELECT * FROM PE_WorkFlows WHERE FlowID = @FlowID", new Parameters("@FlowID", DbType.Int32, workFlowsId));
            return list.Count > 0 ? list[0] : new WorkFlowsInfo(true);
        }

        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_WorkFlows", "FlowID");
        }

        public bool Exists(string flowName)
        {
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_WorkFlows WHERE FlowName = @FlowName", new Parameters("@FlowName", DbType.String, flowName));
        }

        #endregion

        #region 私有方法

        private static Parameters GetParameters(WorkFlowsInfo workFlowsInfo)
        {
            var parameters = new Parameters("@FlowID", DbType.Int32, workFlowsInfo.FlowId);
            parameters.AddInParameter("@FlowName", DbType.String, workFlowsInfo.FlowName);
            parameters.AddInParameter("@Description", DbType.String, workFlowsInfo.Description);
            return parameters;
        }

        private static IList<WorkFlowsInfo> GetList(string strSql, Parameters parameters)
        {
            IList<WorkFlowsInfo> list = new List<WorkFlowsInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, parameters))
            {
                while (rdr.Read())
                {
                    var info = new WorkFlowsInfo();
                    info.FlowId = rdr.GetInt32("FlowID");
                    info.FlowName = rdr.GetString("FlowName");
                    info.Description = rdr.GetString("Description");
                    list.Add(info);
                }
            }
            return list;
        }

        #endregion
    }
}
