/*
 * Lets admins grant user groups access to content nodes, and also re-analyses node template
 * relations and exports nodes to Excel. SetNodeUserGroup applies one group's settings to a node
 * and, if asked, its descendants. It writes the purview rows, updates the nodes in chunks,
 * notifies each CMS module in the background and rebuilds the site's node cache.
 * SetUserGroupPermission, GetUserGroupPermissionSetData and SaveUserGroupPermission give a
 * per-group view, grid and save. The save replaces all of the group's purview rows for the current
 * site with the submitted set.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;
using System;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
    {
        /// <summary>
        /// 设置用户组权限
        /// </summary>
        /// <param name="nodeUserGroupViewModel"></param>
        /// <param name="serviceScopeFactory"></param>
        /// <param name="viewName"></param>
        /// <returns></returns>
        [AdminAuthorize(nameof(Node), "NodePurviewManage")]
        [NotSiteConstraintDataPurview]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult SetNodeUserGroup([FromServices] IServiceScopeFactory serviceScopeFactory, NodeUserGroupViewModel nodeUserGroupViewModel, string viewName)
        {      
            //获取节点信息
            var nodeInfo = Logic.GetEntity(x => x.NodeId == nodeUserGroupViewModel.NodeId);
            //递归方式封装子类
            var nodeIdList = nodeLogic.GetNodeIds(nodeUserGroupViewModel.NodeId, nodeUserGroupViewModel.PurviewCoverDescendantNodes);
            // The group's purview rows are written for every collected node id before the nodes'
            // own PurviewType and UserContributeAutoApprove fields are updated below.
            nodeLogic.BatchAddNodeUserGroupPurview(nodeUserGroupViewModel, nodeIdList);           
            // Above 2000 ids, the update runs in chunks, so each Contains filter holds at most
            // 2000 ids; for example, 4500 ids give three passes of 2000, 2000 and 500.
            if(nodeIdList.Count() > 2000)
            {
                List<int> nodekIdList = new List<int>();
                // Dividing by 2000.0 keeps the fraction so that Math.Ceiling counts a final
                // partial chunk, which integer division would drop: 4500 / 2000.0 = 2.25 gives 3
                // passes.
                for(var i=0; i < Math.Ceiling(nodeIdList.Count() / 2000.0); i++)
                {
                     nodekIdList = nodeIdList.Skip(i * 2000).Take(2000).ToList();

                    // Only PurviewType and UserContributeAutoApprove are assigned on the matched
                    // nodes; the same assignment as the single-batch branch below.
                    Logic.BatchUpdate(x => nodekIdList.Contains(x.NodeId),
                                    x => new Node
                                    {
                                        PurviewType = nodeUserGroupViewModel.PurviewType,
                                        UserContributeAutoApprove = nodeUserGroupViewModel.UserContributeAutoApprove
                                    });
                }

            }
            else
            {
                Logic.BatchUpdate(x => nodeIdList.Contains(x.NodeId),
                                    x => new Node
                                    {
                                        PurviewType = nodeUserGroupViewModel.PurviewType,
                                        UserContributeAutoApprove = nodeUserGroupViewModel.UserContributeAutoApprove
                                    });
            }

            // Site id, admin name and the display name are read here on the request thread and
            // captured as plain values for the background delegate.
            var siteId = SiteContext.Current.SiteId;
            var creator = SiteContext.Current.Admin.AdministratorName;
            var userDisplayName = DynamicSettingModelProperty.ModuleDisplayName("UserManage", "会员");
            // The action does not wait for this delegate; each module returned by GetModules
            // receives the same group id and node id list, and the success response may be sent
            // before modules finish.
            asyncHelper.RunAsync<NodeLogic>((nodeLogic, serviceScope) =>
            {
                var modules = serviceScope.GetRequiredService<IDradeZoCmsModuleManager>();
                foreach (var module in modules.GetModules())
                {
                    module.SetNodeUserGroup(siteId, nodeUserGroupViewModel.UserGroupId, nodeIdList, creator, userDisplayName);
                }
            });
            // The default return target is the purview details page; a viewName of exactly
            // "manage" switches it to the node Manage page.
            var url = Url.AdminAction(nameof(DetailsNodeUserGroupPurview), true);
            if (viewName == "manage")
            {
                url = Url.AdminAction(nameof(Manage), true);
            }
           

            // The site's node cache is rebuilt after the batch updates so later reads see the new
            // PurviewType values.
            Logic.DeleteNodeCacheAlsoAddAgain(siteId);
            return SuccessMessage("设置" + userDisplayName + "组权限成功！", url, false);
        }
        /// <summary>
        /// 查看节点权限节点列表
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult DetailsNodeUserGroupPurview()
        {            
            return View(new NodeUserGroupPurviewListViewModel());
        }
        /// <summary>
        /// 设置用户组权限
        /// </summary>
        /// <returns></returns>
        [AllowAnyRole]
        [NotSiteConstraintDataPurview]
        [HttpGet]
        public ActionResult SetUserGroupPermission(int id)
        {
            // Query values are handed to the view unparsed; a missing parameter passes through as
            // whatever Request.Query returns.
            ViewBag.IsPlatform = Request.Query("isPlatform");
            ViewBag.UserGroupId = id;
            ViewBag.SelectSiteId = Request.Query("selectSiteId");
            // The node count uses the current site, not the selectSiteId query value.
            var result = Logic.Count(x => x.SiteId == SiteContext.Current.SiteId);
            ViewBag.Nodes = result;
            // The group's rows are loaded without a site filter, so the three counts below cover
            // the group's purviews on every site.
            var userGroupPermission = nodeUserGroupPurviewLogic.GetMany(x => x.UserGroupId == id).ToList();
            ViewBag.ContentPurviewCount = userGroupPermission.Count(x => x.ContentPurview);
            ViewBag.ListPurviewCount = userGroupPermission.Count(x => x.ListPurview);
            ViewBag.ContributePurview = userGroupPermission.Count(x => x.ContributePurview);
            return View(new NodeUserGroupPurviewViewModel());
        }
        [AllowAnyRole]
        [NotSiteConstraintDataPurview]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult GetUserGroupPermissionSetData(int id)
        {
            var result = new GridResult();
            var siteIdString = Request.Query("siteId");
            // If siteId is missing or not a number, TryParse leaves it 0, and that 0 is passed to
            // GetUserGroupPermissionSetList.
            int.TryParse(siteIdString, out var siteId);

            var list = Logic.GetUserGroupPermissionSetList(id, siteId).ToList();
            result.SetDataSource(list);
            // The whole list is sent at once, so the total is just the list length; no paging
            // happens here.
            result.TotalItemCount = list.Count();

            return result;
        }
        [AllowAnyRole]
        [NotSiteConstraintDataPurview]
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AllActionLog]
        public ActionResult SaveUserGroupPermission(UserGroupPermissionSetListViewModel model)
        {
            var currentSiteId = SiteContext.Current.SiteId;
            // Saving is delete-then-recreate: only this group's rows on nodes of the current site
            // are removed, so other sites keep theirs; with a null UserGroupPurviews the group
            // ends with no rows on this site.
            nodeUserGroupPurviewLogic.BatchDelete(x => x.UserGroupId == model.UserGroupId && x.Node.SiteId == currentSiteId);

            var result = new List<NodeUserGroupPurview>();
            var isPlatformString = Request.Query("isPlatform");

            if (model.UserGroupPurviews != null)
            {
                // A set of the current site's node ids allows constant-time checks of each
                // submitted entry.
                var siteNodeIds = new HashSet<int>(Logic.GetMany(x => x.SiteId == currentSiteId).Select(x => x.NodeId));
                foreach (var purview in model.UserGroupPurviews)
                {
                    // Entries for another group or for a node outside the current site are
                    // dropped, so the save cannot create rows beyond what the delete above
                    // cleared.
                    if (purview.UserGroupId != model.UserGroupId || !siteNodeIds.Contains(purview.NodeId))
                    {
                        continue;
                    }
                    var userGroupPurview = new NodeUserGroupPurview();
                    //查询待保存列表里是否存在相同主键的数据，如果存在就更改数据，避免保存冲突
                    var nodeUserGroup = result.FirstOrDefault(x => x.NodeId == purview.NodeId);
                    // Duplicate entries for one node merge by OR: a flag can only be turned on,
                    // never back off. Example: node 5 sent first with Content=true and then with
                    // List=true yields one row with both true.
                    if (nodeUserGroup != null)
                    {
                        if (purview.ContentPurview)
                        {
                            nodeUserGroup.ContentPurview = purview.ContentPurview;
                        }
                        if (purview.ListPurview)
                        {
                            nodeUserGroup.ListPurview = purview.ListPurview;
                        }
                        if (purview.ContributePurview)
                        {
                            nodeUserGroup.ContributePurview = purview.ContributePurview;
                        }
                    }
                    else
                    {
                        userGroupPurview.NodeId = purview.NodeId;
                        userGroupPurview.UserGroupId = purview.UserGroupId;
                        userGroupPurview.ContentPurview = purview.ContentPurview;
                        userGroupPurview.ListPurview = purview.ListPurview;
                        userGroupPurview.ContributePurview = purview.ContributePurview;
                        result.Add(userGroupPurview);
                    }
                }
                // One batch insert is made for the merged rows, one per node.
                nodeUserGroupPurviewLogic.BatchCreate(result);
            }
            string url = Url.AdminAction("Manage", "SiteUser", "UserManage", new { isFilter = true }, true, true);
            if (isPlatformString == "true")
            {
                url = Url.AdminAction("Manage", "User", "UserManage", new { isFilter = true }, true, true);
            }
            // Both caches are cleared so permission checks and node reads pick up the replaced
            // rows.
            nodeUserGroupPurviewLogic.ClearCache();
            Logic.ClearCache();
            return SuccessMessage("设置" + DynamicSettingModelProperty.ModuleDisplayName("UserManage", "会员") + "组权限成功！", "", false);
        }
        /// <summary>
        /// 分析并更新节点调用模版
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult UpdateNodePartialViewRelations()
        {
            ViewBag.PageTitle = "更新节点调用关联关系";

            return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateAllNodeTemplatePartialRelations()
        {
            // All analysis and updating happens in NodeLogic; the action only reports success.
            Logic.UpdateAllNodeTemplatePartialRelations();
            return SuccessMessage("分析并更新节点调用关联关系成功！", "", false);
        }
        [HttpGet]
        [AllActionLog]
        public override ActionResult ExportExcel()
        {
            var siteName = siteProvider.GetSiteName(SiteContext.Current.SiteId);
            // Only nodes whose superordinate id equals the controller's SuperordinateId are
            // exported, sorted by Left.
            var list = Logic.GetMany(SearchParameters.CreateByRule(
                                    ModelTypeData.GetSuperordinateIdName(), SuperordinateId, ConditionalOperator.Equal)
                                    ).OrderBy(x => x.Left).ToList();
            // The file title joins the site name, the character 的 and the Node model's display
            // name.
            return ExportHelper.ToExcel(Logger, MetadataProvider, list, siteName + "的" + GetModelDisplayName(typeof(Node)));
        }
    }
}
