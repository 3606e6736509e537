/*
 * Private helpers for the content admin controller. They check whether the current admin may edit
 * content in its target node, build department path names and tree roots, start background
 * downloads of editor images, reset fields when a copy is saved as a new item, filter ids by audit
 * rights, write status-change history, and load rows for Excel export. They share the controller's
 * logic objects (Logic, contentNodeLogic, auditProcessLogic and the per-type history logics) and
 * read the site and admin from SiteContext.Current. FilterReleaseIds calls MatchingAuditauthority
 * first in single-level mode, then in multistage mode. UpdateHistory records each content's
 * current Status as the old value, so for that value to be right it has to run before those
 * objects' Status changes.
 */
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Utilities;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using System.Linq.Expressions;
using DradeZo.Modules.Common.Models;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.IPLimit;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Upload;
using System.Threading.Tasks;
using DradeZo.Foundation.Principal;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容管理基类controller
    /// </summary>
    /// <typeparam name="TModel">具体模型</typeparam>
    /// <typeparam name="TLogic">具体业务逻辑</typeparam>
    /// <typeparam name="THistory">具体日志信息</typeparam>
    /// <typeparam name="THistoryLogic">具体日志业务逻辑</typeparam>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 验证用户编辑内容的权限
        /// </summary>
        /// <param name="model"></param>
        /// <param name="nodePermissionCode">节点权限编码</param>
        /// <returns></returns>
        private string VerifyModifyAuthorization(TModel model, string nodePermissionCode)
        {
            // An empty string means every check passed. Later checks overwrite the message, so
            // when both fail the permission message is the one returned.
            var errorMsg = string.Empty;

            //取原始值
            var originalModel = Logic.GetEntity(model.ContentId);

            //内容新的节点ID值有效
            var node = contentNodeLogic.GetEntity(model.NodeId ?? 0);
            // A null NodeId is looked up as id 0. A node that cannot be found returns at once,
            // before the other checks run.
            if (node == null)
                return "所属节点不能为空！";

            // Only when notUpdateArchived is not true are archived nodes and ids with no stored
            // row rejected. With it set, this step lets them through.
            var notUpdateArchived = Convert.ToBoolean(Request.Get("notUpdateArchived"));
            if (notUpdateArchived == false)
                if (node.Archived || originalModel == null)
                    errorMsg = "非法操作！";

            //取有权限操作的节点
            var permissionNodeIds = contentNodeLogic.GetPermissionNodeIds(nodePermissionCode);
            // This check runs whether or not the earlier one failed. Content can only go to a node
            // the admin holds the given permission code for.
            if (!permissionNodeIds.Contains(node.NodeId))
                errorMsg = "没有相关操作权限！";

            return errorMsg;
        }

        /// <summary>
        /// 获取部门树节点名称
        /// </summary>
        /// <param name="department"></param>
        /// <param name="departmentTreeNames"></param>
        /// <returns></returns>
        private string GetDepartmentTreeNames(GlobalDepartment department, string departmentTreeNames = "")
        {
            // Builds the path from the top down by prepending each ancestor's name. For example,
            // leaf "Sales" under "East" under "Company" gives "Sales", then "East >> Sales", then
            // "Company >> East >> Sales". A null department returns the accumulated string
            // unchanged, which is empty on the first call.
            if (department != null)
            {
                if (!string.IsNullOrEmpty(departmentTreeNames))
                    departmentTreeNames = department.DepartmentName + " >> " + departmentTreeNames;
                else
                    departmentTreeNames = department.DepartmentName;

                // In the nested-set columns the direct parent encloses the node's Left/Right range
                // and sits one Depth higher. Recursion stops when no such row exists, which
                // happens at the top level.
                var parendDepartment = globalDepartmentLogic.GetEntity(dp => dp.Left < department.Left && dp.Right > department.Right && dp.Depth == (department.Depth - 1));
                if (parendDepartment != null)
                    departmentTreeNames = GetDepartmentTreeNames(parendDepartment, departmentTreeNames);
            }
            return departmentTreeNames;
        }

        /// <summary>
        /// 在使用te2树控件前,先加上根节点
        /// </summary>
        /// <param name="treeMoldNodes"></param>
        /// <returns></returns>
        private List<TreeMoldNode> AddRootNode(List<TreeMoldNode> treeMoldNodes)
        {
            var treeJson = new List<TreeMoldNode>();
            // The root is named after the current site and cannot be enabled or clicked. Its
            // parent ids of 0 place it at the top of the tree.
            var root = new TreeMoldNode
            {
                Name = siteProvider.GetSiteName(SiteContext.Current.SiteId),
                Enable = false,
                DisabledClick = true,
                IsLeaf = false,
                TreeParentNodeId = 0,
                ParentId = 0,
                Checked = false
            };
            treeJson.Add(root);

            // A null or empty input yields a list holding only the root.
            if (treeMoldNodes != null && treeMoldNodes.Any())
            {
                treeJson.AddRange(treeMoldNodes);
            }

            return treeJson;
        }




        private void DownUEditorImageAsync(int id, TModel model = null)
        {
            var ueditor_DownImage = HttpContext.Request.Get("Ueditor_DownImage");
            // Nothing happens unless the form field is exactly "on" and a provider key is
            // supplied.
            if (!string.IsNullOrEmpty(ueditor_DownImage) && ueditor_DownImage == "on")
            {
                var providerKey = Request.Get("ueditor-downloadImage_providerkey");
                if (string.IsNullOrEmpty(providerKey)) return;
                // The rule keys are read on the request thread, before the task starts.
                var uploadRuleKeys = UploadHelper.GetUploadRuleKeys();

                // The task is not awaited, so the action returns without waiting for it. Any
                // exception stays inside the task.
                Task.Factory.StartNew(() =>
                {
                    // A new scope lets the task resolve its own logic and helper instead of the
                    // request's scoped instances, which can end with the request.
                    var serviceProvider = serviceScopeFactory.CreateScope().ServiceProvider;
                    var _logic = serviceProvider.GetService<TLogic>();
                    var _helper = serviceProvider.GetService<UEditorDownHelper>();
                    // A model passed in by the caller is reused. Otherwise the content is reloaded
                    // by id through the scoped logic.
                    model ??= _logic.GetEntity(id);
                    _helper.DownImage(model, providerKey, 0, uploadRuleKeys, true);
                    _logic.ModifyForDownUEditorImageAsync(model);
                });
            }
        }

        /// <summary>
        /// 处理另存为新文档所需model字段值
        /// </summary>
        /// <param name="model"></param>
        /// <param name="status"></param>
        private void HandSaveAsNewItemModel(TModel model, Status status)
        {
            // Clears counters, push flags, archive, audit and timing state, and sets fresh
            // create/update times and the given status, so the copy starts as a new item.
            // ContentId is not touched here.
            model.UserId = 0;
            model.Hits = 0;
            model.Priority = 0;
            model.TopPriorityDate = null;
            model.Status = status;
            model.Archived = false;
            model.ArchivedTime = null;
            model.CreateTime = DateTime.Now;
            model.UpdateTime = DateTime.Now;
            model.StatusUpdateTime = null;
            model.AuditProcessStepStatus = 0;
            model.IsNotApprove = false;
            model.TimedPublishTime = null;
            model.TimedApproveWaitTime = null;
            model.IsPushed = false;
            model.IsSubmited = false;
            model.PushToWeibo = false;
            model.VirtualNodeIds = null;
        }
        /// <summary>
        /// 根据信息状态和审核权限过滤
        /// </summary>
        /// <param name="releaseIds"></param>
        /// <param name="ids"></param>
        private void FilterReleaseIds(List<int> releaseIds, ICollection<int> ids)
        {
            // Matching ids are appended to the caller's list. Each entity is loaded without
            // tracking, and ids outside the admin's content range are skipped silently.
            foreach (var id in ids)
            {
                var entity = Logic.GetEntityAsNoTracking(id);
                if (!Logic.IsPermissionContentRange(entity)) continue;

                //无审核流程或超级管理员
                if (MatchingAuditauthority(entity))
                {
                    releaseIds.Add(id);
                }
                else
                {
                    //多级审核情况
                    var auditProcessStepStatus = auditProcessStepLogic.GetAuditProcessStepStatus(entity.NodeId.Value);
                    // The step statuses come from the content's node, so NodeId must have a value
                    // here.
                    if (MatchingAuditauthority(entity, auditProcessStepStatus, true))
                    {
                        releaseIds.Add(id);
                    }
                }
            }
        }
        /// <summary>
        /// 判断审核权限
        /// </summary>
        /// <param name="model"></param>
        /// <param name="auditProcessStepStatus"></param>
        /// <returns></returns>
        private bool MatchingAuditauthority(TModel model, List<int> auditProcessStepStatus = null, bool multistage = false)
        {
            //获取文档节点
            var node = contentNodeLogic.GetEntity(model.NodeId.Value);
            //获取节点的审核流程相关
            var nodeAuditProcess = node.AuditProcessId == null ? null : auditProcessLogic.GetEntity(node.AuditProcessId.Value);

            //未设置审核流程或超级管理员
            if (!multistage)
            {
                // This reduces to "no audit process on the node, or the admin is a super admin".
                // Traced: no process and not super gives !(false||false) = true; a process and a
                // super admin gives true; a process and not super gives !(true)||false = false.
                return (!(nodeAuditProcess != null || SiteContext.Current.Admin.IsSuperAdmin) || SiteContext.Current.Admin.IsSuperAdmin);
            }
            else//多级审核
            {
                // False for super admins and for a null step list. Otherwise true when the list
                // holds the content's step status minus one, or the node process's level minus
                // one. For example, content at step 2 with list [1] gives true.
                return (auditProcessStepStatus != null && !SiteContext.Current.Admin.IsSuperAdmin && (auditProcessStepStatus.Contains(model.AuditProcessStepStatus - 1) || (nodeAuditProcess != null && auditProcessStepStatus.Contains(nodeAuditProcess.AuditProcessLevel - 1))));
            }
        }

        /// <summary>
        /// 添加修改状态日志记录
        /// </summary>
        /// <param name="contents"></param>
        /// <param name="status"></param>
        private void UpdateHistory(List<TModel> contents, int status)
        {
            foreach (var content in contents)
            {
                // The switch uses the name of the runtime type's direct base class. A content
                // whose base class matches none of the cases gets no history record, and no error
                // is raised.
                switch (content.GetType().BaseType?.Name)
                {
                    case nameof(Article):
                        // The doubled braces escape literal braces. For example, new status 2 and
                        // old status 1 give {"NewData":{"Status":2},"OldData":{"Status":1}}.
                        var articleHistory = new ArticleHistory
                        {
                            SourceId = content.ContentId,
                            Details = $"{{\"NewData\":{{\"Status\":{status}}},\"OldData\":{{\"Status\":{(int)content.Status}}}}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        // One record is added per content, each through its own history logic.
                        ArticleHistoryLogic.Add(articleHistory);
                        break;
                    case nameof(Photo):
                        var photoHistory = new PhotoHistory
                        {
                            SourceId = content.ContentId,
                            Details = $"{{\"NewData\":{{\"Status\":{status}}},\"OldData\":{{\"Status\":{(int)content.Status}}}}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        PhotoHistoryLogic.Add(photoHistory);
                        break;
                    case nameof(Video):
                        var videoHistory = new VideoHistory
                        {
                            SourceId = content.ContentId,
                            Details = $"{{\"NewData\":{{\"Status\":{status}}},\"OldData\":{{\"Status\":{(int)content.Status}}}}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        VideoHistoryLogic.Add(videoHistory);
                        break;
                    case nameof(Models.Content):
                        var contentHistory = new ContentHistory
                        {
                            SourceId = content.ContentId,
                            Details = $"{{\"NewData\":{{\"Status\":{status}}},\"OldData\":{{\"Status\":{(int)content.Status}}}}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        ContentHistoryLogic.Add(contentHistory);
                        break;
                    case nameof(PublicInformation):
                        var publicInformationHistory = new PublicInformationHistory
                        {
                            SourceId = content.ContentId,
                            Details = $"{{\"NewData\":{{\"Status\":{status}}},\"OldData\":{{\"Status\":{(int)content.Status}}}}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        PublicInformationHistoryLogic.Add(publicInformationHistory);
                        break;
                    case nameof(Archive):
                        var archiveHistory = new ArchiveHistory
                        {
                            SourceId = content.ContentId,
                            Details = $"{{\"NewData\":{{\"Status\":{status}}},\"OldData\":{{\"Status\":{(int)content.Status}}}}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        ArchiveHistoryLogic.Add(archiveHistory);
                        break;
                }
            }
        }

        private IEnumerable<TModel> GetDataSourceExportExcelList(Expression<Func<TModel, bool>> rules = null)
        {
            if (rules == null)
            {
                // With no filter given, the default export filter is used.
                rules = GetExprotRules();
            }
            //导出操作采用SQL一次性导出
            return Logic.GetMany(rules, "contentId desc");
        }
    }
}
