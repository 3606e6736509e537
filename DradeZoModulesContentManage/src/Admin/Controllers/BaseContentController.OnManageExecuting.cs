/*
 * Prepares the admin content-management view for one node. It loads the node, its site, mold and
 * audit settings, fills ViewBag with the values the view reads, and registers select-list sources
 * for the NodeId, Status, PushToWeibo, PushSource and DepartmentId columns. It runs
 * base.OnManageExecuting first, then reads from the node, mold, audit-step, site and department
 * logic objects and the permission helpers. Most later steps depend on the node loaded first,
 * through its SiteId, MoldId, Left/Right bounds and AuditProcessId.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.History;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 基础内容模型控制器
    /// </summary>
    public abstract partial class
        BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>,
            ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        protected override void OnManageExecuting(int nodeId)
        {
            base.OnManageExecuting(nodeId);

            var currentNode = contentNodeLogic.GetEntity(x => x.NodeId == nodeId);

            // True only for nodes whose type is Link.
            ViewBag.IsNodeType = currentNode.NodeType == NodeType.Link;

            // These ids are all the node ids of the current node's site; they later limit the
            // ancestor list built for ViewBag.NodeList.
            var permissionNodeIds = contentNodeLogic.GetSiteNodeIds(currentNode.SiteId);

            // The mold is looked up only when the node has a MoldId; otherwise it stays null and
            // ViewBag.CurrentMoldType is set to null as well.
            var mold = currentNode.MoldId == null
                ? null
                : ContentMoldLogic.GetEntity(n => n.MoldId == currentNode.MoldId.Value);

            // Holds the name of the controller handling this request, taken from the route values.
            ViewBag.MoldType = ControllerContext.RouteData.Values["controller"];
            ViewBag.NodeId = nodeId;
            var auditProcessStepStatus = auditProcessStepLogic.GetAuditProcessStepStatus(nodeId);

            if (auditProcessStepStatus != null)
            {
                // Exposes the highest audit step status for this node; when the logic returns
                // null, 0 is used instead.
                ViewBag.MaxAuditProcessStepStatus = auditProcessStepStatus.Max();
            }
            else
            {
                ViewBag.MaxAuditProcessStepStatus = 0;
            }

            // A moldid query value takes precedence over the node's own MoldId; if it doesn't
            // parse as an integer, for example "abc", moldId stays 0 while the raw text is still
            // put in ViewBag.
            var moldIdStr = Request.Query("moldid");
            var moldId = 0;
            if (!string.IsNullOrEmpty(moldIdStr))
            {
                ViewBag.MoldId = moldIdStr;
                int.TryParse(moldIdStr, out moldId);
            }
            else if (currentNode.MoldId != null)
            {
                ViewBag.moldId = currentNode.MoldId.Value;
                moldId = currentNode.MoldId.Value;
            }

            ViewBag.CurrentMoldType = mold?.MoldType;

            InjectDataSource(c => c.NodeId, contentNodeLogic.GetTreeListItems(currentNode));
            // Status option values: 99 is approved, 1 is under audit, 0 is waiting for audit.
            InjectDataSource(m => m.Status, new List<SelectListItem>()
            {
                new SelectListItem() {Text = "审核通过", Value = "99"},
                new SelectListItem() {Text = "审核中", Value = "1"},
                new SelectListItem() {Text = "待审核", Value = "0"}
            });


            // Values 0 to 4 each name one push destination: lower sites, upper site, Weibo, WeChat
            // and Toutiao.
            InjectDataSource(c => c.PushToWeibo, new List<SelectListItem>()
            {
                new SelectListItem() {Text = "已推送到下级站点", Value = "0"},
                new SelectListItem() {Text = "已报送到上级站点", Value = "1"},
                new SelectListItem() {Text = "已推送到微博", Value = "2"},
                new SelectListItem() {Text = "已推送到微信", Value = "3"},
                new SelectListItem() {Text = "已推送到头条号", Value = "4"}
            });
            InjectDataSource(c => c.PushSource, dataExchangeInterfaceLogic.GetPushSitesSelectListItems());

            // 引用公共的格式化标题跳转页面
            InjectFormatter("titleTagAndSideDetailFormatter");

            ViewBag.NodeName = currentNode.NodeName;
            // 站点显示
            var site = siteLogic.GetEntity(s => s.SiteId == currentNode.SiteId);

            ViewBag.SiteName = site.SiteName;
            ViewBag.SiteId = site.SiteId;
            // 取所有的节点
            var allNodes = contentNodeLogic.GetAll();

            // This reads the node tree as nested sets: a node encloses the current one when its
            // Left is at most and its Right at least the current bounds. With root (1,10), child
            // (2,5) and current (3,4), the list is root, child, current, ordered by Left.
            ViewBag.NodeList = allNodes
                .Where(x => x.Left <= currentNode.Left && x.Right >= currentNode.Right &&
                            permissionNodeIds.Contains(x.NodeId)).OrderBy(o => o.Left).ToList();

            // True when the node has no child nodes.
            ViewBag.HiddenNodeColumn = !contentNodeLogic.GetChildrenNodes(nodeId).Any();

            ViewBag.ShowActions = true;


            ViewBag.IsParentAndContentChangeless = currentNode.IsParentAndContentChangeless;

            // Collects the distinct mold types used by the child nodes that have a mold.
            var moldIds = contentNodeLogic.GetChildNodeList(nodeId).Where(n => n.MoldId != null)
                .Select(n => n.MoldId).ToArray();
            var moldList = ContentMoldLogic.GetMany(n => moldIds.Contains(n.MoldId)).Select(c => c.MoldType).Distinct();
            ViewBag.MoldList = moldList;

            InjectAuditProcessStepDataToManage();

            ViewBag.PushPermission = purviewHelper.SiteAuthorize(ModuleName, "BaseContentPush", "*");
            ViewBag.SiteInterfaceList = Logic.IsHaveDataExchangeInterfaceList();
            // A boolean that is true only when the current site's id is 1.
            ViewBag.DefaultSiteId = SiteContext.Current.SiteId == 1;
            
            // 节点部门的选择显示
            InjectDataSource(c => c.DepartmentId, dispatchDepartmentLogic.GetCurrentSiteGlobalDepartment().BuildTreeSetList(pi => pi.DepartmentName, v => v.DepartmentId));
           
            // With an audit process, the pending-audit view needs last-approval rights on the
            // process plus node Audit permission; without one, Audit permission alone is enough.
            // Super admins always see it.
            if (currentNode.AuditProcessId!=null)
            {
                ViewBag.ShowPendingAuditWait = (auditProcessStepLogic.HasLastApprovePermission(nodeId) &&
                                                nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId,
                                                    "Audit")) ||
                                               SiteContext.Current.Admin.IsSuperAdmin;
            }
            else
            {
                ViewBag.ShowPendingAuditWait = nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId,
                                                   "Audit") ||
                                               SiteContext.Current.Admin.IsSuperAdmin;
            }
            ViewBag.PlatformSensitiveInformationFiltering = SecurityConfig.Instance.SensitiveInformationFiltering;
            SetCurrentUrlViewBag();
        }
    }
}
