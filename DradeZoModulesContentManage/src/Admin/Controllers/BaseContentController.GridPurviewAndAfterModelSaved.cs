/*
 * Decides, for each row of an admin content grid, which action buttons the current administrator
 * may use, and handles follow-up work on content: saving related content for a record and its
 * virtual copies, resetting a copied record's fields, and passing audit-step data to views as
 * JSON. Grid permissions are built in two passes. Actions the administrator holds across all nodes
 * go through CreateTruePurview, and the remaining actions are checked node by node against
 * per-node grants, multi-level audit processes and audit step statuses. All methods read the
 * current site and administrator from SiteContext.Current and use the injected logic objects for
 * node, audit process and step lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Web;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;

using DradeZo.Foundation;

using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.WebGrid;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Provider;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 验证GridActionPurview
        /// </summary>
        protected override List<PageGridActionPurview> AuthorizeGridActionPurview(IEnumerable<TModel> list, ICollection<string> gridActionPurviews)
        {
            // Stays null until one of the two passes fills it, so null is returned when the
            // administrator has no all-node permissions and no actions are requested.
            List<PageGridActionPurview> rpList = null;

            #region 验证全栏目权限
            // Action names the administrator holds for every node of the current site; these need
            // no per-row check.
            var haveNodePermissions =
                nodePermissionSetAllRelationLogic.GetAdminAllNodePermission(SiteContext.Current.SiteId,
                    SiteContext.Current.Admin.AdministratorInfo.AdministratorId);
            // Only requested actions that are also all-node grants are passed on. For example,
            // requested {Edit, Delete} with all-node {Edit} passes {Edit}.
            if (haveNodePermissions.Any())
            {
                //有全栏目权限 
                rpList = CreateTruePurview(list, gridActionPurviews.Intersect(haveNodePermissions).ToList());
            }
            #endregion

            #region 验证单栏目权限
            // Requested actions not covered by all-node grants, each handled once below; this is
            // empty when every requested action is an all-node grant.
            var permissions = gridActionPurviews.Except(haveNodePermissions).Distinct();
            string msg = string.Empty;
            if (permissions.Any())
            {
                // Every row must have a NodeId here, since .Value on a null one throws.
                var nodeIds = list.Select(x => x.NodeId.Value).Distinct();
                var administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
                // Without the all-node pass, the list is seeded with an entry for the first row
                // only, holding an empty dictionary. Other rows get entries only when a per-node
                // grant adds them below, and an empty grid gives an empty list.
                if (rpList == null)
                {
                    rpList = list.Take(1).Select(x =>
                        new PageGridActionPurview
                        {
                            Id = x.ContentId,
                            PurviewDictionary = new GridActionPurviewDictionary()
                        }).ToList();
                }
                //特殊情况的处理
                foreach (var item in permissions)
                {
                    // Node ids where the administrator holds this particular action; reused below
                    // to decide whether the audit-specific edit and delete flags are computed.
                    var allowIds = nodePermissionSetRelationLogic.GetNodeIds(administratorId, item);
                    //判断是否有栏目审核权限
                    foreach (var allowId in allowIds.Intersect(nodeIds))//求交集,有权限
                    {
                        // Only rows in nodes that are both shown in the grid and granted for this
                        // action are marked true here.
                        var allowDataList = list.Where(x => x.NodeId == allowId);
                        foreach (var allowData in allowDataList)
                        {
                            var id = allowData.ContentId;
                            var addRp = rpList.FirstOrDefault(x => x.Id == id);
                            if (addRp != null)
                            {
                                // An existing key is overwritten rather than added, because Add
                                // throws on a duplicate key.
                                if (addRp.PurviewDictionary != null && addRp.PurviewDictionary.ContainsKey(item))
                                {
                                    addRp.PurviewDictionary[item] = true;
                                    continue;
                                }
                                //DIC为空或不包含类型权限
                                if (addRp.PurviewDictionary == null)
                                {
                                    addRp.PurviewDictionary = new GridActionPurviewDictionary();
                                }
                                addRp.PurviewDictionary.Add(item, true);
                                continue;
                            }

                            //没有找到对应这个ID的界面权限,生成一个新的
                            addRp = new PageGridActionPurview
                            {
                                Id = id,
                                PurviewDictionary = new GridActionPurviewDictionary()
                                {
                                    {
                                        item, true
                                    }
                                }
                            };
                            // A row with no entry yet gets a new one holding just this action,
                            // appended so later actions and the audit passes below find it by
                            // ContentId.
                            rpList.Add(addRp);
                        }
                    }
                    //判断是否有按钮权限
                    foreach (var nodeId in nodeIds)
                    {
                        // Second pass over every grid row, whether or not its node is granted:
                        // rows whose node uses an audit process with more than one level have
                        // their plain actions switched off in favour of the audit-process
                        // variants.
                        var reallyDataList = list.Where(x => x.NodeId == nodeId);
                        foreach (var reallyData in reallyDataList)
                        {
                            // The node and its audit process are fetched again for each row, even
                            // when rows share a node; a node without AuditProcessId yields no
                            // audit process and its rows are skipped.
                            var modelNode = contentNodeLogic.GetEntity(reallyData.NodeId.Value);
                            var auditProcess = modelNode.AuditProcessId == null ? null : auditProcessLogic.GetEntity(modelNode.AuditProcessId.Value);
                            if (auditProcess != null)
                            {
                                // Rows under a single-level process keep the plain Edit, Delete
                                // and Audit flags as set earlier.
                                if (auditProcess.AuditProcessLevel > 1)
                                {
                                    #region 特殊情况的处理
                                    foreach (var rp in rpList)
                                    {
                                        if (rp.Id == reallyData.ContentId)
                                        {
                                            //特殊情况的处理
                                            if (item == "AuditProcessEdit")
                                            {
                                                //editable 获取提示信息
                                                rp.PurviewDictionary["Edit"] = false;
                                                // The plain Edit flag is turned off for every such
                                                // row, but AuditProcessEdit is set only where the
                                                // node is granted this action; otherwise the row
                                                // keeps whatever value, if any, it already had.
                                                // Editable also writes a message into msg.
                                                if (allowIds.Contains(nodeId))
                                                {
                                                    rp.PurviewDictionary["AuditProcessEdit"] = Editable(reallyData.ContentId, out msg);
                                                }
                                            }
                                            if (item == "AuditProcessDelete")
                                            {
                                                //deleteable  获取提示信息
                                                rp.PurviewDictionary["Delete"] = false;
                                                if (allowIds.Contains(nodeId))
                                                {
                                                    // When AuditProcessEdit was handled earlier for this
                                                    // row, its stored value is reused; otherwise
                                                    // Editable is called here. For example, with actions
                                                    // ordered AuditProcessEdit then AuditProcessDelete,
                                                    // Deleteable receives the stored result instead of a
                                                    // second Editable call.
                                                    var auditProcessEdit = rp.PurviewDictionary.ContainsKey("AuditProcessEdit")
                                                        ? rp.PurviewDictionary["AuditProcessEdit"]
                                                        : Editable(reallyData.ContentId, out msg);
                                                    rp.PurviewDictionary["AuditProcessDelete"] = Deleteable(reallyData.ContentId, auditProcessEdit);
                                                }
                                            }
                                            if (item == "AuditProcess" || item == "AuditProcessCancel")
                                            {
                                                // For the audit actions only the plain Audit flag is
                                                // cleared here; whether AuditProcess or
                                                // AuditProcessCancel is granted is decided in the
                                                // next section.
                                                rp.PurviewDictionary["Audit"] = false;
                                            }
                                        }
                                    }
                                    #endregion
                                }
                            }
                        }
                    }
                    #region 特殊处理判断:栏目审核权限判断

                    // Audit and audit-cancel are granted per audit step status. For each status
                    // returned for a node, rows in that node under a multi-level process are
                    // checked, so a row gets the flag when any one status passes.
                    if (item == "AuditProcess" || item == "AuditProcessCancel")
                    {
                        foreach (var nodeId in nodeIds)
                        {
                            // A null result means the node has no step statuses, and its rows are
                            // left unchanged.
                            var auditProcessStepStatusList = auditProcessStepLogic.GetAuditProcessStepStatus(nodeId);
                            if (auditProcessStepStatusList != null)
                            {
                                foreach (var auditProcessStepStatus in auditProcessStepStatusList)
                                {
                                    var reallyDataList = list.Where(x => x.NodeId == nodeId);
                                    foreach (var reallyData in reallyDataList)
                                    {
                                        var modelNode = contentNodeLogic.GetEntity(reallyData.NodeId.Value);
                                        var auditProcess = modelNode.AuditProcessId == null ? null : auditProcessLogic.GetEntity(modelNode.AuditProcessId.Value);
                                        if (auditProcess != null)
                                        {
                                            if (auditProcess.AuditProcessLevel > 1)
                                            {
                                                foreach (var rp in rpList)
                                                {
                                                    if (item == "AuditProcess")
                                                    {
                                                        // The check runs once per entry in rpList, although
                                                        // only the entry whose Id matches the row is
                                                        // changed.
                                                        if (Logic.CheckAuditProcessPermission(reallyData, auditProcessStepStatus))
                                                        {
                                                            //有审核权限
                                                            if (rp.Id == reallyData.ContentId)
                                                            {
                                                                if (rp.PurviewDictionary != null && rp.PurviewDictionary.ContainsKey(item))
                                                                {
                                                                    rp.PurviewDictionary[item] = true;
                                                                    // continue moves on to the next entry in rpList, not
                                                                    // to the next row or status.
                                                                    continue;
                                                                }
                                                                //DIC为空或不包含类型权限
                                                                if (rp.PurviewDictionary == null)
                                                                {
                                                                    rp.PurviewDictionary = new GridActionPurviewDictionary();
                                                                }
                                                                rp.PurviewDictionary.Add(item, true);
                                                            }
                                                        }
                                                    }
                                                    if (item == "AuditProcessCancel")
                                                    {
                                                        // Same pattern as the audit branch above, but using
                                                        // this controller's cancel check instead of the
                                                        // logic object's.
                                                        if (CheckAuditProcessCancelPermission(reallyData, auditProcessStepStatus))
                                                        {
                                                            //有撤销审核权限
                                                            if (rp.Id == reallyData.ContentId)
                                                            {
                                                                if (rp.PurviewDictionary != null && rp.PurviewDictionary.ContainsKey(item))
                                                                {
                                                                    rp.PurviewDictionary[item] = true;
                                                                    continue;
                                                                }
                                                                //DIC为空或不包含类型权限
                                                                if (rp.PurviewDictionary == null)
                                                                {
                                                                    rp.PurviewDictionary = new GridActionPurviewDictionary();
                                                                }
                                                                rp.PurviewDictionary.Add(item, true);
                                                            }
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                    }

                                }
                            }
                        }

                    }
                    #endregion
                }
            }
            #endregion

            // Each entry maps action names to whether that button is allowed for its ContentId.
            return rpList;
        }

        protected int? GetMoldId(TModel model)
        {
            // A missing or non-positive NodeId gives null without a lookup. A node that cannot be
            // found also gives null through the null-conditional access.
            if (model.NodeId == null || model.NodeId <= 0)
            {
                return null;
            }
            return contentNodeLogic.GetEntity(model.NodeId.Value)?.MoldId;
        }

        /// <summary>
        /// Copies the four fields a virtual copy shares with its actual content; subclasses can
        /// override this to copy more.
        /// </summary>
        protected virtual void ModifyVirtualContent(TModel virtualModel, TModel actualModel)
        {
            virtualModel.Keyword = actualModel.Keyword;
            virtualModel.Intro = actualModel.Intro;
            virtualModel.DepartmentId = actualModel.DepartmentId;
            virtualModel.LinkUrl = actualModel.LinkUrl;
        }
        protected override void AfterModelSaved(TModel model)
        {
            // NodeId must be set, since .Value throws otherwise. Related content is saved first
            // for the record itself, then for each virtual copy under that copy's own node and
            // content id.
            SaveRelatedContent(model.NodeId.Value, model.ContentId, model);
            var vlist = Logic.GetVirtualList(model.ContentId);
            if (vlist != null && vlist.Any())
            {
                foreach (var virtualTModel in vlist)
                {
                    SaveRelatedContent(virtualTModel.NodeId.Value, virtualTModel.ContentId, virtualTModel);
                }
            }
            // The base handling runs only after related content for the record and its copies is
            // saved, and the video conversion request is sent last.
            base.AfterModelSaved(model);
            //开始转换
            mediaConverterProvider.RemoteConvertVideoToMp4(model);
        }

        /// <summary>
        /// Clears counters, source and sync links, push flags and submitter data so the model can
        /// be saved as a new record entered by the current administrator. Passing isChangeTime as
        /// false keeps the existing timestamps.
        /// </summary>
        protected virtual void ResetModifyParameter(TModel model, bool isChangeTime = true)
        {
            model.SourceId = 0;
            model.SourceSiteId = null;
            model.Hits = 0;
            model.Priority = 0;
            model.ArchivedTime = null;
            model.Node = null;
            model.PushToWeibo = false;
            model.IsPushed = false;
            model.IsSubmited = false;
            model.SourceType = SourceType.HomeStation;
            model.SentToTargetNodeDirectory = string.Empty;
            model.SourceNodeDirectory = string.Empty;
            model.SiteInterfaceTargetSiteId = null;
            model.SiteInterfaceTargetSiteName = string.Empty;
            model.SiteInterfaceTargetNodeId = null;
            model.SiteInterfaceTargetNodeName = string.Empty;
            model.SiteInterfaceTargetContentId = null;
            model.SiteInterfaceId = null;
            model.ExternalSiteId = null;
            model.ExternalSourceSiteId = null;
            model.ExternalSourceNodeId = null;
            model.ExternalSourceContentId = null;
            model.RelationCount = 0;
            model.Archived = false;
            model.Likes = 0;
            model.Favorites = 0;
            model.CommentCount = 0;
            model.SourceMoldType = null;
            model.TargetMoldType = null;
            // Submission time is cleared only for content that came from a user, meaning UserId
            // above zero; content with UserId 0 keeps its SubmissionTime.
            if (model.UserId > 0)
            {
                model.UserId = 0;
                model.SubmissionTime = null;
            }
            model.Inputter = SiteContext.Current.Admin.AdministratorInfo.AdministratorName;
            // A timed publish time is dropped only for content waiting for approval, and other
            // statuses keep it. The timed approve-wait time is cleared in every case.
            if (model.Status == Status.ApproveWait && model.TimedPublishTime != null)
            {
                model.TimedPublishTime = null;
            }
            model.TimedApproveWaitTime = null;
            if (isChangeTime)
            {
                // Each DateTime.Now is read separately, so the four timestamps can differ by a few
                // ticks.
                model.CreateTime = DateTime.Now;
                model.PublishTime = DateTime.Now;
                model.StatusUpdateTime = DateTime.Now;
                model.UpdateTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Sets ViewBag.auditProcessStepListJson to a JSON array of the current site's audit steps,
        /// each carrying its process level and step-audit flag.
        /// </summary>
        protected void InjectAuditProcessStepDataToManage()
        {
            try
            {
                var auditProcessIds = auditProcessLogic.GetMany(o => o.SiteId == SiteContext.Current.SiteId)
                   .Select(o => o.AuditProcessId).ToList();

                // The null-conditional guards against GetMany returning null; the list is empty
                // when the site has no audit processes.
                var auditProcessSteps = auditProcessStepLogic.GetMany(x => auditProcessIds.Contains(x.AuditProcessId))?.ToList();

                if (auditProcessSteps != null && auditProcessSteps.Any())
                {
                    var auditProcessIdList = auditProcessSteps.Select(x => x.AuditProcessId).ToList();
                    // The processes are queried again by the ids found in the steps, so each step
                    // can be joined to its process's level and IsStepAudit.
                    var auditProcessList = auditProcessLogic.GetMany(x => auditProcessIdList.Contains(x.AuditProcessId)).ToList();
                    var list = new List<object>();
                    foreach (var item in auditProcessSteps)
                    {
                        // A step whose process is not found still goes into the list, with
                        // AuditProcessLevel and IsStepAudit as null.
                        var apModel = auditProcessList.Where(x => x.AuditProcessId == item.AuditProcessId).FirstOrDefault();

                        var stepItem = new
                        {
                            item.AuditProcessStepId,
                            item.AuditProcessId,
                            item.AuditProcessStepName,
                            item.AuditProcessStepStatus,
                            AuditProcessLevel = apModel?.AuditProcessLevel,
                            IsStepAudit = apModel?.IsStepAudit,
                        };
                        list.Add(stepItem);
                    }

                    var auditProcessStepListJson = JsonConvert.SerializeObject(list);
                    ViewBag.auditProcessStepListJson = auditProcessStepListJson;
                }
                else
                {
                    // The view always receives a JSON array string: an empty array when there are
                    // no steps, and also when any query or serialization throws.
                    ViewBag.auditProcessStepListJson = "[]";
                }
            }
            catch
            {
                ViewBag.auditProcessStepListJson = "[]";
            }
        }
    }
}
