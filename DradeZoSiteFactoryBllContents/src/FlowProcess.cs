using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.WorkFlow;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.Bll.Contents
{
    /// <summary>
    /// 流程步骤：每步由哪些角色处理、可处理哪些状态，审核通过与退回后的状态
    /// </summary>
    public sealed class FlowProcess
    {
        private FlowProcess() { }

        private static readonly IFlowProcess dal = DataAccess.CreateFlowProcess();

        /// <summary>
        /// 添加步骤；statusCodes 与 roles 为以逗号分隔的状态码与角色ID
        /// </summary>
        public static bool Add(FlowProcessInfo flowProcessInfo, string statusCodes, string roles)
        {
            return dal.Add(flowProcessInfo, statusCodes, roles);
        }

        /// <summary>
        /// 删除流程的所有步骤
        /// </summary>
        public static bool Delete(int flowId)
        {
            return dal.Delete(flowId);
        }

        /// <summary>
        /// 流程是否有步骤
        /// </summary>
        public static bool ExistWorkFlowInFlowProcess(int flowId)
        {
            return dal.ExistWorkFlowInFlowProcess(flowId);
        }

        /// <summary>
        /// 流程的步骤
        /// </summary>
        public static IList<FlowProcessInfo> GetFlowProcessList(int flowId)
        {
            return dal.GetFlowProcessList(flowId);
        }

        /// <summary>
        /// 流程中由角色（以逗号分隔）之一处理的步骤，有多个时取审核通过后状态最高的；没有时 IsNull 为 true
        /// </summary>
        public static FlowProcessInfo GetFlowProcessByRoles(int flowId, string roles)
        {
            return dal.GetFlowProcessByRoles(flowId, roles);
        }

        /// <summary>
        /// 流程中由角色 roleId 处理的步骤；没有时 IsNull 为 true
        /// </summary>
        public static FlowProcessInfo GetFlowProcessByRoles(int flowId, int roleId)
        {
            return dal.GetFlowProcessByRoles(flowId, roleId.ToString());
        }

        /// <summary>
        /// 步骤可处理的状态
        /// </summary>
        public static IList<StatusInfo> GetProcessStatusCodeList(int flowId, int processId)
        {
            return dal.GetProcessStatusCodeList(flowId, processId);
        }

        /// <summary>
        /// 处理步骤的角色
        /// </summary>
        public static IList<RoleInfo> GetProcessRoleList(int flowId, int processId)
        {
            IList<RoleInfo> list = new List<RoleInfo>();
            foreach (int roleId in dal.GetProcessRoleIdList(flowId, processId))
            {
                var roleInfo = new RoleInfo();
                roleInfo.RoleId = roleId;
                list.Add(roleInfo);
            }
            return list;
        }
    }
}
