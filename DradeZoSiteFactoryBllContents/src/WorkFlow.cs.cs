/*
 * Works as a static business layer over workflows: each call goes through one shared IWorkFlows
 * data access object. Adding, updating, listing, lookup, max id and name checks go straight to it.
 * Delete first removes the workflow's process steps through FlowProcess when any exist. Copy
 * creates a new workflow from an existing one, then recreates each of its steps, along with each
 * step's status codes and role ids, under the new id.
 */
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.DalFactory;
using System.Collections.Generic;
using System.Web;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.IDal.WorkFlow;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.UserManage;
using System.Web.SessionState;
using System.Text;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.Bll.Contents
{
    /// <summary>
    /// 文档流程类型,定义对文档流程的业务逻辑处理
    /// </summary>
    public sealed class WorkFlow
    {
        /// <summary>
        /// Made once for the class and shared by all static methods.
        /// </summary>
        private static readonly IWorkFlows dal = DataAccess.CreateWorkFlows();

        /// <summary>
        /// The private constructor leaves only the static members available to callers.
        /// </summary>
        private WorkFlow()
        {

        }
        /// <summary>
        /// 添加工作流
        /// </summary>
        /// <param name="workFlowsInfo">工作流Info</param>
        /// <returns>成功返回true,失败返回false </returns>
        public static bool Add(WorkFlowsInfo workFlowsInfo)
        {
            return dal.Add(workFlowsInfo);
        }
        /// <summary>
        /// 修改工作流 
        /// </summary>
        /// <param name="workFlowsInfo">工作流Info</param>
        /// <returns>成功返回true,失败返回false</returns>
        public static bool Update(WorkFlowsInfo workFlowsInfo)
        {
            return dal.Update(workFlowsInfo);
        }
        /// <summary>
        /// 删除工作流
        /// </summary>
        /// <param name="workFlowsId">工作流ID</param>
        /// <returns>成功返回true,失败返回false</returns>
        public static bool Delete(int workFlowsId)
        {
            bool isOK = false;
            // Both flags start true, so a workflow with no process steps depends only on its own
            // delete.
            bool[] tag = { true, true };  //0 删除流程步骤的标志  1删除工作流的标志
            //首先验证是否已经被使用
            if (FlowProcess.ExistWorkFlowInFlowProcess(workFlowsId))//流程步骤里有这个工作流
            {
                // The steps are deleted before the workflow row itself.
                tag[0] = FlowProcess.Delete(workFlowsId);
            }
            // The workflow is deleted even if deleting its steps failed. The result is true only
            // when both deletes succeeded.
            tag[1] = dal.Delete(workFlowsId);//删除工作流
            if (tag[0] && tag[1])
            {
                isOK = true;
            }
            return isOK;
        }
        /// <summary>
        /// 工作流列表
        /// </summary>
        /// <returns>工作流Info列表</returns>
        public static IList<WorkFlowsInfo> GetWorkFlowsList()
        {
            return dal.GetWorkFlowsList();
        }
        /// <summary>
        /// 根据工作流ID返回一个工作流Info实体
        /// </summary>
        /// <param name="workFlowsId">工作流ID</param>
        /// <returns>工作流Info实体</returns>
        public static WorkFlowsInfo GetWorkFlowsById(int workFlowsId)
        {
            return dal.GetWorkFlowsById(workFlowsId);
        }
        /// <summary>
        /// 返回最大工作流ID
        /// </summary>
        /// <returns>最大工作流ID</returns>
        public static int GetMaxId()
        {
            return dal.GetMaxId();
        }
        /// <summary>
        /// 判断流程名字是否已经存在(用于修改的时候 找出除开自已修改后的名字再判断是否存在)
        /// </summary>
        /// <param name="flowName">工作流名字</param>
        /// <returns>存在返回true,不存在返回false</returns>
        public static bool Exists(string flowName)
        {
            return dal.Exists(flowName);
        }
        /// <summary>
        /// 复制工作流
        /// </summary>
        /// <param name="flowId">工作流ID</param>
        /// <returns>成功返回true,失败返回false</returns>
        public static bool Copy(int flowId)
        {
            bool isOk = false;

            WorkFlowsInfo workFlowsInfo = new WorkFlowsInfo();
            WorkFlowsInfo workFlowsInfoNew = new WorkFlowsInfo();

            workFlowsInfo = GetWorkFlowsById(flowId);

            // The new id is one more than the largest existing id. For example, a max id of 12
            // gives the copy id 13.
            workFlowsInfoNew.FlowId = GetMaxId() + 1;  //MaxId+1
            // The copy's name is the source name with "复制" added to the end.
            workFlowsInfoNew.FlowName = workFlowsInfo.FlowName + "复制";
            workFlowsInfoNew.Description = workFlowsInfo.Description;

            if (Add(workFlowsInfoNew))  //把workFlows表的数据复制
            {
                string roles = "";
                // The steps are read using the source flow id, and each copy gets the new FlowId
                // while its ProcessId stays the same.
                IList<FlowProcessInfo> flowProcessInfoList = FlowProcess.GetFlowProcessList(flowId); //取得流程步骤列表  把它的FlowId FlowName赋给新的工作流对象
                for(int i=0;i<flowProcessInfoList.Count;i++)
                {
                    FlowProcessInfo flowProcessInfo = new FlowProcessInfo();

                    flowProcessInfo.FlowId = workFlowsInfoNew.FlowId;
                    flowProcessInfo.Description = flowProcessInfoList[i].Description;
                    flowProcessInfo.PassActionName = flowProcessInfoList[i].PassActionName;
                    flowProcessInfo.PassActionStatus = flowProcessInfoList[i].PassActionStatus;
                    flowProcessInfo.ProcessId = flowProcessInfoList[i].ProcessId;
                    flowProcessInfo.ProcessName = flowProcessInfoList[i].ProcessName;
                    flowProcessInfo.RejectActionName = flowProcessInfoList[i].RejectActionName;
                    flowProcessInfo.RejectActionStatus = flowProcessInfoList[i].RejectActionStatus;

                    // Status codes come from the source step's FlowId and ProcessId. They are
                    // collected with StringHelper.AppendString and passed to FlowProcess.Add as
                    // one string.
                    IList<StatusInfo> flowStatusList = FlowProcess.GetProcessStatusCodeList(flowProcessInfoList[i].FlowId, flowProcessInfoList[i].ProcessId);   //取得步骤的状态
                    StringBuilder strbuilder = new StringBuilder();
                    for (int j = 0; j < flowStatusList.Count; j++)
                    {
                        StringHelper.AppendString(strbuilder,flowStatusList[j].StatusCode.ToString());   //参与本流程步骤的状态列表

                    }
                    // Roles is reset for each step, so ids from one step don't carry into the
                    // next.
                    roles = "";
                    IList<RoleInfo> processRoleList = FlowProcess.GetProcessRoleList(flowProcessInfoList[i].FlowId, flowProcessInfoList[i].ProcessId); //参与本流程的角色列表
                    for (int m = 0; m < processRoleList.Count; m++)
                    {
                        if (string.IsNullOrEmpty(roles))  //判断表示是否为第一个 是为了防止字符串开头是,
                        {
                            roles = processRoleList[m].RoleId.ToString();
                        }
                        else
                        {
                            // The role ids are joined with commas, for example "3,7,9".
                            roles = roles + "," + processRoleList[m].RoleId;
                        }
                    }
                    // If a step insert fails, the remaining steps are not copied.
                    if (!FlowProcess.Add(flowProcessInfo, strbuilder.ToString(), roles))  //插入流程步骤 如果失败退出 
                    {
                        break;
                    }
                }
                // Once the workflow row is added, the result is true whether or not every step was
                // copied.
                isOk = true;
            }
            return isOk;
        }
    }
}
