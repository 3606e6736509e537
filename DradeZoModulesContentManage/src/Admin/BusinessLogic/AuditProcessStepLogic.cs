/*
 * Turns the audit steps of a content node's audit process into display text and permission
 * answers. GetAuditProcessStepStatusDisplayText maps a status and a step status value to text,
 * falling back to the enum display name. The other two methods share one lookup chain: the node's
 * permission sets, the audit process bound to the node, that process's steps, and the subset of
 * those steps bound to the permission sets. One returns those steps' status values; the other
 * compares their highest status with the process level.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 审核流程步骤
    /// </summary>
    public class AuditProcessStepLogic : CachedBaseLogic<AuditProcessStep, AuditProcessStepRepository>
    {
        /// <summary>
        /// Appended after the step name when the step was not approved.
        /// </summary>
        private const string NotPass = "不通过";
        /// <summary>
        /// Put before the step name while the step is still waiting.
        /// </summary>
        private const string Wait = "等待";
        readonly AuditProcessLogic auditProcessLogic;
        /// <summary>
        /// Set to this same instance in the constructor, so step lookups through it read this
        /// class's own GetAll.
        /// </summary>
        readonly AuditProcessStepLogic auditProcessStepLogic;
        readonly NodePermissionSetAuditProcessStepLogic nodePermissionSetAuditProcessStepLogic;
        readonly NodePermissionSetLogic nodePermissionSetLogic;
        readonly Lazy<NodeLogic> lazyNodeLogic;

        public AuditProcessStepLogic(AuditProcessStepRepository repository,
            AuditProcessLogic auditProcessLogic,
            NodePermissionSetAuditProcessStepLogic nodePermissionSetAuditProcessStepLogic,
            NodePermissionSetLogic nodePermissionSetLogic,
            Lazy<NodeLogic> lazyNodeLogic)
            :base(repository)
        {
            this.auditProcessLogic = auditProcessLogic;
            this.auditProcessStepLogic = this;
            this.nodePermissionSetAuditProcessStepLogic = nodePermissionSetAuditProcessStepLogic;
            this.nodePermissionSetLogic = nodePermissionSetLogic;
            this.lazyNodeLogic = lazyNodeLogic;
        }

        /// <summary>
        /// 读取审核状态对应的显示文本
        /// </summary>
        /// <param name="auditProcessId"></param>
        /// <param name="status"></param>
        /// <param name="auditProcessStepStatus"></param>
        /// <param name="isNotApprove"></param>
        /// <returns></returns>
        public string GetAuditProcessStepStatusDisplayText(int auditProcessId ,Status status ,int auditProcessStepStatus , bool isNotApprove)
        {
            //读取审核流程的步骤
            var query = GetMany(x => x.AuditProcessId == auditProcessId);
            // The enum display name is returned in three cases: status is Approve, status is
            // ApproveWait, or status is the default value with auditProcessStepStatus at 0 and
            // isNotApprove false. Every other case looks up a step by its status value.
            if (!((status != default(Status) || auditProcessStepStatus != 0 || isNotApprove) && status != Status.ApproveWait) || status == Status.Approve)
            {
                var type = status.GetType();
                return type.GetDisplayName(status.ToString());
            }
            foreach (var item in query)
            {
                // Matches on the step status value, not the step id, and the first matching step
                // of the process wins.
                if (item.AuditProcessStepStatus == auditProcessStepStatus)
                {
                    // For a step named S, isNotApprove gives S followed by NotPass; otherwise it
                    // gives Wait followed by S.
                    return isNotApprove ? item.AuditProcessStepName + NotPass : Wait + item.AuditProcessStepName;
                }
            }
            // Null when no step of this process has the given status value.
            return null;
        }

        /// <summary>
        /// 读取节点权限组的所有审核流程的步骤状态
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        public List<int> GetAuditProcessStepStatus(int nodeId)
        {
            //栏目的 节点权限组
            var nodePermissionSetIds = nodePermissionSetLogic.GetNodePermissionSetIds(nodeId);
            //栏目绑定的 审核流程 编号
            var auditProcessIds = lazyNodeLogic.Value.GetEntity(c => c.NodeId == nodeId)?.AuditProcessId;
            //流程的全部步骤
            var auditProcessStepIds = auditProcessStepLogic.GetAll().Where(c => auditProcessIds == c.AuditProcessId).Select(c => c.AuditProcessStepId).ToList();
            //栏目的所有节点权限组 绑定的审核流程中的步骤编号
            var auditProcessStepId = nodePermissionSetAuditProcessStepLogic.GetAll().Where(c => nodePermissionSetIds.Contains(c.NodePermissionSetId) && auditProcessStepIds.Contains(c.AuditProcessStepId)).Select(c => c.AuditProcessStepId)?.ToList();
            //判断该审核流程绑定的步骤编号

            if (auditProcessStepId.Any())
            {
                //步骤状态
                return auditProcessStepLogic.GetAll().Where(c => auditProcessStepId.Contains(c.AuditProcessStepId)).Select(c => c.AuditProcessStepStatus)?.ToList();
            }
            // Null rather than an empty list when the node's permission sets are bound to none of
            // the process's steps.
            return null;
        }

        /// <summary>
        /// 是否具有最后通过审核的用户
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        public bool HasLastApprovePermission(int nodeId)
        {
            //栏目的 节点权限组
            var nodePermissionSetIds = nodePermissionSetLogic.GetNodePermissionSetIds(nodeId);
            //栏目绑定的 审核流程 编号
            var auditProcessId = lazyNodeLogic.Value.GetEntity(c => c.NodeId == nodeId)?.AuditProcessId;
            // The id is null when no node matches nodeId, and the method then answers false.
            if (auditProcessId != null)
            {
                //审核流程的 审核流程级别
                var auditProcessLevel = auditProcessLogic.GetEntity(c => c.AuditProcessId == auditProcessId).AuditProcessLevel;

                //例：
                //发布流程级别(1)
                //等待1审(-1)
                //等待2审(-2)
                //拒绝(-5)
                //发布(0)

                // 计算公式 （最低的预先设定的审核流程 + 1 == 审核流程级别）
                // 审核流程级别(1)  + 1 == -1 等待1审

                //有审核流程级别(1)之后 后的步骤 拿出来 比较
                //如果存在当前栏目 的审核流程 级别+1 等于 审核流程级别 代表该流程上是最高级审核

                //流程的全部步骤
                var auditProcessStepIds = auditProcessStepLogic.GetAll().Where(c => c.AuditProcessId == auditProcessId).Select(c => c.AuditProcessStepId).ToList();
                //栏目的所有节点权限组 绑定的审核流程中的步骤编号
                var auditProcessStepId = nodePermissionSetAuditProcessStepLogic.GetAll().Where(c => nodePermissionSetIds.Contains(c.NodePermissionSetId) && auditProcessStepIds.Contains(c.AuditProcessStepId)).Select(c => c.AuditProcessStepId)?.ToList();

                // Guards the Max below, which throws on an empty int sequence.
                if (auditProcessStepId.Any())
                {
                    // The highest status among the steps bound to the node's permission sets, plus
                    // one. With bound statuses -2 and -1, the maximum is -1 and the result is 0.
                    var auditProcessStepStatus = auditProcessStepLogic.GetAll().Where(c => auditProcessStepId.Contains(c.AuditProcessStepId)).Select(c => c.AuditProcessStepStatus).Max() + 1;

                    // True only when that value equals the process level, so in the example above
                    // only a process whose level is 0 passes.
                    if (auditProcessLevel == auditProcessStepStatus)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

    }
}
