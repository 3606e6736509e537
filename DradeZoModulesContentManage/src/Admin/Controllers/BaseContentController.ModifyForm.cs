/*
 * Handles the GET step of editing one content item: it loads the entity, refuses deleted items,
 * and, when a preview asks to move the item to another node, swaps in the model stored in session
 * under the given cache key. It then applies the editability and post-audit checks, runs the
 * OnEditExecuting and OnModifyExecuting hooks in that order, and fills ViewBag with the page
 * title, virtual node labels, actual-content permission, mold and extension fields. The view is
 * chosen by GetViewResult, which receives the mold's modify view path when the node has a mold.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Razor.TagHelpers;
using Newtonsoft.Json;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Administration;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using Microsoft.AspNetCore.Http;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 基础内容控制器，一般所有的与内容相关的核心控制器都从BaseContentController继承
    /// </summary>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>,
            ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 修改指定ID的对象
        /// </summary>
        /// <param name="id">指定ID</param>
        [HttpGet]
        [NodePermissionSetPermission("id", Purview = "Edit")]
        public override ActionResult Modify(int id)
        {
            // EditState and the shared BaseContent controller name are set first so that they are
            // in ViewBag for whichever view is returned below.
            ViewBag.EditState = EditState.Modify;
            ViewBag.ControllerName = "BaseContent";
            var model = Logic.GetEntity(id);
            if (model.Status == Status.Deleted)
                return Error("当前状态为已删除，无法进行修改操作！！");
            bool isPreview = false;
            //栏目预览内容时所作修改判断
            var isChangeNode = Request.Get("isChangeNode");
            var cacheKey = Request.Get("cacheKey");
            // The preview branch runs only when isChangeNode is true and a cacheKey is given; for
            // example, isChangeNode=true&cacheKey=abc reads session entry abc, and a missing entry
            // leaves the stored entity in use.
            if (!String.IsNullOrEmpty(isChangeNode) && Convert.ToBoolean(isChangeNode) && !String.IsNullOrEmpty(cacheKey))
            {
                //目前，只有在预览阶段有修改栏目的需求，并且只有内容模型对象，因此，此处的Logic都是BaseContentLogic<TModel>
                //这里将转化json数据
                var data = HttpContext.Session.GetString(cacheKey);
                if (data != null)
                {
                    var preViewModel = Logic.ConvertObject<TModel>(data, true);
                    if (preViewModel != null)
                    {
                        // The preview model's NodeId holds the target node, so that node is looked
                        // up before NodeId is put back to the item's current node.
                        var node = contentNodeLogic.GetEntity(preViewModel.NodeId.Value);
                        //这里还原NodeId 主要是为了用于在生成Identifier的时候有效果
                        preViewModel.NodeId = model.NodeId;
                        //触发BeforeChangeNode
                        BeforeChangeNode(preViewModel, node, true);
                        if (DynamicSettingModelProperty.IdentifierRuleValue())
                        {
                            if (!String.IsNullOrEmpty(ContentManageConfig.Instance.IdentifierRule))
                            {
                                Logic.FormatIdentifier(preViewModel, node, isPreview: true);
                            }
                        }
                        // Only after BeforeChangeNode and identifier formatting have seen the
                        // original node is the model moved to the target node. Setting isPreview
                        // keeps the preview's own virtual node ids from being reloaded further
                        // down.
                        preViewModel.NodeId = node.NodeId;
                        model = preViewModel;
                        ViewBag.IsChangeNode = true;
                        isPreview = true;
                    }
                }
            }
            var unEditableMessage = string.Empty;
            // Editable may supply its own reason, and when it gives none, the controller-wide
            // UnEditableMessage is shown.
            if (!Editable(id, out unEditableMessage))
                if (!string.IsNullOrEmpty(unEditableMessage))
                    return Error(unEditableMessage);
                else
                    return Error(UnEditableMessage);
            var contentNode = contentNodeLogic.GetEntity(model.NodeId.Value);
            //为栏目对象赋值
            model.Node = contentNode;
            //只有超级管理员才能修改审核通过后的内容
            var invalideStatus = new[] { Status.Approve, Status.ApproveWait, Status.Filing };
            // Approved, approval-pending and filed items can be opened only if the node allows
            // changes after audit or the current admin is a super admin.
            if (!contentNode.EnableModifyAfterAudit && invalideStatus.Contains(model.Status) && !SiteContext.Current.Admin.IsSuperAdmin)
            {
                //添加栏目是否允许修改审核通过后的内容判断
                return Error("当前管理员在该节点没有权限修改审核通过后的内容！");
            }
            // The general edit hook runs before the modify-specific one, and both run after every
            // refusal, so they only see items that will be displayed.
            OnEditExecuting(model);
            OnModifyExecuting(model);

            // A title already set by one of the hooks is kept.
            if (ViewBag.PageTitle == null)
            {
                var isFriendlyLink = !string.IsNullOrEmpty(Request.Get("isfriendlylink")) ? Convert.ToBoolean(Request.Get("isfriendlylink")) : false;
                var modelDisplayName = GetModelDisplayName(model);
                // Items with a LinkUrl get the link prefix on their display name unless the
                // request marks a friendly link. For example, a LinkUrl with isfriendlylink=false
                // gives 链接 followed by the model name.
                modelDisplayName = !(string.IsNullOrEmpty(model.LinkUrl) || isFriendlyLink) ? "链接" + modelDisplayName : modelDisplayName;
                ViewBag.ModelDisplayName = modelDisplayName;
                ViewBag.PageTitle = this.GetModifyPageTitle(modelDisplayName);
            }
            if(!isPreview)
                model.VirtualNodeIds = Logic.GetVirtualNodeId(model.ContentId);
            if (model.VirtualNodeIds != null && model.VirtualNodeIds.Any())
            {
                // Maps each virtual node id to SiteName/NodeName for the admin view, and nodes
                // whose site is not found are left out of the map.
                var virtualNodeIdsDirectory = new Dictionary<int, string>();
                var nodes = contentNodeLogic.GetMany(x => model.VirtualNodeIds.Contains(x.NodeId))?.ToList();
                nodes.ForEach(node =>
                {
                    var site = siteLogic.GetEntity(node.SiteId);
                    if (site != null)
                        virtualNodeIdsDirectory.Add(node.NodeId, string.Format("{0}/{1}", site.SiteName, node.NodeName));
                });
                //后台 虚拟栏目
                ViewBag.VirtualNodeIdsDirectory = JsonConvert.SerializeObject(virtualNodeIdsDirectory);
            }
            //手机版
            if (!String.IsNullOrEmpty(Request.Get("isPhoneRequest")))
            {
                // Phone requests return here, so they get no actual-content permission,
                // Department, mold or extension fields.
                return View(model);
            }
            // A positive ActualContentId points at another content item, and the edit permission
            // of that item's node is passed to the view.
            if (model.ActualContentId.GetValueOrDefault() > 0)
            {
                var actualModel = Logic.GetEntityAsNoTracking(model.ActualContentId.Value);
                if (actualModel != null)
                {
                    ViewBag.ActualContentPermission = contentNodeLogic.GetEditPermission(actualModel.NodeId.Value);
                }
            }
            //写死Department
            model.Department = SiteContext.Current.SiteId == 1 ? "电子政务办" : siteLogic.CurrentSite().SiteName;
            // Mold and extension fields stay null when the node has no MoldId.
            var mold = !contentNode.MoldId.HasValue ? null : ContentMoldLogic.GetEntity(contentNode.MoldId.Value);
            ViewBag.Mold = mold;
            ViewBag.ExtendFields = !contentNode.MoldId.HasValue ? null : contentExtendFieldLogic.GetMany(x => x.MoldId == contentNode.MoldId.Value);
            // mold?.ModifyViewPath is null when the node has no mold, and GetViewResult also
            // receives the Modify view name and the node id.
            return GetViewResult(mold?.ModifyViewPath, "Modify", model, model.NodeId.Value);

        }
    }
}
