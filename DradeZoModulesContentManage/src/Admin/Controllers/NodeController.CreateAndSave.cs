/*
 * Builds and saves new content-tree nodes for the admin area, edits existing nodes and checks a
 * node's top ancestor's status. CreateNode prepares the create form: a child starts as a copy of
 * its parent's settings, while a top-level node starts with default route rules. The form posts to
 * SaveNode, which checks the route rules and mold-based rules before handing over to Create.
 * Create runs the duplicate, archive and department checks, adds the node, then writes its
 * relations, permissions and caches, and queues route and static-page updates to run in the
 * background.
 */
using AutoMapper;
using Newtonsoft.Json;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 节点管理
    /// </summary>
    public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
    {
        [AdminAuthorizeAttribute("Edit")]
        [NotSiteConstraintDataPurview]
        [HttpGet]
        public ActionResult CreateNode(int parentId, int? addType, int? limitLevel)
        {
            var node = new Node();
            var nodeType = Request.Get("NodeType");

            // Parent id is hidden on the form when inserting a node as a sibling, either after or
            // before the clicked node.
            if (addType == (int)AddNodeType.AddSiblingNode || addType == (int)AddNodeType.AddPreviousSiblingNode)
            {
                InjectPropertyDynamicMetadata<int?>(n => n.ParentId, new DynamicPropertySetting { ShowForEdit = false });
            }
            if (parentId > 0)
            {
                var pModel = Logic.GetEntity(parentId);
                // A self-map copies the parent, so the new child inherits its settings; the fields
                // below are then reset so names, identifiers, images, metadata and references are
                // not carried over.
                node = new MapperConfiguration(n => n.CreateMap<Node, Node>()).CreateMapper().Map<Node, Node>(pModel);
                node.SiteId = SuperordinateId;
                // NodeType falls back to Content when the request has no NodeType value.
                node.NodeType = !string.IsNullOrEmpty(nodeType) ? (NodeType)Enum.Parse(typeof(NodeType), nodeType) : NodeType.Content;
                node.ParentId = parentId;
                node.NodeName = null;
                node.Identifier = null;
                node.FeaturedImage = null;
                node.Description = null;
                node.MetaKeywords = null;
                node.MetaDescription = null;
                node.ColumnType = null;
                node.NodeReferenceRelations = null;
                node.NodeReferenceCount = 0;
                // ViewBag.Times is 0 for a child of an existing node and 1 for a top-level node.
                ViewBag.Times = 0;
                SetBoolValueByParent(pModel);
            }
            else
            {
                node.SiteId = SuperordinateId;
                // Unlike the child branch there is no fallback here, so a missing or unknown
                // NodeType makes Enum.Parse throw.
                node.NodeType = (NodeType)Enum.Parse(typeof(NodeType), nodeType);
                node.ListPageRouteRule = "{NestedIdentifier}{?_{pageid}}";
                node.ContentPageRouteRule = "{NestedIdentifier}/content_{id}{?_{pageid}}";
                node.ParentId = parentId;
                ViewBag.Times = 1;
            }
            var molds = contentMoldLogic.GetAll();
            var infoMolds = new Dictionary<int, object>();
            foreach (var mold in molds)
            {
                // Keyed by MoldId; Dictionary.Add throws if two molds share an id.
                infoMolds.Add(mold.MoldId, new { DefaultListViewPath = mold.DefaultListViewPath, DefaultContentViewPath = mold.DefaultContentViewPath });
            }

            // Serialized so the form's script can look up default list and content view paths per
            // mold, and which molds are public-information ones.
            ViewBag.Molds = JsonConvert.SerializeObject(infoMolds, Formatting.Indented);
            ViewBag.PublicInformationMoldIds = JsonConvert.SerializeObject(molds.Where(m => m.MoldType == MoldType.PublicInformation).Select(m => m.MoldId), Formatting.Indented);
            ViewBag.MultimodeUEditorToolBar = node.NodeType == NodeType.Single ? ToolBar.MultimodeUEditorToolBar : ToolBar.UploadUImage;
            return base.Create(parentId, node, "CreateNode");
        }

        [ModifyAction]
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthorizeAttribute("Edit")]
        [NotSiteConstraintDataPurview]
        public ActionResult SaveNode(Node node, int? parentId, int nodeType, int? addType, int? limitLevel)
        {
            // Enum.Parse accepts the numeric string, so for example 2 maps to the NodeType member
            // whose value is 2.
            node.NodeType = (NodeType)Enum.Parse(typeof(NodeType), nodeType.ToString(CultureInfo.InvariantCulture));
            if (node.NodeType != NodeType.Link)
            {
                var checkRouteRule = CheckRouteRule(node);
                // CheckRouteRule signals success with an EmptyResult; any other result is an error
                // response and is returned unchanged.
                if (checkRouteRule.GetType() != typeof(EmptyResult))
                {
                    return checkRouteRule;
                }
            }
            if (node.MoldId == null)
            {
                // Without a mold there is no mold-based rule to apply, so Create runs without the
                // cache clearing below.
                return Create(parentId, addType, limitLevel, node);
            }
            var model = contentMoldLogic.GetEntity(node.MoldId.Value);
            if (model.MoldType == MoldType.PublicInformation || model.MoldType == MoldType.Archive)
            {
                // Nodes using public-information or archive molds have their user-group
                // contribution permission forced to None.
                node.UserGroupContributePurviewType = UserGroupContributePurviewType.None;
            }
            contentManageViewCacheManager.ClearAllCache();
            nodePermissionSetAllRelationLogic.ClearCache();
            return Create(parentId, addType, limitLevel, node);
        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        [NotSiteConstraintDataPurview]
        public override ActionResult Create(int? parentId, int? addType, int? limitLevel, Node model)
        {
            if (!ModelState.IsValid)
            {
                return ValidationErrorResult();
            }
            if (!CheckSiteExist(model))
            {
                return WarningMessage("外部链接地址的站点标识符不存在！");
            }
            //节点编码重复验证
            if (!string.IsNullOrWhiteSpace(model.NodeCode) && GetRepeatNode(model.NodeCode).Any())
            {
                return WarningMessage("当前节点编码已被使用！");
            }
            // Identifier must be unique within the current site; NodeCode, checked above, is only
            // checked when it is not blank.
            var count = nodeLogic.Count(x => x.Identifier == model.Identifier && x.SiteId == SiteContext.Current.SiteId);
            if (count > 0)
            {
                return WarningMessage("当前节点标识符已被使用！");
            }

            if (parentId.HasValue && parentId.Value > 0)
            {
                var nodeModel = Logic.GetEntity(parentId.Value);
                var parentNode = nodeExtend.ParentNode(nodeModel);
                // Rejects the add when the clicked node is archived and the new node would be its
                // child, or when the clicked node's parent is archived.
                if ((nodeModel.Archived && addType != null && addType.Value == (int)AddNodeType.AddChild) ||
                    (parentNode != null && parentNode.Archived == true))//点击的节点以及爹节点存在一个归档,不可以添加节点，添加链接也不行，
                {
                    return ErrorMessage("归档节点无法添加子节点！");
                }
            }
            var publicMoldIds = contentMoldLogic.GetMany(m => m.MoldType == MoldType.PublicInformation).Select(m => m.MoldId).ToList();
            // Public-information molds require a publishing department.
            if (model.MoldId.HasValue && publicMoldIds.Contains(model.MoldId.Value) && !model.DepartmentId.HasValue)
            {
                return ErrorMessage("公开信息内容模型的发文部门必选");
            }

            // Both relation lists are kept here because NodePermissionSetRelations is cleared
            // before the add and written separately once the node exists.
            var nodePermissionSetRelations = model.NodePermissionSetRelations;
            var nodeAllowDesignatedSiteRelations = model.NodeAllowDesignatedSiteRelations;

            if (!string.IsNullOrWhiteSpace(model.NodeReferenceRelation))
            {
                // Counts distinct ids in the comma list, e.g. "3,5,3" gives 2; a non-numeric entry
                // makes int.Parse throw.
                model.NodeReferenceCount = Array.ConvertAll(model.NodeReferenceRelation.Split(','), int.Parse).Distinct().ToList().Count();
            }
            model.NodePermissionSetRelations = null;//插入节点时不返回权限配置
            // Default subscription stays on only when subscription itself is enabled.
            if (model.IsDefaultSubscribe && model.EnableSubscribe)
            {
                model.IsDefaultSubscribe = true;
            }
            else
            {
                model.IsDefaultSubscribe = false;
            }
            BeforeModelSave(model);

            // Everything after this call reads model.NodeId, so it must run after Add.
            Logic.Add(parentId, addType, limitLevel, SuperordinateId, model);
            if (model.NodeType == NodeType.Content && !string.IsNullOrWhiteSpace(model.NodeReferenceRelation))
            {
                // Reference rows are written only for Content nodes.
                nodeReferenceRelationLogic.AddNodeReferenceRelation(model);
            }
            if (model.PurviewType == PurviewType.Authentication)
            {
                // User-group links are added only for nodes that require authentication.
                nodeLogic.BatchAddNodeUserGroup(model);
            }

            var nodePermissionSetRelationViewModel = new NodePermissionSetRelationViewModel
            {
                NodeId = model.NodeId,
                NodePermissionSetRelations = nodePermissionSetRelations
            };
            nodeLogic.BatchCreateNodePermissionSetRelation(nodePermissionSetRelationViewModel);
            // Permission rows were just rewritten, so the permission-set edit cache is cleared
            // right after them.
            nodePermissionSetRelationLogic.ClearCache();//清除节点权限集合编辑缓存
            Logic.UpdateNodeInterfaceRealtons(model, nodeAllowDesignatedSiteRelations);
            nodeLogicHelper.DeleteNodeCache(model.NodeId);
            Logic.UpdateNodeTemplatePartialRelations(model.NodeId);
            UpdateUserGroupPurview(model);

            // Route URLs are rebuilt in the background from an untracked copy of the node as read
            // from the logic layer.
            asyncHelper.RunAsync<NodeLogic>((logic, provider) => {
                logic.AsyncUpdateNodeRouteUrl(logic.GetEntityAsNoTracking(model.NodeId));
            });

            // Site id and admin name are read here, while the request is running, and passed into
            // the task as plain values.
            var siteId = SiteContext.Current.SiteId;
            var creator = SiteContext.Current.Admin.AdministratorName;
            asyncHelper.RunAsync<StaticHtmlNodeHelper>((staticHtmlNodeHelper, serviceProvider) =>
            {
                // Queues static HTML generation for the new node, labelled as a node creation.
                staticHtmlNodeHelper.Add(siteId, model.NodeId, creator, "创建节点", true, true);
                // Open nodes need no permission cache entry.
                if (model.PurviewType != PurviewType.Open)
                {
                    // The task's own NodeLogic: the request's is disposed once the request ends.
                    var logic = serviceProvider.GetService<NodeLogic>();
                    var omodel = logic.GetEntity(n => n.NodeId == model.NodeId);
                    logic.SetNodePermissionCache(omodel);
                }
            });

            // Caches are cleared at the end, after all the writes above.
            contentManageViewCacheManager.ClearAllCache();
            nodePermissionSetAllRelationLogic.ClearCache();
            return CreateSuccessMessage(model);
        }

        [AdminAuthorizeAttribute("Edit")]
        [HttpGet]
        public override ActionResult Modify(int id)
        {
            // Only super admins can see and edit NodeReferenceRelation on the edit form.
            if (!SiteContext.Current.Admin.IsSuperAdmin)
            {
                InjectPropertyDynamicMetadata<string>(n => n.NodeReferenceRelation, new DynamicPropertySetting { ShowForEdit = false });
            }

            return base.Modify(id);
        }

        [NotSiteConstraintDataPurview]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public JsonResult IsParentClose(int nodeId)
        {
            var model = Logic.GetEntity(nodeId);
            var supremeNode = nodeService.GetParentNode(model);
            // Returns true when the top ancestor is missing or Open, and false for any other
            // status.
            if (supremeNode != null && supremeNode.NodeStatus == NodeStatus.Open)
            {
                return Json(true);
            }
            if (supremeNode == null)
            {
                return Json(true);
            }
            return Json(false);
        }
    }
}
