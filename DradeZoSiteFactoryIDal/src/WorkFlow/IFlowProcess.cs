/*
 * Data access contract for the steps of a review workflow. Each step is stored with the status
 * codes and role IDs that may handle it. Steps can be listed, looked up by role, or removed for a
 * whole flow at once.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.IDal.WorkFlow
{
    /// <summary>
    /// 流程步骤数据访问接口
    /// </summary>
    public interface IFlowProcess
    {
        /// <summary>
        /// 添加步骤与它可处理的状态（statusCodes）和角色（roles），均为逗号分隔的ID
        /// </summary>
        bool Add(FlowProcessInfo flowProcessInfo, string statusCodes, string roles);

        /// <summary>
        /// 删除流程的所有步骤
        /// </summary>
        bool Delete(int flowId);

        bool ExistWorkFlowInFlowProcess(int flowId);

        IList<FlowProcessInfo> GetFlowProcessList(int flowId);

        /// <summary>
        /// 流程中由所给角色（逗号分隔）之一处理的步骤；有多个时取审核通过后状态最高的；没有时 IsNull 为 true
        /// </summary>
        FlowProcessInfo GetFlowProcessByRoles(int flowId, string roles);

        IList<StatusInfo> GetProcessStatusCodeList(int flowId, int processId);

        IList<int> GetProcessRoleIdList(int flowId, int processId);
    }
}
