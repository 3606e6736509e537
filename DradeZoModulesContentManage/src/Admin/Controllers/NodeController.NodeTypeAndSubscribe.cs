/*
 * Admin actions on content nodes: replacing the current site's administrator permission
 * assignments, rewriting a node's category subscriptions, changing a node's type, and returning
 * tree items as JSON. Changing the type takes two requests. The GET NodeTypeModify prepares the
 * node and the form's field metadata for the new type. The POST refuses archived nodes, archived
 * target parents and nodes that still hold content, then saves, clears caches and queues route and
 * static-page updates in the background.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using DradeZo.Foundation;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
    {
        /// <summary>
        /// 父节点的 Id；根节点为 null
        /// </summary>
        private int? GetParentId(int nodeId)
        {
            // If GetParentNode returns null, the result is null, which is how a root node is
            // represented.
            return Logic.GetParentNode(nodeId)?.NodeId;
        }

        [HttpPost, ValidateAntiForgeryToken, NotSiteConstraintDataPurview]
        public ActionResult SaveNodePurviewManager(NodePermissionSetManagerViewModel nodePermissionSetManagers)
        {
            // A missing list is treated as empty, so every existing relation on this site's nodes
            // is deleted below.
            if (nodePermissionSetManagers.NodePermissionSetRelations == null)
            {
                nodePermissionSetManagers.NodePermissionSetRelations = new List<NodePermissionSetRelation>();
            }


            // Only relations on the current site's nodes are compared, so relations on other
            // sites' nodes are never deleted here.
            var nodeIds = nodeLogic.GetMany(n => n.SiteId == SiteContext.Current.SiteId).Select(n => n.NodeId).ToArray();
            var logic = nodePermissionSetRelationLogic;
            var oldNodePermissionSetRelations = logic.GetMany(t => nodeIds.Contains(t.NodeId)).ToList();


            // Rows match on the (AdministratorId, NodeId) pair alone, not on Id. Example: stored
            // {(1,5),(2,5)} and posted {(2,5),(3,7)} delete (1,5), add (3,7) and leave (2,5) as it
            // is. Except yields distinct items, so a pair posted twice is added once.
            var deleteNodePermissionSetRelations =
                oldNodePermissionSetRelations.Except(nodePermissionSetManagers.NodePermissionSetRelations, new EqualityComparerHelper<NodePermissionSetRelation>((x, y) => x.AdministratorId == y.AdministratorId && x.NodeId == y.NodeId));
            var addNodePermissionSetRelations =
                nodePermissionSetManagers.NodePermissionSetRelations.Except(oldNodePermissionSetRelations,
                                                                            new EqualityComparerHelper
                                                                                <NodePermissionSetRelation>(
                                                                                (x, y) =>
                                                                                x.AdministratorId == y.AdministratorId &&
                                                                                x.NodeId == y.NodeId));

            // Deletion uses the Ids of the stored rows, because posted rows may not carry them.
            logic.BatchDelete(deleteNodePermissionSetRelations.Select(c => c.Id).ToList());
            foreach (var relation in addNodePermissionSetRelations)
            {
                logic.Add(relation);
            }

            // The cache is cleared after all writes so later reads see the new assignment set.
            logic.ClearCache();


            return SaveSuccessMessage(string.Empty, Url.AdminAction("Manage", new { nodeId = 1 }),false);
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Subscribe(ICollection<CategoryRelation> categoryRelations, [SiteConstraintDataPurview] Int32 nodeId, ICollection<Int32> categoryIds)
        {
            var logic = categoryRelationLogic;
            // Only this node's relations for the listed categoryIds are removed, and the posted
            // ones are re-added. Relations to categories not in categoryIds stay untouched.
            logic.BatchDelete(c => c.NodeId == nodeId && categoryIds.Contains(c.CategoryId));
            foreach (var categoryRelation in categoryRelations)
            {
                // Entries with CategoryId 0 are not saved, so for a listed category they act as a
                // removal.
                if (categoryRelation.CategoryId != 0)
                {
                    logic.Add(categoryRelation);
                }
            }
            return SuccessMessage("数据订阅及共享配置成功！", Url.AdminAction("Manage", new { nodeId = 1 }));
        }

        #region 修改节点类型

        [AdminAuthorize("Edit"), HttpGet]
        public ActionResult ChangeNodeType(Int32 id)
        {
            var node = Logic.GetEntity(c => c.NodeId == id);
            ViewBag.PageTitle = "修改节点类型";
            return View(node);
        }

        #region 编辑获取节点数据

        [AdminAuthorize("Edit"), HttpGet]
        public ActionResult NodeTypeModify(Int32 nodeId, NodeType nodeType)
        {
            ViewBag.EditState = EditState.Modify;
            //获得更新的Node实体
            var node = Logic.GetEntity(nodeId);
            // ParentId is filled from the tree so the form shows the node's current parent.
            node.ParentId = GetParentId(nodeId);
            //若节点类型为引用节点,先清空引用节点所对应的原始节点列表
            if (node.NodeReferenceCount > 0 && Logic.HasReference(nodeId))
            {
                // These relations are deleted as soon as the form is opened, before any save. On
                // POST, a content-type node gets NodeReferenceCount recomputed and its relations
                // rewritten from the posted NodeReferenceRelation.
                var nodeReferenceRelationLogic1 = nodeReferenceRelationLogic;
                var ids = nodeReferenceRelationLogic1.GetMany(c => c.NodeId == nodeId).Select(c => c.Id).ToList();
                nodeReferenceRelationLogic1.BatchDelete(ids);
            }
            //更新节点类型
            node.NodeType = nodeType;
            // Runs after NodeType is set, so the edit hook sees the new type.
            OnEditExecuting(node);

            // The same ContentChangeless flag is relabelled for Content and Single and hidden for
            // Link. Other types keep its default metadata.
            if (node.NodeType == NodeType.Content)
            {
                var additionalValues = new Dictionary<string, Object> { { "ToolTip", "当此节点下有子节点时不可在此节点中添加内容" } };
                InjectPropertyDynamicMetadata(n => n.ContentChangeless, new DynamicPropertySetting
                {
                    DisplayName = "禁止添加内容",
                    AdditionalValues = additionalValues
                });
            }
            else if (node.NodeType == NodeType.Single)
            {
                var additionalValues = new Dictionary<string, Object> { { "ToolTip", "" } };
                InjectPropertyDynamicMetadata(n => n.ContentChangeless, new DynamicPropertySetting
                {
                    DisplayName = "禁止在内容采编发中栏节点树中显示",
                    AdditionalValues = additionalValues
                });
            }
            else if (node.NodeType == NodeType.Link)
            {
                InjectPropertyDynamicMetadata(n => n.ContentChangeless, new DynamicPropertySetting
                {
                    ShowForEdit = false
                });
            }

            // A content node with no page size gets a default of 10 items per page.
            if (node.NodeType == NodeType.Content && node.ContentPageSize == 0)
            {
                node.ContentPageSize = 10;
            }
            
            // 初始化默认URL规则：NodeContent
            if (node.ListPageRouteRule == null && node.ContentPageRouteRule == null && node.NodeType == NodeType.Content && node.NodeReferenceCount == 0)
            {
                // Default route rules are set only for a content node with no references whose two
                // rules are both unset, so existing rules are never overwritten.
                node.ListPageRouteRule = "{NestedIdentifier}{?_{pageid}}";
                node.ContentPageRouteRule = "{NestedIdentifier}/content_{id}{?_{pageid}}";
            }

            //编辑页顶部标题
            if (ViewBag.PageTitle == null)
                ViewBag.PageTitle = "配置" + GetModelDisplayName(typeof(Node));

            return View(node);
        }

        [HttpPost, ValidateAntiForgeryToken, AdminAuthorize("Edit")]
        public ActionResult NodeTypeModify(Node node)
        {
            // The stored copy supplies the archived flag, the mold and the status, none of which
            // are taken from the form.
            var nodeBeforeModify = Logic.GetEntity(node.NodeId);
            if (nodeBeforeModify.Archived)
                return WarningMessage("归档节点无法修改！", "", "", false);

            // 如果目标父节点已归档，则禁止移动!
            if (node.ParentId.HasValue && node.ParentId.Value > 0)
            {
                var parentNode = Logic.GetEntity(node.ParentId.Value);
                if (parentNode.Archived)
                {
                    return WarningMessage("无法设置节点到已归档节点下！", "", "", false);
                }
            }

            var contentMoldLogic1 = contentMoldLogic;
            // A node without MoldId looks up mold 0. If that gives null, the switch below falls to
            // the default branch and counts articles.
            var contentMold = contentMoldLogic1.GetEntity(!nodeBeforeModify.MoldId.HasValue ? 0 : nodeBeforeModify.MoldId.Value);

            //如果节点下挂有数据,则不可修改节点类型
            var dataCount = 0;
            switch (contentMold?.MoldType)
            {
                case MoldType.Content:
                    dataCount = baseContentLogicContent.Count(c => node.NodeId == c.NodeId.Value);
                    break;
                case MoldType.Photo:
                    dataCount = baseContentLogicPhoto.Count(c => node.NodeId == c.NodeId.Value);
                    break;
                case MoldType.Video:
                    dataCount = baseContentLogicVideo.Count(c => node.NodeId == c.NodeId.Value);
                    break;
                case MoldType.PublicInformation:
                    dataCount = baseContentLogicPublicInformation.Count(c => node.NodeId == c.NodeId.Value);
                    break;
                case MoldType.Archive:
                    dataCount = baseContentLogicArchive.Count(c => node.NodeId == c.NodeId.Value);
                    break;
                default:
                    dataCount = baseContentLogicArticle.Count(c => node.NodeId == c.NodeId.Value);
                    break;
            }

            // Any content under the node blocks a type change, whatever the old and new types are.
            if (dataCount > 0)
            {
                return WarningMessage("该节点有数据，无法更改节点类型！", "", "", false);
            }

            if (nodeBeforeModify.NodeType == NodeType.Content || node.NodeType == NodeType.Content)
            {
                if (!string.IsNullOrEmpty(node.NodeReferenceRelation))
                {
                    // Duplicate ids count once. Example: "3,5,3" gives {3,5} and a count of 2.
                    // int.Parse throws on a non-numeric part.
                    node.NodeReferenceCount =
                        Array.ConvertAll(node.NodeReferenceRelation.Split(','), int.Parse).Distinct().ToList().Count();
                }
                else
                {
                    node.NodeReferenceCount = 0;
                }
                // Runs when the node leaves or enters the Content type, so stale references are
                // rewritten both ways.
                nodeReferenceRelationLogic.UpdateNodeReferenceRelation(node);
            }

            if (node.NodeType == NodeType.Content)
            {
                // Uses the mold of the stored node, so public-information and archive content
                // nodes always have user-group contribution set to None.
                if (contentMold?.MoldType == MoldType.PublicInformation || contentMold?.MoldType == MoldType.Archive)
                {
                    node.UserGroupContributePurviewType = UserGroupContributePurviewType.None;
                }
            }

            // Status is copied from the stored node, so this form cannot change it.
            node.NodeStatus = nodeBeforeModify.NodeStatus;
            BeforeModelSave(node);
            Logic.Modify(node);
            nodeLogicHelper.DeleteNodeCache(node.NodeId);
            // Site id and administrator name are read here, so the background delegate uses this
            // request's values instead of reading SiteContext itself.
            var siteId = SiteContext.Current.SiteId;
            var creator = SiteContext.Current.Admin.AdministratorName;
            // Route recalculation and static-page regeneration run in the background, so the
            // response does not wait for them.
            asyncHelper.RunAsync<NodeLogic>((logic, provider) =>
            {
                var staticHtmlNodeHelper = provider.GetService<StaticHtmlNodeHelper>();
                logic.UpdateNodeRouteUrl(node);
                staticHtmlNodeHelper.Add(siteId, node.NodeId, creator, "更改节点类型", true, true);
            });
            // The site's node cache is cleared after the save and the node-specific cache removal
            // above.
            Logic.ClearCache(node.SiteId);

            return ModifySuccessMessage(node);
        }

        #endregion

        #endregion

        [HttpGet]
        public string GetTreeListItemsByParentId(Int32 nodeId, int loopDeep)
        {
            // Only items with ParentId 0 are kept, projected to id, text and isleaf, with
            // TreeParentNodeId used as the id.
            return JsonConvert.SerializeObject(
                nodeLogic.GetTreeListItemsByParentId(nodeId, loopDeep).
                Where(c => c.ParentId == 0)
                .Select(c => new { id = c.TreeParentNodeId, text = c.Name, isleaf = c.IsLeaf }));
        }
    }
}
