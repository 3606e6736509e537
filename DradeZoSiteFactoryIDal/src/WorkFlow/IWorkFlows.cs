/*
 * Data access contract for review workflows: create, update, delete and list them, and fetch one
 * by ID. Exists lets callers check that a name is free before Add, and GetMaxId reads the highest
 * ID.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.IDal.WorkFlow
{
    /// <summary>
    /// 审核流程数据访问接口
    /// </summary>
    public interface IWorkFlows
    {
        bool Add(WorkFlowsInfo workFlowsInfo);

        bool Update(WorkFlowsInfo workFlowsInfo);

        bool Delete(int workFlowsId);

        IList<WorkFlowsInfo> GetWorkFlowsList();

        /// <summary>
        /// 取得流程；没有时 IsNull 为 true
        /// </summary>
        WorkFlowsInfo GetWorkFlowsById(int workFlowsId);

        int GetMaxId();

        /// <summary>
        /// 是否已有此名称的流程
        /// </summary>
        bool Exists(string flowName);
    }
}
