/*
 * These admin actions show and save which tree nodes of a site an administrator or an
 * administrator group may act on. Permissions are held in two kinds of relation rows: site-wide
 * "all" rows keyed by site, and per-node rows keyed by node or permission set. The GET actions
 * load both kinds for one administrator or group into ViewBag and render an empty view model that
 * the views fill in. The save action for a single administrator checks authorization in code,
 * deletes that administrator's existing rows for the site, recreates them from the posted model,
 * and then clears the caches.
 */
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers;

public partial class NodeController :
    AdminTreeSubordinateController<Node, NodeLogic>
{
    /// <summary>
    ///     设置管理员节点权限
    /// </summary>
    [HttpGet]
    [NotSiteConstraintDataPurview]
    [AdminAuthorize("Administration", "Administrator", "Manage")]
    public ActionResult SetAdministratorNodePermissionRelations(int administratorId, int webSiteId)
    {
        if (administratorId <= 0)
        {
            return ErrorMessage("请指定管理员！");
        }

        // The administrator is needed before the site is known, because their SiteId is used when
        // no site is given.
        var administrator = administratorLogic.GetEntity(administratorId);

        // A webSiteId of 0 means no site was chosen, so the administrator's own site is used; with
        // webSiteId 0 and SiteId 5, the nodes of site 5 are loaded.
        if (webSiteId == 0 && administrator.SiteId.HasValue)
        {
            webSiteId = administrator.SiteId.Value;
        }

        ViewBag.Administrator = administrator;

        // 站点下的树节点
        var nodes = Logic.GetMany(n => n.SiteId == webSiteId).ToList();
        // Per-node relations carry a NodeId but are not filtered by site, so this id list limits
        // them to nodes of the chosen site.
        var nodeIds = nodes.Select(n => n.NodeId).ToArray();

        var nodeAllPermissionRelations = nodePermissionSetAllRelationLogic
            .GetMany(t => t.AdministratorId == administrator.AdministratorId && t.SiteId == webSiteId).ToList();

        var nodePermissionRelations = nodePermissionSetRelationLogic
            .GetMany(t => t.AdministratorId == administrator.AdministratorId && nodeIds.Contains(t.NodeId)).ToList();

        // The view reads these exact ViewBag keys to pre-check the existing site-wide and per-node
        // permissions.
        ViewBag.NodePermissionSetRelations = nodePermissionRelations;
        ViewBag.NodePermissionSetAllRelations = nodeAllPermissionRelations;
        ViewBag.SiteId = webSiteId;
        return View("SetAdministratorNodePermission", new NodePermissionSetViewModel());
    }


    /// <summary>
    ///     设置管理员节点关系
    /// </summary>
    /// <returns></returns>
    [HttpGet]
    [NotSiteConstraintDataPurview]
    public ActionResult SetNodePermissionRelations()
    {
        return View("SetNodePermissionRelations", new NodePermissionSetViewModel());
    }

    /// <summary>
    ///     保存管理员节点关系
    /// </summary>
    [NotSiteConstraintDataPurview]
    [HttpPost]
    [ValidateAntiForgeryToken]
    public ActionResult SaveNodePermissionRelations(NodePermissionRelationsViewModel model)
    {
        // Only a null list is rejected; an empty but non-null AdministratorIds array passes on to
        // the save.
        if (model.AdministratorIds == null)
        {
            return WarningMessage("请选择管理员！");
        }

        // The request is refused only when both relation lists are missing; either one alone is
        // enough to save.
        if (model.NodePermissionSetAllRelations == null && model.NodePermissionSetRelations == null)
        {
            return WarningMessage("请选择要设置权限的节点！");
        }

        Logic.SaveNodePermissionRelations(model);
        // On success the user is sent back to the SetNodePermissionRelations page.
        return SuccessMessage("设置管理员节点关系成功！", Url.AdminAction("setnodepermissionrelations"));
    }


    /// <summary>
    ///     设置管理员节点关系的管理员列表
    /// </summary>
    [HttpGet]
    [NotSiteConstraintDataPurview]
    [AdminAuthorize("SetNodePermissionRelations")]
    public ActionResult SetNodePermissionRelationsLeftPanel()
    {
        // These are the administrators who hold the ContentManage/BaseContent/Manage permission
        // sets on the current site.
        var sitePermissionSetIds = siteProvider.GetSitePermissionSetIds("ContentManage", "BaseContent", "Manage");
        var sitePermissionSetRelations =
            siteProvider.GetSitePermissionSetRelationList(sitePermissionSetIds, SiteContext.Current.SiteId);

        // Relation rows without an AdministratorId, such as rows for groups, are dropped.
        var administratorIds = sitePermissionSetRelations
            .Where(x => x.AdministratorId.HasValue)
            .Select(x => x.AdministratorId.Value);

        var siteSupperAdminIds = siteProvider.GetSiteSupperAdminIds(SiteContext.Current.SiteId);

        // The current site's administrators, minus its super administrators.
        var alladministratorIds = managerProvider.GetCurrentSiteAdministrators()
            .Where(r => !siteSupperAdminIds.Contains(r.AdministratorId))
            .Select(x => x.AdministratorId);

        // Union removes duplicates and keeps the first list's order; with admins {1,2,3}, super
        // {2} and holders {2,4}, the result is {1,3,2,4}, so a super administrator who holds the
        // permission set is still listed.
        administratorIds = alladministratorIds.Union(administratorIds);

        ViewBag.Administrators = managerProvider.ExcludeLockedAdministratorList(administratorIds.ToArray());
        return View("SetNodePermissionRelationsLeftPanel", default(NodePermissionSetViewModel));
    }

    /// <summary>
    ///     设置管理员组的节点权限
    /// </summary>
    [NotSiteConstraintDataPurview]
    [AdminAuthorize("Permission", "SiteAdministratorGroup", "Manage")]
    [HttpGet]
    public ActionResult SetAdministratorGroupNodePermission(int administratorGroupId)
    {
        var administratorGroup = administratorGroupLogic.GetEntity(administratorGroupId);
        // A group from another site is refused here before the shared loading code runs.
        if (administratorGroup.SiteId != SiteContext.Current.SiteId)
        {
            return ErrorMessage("只能修改本站管理员组！");
        }

        // Calling the action method directly returns its result without running that action's own
        // filter attributes, so only this action's authorization applies on this path.
        return SetAdministratorGroupNodePermissionRelations(administratorGroupId);
    }

    /// <summary>
    ///     设置管理员组的节点权限
    /// </summary>
    [NotSiteConstraintDataPurview]
    [AdminAuthorize("Administration", "AdministratorGroup", "Manage")]
    [HttpGet]
    public ActionResult SetAdministratorGroupNodePermissionRelations(int administratorGroupId)
    {
        if (administratorGroupId <= 0)
        {
            return ErrorMessage("请指定管理员组！");
        }

        var administratorGroup = administratorGroupLogic.GetEntity(administratorGroupId);
        ViewBag.AdmintratorGroup = administratorGroup;

        // 站点下的树节点
        var nodes = Logic.GetMany(n => n.SiteId == administratorGroup.SiteId).ToList();
        var nodeIds = nodes.Select(n => n.NodeId).ToArray();

        var nodeAllPermissionRelations = nodePermissionSetAllRelationLogic
            .GetMany(t => t.SiteId == administratorGroup.SiteId && administratorGroupId == t.AdministratorGroupId)
            .ToList();

        var nodePermissionRelations = nodePermissionSetRelationLogic
            .GetMany(t => administratorGroupId == t.AdministratorGroupId && nodeIds.Contains(t.NodeId)).ToList();

        ViewBag.AdminGroupNodePermissionSetAllRelations = nodeAllPermissionRelations;
        ViewBag.AdminGroupNodePermissionSetRelations = nodePermissionRelations;
        return View("SetAdministratorGroupNodePermission", new NodePermissionSetViewModel());
    }

    /// <summary>
    ///     保存管理员节点权限
    /// </summary>
    [NotSiteConstraintDataPurview]
    [AllowAnyRole]
    [HttpPost]
    [ValidateAntiForgeryToken]
    [AllActionLog]
    public ActionResult SaveAdministratorNodePermission(NodePermissionViewModel model)
    {
        // The caller needs the site-level administrator permission or the platform-level one.
        if (!purviewHelper.SiteAuthorize("Permission", "SiteAdministrator", "Manage")
            && !purviewHelper.PlatformAuthorize("Administration", "Administrator", "Manage"))
        {
            return ErrorMessage("没有权限！");
        }

        // Saving for a site other than the current one needs the platform permission; with current
        // site 3 and model.SiteId 7, only platform administrators get past this check.
        if (model.SiteId != SiteContext.Current.SiteId
            && !purviewHelper.PlatformAuthorize("Administration", "Administrator", "Manage"))
        {
            return ErrorMessage("没有权限！");
        }

        var administrator = administratorLogic.GetEntity(model.AdministratorId.Value);
        var nodeRelationLogic = nodePermissionSetRelationLogic;
        var allRelationLogic = nodePermissionSetAllRelationLogic;
        // Saving replaces rather than merges: all of this administrator's site-wide rows for the
        // site are deleted first, so a null or empty posted list leaves none.
        var allRelationIds = allRelationLogic
            .GetMany(n => n.SiteId == model.SiteId && n.AdministratorId == model.AdministratorId)
            .Select(n => n.Id).ToArray();
        if (allRelationIds.Any())
        {
            allRelationLogic.BatchDelete(allRelationIds);
        }

        if (model.NodePermissionSetAllRelations != null
            && model.NodePermissionSetAllRelations.Any(n => n.SiteId == model.SiteId))
        {
            // Only posted rows for this site and this administrator are kept, so rows naming
            // another administrator or site are not created.
            model.NodePermissionSetAllRelations = model.NodePermissionSetAllRelations
                .Where(n => n.SiteId == model.SiteId && n.AdministratorId == model.AdministratorId).ToList();
            if (model.NodePermissionSetAllRelations.Any())
            {
                allRelationLogic.BatchCreate(model.NodePermissionSetAllRelations);
            }
        }

        // Per-node relation rows are scoped to the site through its permission set ids.
        var nodePermissionSetIds = nodePermissionSetLogic.GetMany(n => n.SiteId == model.SiteId)
            .Select(t => t.NodePermissionSetId)
            .ToArray();

        // The administrator's existing per-node rows for this site's sets are removed before the
        // posted ones are written.
        var nodeRelationIds = nodeRelationLogic.GetMany(n =>
                n.AdministratorId == model.AdministratorId && nodePermissionSetIds.Contains(n.NodePermissionSetId))
            .Select(n => n.Id).ToArray();
        if (nodeRelationIds.Any())
        {
            nodeRelationLogic.BatchDelete(nodeRelationIds);
        }

        if (model.NodePermissionSetRelations != null && model.NodePermissionSetRelations.Any())
        {
            // Posted rows whose set is not in this site, or which name another administrator, are
            // discarded.
            model.NodePermissionSetRelations = model.NodePermissionSetRelations
                .Where(p => nodePermissionSetIds.Contains(p.NodePermissionSetId)
                            && p.AdministratorId == model.AdministratorId).ToList();
            if (model.NodePermissionSetRelations.Any())
            {
                nodeRelationLogic.BatchCreate(model.NodePermissionSetRelations);
            }
        }

        // The caches are cleared after all writes, so later reads see the new rows.
        nodeRelationLogic.ClearCache();
        allRelationLogic.ClearCache();
        nodePermissionSetLogic.ClearCache();
        return CreateSuccessMessage("管理员节点关系");
    }
}
