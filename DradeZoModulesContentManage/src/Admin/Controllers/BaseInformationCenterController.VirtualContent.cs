/*
 * Part of the generic information-center admin controller: it copies content into virtual nodes
 * and prepares data for admin views. The audit-step helper loads the current site's audit process
 * steps, joins each step to its process and hands the result to the view as JSON in ViewBag. After
 * content is saved, SendVirtualContent creates, updates or deletes copies of that content in its
 * virtual nodes. It checks edit, audit and delete permissions per node and queues full-text index
 * instructions, using ModifyVirtualContent to refresh existing copies. ConvertModelToViewModel
 * maps a content entity onto the view model, resolving its node and dispatch department.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public partial class BaseInformationCenterController<TModel, TViewModel, TLogic> : AdminController<TModel, TLogic>
        where TModel : class, IContent, new()
        where TViewModel : class, IInformationCenter, new()
        where TLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        /// 将审核流程步骤信息注入后台。
        /// </summary>
        private void InjectAuditProcessStepDataToManage()
        {
            // Three queries run in turn: the processes of the current site, the steps under them,
            // then the processes again, limited to those that have steps. A process without steps
            // therefore never appears in the output.
            var auditProcessIds = auditProcessLogic.GetMany(x => x.SiteId == SiteContext.Current.SiteId).Select(x => x.AuditProcessId);
            List<AuditProcessStep> auditProcessStepList = auditProcessStepLogic.GetMany(x => auditProcessIds.Contains(x.AuditProcessId)).ToList();
            List<int> auditProcessIdList = auditProcessStepList.Select(x => x.AuditProcessId).ToList();
            var auditProcessList = auditProcessLogic.GetMany(x => auditProcessIdList.Contains(x.AuditProcessId)).ToList();


            var list = new List<object>();
            foreach (var item in auditProcessStepList)
            {
                // Each step is flattened together with its owning process's level and step-audit
                // flag, so the view reads both from one object per step.
                var auditProcess = auditProcessList.Where(x => x.AuditProcessId == item.AuditProcessId).FirstOrDefault();
                var stepItem = new
                {
                    AuditProcessStepId = item.AuditProcessStepId,
                    AuditProcessId = item.AuditProcessId,
                    AuditProcessStepName = item.AuditProcessStepName,
                    AuditProcessStepStatus = item.AuditProcessStepStatus,
                    AuditProcessLevel = auditProcess.AuditProcessLevel,
                    IsStepAudit = auditProcess.IsStepAudit
                };
                list.Add(stepItem);
            }
            // The view reads this string from ViewBag.auditProcessStepListJson; an empty step list
            // serializes to [].
            string json = JsonConvert.SerializeObject(list);
            ViewBag.auditProcessStepListJson = json;
        }

        /// <summary>
        /// 下发模型到虚拟栏目。
        /// </summary>
        private void SendVirtualContent(TModel model)
        {
            //查询节点ID获取关联的虚拟栏目。
            NodeLogic contentNodeLogic = nodeLogic;
            // Explicit ids on the submitted model take precedence; the stored virtual node ids are
            // used only when that list is null or empty. Nothing happens if both are empty.
            List<int> virtualNodeIds = model.VirtualNodeIds?.Count > 0 ? model.VirtualNodeIds : Logic.GetVirtualNodeId(model.ContentId);
            if (virtualNodeIds != null && virtualNodeIds.Count > 0)
            {
                // The real content id is captured first because the same model instance is then
                // retargeted to each new virtual node and passed to Logic.Add. Each copy points
                // back to this id through ActualContentId.
                int contentDataId = model.ContentId;
                //虚拟栏目有该内容的信息
                List<TModel> virtualContentList = Logic.GetVirtualContent(model.ContentId);

                // Ids of every existing copy. The status-driven deletes below remove all of them
                // at once and return, which skips the remaining nodes and both later passes.
                List<int> virtualContentIdList = virtualContentList.Select(c => c.ContentId).ToList();

                foreach (int nodeId in virtualNodeIds)
                {
                    // Nodes the user cannot edit are skipped entirely: no copy is created or
                    // updated there.
                    if (!contentNodeLogic.GetEditPermission(nodeId))
                        continue;//当前没有对虚拟栏目的编辑权限。
                    bool auditPermissions = contentNodeLogic.GetAuditPermission(nodeId);

                    // A node gets a new copy only when none of the existing copies is already in
                    // it; otherwise the existing copy is updated.
                    if (!virtualContentList.Any()
                        || virtualContentList.All(c => c.NodeId != nodeId))//虚拟栏目无数据，增加数据
                    {
                        #region 增加虚拟栏目数据内容

                        model.ActualContentId = contentDataId;//设置真实内容ID
                        model.NodeId = nodeId;//设置栏目ID
                        model.Hits = 0;
                        model.AuditProcessStepStatus = 0;
                        model.CreateTime = DateTime.Now;

                        // Users without audit permission on the target node cannot publish there
                        // directly, so an approved or approve-wait copy is downgraded to
                        // PendingAudit before it is saved.
                        if (!auditPermissions && (model.IsApprove() || model.Status == Status.ApproveWait))
                            model.Status = Status.PendingAudit;//如果当前用户没有审核权限发布则使用待审核状态
                        Logic.Add(model);

                        #region 索引
                        // The condition reduces to: status is Audit, or the content is approved,
                        // or status is ApproveWait. Only then is an audit record written and an
                        // index instruction queued. Example: an approved model added by a user
                        // with audit permission keeps its status, gets an audit record and gets an
                        // update instruction. Any other qualifying status queues a delete
                        // instruction instead, keeping the copy out of search.
                        if (!(model.Status != Status.Audit && !model.IsApprove()) || model.Status == Status.ApproveWait)
                        {
                            Logic.AddAuditRecord(model, model.NodeId, false);
                            if (model.IsApprove())
                            {
                                indexInstructionProvider.AddUpdateInstruction(Logic.GetIndexContentProviderName(), model.ContentId);
                            }
                            else
                            {
                                indexInstructionProvider.AddDeleteInstruction(Logic.GetIndexContentProviderName(), model.ContentId);
                            }
                        }
                        #endregion

                        Logic.UpdateContentRouteUrl(model);
                        #endregion

                    }
                    else//有，则修改
                    {
                        // This is the existing copy for this node; the branch condition guarantees
                        // that one is in the list.
                        TModel virtualModel = virtualContentList.First(c => c.NodeId == nodeId);
                        if (virtualModel != null)
                        {
                            #region 修改虚拟内容栏目
                            // Only with audit permission does the real content's status drive the
                            // copy. Status 0 or Audit sets the copy back to PendingAudit, while
                            // NotApprove or an archived original removes every copy.
                            if (auditPermissions)
                            {
                                if ((model.Status == 0) || (model.Status == Status.Audit))//待审核
                                {
                                    virtualModel.Status = Status.PendingAudit;
                                }
                                else if (model.Status == Status.NotApprove || model.Archived == true)//实际内容设为未审核或者实际内容已归档。
                                {
                                    Logic.BatchDelete(virtualContentIdList);
                                    return;
                                }
                            }
                            // A deleted original removes all copies, whatever the user's audit
                            // permission.
                            if (model.Status == Status.Deleted)//实际栏目删除内容。
                            {
                                Logic.BatchDelete(virtualContentIdList);
                                return;
                            }



                            // Apart from any status set above, only the fields copied by
                            // ModifyVirtualContent are refreshed on the existing copy.
                            ModifyVirtualContent(virtualModel, model);
                            Logic.Modify(virtualModel);
                            #endregion
                        }
                    }
                }

                //处理真实栏目未审核通过，发布内容后再次编辑的情况。
                foreach (var listedContent in virtualContentList)
                {
                    // This second pass works over the list loaded before the loop, and entries
                    // without an ActualContentId are the real node's own record. If the user lacks
                    // audit permission there and the record is approved or approve-wait, it is set
                    // back to PendingAudit and saved with the refreshed fields.
                    if (listedContent.ActualContentId == null)//实际栏目的内容。
                    {
                        if (!contentNodeLogic.GetAuditPermission(listedContent.NodeId.Value) && (listedContent.IsApprove() || listedContent.Status == Status.ApproveWait))
                        {
                            listedContent.Status = Status.PendingAudit;
                            ModifyVirtualContent(listedContent, model);
                            Logic.Modify(listedContent);
                        }
                    }
                }

                // Because && binds tighter than ||, an entry is selected when the model has no
                // VirtualNodeIds (then every listed entry qualifies). It is also selected when its
                // node id is positive and absent from that list. Either way the user must have
                // delete permission in that node. Example: VirtualNodeIds [5, 7] with listed nodes
                // 5 and 9 selects only the node-9 entry.
                var virtualContensToDelete = virtualContentList?.Where(c => (model.VirtualNodeIds == null || c.NodeId > 0 && model.VirtualNodeIds.Contains(c.NodeId ?? 0) != true) && contentNodeLogic.GetDeletePermission(c.NodeId.Value)).ToList();

                if (virtualContensToDelete.Any())
                {
                    var delIds = virtualContensToDelete.Select(c => c.ContentId);
                    // Deletes by a predicate over the collected ids, rather than with the id list
                    // used by the earlier deletes.
                    Logic.BatchDelete(c => delIds.Contains(c.ContentId));
                }
            }
        }


        /// <summary>
        /// 修改虚拟栏目内容  
        /// </summary>
        /// <param name="virtualModel">虚拟栏目内容模型</param>
        /// <param name="actualModel">实际栏目内容</param>
        private void ModifyVirtualContent(TModel virtualModel, TModel actualModel)
        {
            // Only these four descriptive fields reach a copy; the copy's title, status, node and
            // all other fields stay as they were.
            virtualModel.Keyword = actualModel.Keyword; // 关键词
            virtualModel.Intro = actualModel.Intro;// 简介
            virtualModel.DepartmentId = actualModel.DepartmentId;//联系处室
            virtualModel.LinkUrl = actualModel.LinkUrl;//链接地址
        }

        /// <summary>
        /// Builds the view model by copying the entity field by field; the entity itself is also
        /// kept as ContentData.
        /// </summary>
        private TViewModel ConvertModelToViewModel(TModel model)
        {
            var viewModel = new TViewModel();
            viewModel.ContentId = model.ContentId;
            viewModel.BelongSiteId = model.BelongSiteId;
            viewModel.Title = model.Title;
            viewModel.TitleColor = model.TitleColor;
            viewModel.TitleFontStyle = model.TitleFontStyle;
            // Requires NodeId to have a value; the node entity is loaded so the view can show it.
            viewModel.Node = nodeLogic.GetEntity(n => n.NodeId == model.NodeId.Value);
            // A null DepartmentId gives an empty name; otherwise the dispatch department is looked
            // up and its name is used.
            viewModel.DispatchDepartment = model.DepartmentId == null ? string.Empty : dispatchDepartmentLogic.GetEntity(n => n.DepartmentId == model.DepartmentId.Value).DepartmentName;
            viewModel.Status = model.Status;
            viewModel.PublishTime = model.PublishTime;
            viewModel.SourceId = model.SourceId;
            viewModel.ContentData = model;
            viewModel.Inputter = model.Inputter;
            viewModel.Archived = model.Archived;
            viewModel.LinkUrl = model.LinkUrl;
            viewModel.ActualContentId = model.ActualContentId;
            viewModel.PhotoQuantity = model.PhotoQuantity;
            viewModel.MultimediaQuantity = model.MultimediaQuantity;
            viewModel.WordQuantity = model.WordQuantity;
            viewModel.FeaturedImage = model.FeaturedImage;
            viewModel.TimedPublishTime = model.TimedPublishTime;
            viewModel.Hits = model.Hits;
            viewModel.UserId = model.UserId;
            viewModel.Priority = model.Priority;
            viewModel.AuditProcessStepStatus = model.AuditProcessStepStatus;
            viewModel.PushSource = model.PushSource;
            viewModel.PushToWeibo = model.PushToWeibo;
            viewModel.RelationCount = model.RelationCount;
            viewModel.AudioQuantity = model.AudioQuantity;
            viewModel.TimedApproveWaitTime = model.TimedApproveWaitTime;
            viewModel.UserNickName = model.UserNickName;

            return viewModel;
        }
    }
}
