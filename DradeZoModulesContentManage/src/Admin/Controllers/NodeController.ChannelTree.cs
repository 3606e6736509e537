/*
 * Serves the admin pages that list, create, edit and delete nodes in a channel tree, and answers
 * the page's AJAX helper calls. Each GET action fills ViewBag with nodes and content molds, read
 * mostly from Logic.Cache, plus the GuidMap for the view. The POST actions hand the real work to
 * NodeLogic and reply with JSON that holds either an error message or a URL for the client to open
 * next. IndexPost and Delete call BeginTransactionAsync before any change and CommitAsync only
 * after every step succeeds; a failed step returns before the commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Normalize;
using DradeZo.Foundation.Security;
using DradeZo.Modules.Common.Hosting;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.Services;
using DradeZo.Modules.ContentManage.Matedata;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Normalize;

namespace DradeZo.Modules.ContentManage.Admin.Controllers;

/// <summary>
/// 节点 控制器。
/// </summary>
[Area("ContentManage")]
[ControllerActionLog("创建节点", nameof(Create), HttpVerbs.Post)]
[ControllerActionLog("修改节点", nameof(Modify), HttpVerbs.Post)]
[ControllerActionLog("删除节点", nameof(Delete))]
[LicensedModule("ContentManage")]
public class NodeController : AdminTreeSubordinateController<Models.Node, NodeLogic>
{
    #region ========列表========

    /// <summary>
    /// 显示列表。
    /// </summary>
    public async Task<ActionResult> Index()
    {
        // All nodes are loaded in one query, and the root-node picks below filter this in-memory
        // list.
        var data = await Logic.QueryAll.ToListAsync();

        var sorted = TreeBuilder.BuildSortedList(data);
        ViewBag.Sorted = sorted;
        // Takes the Channel of the first root node (ParentId null) in query order, or null when
        // there is no root.
        ViewBag.ChannelInfo = data.FirstOrDefault(k => k.ParentId == null)?.Channel;
        // Root nodes, newest Id first.
        ViewBag.Channels = data.Where(k => k.ParentId == null).OrderByDescending(k => k.Id).ToList();
        ViewBag.GuidMap = Logic.GuidMap.Map;
        ViewBag.ContentMolds = await Logic.Cache.Query<ContentMold>().ToListAsync();

        return View();
    }

    [HttpPost]
    [ActionName("Index")]
    [ValidateAntiForgeryToken]
    public async Task<ActionResult> IndexPost(int[] nodeIds, NodeUpdateModel[] nodes)
    {
        // Any early return inside the loop leaves without reaching CommitAsync, so this action
        // commits no update from the batch.
        await Logic.BeginTransactionAsync();
        // nodeIds and nodes are paired by index, so nodes must be at least as long as nodeIds.
        for (var i = 0; i < nodeIds.Length; i++)
        {
            var nodeId = nodeIds[i];
            // Every row must carry a NameId, and this check runs before the node lookup.
            if (nodes[i].NameId == null)
                return Json("请填写所有栏目拼音");

            var node = await Logic.FindAsync(nodeId);
            if (node == null)
                return Json("操作失败，所在栏目不存在或已被删除");

            var model = await Logic.UpdateAsync(node.Id, nodes[i]);
            if (!model.Success)
                return Json(model.Message);
        }

        await Logic.CommitAsync();
        Message = "栏目修改成功。";
        // The JSON body is the URL the client should navigate to, and Message carries the success
        // text to that page.
        return Json("/ContentManage/Node/Index");
    }

    #endregion

    #region ========新建========

    /// <summary>
    /// 新建子节点。
    /// </summary>
    public async Task<ActionResult> Create(int parentId)
    {
        // A parentId of 0 means a top-level node; an Id that is not in the cache also leaves
        // parent null.
        var parent = parentId == 0 ? null : Logic.Cache.Query<Models.Node>().FirstOrDefault(k => k.Id == parentId);
        // With no parent or a non-Portal parent, every root node is offered as a channel, ordered
        // by ChannelTag priority. Under a Portal parent, only that parent's own ChannelTag is
        // offered.
        if (parent?.Channel != ProductType.Portal)
        {
            var list = await Logic.Query.Where(k => k.ParentId == null)
                .OrderByDescending(k => k.ChannelTag.Priority)
                .ToListAsync();
            ViewBag.Channels = list;
        }
        else
        {
            ViewBag.Channels = new List<ChannelTag>
            {
                parent.ChannelTag
            };
        }

        // A top-level node uses the configured mold whose ChannelId is null; a child uses the mold
        // ids collected from its parent.
        var moldIds = parent == null ? new[] { Logic.GetConfig<ContentMold>(k => k.ChannelId == null).Id } : await Logic.GetParentMoldIdsAsync(parentId);
        // Adds the root molds tagged "sys" to those ids, ordered by Priority.
        var parentMolds = await  Logic.Cache.Query<ContentMold>().Where(k => moldIds.Contains(k.Id) || k.ParentId == null && k.Tag == "sys").OrderBy(k => k.Priority).ToListAsync();

        ViewBag.ParentQueryIds = moldIds;
        ViewBag.ParentMolds = parentMolds;
        ViewBag.GuidMap = Logic.GuidMap.Map;

        // The model is unsaved; CreatePath is computed from the parent, or from null for a
        // top-level node.
        var model = new Models.Node
        {
            ParentId = parentId == 0 ? null : parentId,
            Html = true,
            CreatePath = Logic.GetNodeCreatePath(parent)
        };
        return View(model);
    }

    [HttpPost]
    [ActionName("Create")]
    [ValidateAntiForgeryToken]
    public async Task<ActionResult> CreatePost(NodeCreateModel node)
    {
        var model = await Logic.CreateAsync(node);
        if (!model.Success)
            return Json(model.Message);

        Message = model.Message;
        // A Portal node sends the client back to this Index; any other channel triggers a full
        // admin refresh.
        return Json(model.Entity?.Channel == ProductType.Portal ? Url.Action("Index") : "/Admin/Home/Refresh");
    }

    #endregion

    #region ========修改========

    /// <summary>
    /// 跳转修改分站。
    /// </summary>
    [HttpPost]
    public ActionResult RedirectChild(int nodeId)
    {
        // The URL is returned as JSON, so the client performs the navigation.
        return Json(Url.Action("Modify", new { id = nodeId }));
    }

    /// <summary>
    /// 修改子节点。
    /// </summary>
    public async Task<ActionResult> Modify(int id )
    {
        // The result is a dictionary keyed by type name; the node sits under "Node", and the whole
        // dictionary becomes the view model.
        var data = await Logic.GetDefaultNodeAsync(id);
        var node = data[nameof(Models.Node)] as Models.Node;
        if (node == null)
            return Alert("栏目不存在或已被删除。", Request.GetUrlReferrer());
        
        // The parent id comes from the host's lookup, not from node.ParentId.
        var parentId = HostClient.Host.FindParentId(node);
        var parentQueryIds = parentId == null ? null : await Logic.GetParentMoldIdsAsync(parentId.Value);
        var isBrother = await Logic.IsBrotherParentAsync(parentId, node.ChannelId);
        // Offers untagged, Page and Custom molds, the parent's molds, and root Sys molds.
        var parentMolds = await Logic.Cache.Query<ContentMold>()
            .Where(k => k.Tag == null || k.Tag == ContentMold.SystemTag.Page || k.Tag == ContentMold.SystemTag.Custom || (parentQueryIds != null && parentQueryIds.Contains(k.Id)) || k.ParentId == null && k.Tag == ContentMold.SystemTag.Sys)
            .OrderBy(k => k.Priority)
            .ToListAsync();

        // Published nodes that are the parent or its children, excluding the node being edited;
        // the first one found supplies ParentMoldId, and 0 is used when there is none.
        var parents = parentId == null ? new List<Models.Node>() : Logic.Cache.Query<Models.Node>()
            .Where(k => k.IsPublish && k.Id != id && (k.Id == parentId.Value || k.ParentId == parentId.Value))
            .ToList();

        var query = await Logic.GetLinkNodesAsync(node.Id);
        // IndexRecommend is turned into an int and then a bool to fill IsIndex.
        ViewBag.LinkNodeList = query.Select(k => new NodeRelativeView
        {
            Id = k.Id,
            Name = k.Name,
            Depth = k.Depth,
            IsMainChannelEntry = k.IsHomeEntry,
            ChannelType = k.Channel,
            MasterId = k.MasterId,
            IsIndex = k.IndexRecommend.ToInt32().ToBoolean()
        }).ToList();
        ViewBag.ArticleSortPattern = CurrentSite.GetArticleSortPattern();
        ViewBag.FacadeUrl = Logic.GetFacadeUrl(node.Id, false);
        ViewBag.ContentMolds = Logic.Cache.Query<ContentMold>().ToList();
        ViewBag.CanTemplate = isBrother;
        ViewBag.ParentQueryIds = parentQueryIds;
        ViewBag.ParentMolds = parentMolds;
        // When a parent exists, picks the root Sys mold from the list already loaded.
        ViewBag.ParentMold = parentId == null ? null : parentMolds.Find(k => k.ParentId == null && k.Tag == ContentMold.SystemTag.Sys);
        ViewBag.GuidMap = Logic.GuidMap.Map;
        ViewBag.NavChannelList = node.GetNavChannelList();
        ViewBag.ExternalLinkList = node.GetExternalLinkList();
        ViewBag.FixedPageList = node.GetFixedPageList();
        ViewBag.ParentMoldId = parents.Count > 0 ? parents[0].ChannelSetting.TargetMoldId : 0;
        return View(data);
    }

    /// <summary>
    /// 修改子节点。
    /// </summary>
    [HttpPost]
    [ActionName("Modify")]
    [ValidateAntiForgeryToken]
    public async Task<ActionResult> ModifyPost(NodeRelativeModel relatives, NodeUpdateModel node, [FromForm] string newParentMoldId)
    {
        var model = await Logic.UpdateAsync(relatives, node, newParentMoldId, Url.Action("Modify"));
        if (!model.Success)
            return Json(model.Message);

        Message = model.Message;
        return Json(model.Entity?.Channel == ProductType.Portal  ? Url.Action("Index"): "/Admin/Home/Refresh");
    }

    /// <summary>
    /// 确认栏目属性
    /// </summary>
    [HttpPost]
    public ActionResult ConfirmProperty(int nodeId, int? prevNodeId, int? nextNodeId, int parentId, int vision, int channelId)
    {
        // Picks a template mold from the node's neighbours. With only nextNodeId set, it uses the
        // next node's TargetMoldId; with prevNodeId set (with or without next), it uses the
        // previous node's. With neither, it uses the first node under parentId that has Priority
        // 1, Permit.Visitor and Channel equal to vision. For example, prevNodeId null and
        // nextNodeId 7 gives node 7's TargetMoldId.
        var configMoldId = prevNodeId == null && nextNodeId != null ? Logic.Cache.Query<Models.Node>().FirstOrDefault(k => k.Id == nextNodeId.Value)?.ChannelSetting?.TargetMoldId
       : prevNodeId != null && nextNodeId == null ? Logic.Cache.Query<Models.Node>().FirstOrDefault(k => k.Id == prevNodeId.Value)?.ChannelSetting?.TargetMoldId
     : prevNodeId != null && nextNodeId != null ? Logic.Cache.Query<Models.Node>().FirstOrDefault(k => k.Id == prevNodeId.Value)?.ChannelSetting?.TargetMoldId
     : Logic.Cache.Query<Models.Node>().FirstOrDefault(k => k.ParentId == parentId && k.Priority == 1 && k.Permit == Permit.Visitor && k.Channel == vision)?.ChannelSetting?.TargetMoldId;

        // With no neighbour mold, falls back to the configured mold whose ChannelId equals vision.
        // IsPublish is false only when the parent exists and is unpublished.
        return Json(new
        {
            MoldId = configMoldId ?? Logic.GetConfig<ContentMold>(k => k.ChannelId == vision).Id,
            IsPublish = parentId == 0 || !Logic.Cache.Query<Models.Node>().Any(k => k.Id == parentId && !k.IsPublish)
        });
    }

    public ActionResult GetRelativeNodeModal(int nodeId)
    {
        var node = Logic.Cache.Query<Models.Node>().FirstOrDefault(k => k.Id == nodeId);
        if (node == null)
            return Json("操作失败，节点不存在或已删除");
        // A null ParentId is looked up as Id 0; when nothing matches, the name falls back to the
        // top-level label.
        var parent = Logic.Cache.Query<Models.Node>().FirstOrDefault(k => k.Id == (node.ParentId ?? 0));
        return Json(new
        {
            node.Name,
            node.ChannelId,
            parentId = node.ParentId ?? 0,
            parentName = parent?.Name ?? "顶级栏目",
            node.Depth,
            channelType = node.Channel,
        });
    }
    #endregion

    #region ========节点删除========

    public async Task<ActionResult> Delete(int id)
    {
        // A failed delete returns the alert before CommitAsync, so nothing is committed.
        await Logic.BeginTransactionAsync();
        var result = await Logic.DeleteAsync(id);
        if (!result.Success)
            return Alert(result.Message, Request.GetUrlReferrer());

        await Logic.CommitAsync();

        Message = result.Message;
        // On success, the user is sent back to the referring page.
        return Redirect(Request.GetUrlReferrer());
    }

    #endregion
}
