/*
 * Holds private helpers of the content controller for export filtering, background image download,
 * status checks on save and clearing of count fields. GetExprotRules builds a filter from the
 * superordinate node's site, the node's open child nodes and the current administrator's content
 * range, and stacks conditions with And. CrossMoldCopyDownUEditorImageAsync runs a background job
 * in its own service scope that downloads editor images into an Article or Content copy and saves
 * it again. SetModifyStatus lowers a requested approval status to a pending or audit state when
 * the user lacks rights under the node's audit process. SetContentQuantity blanks the source-count
 * fields of a Content.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Compatible;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Upload;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Utilities;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容管理控制器基类
    /// </summary>
    /// <typeparam name="TModel">业务模型类型</typeparam>
    /// <typeparam name="TLogic">业务逻辑类型</typeparam>
    /// <typeparam name="THistory">历史版本模型类型</typeparam>
    /// <typeparam name="THistoryLogic">历史版本逻辑类型</typeparam>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
    where TModel : class, IContent, new()
    where TLogic : BaseContentLogic<TModel>
    where THistory : BaseHistory, new()
    where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 获取导出规则
        /// </summary>
        private Expression<Func<TModel, bool>> GetExprotRules()
        {
            // The node comes from SuperordinateId, so the filter is tied to the node the
            // controller is working under.
            Node node = contentNodeLogic.GetEntity(SuperordinateId);
            // The base condition keeps only the listed statuses and content whose node is on the
            // same site as this node; every later rule narrows it with And.
            Expression<Func<TModel, bool>> expr = x => (x.Status == Status.Approve || x.Status == Status.ApproveWait || x.Status == 0 || (int)x.Status == 1) && x.Node.SiteId == node.SiteId;

            #region 节点权限
            // Node and permission rules are added only for a positive NodeId; otherwise the export
            // is limited only by status and site.
            if (node.NodeId > 0)
            {
                //根据有权限节点范围
                int[] permissionNodeIds = contentNodeLogic.GetOpenNodeIds(node.NodeId);
                // With no open node ids, no node membership condition is added and content from
                // any node on the site stays in range.
                if (permissionNodeIds.Length > 0)
                {
                    // NodeId is nullable and is read with Value, so the rows being filtered are
                    // expected to carry a node.
                    expr = expr.And(x => permissionNodeIds.Contains(x.NodeId.Value));
                    // One id uses the single-node overload of ContentRangeExpression and several
                    // ids use the array overload, so the range condition holds alongside the
                    // membership test.
                    expr = expr.And(permissionNodeIds.Length == 1 ? Logic.ContentRangeExpression(permissionNodeIds.First()) : Logic.ContentRangeExpression(permissionNodeIds));
                }

                // Super admins and site administrators skip the content range limit and may export
                // everything the node rules allow.
                if (!SiteContext.Current.Admin.IsSuperAdmin && SiteManager.SiteAuthorize() != SiteUserIdentity.网站管理员)
                {
                    // OwnInformation and DepartmentInfo narrow the export; any other range adds no
                    // condition here.
                    ContentRange range = nodePermissionSetLogic.GetNodeContentRange(node.NodeId);
                    if (range == ContentRange.OwnInformation)
                    {
                        //如果本栏目自己信息权限，那只允许导出自己录入的信息
                        expr = expr.And(x => x.Inputter == SiteContext.Current.Admin.AdministratorInfo.AdministratorName);
                    }
                    else if (range == ContentRange.DepartmentInfo)
                    {
                        // The department comes from the current administrator's global department
                        // relation, and only content with that DepartmentId is kept.
                        var globalDepartmentRelation = globalDepartmentRelationLogic.GetEntity(x => x.AdministratorId == SiteContext.Current.Admin.AdministratorInfo.AdministratorId);
                        expr = expr.And(x => x.DepartmentId == globalDepartmentRelation.DepartmentId);
                    }
                }
            }
            #endregion

            return expr;
        }

        /// <summary>
        /// 复制UEditor工具栏图片至服务器
        /// </summary>
        private void CrossMoldCopyDownUEditorImageAsync(IContent model)
        {
            string ueditor_DownImage = Request.Get("Ueditor_DownImage");
            // Image download runs only when the editor's download option was posted as "on".
            if (!string.IsNullOrEmpty(ueditor_DownImage) && ueditor_DownImage == "on")
            {
                string providerKey = Request.Get("ueditor-downloadImage_providerkey");
                if (string.IsNullOrEmpty(providerKey)) return; //providerKey为空（uedior设置可能未开启），就不走下载图片逻辑 
                // Upload rule keys and the provider key are read on the request thread, and the
                // background job uses those captured values.
                var uploadRuleKeys = UploadHelper.GetUploadRuleKeys();
                // Cross-mold copies become articles or contents; the copy's outside images are
                // downloaded and the copy saved through its own type's logic, as for a same-mold save.
                Task.Factory.StartNew(() =>
                {
                    // A new scope gives the background job its own helper and logic instances
                    // instead of the request's services.
                    using (var scope = serviceScopeFactory.CreateScope())
                    {
                        var helper = scope.ServiceProvider.GetService<UEditorDownHelper>();
                        // Only Article and Content copies are handled; a model of any other type
                        // leaves the scope without doing anything.
                        switch (model)
                        {
                            case Article article:
                                helper.DownImage(article, providerKey, 0, uploadRuleKeys, true);
                                scope.ServiceProvider.GetService<ArticleLogic>().ModifyForDownUEditorImageAsync(article);
                                break;
                            case Content content:
                                helper.DownImage(content, providerKey, 0, uploadRuleKeys, true);
                                scope.ServiceProvider.GetService<ContentLogic>().ModifyForDownUEditorImageAsync(content);
                                break;
                        }
                    }
                });
            }
        }

        /// <summary>
        /// 设置信息状态，检查发布流程
        /// </summary>
        private void SetModifyStatus(TModel model, Node node)
        {
            // Site administrators and super admins keep whatever status they submitted.
            if (SiteManager.SiteAuthorize() == SiteUserIdentity.网站管理员 || SiteContext.Current.Admin.IsSuperAdmin) return;
            #region 根据发布流程初始化初始化状态
            bool auditPermission = contentNodeLogic.GetAuditPermission(node.NodeId);
            //发布流程判断
            if (node.AuditProcessId == null)
            {
                //无发布流程
                if (!auditPermission && (model.Status == Status.ApproveWait || model.Status == Status.Approve))
                {
                    // With no audit process, a user without audit permission who asks for approval
                    // gets PendingAudit instead.
                    model.Status = Status.PendingAudit;
                }

            }
            else
            {
                List<int> auditProcessStepStatus = auditProcessStepLogic.GetAuditProcessStepStatus(node.NodeId);
                // A null step list gives a null maximum through the null-conditional call, which
                // leads into the branch below.
                int? maxAuditProcessStepStatus = auditProcessStepStatus?.Max();
                var auditProcess = auditProcessLogic.GetEntity(node.AuditProcessId.Value);

                if (!auditPermission && (auditProcessStepStatus == null || maxAuditProcessStepStatus == null))
                {
                    //如果是无权限审核也无法发布的角色，则将其变成待审核
                    if (model.Status >= Status.ApproveWait && model.Status <= Status.Approve)
                    {
                        model.Status = Status.PendingAudit;
                    }
                }
                else
                {
                    if (model.Status == Status.Audit)
                    {
                        // A step above the user's highest step is reset to one past it; for
                        // example, max 2 and a requested step 5 give step 3.
                        if (model.AuditProcessStepStatus > maxAuditProcessStepStatus)
                        {
                            model.AuditProcessStepStatus = maxAuditProcessStepStatus.Value + 1;
                        }
                    }
                    else if (model.Status == Status.ApproveWait || model.Status == Status.Approve)
                    {
                        // Approval needs audit permission at the level just below the process's
                        // top level. Without it, the content returns to audit at the step after
                        // the last one, or at step 0 when the user holds no step.
                        if (!GetAuditPermission(node.NodeId, auditProcess.AuditProcessLevel - 1))
                        {
                            model.Status = Status.Audit;
                            // If the user holds steps 1 and 2, the content goes back to audit at
                            // step 3; a null maximum gives step 0.
                            model.AuditProcessStepStatus = maxAuditProcessStepStatus + 1 ?? 0;
                        }
                    }
                }


            }
            #endregion
        }

        /// <summary>
        /// 清除按来源数量统计中的数据
        /// </summary>
        private Content SetContentQuantity(Content content)
        {
            // The same instance is changed and returned, so the call can be used inline where a
            // Content is expected.
            content.FeaturedImage = string.Empty;
            content.PhotoQuantity = 0;
            content.AudioQuantity = 0;
            content.MultimediaQuantity = 0;
            content.WordQuantity = null;
            content.PublicationForm = string.Empty;
            content.Department = string.Empty;
            return content;
        }

    }
}
