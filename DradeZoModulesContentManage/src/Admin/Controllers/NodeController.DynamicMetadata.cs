/*
 * Prepares per-request form metadata for the node admin pages. For each of the content, list and
 * contribute rights, it reads the node's user-group purview rows, keeps their non-null group ids,
 * resolves them to site user group lists and stores each list in ViewData. SetDynamicMetadata
 * switches on the node type to set the display name and which properties are shown or required.
 * Every node type then gets the administrator select list. Separate helpers fill dropdown sources
 * for update cycles and the current site's audit processes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc.Rendering;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 节点管理控制器。
    /// </summary>
    public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
    {
        /// <summary>
        /// Runs three separate queries on the same NodeId, one per purview flag. A single row can
        /// have several flags set, so the same group can appear in more than one of the resulting
        /// lists. Rows whose UserGroupId is null are dropped before the lookup.
        /// </summary>
        private void SetNodeUserGroupPurviewDynamicMetadata(Node model)
        {
            // Starts empty so that a node with no content purview rows still passes an empty id
            // list to GetSiteUserGroupList rather than null.
            var managedUserGroupIds = new List<int>();
            //内容管理
            var rsNodeContentPurview = nodeUserGroupPurviewLogic.GetMany(s => s.NodeId == model.NodeId && s.ContentPurview).ToList();
            if (rsNodeContentPurview.Any())
            {
                managedUserGroupIds = rsNodeContentPurview.Where(x => x.UserGroupId.HasValue).Select(x => x.UserGroupId!.Value).ToList();
            }
            var contentPermissions = userProvider.GetSiteUserGroupList(managedUserGroupIds);
            ViewData["NodeUserGroupContentPurview"] = contentPermissions;

            //列表管理
            var selectedUserGroupIds = nodeUserGroupPurviewLogic.GetMany(s => s.NodeId == model.NodeId && s.ListPurview).ToList();

            // managedUserGroupIds is reused from the content step, so the else branch must reset
            // it. Without the reset, content groups [3, 5] with no list rows would wrongly show
            // [3, 5] as list groups.
            if (selectedUserGroupIds.Any())
            {
                managedUserGroupIds = selectedUserGroupIds.Where(x => x.UserGroupId.HasValue).Select(x => x.UserGroupId!.Value).ToList();
            }
            else
            {
                managedUserGroupIds = new List<int>();
            }

            var listPurviews = userProvider.GetSiteUserGroupList(managedUserGroupIds);

            //投稿管理
            var contributePurview = nodeUserGroupPurviewLogic.GetMany(o => o.NodeId == model.NodeId && o.ContributePurview).ToList();
            // Uses its own id list, so no reset is needed here. No rows simply yields an empty
            // list.
            var nodeUserGroupContributePurviewIds = contributePurview.Where(o => o.UserGroupId.HasValue).Select(o => o.UserGroupId!.Value).ToList();
            var contributePurviews = userProvider.GetSiteUserGroupList(nodeUserGroupContributePurviewIds);
            ViewData["NodeUserGroupContributePurview"] = contributePurviews;
            // The list result is stored last, but each ViewData key is independent, so the order
            // of these assignments does not affect the view.
            ViewData["NodeUserGroupListPurview"] = listPurviews;
        }

        /// <summary>
        /// Content nodes get their display name here and required route rules. Link nodes set their
        /// own display name inside SetLinkNodeMetadata. Single nodes are delegated. Any other type
        /// gets no type-specific metadata.
        /// </summary>
        private void SetDynamicMetadata(Node node)
        {
            var nodeType = node.NodeType;
            switch (nodeType)
            {
                case NodeType.Content:
                    InjectTypeDynamicMetadata(new DynamicTypeSetting()
                    {
                        DisplayName = "内容节点"
                    });
                    SetContentMetadata();
                    break;
                case NodeType.Link:
                    SetLinkNodeMetadata();
                    break;
                case NodeType.Single:
                    SetSingleNodeMetadata();
                    break;
                default:
                    break;
            }
            // Runs after the switch for every node type, including the default branch. The
            // administrator dropdown is therefore populated even for link nodes, which hide that
            // field from editing.
            var dataSource = managerProvider.GetCurrentSiteAdministratorSelectListItems();
            InjectDataSource<int?>(o => o.AdministratorId, dataSource);
        }

        private void InjectNodeUpdateCycles()
        {
            // Builds one select item per update cycle, using the id as the value and the name as
            // the text.
            var nodeUpdateCycleList = nodeUpdateCycleLogic.GetAll()
                .Select(c => new SelectListItem { Value = c.NodeUpdateCycleId.ToString(), Text = c.NodeUpdateCycleName })
                .ToList();
            // The placeholder sits at index 0 with an empty value. Model binding treats an empty
            // value for the nullable NodeUpdateCycleId as no value, so leaving the cycle unset
            // stays possible.
            nodeUpdateCycleList.Insert(0, new SelectListItem { Value = string.Empty, Text = "未设置" });
            InjectDataSource<int?>(c => c.NodeUpdateCycleId, nodeUpdateCycleList);
        }

        private void InjectAuditProcesses()
        {
            // Only audit processes of the site in SiteContext.Current are offered. Unlike update
            // cycles, no empty placeholder is added.
            var auditProcessItems = auditProcessLogic
                .GetMany(c=>c.SiteId== SiteContext.Current.SiteId)
                .Select(c => new SelectListItem() { Value = c.AuditProcessId.ToString(), Text = c.AuditProcessName })
                .ToList();
            InjectDataSource<int?>(c => c.AuditProcessId, auditProcessItems);
        }

        private void SetContentMetadata()
        {
            // Both route rules are mandatory for content nodes, because the list and content page
            // URLs are built from them.
            InjectPropertyDynamicMetadata<string>(n => n.ListPageRouteRule, new DynamicPropertySetting { IsRequired = true });
            InjectPropertyDynamicMetadata<string>(n => n.ContentPageRouteRule, new DynamicPropertySetting { IsRequired = true });
        }

        /// <summary>
        /// Link nodes point to LinkUrl instead of rendering their own pages. Route rules, view
        /// paths, comment, paging and related-content settings are therefore hidden from both edit
        /// and display.
        /// </summary>
        private void SetLinkNodeMetadata()
        {
            InjectTypeDynamicMetadata(new DynamicTypeSetting()
            {
                DisplayName = "链接节点"
            });
            InjectPropertyDynamicMetadata<int?>(n => n.MoldId, new DynamicPropertySetting { ShowForEdit = false });
            // The route rules are also made optional. Otherwise a required field that is hidden
            // from the edit form could never be filled, and validation would fail.
            InjectPropertyDynamicMetadata<string>(n => n.ListPageRouteRule, new DynamicPropertySetting { ShowForDisplay = false, ShowForEdit = false, IsRequired = false });
            InjectPropertyDynamicMetadata<string>(n => n.ContentPageRouteRule, new DynamicPropertySetting { ShowForDisplay = false, ShowForEdit = false, IsRequired = false });
            InjectPropertyDynamicMetadata<string>(n => n.ListViewPath, new DynamicPropertySetting { ShowForDisplay = false, ShowForEdit = false });
            InjectPropertyDynamicMetadata<string>(n => n.SearchListViewPath, new DynamicPropertySetting { ShowForDisplay = false, ShowForEdit = false });
            InjectPropertyDynamicMetadata<string>(n => n.ContentViewPath, new DynamicPropertySetting { ShowForDisplay = false, ShowForEdit = false });
            // LinkUrl is the one property this method marks as required. It is explicitly shown in
            // both forms.
            InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting { IsRequired = true, ShowForDisplay = true, ShowForEdit = true });
            
            InjectPropertyDynamicMetadata<string>(n => n.ListHomeViewPath, new DynamicPropertySetting { ShowForDisplay = false, ShowForEdit = false, IsRequired = false });
            InjectPropertyDynamicMetadata<bool>(x => x.EnabledComment, new DynamicPropertySetting() { ShowForDisplay = false, ShowForEdit = false });
            InjectPropertyDynamicMetadata<SendPermissionType>(x => x.SendPermissionType, new DynamicPropertySetting() { ShowForDisplay = false, ShowForEdit = false });
            InjectPropertyDynamicMetadata<bool>(x => x.DispatchDepartmentEnabled, new DynamicPropertySetting() { ShowForDisplay = false, ShowForEdit = false });
            // Only display visibility is turned off here. ShowForEdit is left at its default, so
            // archive time, archived flag and reference relation can still be edited.
            InjectPropertyDynamicMetadata<DateTime?>(x => x.ArchivedTime, new DynamicPropertySetting() { ShowForDisplay = false });
            InjectPropertyDynamicMetadata<bool>(x => x.Archived, new DynamicPropertySetting() { ShowForDisplay = false });
            InjectPropertyDynamicMetadata<string>(x => x.NodeReferenceRelation, new DynamicPropertySetting() { ShowForDisplay = false });
            InjectPropertyDynamicMetadata<string>(x => x.MetaKeywords, new DynamicPropertySetting() { ShowForDisplay = false, ShowForEdit = false });
            InjectPropertyDynamicMetadata<string>(x => x.MetaDescription, new DynamicPropertySetting() { ShowForDisplay = false, ShowForEdit = false });
            InjectPropertyDynamicMetadata<string>(x => x.ColumnType, new DynamicPropertySetting() { ShowForDisplay = false, ShowForEdit = false });
            InjectPropertyDynamicMetadata<PurviewType>(x => x.PurviewType, new DynamicPropertySetting() { ShowForDisplay = false, ShowForEdit = false });
            InjectPropertyDynamicMetadata<int>(x => x.ContentPageSize, new DynamicPropertySetting() { ShowForDisplay = false, ShowForEdit = false });
            InjectPropertyDynamicMetadata<OrderType>(x => x.ContentOrderType, new DynamicPropertySetting() { ShowForDisplay = false, ShowForEdit = false });
            // NodeStatus, the cover-descendant flags, SourceNodeId and NodeType follow the same
            // pattern: hidden on display, with edit visibility left at its default.
            InjectPropertyDynamicMetadata<NodeStatus>(x => x.NodeStatus, new DynamicPropertySetting() { ShowForDisplay = false });
            InjectPropertyDynamicMetadata<bool>(x => x.CoverDescendantNodes, new DynamicPropertySetting() { ShowForDisplay = false });
            InjectPropertyDynamicMetadata<bool>(x => x.PurviewCoverDescendantNodes, new DynamicPropertySetting() { ShowForDisplay = false });

            InjectPropertyDynamicMetadata<bool>(x => x.ContentOpenInNewTarget, new DynamicPropertySetting() { ShowForDisplay = false, ShowForEdit = false });
            InjectPropertyDynamicMetadata<int>(x => x.RelatedContentCount, new DynamicPropertySetting() { ShowForDisplay = false, ShowForEdit = false });
            InjectPropertyDynamicMetadata<bool>(x => x.EnableAutoCompleteRelatedContent, new DynamicPropertySetting() { ShowForDisplay = false, ShowForEdit = false });

            InjectPropertyDynamicMetadata<string>(x => x.SourceNodeId, new DynamicPropertySetting() { ShowForDisplay = false });
            InjectPropertyDynamicMetadata<int?>(x => x.NodeUpdateCycleId, new DynamicPropertySetting() { ShowForDisplay = false, ShowForEdit = false });
            InjectPropertyDynamicMetadata<NodeType>(x => x.NodeType, new DynamicPropertySetting() { ShowForDisplay = false });

            // The audit process is hidden from editing for link nodes, even though
            // InjectAuditProcesses may still supply its dropdown items.
            InjectPropertyDynamicMetadata<int?>(c => c.AuditProcessId, new DynamicPropertySetting() { ShowForEdit = false });
            // Description and FeaturedImage are explicitly kept editable for link nodes.
            InjectPropertyDynamicMetadata<string>(c => c.Description, new DynamicPropertySetting() { ShowForEdit = true });
            InjectPropertyDynamicMetadata<string>(c => c.FeaturedImage, new DynamicPropertySetting() { ShowForEdit = true });
            // The view-cache flag is hidden everywhere for link nodes.
            InjectPropertyDynamicMetadata<bool>(c => c.ForbiddenViewCache, new DynamicPropertySetting() { ShowForEdit = false, ShowForDisplay = false });
            InjectPropertyDynamicMetadata<UserGroupContributePurviewType>(n => n.UserGroupContributePurviewType, new DynamicPropertySetting() { ShowForEdit = false });
            // Edit is hidden for the administrator field, although SetDynamicMetadata injects its
            // data source right after this method returns.
            InjectPropertyDynamicMetadata<int?>(n => n.AdministratorId, new DynamicPropertySetting() { ShowForEdit = false });
        }
    }
}
