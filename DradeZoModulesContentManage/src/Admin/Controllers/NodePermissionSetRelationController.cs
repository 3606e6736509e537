/*
 * Admin MVC controller that assigns role permission sets and user-group access rights to content
 * nodes, one node at a time or in batches. Each GET action builds an empty
 * NodePermissionSetRelationViewModel and fills ViewData["Administrator"] through
 * InjectAdministratorData. Each POST action writes through NodeLogic or the relation logic and
 * then clears the relation cache. The user-group POST also updates each node's PurviewType in
 * chunks of 2000 ids. It then hands the route URL refresh, static page records and node permission
 * cache reset to a background delegate run by AsyncHelper.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 节点权限设置（数据角色权限）方法
    /// </summary>
    [LicensedModule("ContentManage")]
    [AdminAuthorize("Node", "NodePurviewManage")]
    [Area("ContentManage")]
    public class NodePermissionSetRelationController : AdminController<NodePermissionSetRelation, NodePermissionSetRelationLogic>
    {
        /// <summary>
        /// The constructor sets these dependencies and nothing in this class reassigns them.
        /// </summary>
        private readonly NodeUserGroupPurviewLogic nodeUserGroupPurviewLogic;
        private readonly NodeLogic nodeLogic;
        private readonly IManagerProvider managerProvider;
        private readonly ISiteProvider siteProvider;
        private readonly IUserProvider userProvider;
        private readonly StaticHtmlNodeHelper staticHtmlNodeHelper;
        /// <summary>
        /// Used only by the user-group batch action to run the node refresh work as a delegate.
        /// </summary>
        private readonly AsyncHelper asyncHelper;
        /// <summary>
        /// 初始化
        /// </summary>
        public NodePermissionSetRelationController(NodePermissionSetRelationLogic logic, NodeUserGroupPurviewLogic nodeUserGroupPurviewLogic,
              NodeLogic nodeLogic, IManagerProvider managerProvider,
              ISiteProvider siteProvider, IUserProvider userProvider,
              StaticHtmlNodeHelper staticHtmlNodeHelper,
            Microsoft.Extensions.Logging.ILogger<NodePermissionSetRelationController> logger,
            AsyncHelper asyncHelper)
            : base(logic, logger)
        {
            this.nodeUserGroupPurviewLogic = nodeUserGroupPurviewLogic;
            this.nodeLogic = nodeLogic;
            this.managerProvider = managerProvider;
            this.siteProvider = siteProvider;
            this.userProvider = userProvider;
            this.staticHtmlNodeHelper = staticHtmlNodeHelper;
            this.asyncHelper = asyncHelper;
        }

        #region 节点授权

        /// <summary>
        /// 节点授权
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult NodePermissionSetRelationConfig(int id)
        {
            // A title already in ViewBag is kept, and then the node is not loaded at all.
            if (ViewBag.PageTitle == null)
            {
                var node = nodeLogic.GetEntity(id);
                ViewBag.PageTitle = "节点角色配置 - " + node.NodeName;
            }
            // Only NodeId is set here; the role choices come back from the posted form.
            var nodePermissionSetRelation = new NodePermissionSetRelationViewModel()
            {
                NodeId = id
            };
            // The view reads ViewData["Administrator"], so this call is needed before every render
            // of these forms.
            InjectAdministratorData();
            return View(nodePermissionSetRelation);
        }

        /// <summary>
        /// 节点授权
        /// </summary>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        [DataChanged]
        public ActionResult NodePermissionSetRelationConfig(NodePermissionSetRelationViewModel nodePermissionSetRelationViewModel)
        {
            // Persistence is left to NodeLogic, then the user is sent back to the node management
            // page.
            nodeLogic.BatchCreateNodePermissionSetRelation(nodePermissionSetRelationViewModel);
            return SaveSuccessMessage("节点角色配置", Url.AdminAction(nameof(NodeController.Manage), "Node"));
        }

        #endregion

        #region 批量节点授权

        /// <summary>
        /// 批量节点授权
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult BatchNodePermissionSetRelationConfig()
        {
            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = "按节点配置角色权限";
            }

            var nodePermissionSetRelation = new NodePermissionSetRelationViewModel();
            InjectAdministratorData();
            // The batch form starts in append mode rather than replace mode.
            nodePermissionSetRelation.Append = true;
            return View(nodePermissionSetRelation);
        }

        /// <summary>
        /// 节点授权
        /// </summary>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        [DataChanged]
        public ActionResult BatchNodePermissionSetRelationConfig(NodePermissionSetRelationViewModel nodePermissionSetRelation, string ids = null)
        {
            // With no ids selected, the action returns a warning and changes nothing.
            if (ids.IsEmpty())
            {
                return WarningMessage("请选择需要进行批量设置的节点。");
            }
            // For example, "3,7,12" becomes [3, 7, 12]; an entry that is not a number makes
            // Convert.ToInt32 throw.
            int[] nodeIds = ids.Split(',').Select(c => Convert.ToInt32(c)).ToArray();

            // The posted settings and node ids become relation entities, which are stored in one
            // batch, and the cache is cleared so later reads see them.
            var nodePermissionSetRelationes = Logic.AppendNodePermissionSetRelation(nodePermissionSetRelation, nodeIds.ToArray());
            Logic.BatchCreate(nodePermissionSetRelationes);
            Logic.ClearCache();
            return SaveSuccessMessage("节点配置角色权限", Url.AdminAction(nameof(BatchNodePermissionSetRelationConfig), "NodePermissionSetRelation"));
        }
        #endregion

        #region 节点用户组权限设置

        /// <summary>
        /// 节点用户组权限设置
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult BatchNodeUserGroupPurview()
        {
            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = "按节点配置用户组权限";
            }
            // The same site user-group list feeds the content, list and contribute selectors.
            var groups = userProvider.GetSiteUserGroupList();
            this.ViewData["NodeUserGroupContentPurview"] = groups;
            this.ViewData["NodeUserGroupListPurview"] = groups;
            this.ViewData["NodeUserGroupContributePurview"] = groups;
            var nodePermissionSetRelation = new NodePermissionSetRelationViewModel();
            InjectAdministratorData();
            nodePermissionSetRelation.Append = true;
            return View(nodePermissionSetRelation);
        }

        /// <summary>
        /// 节点用户组权限设置
        /// </summary>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        [DataChanged]
        public ActionResult BatchNodeUserGroupPurview(NodePermissionSetRelationViewModel nodePermissionSetRelation, string ids = null)
        {
            if (ids.IsEmpty())
            {
                return WarningMessage("请选择需要进行批量设置的节点。");
            }
            // Both flags are forced to false whatever was posted, so the copy below always carries
            // false.
            nodePermissionSetRelation.PurviewAppend = false;
            nodePermissionSetRelation.PurviewCoverDescendantNodes = false;
            int[] nodeIds = ids.Split(',').Select(c => Convert.ToInt32(c)).ToArray();
            // Only the user-group fields are copied, for NodeLogic's batch method.
            var nodeUserGroup = new NodeUserGroupViewModel()
            {
                NodeUserGroupContentPurview = nodePermissionSetRelation.NodeUserGroupContentPurview,
                NodeUserGroupListPurview = nodePermissionSetRelation.NodeUserGroupListPurview,
                NodeUserGroupContributePurview = nodePermissionSetRelation.NodeUserGroupContributePurview,
                UserGroupContributePurviewType = nodePermissionSetRelation.UserGroupContributePurviewType,
                PurviewType = nodePermissionSetRelation.PurviewType,
                PurviewAppend = nodePermissionSetRelation.PurviewAppend,
                PurviewCoverDescendantNodes = nodePermissionSetRelation.PurviewCoverDescendantNodes,
                UserContributeAutoApprove = nodePermissionSetRelation.UserContributeAutoApprove,
            };
            nodeLogic.BatchAddNodeUserGroupPurview(nodeUserGroup, nodeIds.ToList());
            // Updates are split so that each Contains filter holds at most 2000 ids. For example,
            // 4500 ids give Math.Ceiling(4500 / 2000.00) = 3 passes of 2000, 2000 and 500;
            // dividing by 2000.00 avoids integer truncation.
            if (nodeIds.Count() > 2000)
            {
                var subNodeIds = new List<int>();
                for (var i = 0; i < Math.Ceiling(nodeIds.Count() / 2000.00); i++)
                {
                    subNodeIds = nodeIds.Skip(i * 2000).Take(2000).ToList();
                    nodeLogic.BatchUpdate(x => subNodeIds.Contains(x.NodeId), x => new Node
                    {
                        PurviewType = nodePermissionSetRelation.PurviewType
                    });
                }
            }
            else
            {
                // At 2000 ids or fewer, a single update covers every selected node.
                nodeLogic.BatchUpdate(x => nodeIds.Contains(x.NodeId), x => new Node
                {
                    PurviewType = nodePermissionSetRelation.PurviewType
                });
            }
            // Site id and admin name are read here on the request and captured by the closure, so
            // the delegate does not read SiteContext itself.
            var siteId = SiteContext.Current.SiteId;
            var creator = SiteContext.Current.Admin.AdministratorName;
            // The lambda's nodeLogic parameter hides the field, and the helper is resolved from
            // the supplied provider instead of the injected field.
            asyncHelper.RunAsync<NodeLogic>((nodeLogic, provider) =>
            {
                var staticHtmlNodeHelper = provider.GetService<StaticHtmlNodeHelper>();
                var nodes = new List<Node>();
                // Nodes are reloaded in the same 2000-id chunks, after the PurviewType update
                // above.
                for (var i = 0; i < nodeIds.Length; i += 2000)
                {
                    var subNodeIds = nodeIds.Skip(i).Take(2000).ToList();
                    nodes.AddRange(nodeLogic.GetMany(x => subNodeIds.Contains(x.NodeId)).ToList());
                }
                // Route URLs are recomputed from the reloaded nodes.
                nodeLogic.UpdateNodeRouteUrl(nodes);
                //修改访问权限为公开时 添加静态节点页面记录
                if (nodePermissionSetRelation.PurviewType == PurviewType.Open)
                {
                    // Only the Open type adds static page records; every other type deletes them
                    // for the same ids.
                    staticHtmlNodeHelper.BatchAdd(siteId, nodeIds.ToList(), creator, "批量添加节点权限");
                }
                else
                {
                    staticHtmlNodeHelper.BatchDelete(siteId, nodeIds.ToList(), creator, "批量删除节点权限");
                }

                // Setting the posted value on the in-memory nodes makes the rebuilt permission
                // cache match what was written.
                nodes.ForEach(x => x.PurviewType = nodePermissionSetRelation.PurviewType);
                //重置节点权限缓存
                nodeLogic.SetNodePermissionCaches(nodes);
                nodeLogic.ClearCache();
            });

            // This runs on the request path, separately from the cache clearing inside the
            // background delegate.
            Logic.ClearCache();
            return SaveSuccessMessage("节点配置用户组权限", Url.AdminAction(nameof(BatchNodeUserGroupPurview), "NodePermissionSetRelation"));
        }
        #endregion

        /// <summary>
        /// 数据变更时调用方法
        /// </summary>
        protected override void OnDataChangedActionExecuted(ActionExecutedContext context)
        {
            // Each action that changes data drops the relation cache, so stale node permissions
            // are not served.
            Logic.ClearCache();
        }

        /// <summary>
        /// 注入管理员数据
        /// </summary>
        protected void InjectAdministratorData()
        {
            // The permission set ids that grant ContentManage/BaseContent/Manage are passed with
            // the current site id, and the resulting administrator data is stored for the view.
            var purviewIds = siteProvider.GetSitePermissionSetIds("ContentManage", "BaseContent", "Manage");
            ViewData["Administrator"] = managerProvider.InjectAdministratorData(purviewIds, SiteContext.Current.SiteId);
        }
    }
}
