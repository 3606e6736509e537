/*
 * Handles admin edits and deletions of content nodes in the current site's node tree. ModifyNode
 * loads the stored node, validates the posted copy (route rules, node code, external-link site),
 * pushes dispatch-department changes down to descendants through Left/Right bounds, and saves. It
 * then refreshes route URLs, static HTML, caches, permission and interface relations, and queues
 * asynchronous instruction updates, depending on what changed. DeleteNode refuses to delete while
 * any of six content types sits in the node's child-node list. Otherwise it removes relations,
 * references, user-group purviews and template links before deleting the node. Both actions end by
 * clearing the content-manage view cache and the all-relation permission cache.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Provider;
using System;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 节点管理控制器
    /// </summary>
    public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
    {
        /// <summary>
        /// 修改
        /// </summary>
        [ModifyAction, HttpPost, ValidateAntiForgeryToken, AdminAuthorize("Edit")]
        public ActionResult ModifyNode(Node node)
        {
            // SiteId comes from SuperordinateId, not from the form; the later batch updates and
            // cache rebuilds filter on this value.
            node.SiteId = SuperordinateId;
            var isUpdateRouteUrl = false;
            var isPermissionSetRelationChange = false;
            // nodeInfo is the stored state; every later "did this change" test compares the posted
            // node against it.
            var nodeInfo = Logic.GetEntity(n => n.NodeId == node.NodeId);
            var na = nodeAllowDesignatedSiteRelationLogic.GetMany(x => x.NodeId == nodeInfo.NodeId).ToList();
            nodeInfo.NodeAllowDesignatedSiteRelations = na;
            // NodeType and NodeStatus are copied from the stored node, so any posted values for
            // them are discarded.
            node.NodeType = nodeInfo.NodeType;
            node.NodeStatus = nodeInfo.NodeStatus;
            var adminName = SiteContext.Current.Admin.AdministratorName;

            // CheckRouteRule signals success with an EmptyResult; any other result is a ready
            // error response and is returned as is. Link nodes skip the check.
            if (node.NodeType != NodeType.Link)
            {
                var result = CheckRouteRule(node);
                if (result.GetType() != typeof(EmptyResult))
                    return result;
            }

            // A default subscription survives only when subscribing is enabled; e.g.
            // IsDefaultSubscribe=true with EnableSubscribe=false saves false.
            if (node.IsDefaultSubscribe && node.EnableSubscribe)
                node.IsDefaultSubscribe = true;
            else
            {
                node.IsDefaultSubscribe = false;
            }
            if (!string.IsNullOrWhiteSpace(node.NodeCode))
            {
                // Any node returned for this code blocks the save.
                var repeatNode = GetRepeatNode(node.NodeCode, node.NodeId);
                var enumerable = repeatNode.ToArray();
                if (enumerable.Any())
                {
                    return WarningMessage("当前节点编码已被使用！");
                }
            }
            if (!CheckSiteExist(node))
            {
                return WarningMessage("外部链接地址的站点标识符不存在！");
            }
            // Turning the feature on applies it to descendants, matched as nested-set bounds: with
            // Left=2 and Right=9, nodes with Left 3 to 8 qualify. The node's and its children's
            // identifiers are then checked against dispatch-department identifiers in the same
            // site.
            if (nodeInfo.DispatchDepartmentEnabled == false && node.DispatchDepartmentEnabled)
            {
                isPermissionSetRelationChange = true;
                Logic.BatchUpdate(n => n.SiteId == node.SiteId && n.Left > nodeInfo.Left && n.Right < nodeInfo.Right, n => new Node() { DispatchDepartmentEnabled = node.DispatchDepartmentEnabled });
                var identifiers = Logic.GetChildrenNodes(node.NodeId).Select(n => n.Identifier).ToList();
                identifiers.Add(node.Identifier);
                var allDispatchDepartments =
                    dispatchDepartmentLogic.GetMany(n => identifiers.Contains(n.Identifier) && n.SiteId == node.SiteId);
                if (allDispatchDepartments.Any())
                {
                    var notification = "节点标识符与发文部门标识符重复。";
                    var messageContent = $"您在{DateTime.Now}启用了{nodeInfo.Site.SiteName}的{node.NodeName}节点的发文部门功能，以下节点标识符与发文部门重复，请及时修改。<br/>重复的标识符：";
                    // The loop variable is a dispatch department entity; it shadows the field of
                    // the same name.
                    foreach (var dispatchDepartmentLogic in allDispatchDepartments)
                    {
                        messageContent += dispatchDepartmentLogic.Identifier + " ";
                    }
                    notificationManager.Notify(adminName, notification, messageContent, NotifyType.Error);
                    messageManagerProvider.SystemSendMessage(adminName, notification, messageContent);
                }
            }
            // Turning the feature off clears it on the same descendant range and also triggers the
            // instruction update at the end.
            if (nodeInfo.DispatchDepartmentEnabled && !node.DispatchDepartmentEnabled)
            {
                Logic.BatchUpdate(n => n.SiteId == node.SiteId && n.Left > nodeInfo.Left && n.Right < nodeInfo.Right, n => new Node() { DispatchDepartmentEnabled = node.DispatchDepartmentEnabled });
                isPermissionSetRelationChange = true;
            }

            // Both relation collections are set aside and nulled so they do not go through Modify.
            // They are written afterward by BatchCreateNodePermissionSetRelation and
            // UpdateNodeInterfaceRealtons.
            var nodePermissionSetRelations = node.NodePermissionSetRelations;
            node.NodePermissionSetRelations = null;
            var nodeAllowDesignatedSiteRelations = node.NodeAllowDesignatedSiteRelations;
            node.NodeAllowDesignatedSiteRelations = null;
            // The old parent must be read before Modify saves a possibly new ParentId.
            var oldParentNode = Logic.GetParentNode(nodeInfo.NodeId);
            var isParentIdChange = IsParentIdChange(node, oldParentNode);

            // Because && binds tighter than ||, a route-rule change counts only when the stored
            // rule was non-null; e.g. a stored null ListPageRouteRule replaced by a value does not
            // set the flag. Identifier or parent changes always do.
            if (nodeInfo.ListPageRouteRule != null && !nodeInfo.ListPageRouteRule.Equals(node.ListPageRouteRule) ||
                nodeInfo.ContentPageRouteRule != null && !nodeInfo.ContentPageRouteRule.Equals(node.ContentPageRouteRule) ||
                !nodeInfo.Identifier.Equals(node.Identifier) || isParentIdChange)
                isUpdateRouteUrl = true;
            // PublicInformation and Archive molds force the contribute purview to None, so
            // BatchAddNodeUserGroup below is skipped for them.
            if (node.MoldId != null)
            {
                var mold = contentMoldLogic.GetEntity((int)node.MoldId);
                if (mold.MoldType == MoldType.PublicInformation || mold.MoldType == MoldType.Archive)
                {
                    node.UserGroupContributePurviewType = UserGroupContributePurviewType.None;
                }
            }
            var modifyResult = Modify(node);
            if (isUpdateRouteUrl)
            {
                // The saved row is re-read untracked so route URLs are built from the persisted
                // values.
                var savedNode = Logic.GetEntityAsNoTracking(nodeInfo.NodeId);
                Logic.UpdateNodeRouteUrl(savedNode); //修改栏目后更新栏目下内容的访问链接
                // Left/Right are recomputed only when a node that had a parent is moved to the top
                // level (ParentId -1).
                if (isParentIdChange && oldParentNode != null && node.ParentId == -1)
                {
                    UpdateNodeLeftRight(savedNode);
                }
            }

            // The site's node cache is rebuilt right after saving, before the route and
            // static-page steps.
            Logic.DeleteNodeCacheAlsoAddAgain(node.SiteId);

            // A route change clears the site view cache, deletes the node's static pages, and
            // queues a full rebuild plus instruction handling. Otherwise only the node cache is
            // dropped and the node is passed to staticHtmlNodeHelper.Add.
            if (isUpdateRouteUrl)
            {
                siteLogic.ClearSiteViewCache(SiteContext.Current.SiteId);
                staticHtmlNodeHelper.Delete(SiteContext.Current.SiteId, node.NodeId, adminName, "修改节点", true);
                asyncHelper.RunAsync<IStaticHtmlProvider>(u => u.RunRebuildStaticHtmlTask(adminName));
                asyncHelper.RunAsync(async (provider) => await nodeLogicHelper.AsyncNodeEndHandleNodeInstruction(node.NodeId));
                nodeLogicHelper.UpdateNodeInstruction(node);
            }
            else
            {
                nodeLogicHelper.DeleteNodeCache(node.NodeId);

                staticHtmlNodeHelper.Add(SiteContext.Current.SiteId, node.NodeId, SiteContext.Current.Admin.AdministratorName, "修改节点", true);
            }
            if (node.UserGroupContributePurviewType == UserGroupContributePurviewType.UserGroup)
            {
                Logic.BatchAddNodeUserGroup(node);
            }

            var relationViewModel = new NodePermissionSetRelationViewModel() { NodeId = node.NodeId, CoverDescendantNodes = node.CoverDescendantNodes, NodePermissionSetRelations = nodePermissionSetRelations };
            Logic.BatchCreateNodePermissionSetRelation(relationViewModel);
            nodePermissionSetRelationLogic.ClearCache();
            Logic.UpdateNodeInterfaceRealtons(node, nodeAllowDesignatedSiteRelations, nodeInfo);//修改界面的全站权限
            Logic.UpdateNodeTemplatePartialRelations(node.NodeId);
            if (isPermissionSetRelationChange)
            {
                // Child ids are collected before queuing the asynchronous work, so the background
                // task gets a fixed list.
                var nodeIds = Logic.GetChildNodeList(node.NodeId).Select(n => n.NodeId).ToList();
                asyncHelper.RunAsync<NodeLogicHelper>(async (nodeLogicHelper) =>
                {
                    await nodeLogicHelper.AsyncUpdateInstruction(nodeIds);
                });
            }
            contentManageViewCacheManager.ClearAllCache();
            nodePermissionSetAllRelationLogic.ClearCache();
            // Modify's result is cast to MessageResult, and its Url is emptied before returning.
            var messageResult = (MessageResult)modifyResult;
            messageResult.Url = string.Empty;
            return messageResult;
        }

        /// <summary>
        /// 删除节点
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken, AdminAuthorize("Delete")]
        public ActionResult DeleteNode(int id)
        {
            // 节点下存在内容时，不允许删除
            var nodeIdList = Logic.GetChildNodeList(id).Select(c => c.NodeId);
            // Each content type is counted over the child-node list; any total above zero returns
            // a warning pointing back to the delete action.
            var articleCount = baseContentLogicArticle.Count(c => nodeIdList.Contains(c.NodeId.Value));
            var videoCount = baseContentLogicVideo.Count(c => nodeIdList.Contains(c.NodeId.Value));
            var photoCount = baseContentLogicPhoto.Count(c => nodeIdList.Contains(c.NodeId.Value));
            var contentCount = baseContentLogicContent.Count(c => nodeIdList.Contains(c.NodeId.Value));
            var publicInformationCount = baseContentLogicPublicInformation.Count(c => nodeIdList.Contains(c.NodeId.Value));
            var archiveCount = baseContentLogicArchive.Count(c => nodeIdList.Contains(c.NodeId.Value));
            if (articleCount + videoCount + photoCount + contentCount + publicInformationCount + archiveCount > 0)
                return this.WarningMessage(null, null, Url.AdminAction("delete", new { id }));
            //级联删除的数据
            var nodeModel = Logic.GetEntity(x => x.NodeId == id);
            // If the loaded node carries its site relations, they are deleted by id; otherwise
            // they are deleted by NodeId. Both paths clear that cache.
            if (nodeModel.NodeAllowDesignatedSiteRelations != null && nodeModel.NodeAllowDesignatedSiteRelations.Any())
            {
                nodeAllowDesignatedSiteRelationLogic.BatchDelete(nodeModel.NodeAllowDesignatedSiteRelations.ToList().Where(x => x.NodeId == nodeModel.NodeId).Select(x => x.NodeAllowDesignatedSiteRelationId).ToList());
                nodeAllowDesignatedSiteRelationLogic.ClearCache();
            }
            else
            {
                nodeAllowDesignatedSiteRelationLogic.BatchDelete(x => x.NodeId == nodeModel.NodeId);
                nodeAllowDesignatedSiteRelationLogic.ClearCache();
            }

            // IsSiteOrNode false marks node-level interface entries, whose DesignatedSiteId holds
            // a node id.
            interfaceAllowDesignatedSiteRelationLogic.BatchDelete(x => x.DesignatedSiteId == nodeModel.NodeId && x.IsSiteOrNode == false);
            interfaceAllowDesignatedSiteRelationLogic.ClearCache();

            nodeLogicHelper.DeleteNodeCache(id);

            staticHtmlNodeHelper.Delete(SiteContext.Current.SiteId, nodeModel.NodeId, SiteContext.Current.Admin.AdministratorName, "删除节点");

            //删除节点引用和被引用的数据
            nodeReferenceRelationLogic.DeleteNodeReferenceRelation(id);
            // References are removed in both directions: those the node makes and those pointing
            // at it.
            nodeReferenceRelationLogic.DeleteNodeReferenceRelationByReferenceNodeId(id);
            Logic.ClearCache();

            //批量删除节点用户组权限
            nodeUserGroupPurviewLogic.BatchDeleteNodePurview(nodeIdList);

            // Template relations and purviews are removed before DeleteNode, which receives
            // SuperordinateId as the site.
            Logic.DeleteNodeTemplatePartialRelations(id); //删除节点时删除节点所属的模板关联
            Logic.DeleteNode(id, SuperordinateId);

            // These caches are cleared last so no cached view still lists the deleted node.
            contentManageViewCacheManager.ClearAllCache();
            nodePermissionSetAllRelationLogic.ClearCache();

            return DeleteSuccessMessage();
        }
    }
}
