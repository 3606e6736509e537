/*
 * Manages node-level permissions and audit bookkeeping for content nodes in the current site.
 * Permission sets are granted to one node or to its whole subtree. The nodes the current
 * administrator may manage come either from every site node or from their own permission-set
 * relations. Saving content records one audit entry whose step is derived from the content status
 * and the node's audit process, after deleting the entries it supersedes. A separate query reports
 * the largest number of named audit steps within a node's subtree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.MediatR;
using DradeZo.Foundation.Principal;

using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 节点
    /// </summary>
    public partial class NodeLogic : CachedTreeSubordinateLogic<Node, NodeRepository>
    {
//审核步骤业务逻辑
//节点权限集关联关系业务逻辑
//节点全部权限的管理员业务逻辑
//审核流程业务逻辑

        #region Management UI

        /// <summary>
        /// 批量创建节点权限集关联关系
        /// </summary>
        /// <param name="relation">权限集关联关系模型</param>
        public void BatchCreateNodePermissionSetRelation(NodePermissionSetRelationViewModel relation)
        {
            //首先对当前节点进行赋权
            List<int> nodeIds = new List<int> { relation.NodeId };//记录权限集关联表中的节点Id的列表

            if (relation.CoverDescendantNodes)
            {
                //如果选择了覆盖子节点权限设置则找出所有后代节点的Id加入Id列表
                var nodeList = GetChildNodeList(relation.NodeId);

                if (nodeList != null && nodeList.Any())
                {
                    // GetChildNodeList includes the node itself, so its list replaces the starting
                    // list.
                    // When GetChildNodeList returns null or nothing, only the selected node
                    // receives the permission set.
                    nodeIds = nodeList.Select(c => c.NodeId).ToList();
                }
            }
            //获取要批量创建的节点权限集关系模型的集合
            List<NodePermissionSetRelation> list = nodePermissionSetRelationLogic.AppendNodePermissionSetRelation(relation, nodeIds.ToArray());
            //批量创建节点权限集关系
            nodePermissionSetRelationLogic.BatchCreate(list);
        }

        #region 判断当前管理员是否为超级管理员,如果是返回节点Id

        /// <summary>
        /// 获取当前管理员的权限节点Id列表
        /// </summary>
        /// <returns></returns>
        public int[] GetNodeIds()
        {
            // The site comes from the ambient site context, so this answers for the site currently
            // being administered.
            int siteId = SiteContext.Current.SiteId;
            return GetPermissionNodeIds(siteId);
        }

        #endregion

        /// <summary>
        /// 获取当前管理员的权限节点Id列表
        /// </summary>
        /// <returns></returns>
        public int[] GetPermissionNodeIds(int siteId)
        {
            //判断当前管理员是否拥有超级权限
            if (!SiteContext.Current.Admin.IsSuperAdmin && siteProvider.SiteAuthorize() != SiteUserIdentity.网站管理员 &&
                !nodePermissionSetAllRelationLogic.CheckNodePermissionSetAllRelation(siteId, SiteContext.Current.Admin.AdministratorInfo.AdministratorId))
            {
                // Reached only by an administrator who is not a super admin, not a site
                // administrator and holds no all-nodes relation for this site; the site's node ids
                // restrict the relations to nodes of this site.
                var siteNodeIds = GetMany(n => n.SiteId == siteId).Select(n => n.NodeId);
                //获取当前管理员不具有超级权限的节点Id列表
                var administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
                // Yields one node id per matching relation row.
                var list = nodePermissionSetRelationLogic.GetMany(t => t.AdministratorId == administratorId && siteNodeIds.Contains(t.NodeId)).Select(t => t.NodeId);
                return list.ToArray();
            }

            // Passing any one of the three privileged checks grants every node of the site.
            return GetMany(n => n.SiteId == siteId).Select(n => n.NodeId).ToArray();
        }

        #region 添加审核信息

        /// <summary>
        /// 添加审核信息
        /// </summary>
        /// <param name="model">文档模型</param>
        /// <param name="oldNodeId">文档变更之前的节点编号</param>
        /// <param name="actualIsApprove">文档修改前是否实际已经通过审核</param>
        public void AddAuditRecord<TAuditRecord>(IContent model, int oldNodeId, bool actualIsApprove)
            where TAuditRecord : class, IAuditRecord, new()
        {
            // The record is tied to the content's current node, while the deletions below use
            // oldNodeId, so for a moved document it is the history under its previous node that
            // gets pruned.
            var auditRecordModel = new TAuditRecord { NodeId = (int)model.NodeId, ContentId = model.ContentId };

            auditRecordModel.AdministratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;//添加操作的管理员

            auditRecordModel.AuditTime = DateTime.Now;

            // The audit process is found through the content's node, not through the content
            // itself.
            var auditProcessId = GetEntity(x => x.NodeId == model.NodeId).AuditProcessId;//获取审核流程Id，此审核流程Id来自节点表

            var auditProcessModel = auditProcessLogic.GetEntity(a => a.AuditProcessId == auditProcessId);

            //当审核流程不存在时
            if (auditProcessModel == null)
            {
                auditRecordModel.AuditProcessSteps = null; //修改时的审核步骤
            }
            else
            {
                // Content that is approved, waiting for approval, or was already approved before
                // this edit stores no step; only content still inside the process keeps its
                // current step status.
                if (model.IsApprove() || model.Status == Status.ApproveWait || actualIsApprove)  //当内容状态为已通过审核或者初次添加
                {
                    auditRecordModel.AuditProcessSteps = null; //审核步数
                }
                else
                {
                    auditRecordModel.AuditProcessSteps = model.AuditProcessStepStatus; //审核步数
                }
            }

            // Runs after the branch above, so a site administrator's approving save stores no step
            // even when an audit process exists.
            if (siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员 && (model.IsApprove() || model.Status == Status.ApproveWait))
            {
                //后台审核通过的文档审核记录表AuditProcessSteps被设置为null，保证后台添加内容时不显示审核记录
                auditRecordModel.AuditProcessSteps = null;
            }

            var auditRecordLogic = GetAuditRecordLogic<TAuditRecord>();

            // Without an audit process, all records for this content under its
            // previous node are removed, with or without a step.
            if (auditProcessModel == null)
            {
                //当文档的审核流程被删除时，将文档审核记录表中所有文档Id等于在本次操作中处理的文档Id、节点Id等于在本次操作中节点编号修改前的值的记录都删除
                auditRecordLogic.BatchDelete(a => a.ContentId == model.ContentId && a.NodeId == oldNodeId);
            }
            else
            {
                // The stored step is one less than the status, e.g. a step status of 3 is recorded
                // as step 2.
                if (auditRecordModel.AuditProcessSteps != null) //文档移动或修改之后审核状态未通过
                {
                    auditRecordModel.AuditProcessSteps = auditRecordModel.AuditProcessSteps - 1;//在审核记录表中更改AuditProcessSteps字段的值
                }

                if (auditRecordModel.AuditProcessSteps != null) //文档审核状态未通过的,审核步骤改变时 审核流程未删除
                {
                    //将这个文档的所有审核信息值都要大于当前值的审核记录信息删除
                    var currentStep = auditRecordModel.AuditProcessSteps;
                    // Example: if this content has records at steps 1, 2, 3 and null under
                    // oldNodeId and currentStep is 2, the records at 2, 3 and null are deleted and
                    // step 1 stays. The new step-2 record is then added below. When a process
                    // exists but the step is null, nothing is deleted.
                    auditRecordLogic.BatchDelete(a => (a.AuditProcessSteps >= currentStep || a.AuditProcessSteps == null) && a.ContentId == model.ContentId && a.NodeId == oldNodeId);
                }
            }

            // Added after the deletions, so the new record can never be removed by them.
            auditRecordLogic.Add(auditRecordModel);

            // The cache is cleared after the writes so that cached audit records do not lag behind
            // them.
            auditRecordLogic.ClearCache();
        }

        #endregion

        #region 返回当前模块梯子中最大的级数

        /// <summary>
        /// 返回当前模块梯子中最大的级数
        /// </summary>
        /// <returns>当前模块梯子中最大的级数</returns>
        public int GetAllNodesMaxSteps(int nodeId)
        {
            var node = Repository.DbContext.Nodes;
            var auditProcessStep = Repository.DbContext.AuditProcessSteps;

            List<int> nodeChildrenList = new List<int>();
            // A node id of 0 means every node of the current site.
            if (nodeId == 0)
            {
                nodeChildrenList = GetMany(x => x.SiteId == SiteContext.Current.SiteId).Select(a => a.NodeId).ToList();
            }
            else
            {
                var nodeModel = GetEntity(nodeId);
                // Descendants are found by nested-set bounds, as nodes lying strictly inside this
                // node's Left and Right. The node itself is added afterwards.
                nodeChildrenList = (GetMany(model => model.Left > nodeModel.Left && model.Right < nodeModel.Right && model.SiteId == SiteContext.Current.SiteId)).Select(a => a.NodeId).ToList();
                nodeChildrenList.Add(nodeId);
            }

            var maxStepCount = 0;

            if (nodeChildrenList.Count > 0)
            {
                //由于实体类不能实现关系绑定，并且grade等别的服务调用的地方不能修改，所以只能用动态映射匿名对象
                var list = (from a in GetAll().ToList()
                            join b in auditProcessStepLogic.GetAll().ToList() on a.AuditProcessId equals b.AuditProcessId into bb
                            select new { a, bb }).
                                SelectMany(a => a.bb, (a, b2) => new { a, b2 }).
                                Where(a => nodeChildrenList.Contains(a.a.a.NodeId) && a.a.a.SiteId == SiteContext.Current.SiteId).
                                Select(a => new { a.a.a.NodeId, a.b2 }).
                                GroupBy(x => x.NodeId, a => a.b2).ToList();
                // The group join followed by SelectMany drops nodes whose process has no steps, so
                // only nodes with steps form groups. Each group counts its steps that have a
                // non-null name, and the largest count wins: counts of 3 and 2 give 3, and no
                // groups at all give 0.
                maxStepCount = list.Select(o => o.Sum(p => p != null && p.AuditProcessStepName != null ? 1 : 0)).DefaultIfEmpty(0).Max();
            }

            return maxStepCount;
        }

        #endregion

        #endregion
    }
}
