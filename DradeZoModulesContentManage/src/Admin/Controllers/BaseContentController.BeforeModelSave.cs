/*
 * Runs the admin-side steps around saving content and builds the pages users are sent back to
 * afterwards. BeforeModelSave applies field permissions and queues full-text index update or
 * delete instructions for existing content, depending on whether it is approved. It then fills in
 * defaults for the keyword, publish time, publication form and secret-matters fields.
 * BeforeChangeNode recalculates Status and AuditProcessStepStatus when content moves to another
 * node, using the caller's role, the target node's audit permissions and its audit steps, and can
 * delete audit records. It also resets custom fields when the two nodes use different molds.
 * GenerateUrlToManage picks a return address from request parameters, and CreateSuccessMessage
 * uses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 管理后台审批内容控制器的基类。
    /// TModel是相应的实体类型。TLogic是实体相应的逻辑。
    /// THistory是历史记录的类型。THistoryLogic是历史记录逻辑的类型。
    /// </summary>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : global::DradeZo.Foundation.History.BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 模型保存前触发
        /// </summary>
        /// <param name="model">主模型</param>
        protected override void BeforeModelSave(TModel model)
        {
            // The base hook runs before the content-specific handling below.
            base.BeforeModelSave(model);

            // Field permissions and indexing apply only to content attached to a node. Content
            // without a NodeId skips them but still receives the defaults below.
            if (model.NodeId != null)
            {
                FilterModelByFieldPermission(model);//权限控制
                //更新时添加索引
                if (model.ContentId > 0)
                {
                    //审核通过发布时添加索引，未审核通过则删除索引
                    if (model.IsApprove())
                    {
                        // ContentId > 0 means the content already exists, so new content queues no
                        // instruction here. Approved content is added to or refreshed in the index
                        // under the logic's provider name.
                        indexInstructionProvider.AddUpdateInstruction(Logic.GetIndexContentProviderName(), model.ContentId);
                    }
                    else
                    {
                        // Any status other than approved removes the index entry, so content sent
                        // back into audit drops out of search.
                        indexInstructionProvider.AddDeleteInstruction(Logic.GetIndexContentProviderName(), model.ContentId);
                    }
                }
            }

            //关键字去掉空字符
            if (!string.IsNullOrEmpty(model.Keyword))
                model.Keyword = model.Keyword.Replace(" ", string.Empty);

            //默认发布时间
            if (model.PublishTime == default)
            {
                // default(DateTime) means the field was never set, so local server time is used.
                model.PublishTime = DateTime.Now;
            }

            //默认发布形式
            if (string.IsNullOrEmpty(model.PublicationForm)) {
                // The default is written only when the field is null or empty, so a chosen value
                // is kept.
                model.PublicationForm = "互联网公开";
            }

            //默认涉密事项
            if (string.IsNullOrEmpty(model.SecretMatters)) {
                // The default is written only when the field is null or empty.
                model.SecretMatters = "不涉及";
            }

        }

        /// <summary>
        /// 新建时模型保存前触发
        /// </summary>
        /// <param name="model"></param>
        protected virtual void BeforeModelCreateSave(TModel model)
        {
        }

        /// <summary>
        /// 所属的节点发生变更时触发
        /// </summary>
        /// <param name="model">主模型</param>
        /// <param name="newNode">新的节点</param>
        /// <param name="includeRecord">是否操作审核记录 默认为true</param>
        protected void BeforeChangeNode(TModel model, Node newNode, bool includeRecord = true)
        {
            // Status handling runs only for content that is not bound to another content
            // (ActualContentId null) and whose node is missing or differs from the target. For
            // example, NodeId 5 moving to node 5 skips straight to the mold check.
            if (model.ActualContentId == null && (!model.NodeId.HasValue || model.NodeId != newNode.NodeId))//如果栏目被改变，保存时删除其它的审核记录
            {
                //超级管理员/站长，修改后状态为审核中或待审核 审核状态不改变，未通过信息需要删除流程记录
                if (SiteContext.Current.Admin.IsSuperAdmin || siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员)
                {
                    // Super admins and site managers keep the current status. For approved or
                    // approve-wait content, only audit records belonging to other nodes are
                    // removed; any other status is left as it is.
                    if (model.IsApprove() || model.Status == Status.ApproveWait)
                    {
                        if (includeRecord)
                        {
                            Logic.DeleteOtherAuditRecord(model, newNode.NodeId, model.NodeId);
                        }
                    }
                }
                else
                {
                    //栏目没有终审权限，则修改后状态为待审核
                    var auditPermission = contentNodeLogic.GetAuditPermission(newNode.NodeId);//是否存在栏目的审核权限
                    // There are two separate checks: permission to audit in the node, and
                    // permission for the final approval step. Either one lets content keep its
                    // progress in a node that has a process.
                    var lastApprovePermission = auditProcessStepLogic.HasLastApprovePermission(newNode.NodeId);//是否存在最终审核流程权限
                    // This stays null when the content had no node yet. The branch at 142 treats
                    // that as content new to any process.
                    List<int> oldNodeAuditStatus = null;
                    if (model.NodeId != null)
                        oldNodeAuditStatus = auditProcessStepLogic.GetAuditProcessStepStatus(model.NodeId.Value);//原栏目审核流程
                    // The audit step values of the target node; Max() gives its last step.
                    var nodeAuditStatus = auditProcessStepLogic.GetAuditProcessStepStatus(newNode.NodeId);//栏目审核流程

                    //原栏目发布/审核中状态并且审核步骤已处于最后步骤
                    var nodeHigherAuditStep = false;//主不允许审核
                    // Pending content always counts as not yet past the old process. Audit content
                    // counts as not past it when its step is below the old last step + 1. For
                    // example, old steps [1,2,3]: step 3 gives true and step 4 gives false.
                    if (model.Status == Status.PendingAudit)
                    {
                        nodeHigherAuditStep = true;
                    }
                    else if (model.Status == Status.Audit)
                    {
                        // With no old node, Audit content keeps the flag false.
                        if (oldNodeAuditStatus != null)
                            nodeHigherAuditStep = model.AuditProcessStepStatus < oldNodeAuditStatus.Max() + 1;//原栏目处于审核通过或已发布状态，并且审核步骤已处于最后步骤
                    }
                    // The target node has an audit process.
                    if (newNode.AuditProcess != null)
                    {
                        // This branch needs a permission and a non-empty step list. Otherwise the
                        // else branch restarts the audit from the pending state.
                        if ((lastApprovePermission || auditPermission) && nodeAuditStatus != null && nodeAuditStatus.Any())
                        {
                            // With target steps [1,2,3], steps up to 4 stay in this branch. Step 5
                            // falls to the else branch and is set to 4.
                            if (model.AuditProcessStepStatus <= nodeAuditStatus.Max() + 1)
                            {
                                if (nodeHigherAuditStep)//主不允许审核
                                {
                                    // Audit content that is not yet past the old process is placed
                                    // on the target node's last step, for example 3.
                                    if (model.Status != Status.PendingAudit)
                                    {
                                        //模型状态为，已发布/审核中[最后审核权限]
                                        model.AuditProcessStepStatus = nodeAuditStatus.Max();
                                    }
                                    // When the content had no previous node, pending content is
                                    // also placed on the target's last step.
                                    if (oldNodeAuditStatus == null)
                                    {
                                        //模型状态为，待审核   [1、有终审权限  2、最后审核流程后的流程有权限]
                                        model.AuditProcessStepStatus = nodeAuditStatus.Max();
                                    }
                                }
                                else
                                {
                                    // Audit content already past the old process goes one beyond
                                    // the target's last step, for example 4 for [1,2,3].
                                    if (model.Status == Status.Audit)
                                    {
                                        //模型状态为审核中[是审核权限]
                                        model.AuditProcessStepStatus = nodeAuditStatus.Max() + 1;
                                    }
                                    else if (model.Status == Status.Approve || model.Status == Status.ApproveWait)
                                    {
                                        //模型状态为审核通过[有权限]--如果栏目被改变，保存时删除其它的审核记录
                                        if (lastApprovePermission)
                                        {
                                            //有终审权限
                                            model.AuditProcessStepStatus = 0;
                                        }
                                        else
                                        {
                                            //没有终审权限
                                            model.Status = Status.Audit;
                                            // Without final-approval permission, approved content
                                            // drops back to Audit, one step beyond the last.
                                            model.AuditProcessStepStatus = nodeAuditStatus.Max() + 1;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                //超出审核流程
                                model.AuditProcessStepStatus = nodeAuditStatus.Max() + 1;
                            }

                            // Every outcome of the permitted branch clears all audit records when
                            // includeRecord is true.
                            if (includeRecord)
                            {
                                //删除所有审核记录
                                Logic.DeleteAllAuditRecord(model, model.NodeId);
                            }
                        }
                        else
                        {
                            // The audit restarts: the status becomes pending, the step becomes 0
                            // and the rejection flag is cleared.
                            model.Status = Status.PendingAudit; //待审核
                            model.AuditProcessStepStatus = 0;
                            model.IsNotApprove = false;
                            if (includeRecord)
                            {
                                //删除所有审核记录
                                Logic.DeleteAllAuditRecord(model, model.NodeId);
                            }
                        }
                    }
                    else
                    {
                        // The target node has no audit process.
                        if (auditPermission)
                        {
                            // Content that was pending or not past the old process returns to
                            // pending.
                            if (nodeHigherAuditStep)//主不允许审核
                            {
                                model.Status = Status.PendingAudit; //待审核
                                if (includeRecord)
                                {
                                    //删除所有审核记录
                                    Logic.DeleteAllAuditRecord(model, model.NodeId);
                                }
                            }
                            else if (model.Status == Status.Approve || model.Status == Status.ApproveWait)
                            {
                                //模型状态为审核通过  ---  栏目被改变，保存时删除其它的审核记录
                                if (includeRecord)
                                {
                                    // Approved content keeps its status, and only audit records of
                                    // other nodes are removed.
                                    Logic.DeleteOtherAuditRecord(model, newNode.NodeId, model.NodeId);
                                }
                            }
                            else if (model.Status == Status.Audit && !nodeHigherAuditStep)
                            {
                                //模型状态为审核中 && 审核步骤小于最终步骤
                                model.Status = Status.ApproveWait;//模型状态为审核通过
                            }
                        }
                        else
                        {
                            // Without audit permission in the target node, the content always
                            // returns to pending.
                            model.Status = Status.PendingAudit; //待审核
                            if (includeRecord)
                            {
                                //删除所有审核记录
                                Logic.DeleteAllAuditRecord(model, model.NodeId);
                            }
                        }

                        // Every case without a process ends at step 0 with the rejection flag
                        // cleared.
                        model.AuditProcessStepStatus = 0;//审核步骤
                        model.IsNotApprove = false;
                    }

                }
            }

            // This method never reassigns NodeId, so it still points to the old node here. This
            // check runs on every call, including for admins and when the node is unchanged.
            var oldNode = model.NodeId.HasValue ? contentNodeLogic.GetEntity(model.NodeId.Value) : null;
            if (oldNode?.MoldId != null && newNode?.MoldId != null)
            {
                //内容属于不同模型，则清空自定义字段内容
                if (oldNode.MoldId != newNode.MoldId)
                {
                    // Different molds define different custom fields, so the stored extension XML
                    // is reset to an empty root element. It happens only when both nodes have a
                    // mold.
                    model.ExtendContent = "<ExtendContent />";
                }
            }
        }

        /// <summary>
        /// 生成跳转到对应内容的管理页面地址
        /// </summary>
        /// <param name="moldId">模型Id</param>
        /// <param name="nodeId">节点Id</param>
        /// <returns></returns>
        protected string GenerateUrlToManage(int moldId = 1, int nodeId = 0)
        {
            // The return address depends on the page source, the change-node flag and the status
            // query parameters.
            var pageSourceType = Request.Get("pagesourcetype");//页面的来源
            var destinationId = SuperordinateId;
            var isChangeNode = Request.Get("isChangeNode");//是否编辑栏目
            // After a node change, the user is returned to the node the content now belongs to
            // instead of the current superordinate node.
            if (!string.IsNullOrEmpty(isChangeNode) && (Convert.ToBoolean(isChangeNode) && nodeId > 0))
            {
                //修改信息所属目录，则跳转到所修改信息所属的目录
                destinationId = nodeId;
            }

            var siteId = SiteContext.Current.SiteId;//站点Id
            // The default is mold content management for the current site.
            var urlToManage = Url.AdminAction("managemoldcontent", new { moldId, siteId, pageSourceType });//目的地址
            var status = Request.Get("status");//模型状态
            // The comparison is against the lowercased enum name, so the parameter must be
            // lowercase.
            if (pageSourceType == PageSourceType.MyWorkbench.ToString().ToLower())
            {
                // The workbench address can still be replaced by the node branch below when
                // SuperordinateId is not 0, because the next check is a separate if.
                urlToManage = Url.AdminAction("ManageMywork", new { moldId, pageSourceType });//我的工作台的返回地址
            }
            if (pageSourceType == PageSourceType.ContentManageMold.ToString().ToLower())
            {
                // This rebuilds the same address as the default.
                urlToManage = Url.AdminAction("managemoldcontent", new { moldId, siteId, pageSourceType });//管理页面的返回地址
            }
            else if (SuperordinateId != 0)
            {
                // The superordinate node is loaded so its mold decides which page to return to.
                var currentNode = contentNodeLogic.GetEntity(x => x.NodeId == SuperordinateId);
                if (currentNode.MoldId.HasValue)
                {
                    // Nodes bound to a mold return to the per-node Manage page, using the
                    // destination id, which can be the new node.
                    urlToManage = Url.AdminAction("Manage", new { id = destinationId, moldId, pageSourceType, isChangeNode });//返回地址
                }
                else
                {
                    // Nodes without a mold return to the mold-level page, filtered by the
                    // superordinate node.
                    urlToManage = Url.AdminAction("managemoldcontent", new { moldId, siteId, pageSourceType, nodeId = SuperordinateId });//返回地址
                }
            }

            // A notapprove status overrides every earlier choice and returns to the rejected list.
            if (status?.ToLower() == "notapprove")
            {
                urlToManage = Url.AdminAction("managestatuslist", new { moldId, status = Status.NotApprove, pageSourceType });//退稿页面的返回地址
            }

            // Only the last matching rule above decides the result.
            return urlToManage;
        }

        /// <summary>
        /// 取得Model的显示名称。
        /// </summary>
        protected string GetModelDisplayName(TModel model)
        {
            // Content without a node is shown as the data center rather than as a node mold.
            if (!model.NodeId.HasValue)
                return "数据中心";

            // The display name comes from the mold of the node the content belongs to.
            return contentNodeLogic.GetNodeMoldName(model.NodeId.Value);
        }

        /// <summary>
        /// 取得Model的显示名称。
        /// </summary>
        protected override string GetModelDisplayName()
        {
            // The superordinate id is used as the node whose mold name is shown.
            return contentNodeLogic.GetNodeMoldName(SuperordinateId);
        }

        /// <summary>
        /// 创建成功后的提示
        /// </summary>
        /// <param name="model">主模型</param>
        /// <returns></returns>
        [NotSiteConstraintDataPurview]
        protected override ActionResult CreateSuccessMessage(TModel model)
        {
            // This requires both NodeId and the node's MoldId to have values; Nullable.Value
            // throws InvalidOperationException otherwise.
            var node = contentNodeLogic.GetEntity(model.NodeId.Value);
            var contentMold = ContentMoldLogic.GetEntity(node.MoldId.Value);
            // Content visible on the front end returns to the status list for its mold. Other
            // content uses the normal address with nodeId 0, so no change-node redirect applies.
            if (Logic.DisplayOnFront(model))
                return SuccessMessage("创建" + contentMold.MoldName + "成功！", Url.AdminAction("ManageStatusList", new { model.Status, Id = node.MoldId.Value }));
            return SuccessMessage("创建" + contentMold.MoldName + "成功！", GenerateUrlToManage(node.MoldId.Value, 0));
        }

    }
}
