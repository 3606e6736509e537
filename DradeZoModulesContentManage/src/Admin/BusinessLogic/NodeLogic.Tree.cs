/*
 * Builds admin-side views of the content node tree, whose nodes carry nested-set Left/Right/Depth
 * values. One path turns a node list into menu entries. It finds each entry's parent from those
 * values and marks the entry clickable or disabled from its mold, status and contribute settings.
 * It then reorders the list so each node is followed by its descendants. Two other methods join
 * nodes with stored per-user-group purview records into permission listings, reading each node's
 * ParentId from the tree list items. A last method rebuilds template partial relations, in one
 * batch call, for every node that has a mold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 树(上下级关系)的节点操作
    /// </summary>
    public partial class NodeLogic : CachedTreeSubordinateLogic<Node, NodeRepository>
    {
        #region 节点管理页面用

        /// <summary>构建TreeNodeList，仅对AdminMold有效
        /// 
        /// </summary>
        /// <param name="items"></param>
        /// <param name="moldType"></param>
        /// <param name="isNodeNameIndexUrl">是否显示为NameUrl路径(在模板解析时使用)</param>
        /// <param name="isIncludeLimit">是否包含受限的节点</param>
        /// <returns></returns>
        public IEnumerable<MenuNodeViewModel> BuildTreeNodeMenuNodesList(IEnumerable<Node> items
            , string moldType
            , bool isNodeNameIndexUrl = false
            , bool isIncludeLimit = false
            )
        {
            var treeParentNodeList = new List<MenuNodeViewModel>();
            // The items are materialized once because the parent search below scans the whole set
            // for every node; an array that is passed in is reused as it is.
            var nodeArray = items as Node[] ?? items.ToArray();
            // All molds are loaded once and matched in memory for each node, instead of being
            // looked up node by node.
            var moldlist = contentMoldLogic.GetAll().ToList();

            foreach (var item in nodeArray)
            {
                //自己的父类
                var parentnode = nodeArray.FirstOrDefault(m => m.Depth == item.Depth - 1 && m.Left < item.Left && m.Right > item.Right);

                // The parent is the enclosing node exactly one level up. For a node with Left 5,
                // Right 6 and Depth 2, a node with Depth 1, Left 2 and Right 9 qualifies. If the
                // parent is not among the given items, ParentId becomes 0 and the node is treated
                // as a root when sorted.
                var parentnid = parentnode == null ? 0 : parentnode.NodeId;
                // isNodeNameIndexUrl picks the name-based URL used in template parsing; otherwise
                // the ordinary node URL is used.
                var indexUrl = isNodeNameIndexUrl ? contentRouteUrlHelperExtend.NodeNameUrlByDictionary(item) : contentRouteUrlHelperExtend.GetNodeUrl(item);

                // A node with no MoldId, or whose mold is not in the loaded list, leaves mold
                // null. That gives an empty MoldName and a disabled entry below.
                var mold = item.MoldId == null ? null : moldlist.FirstOrDefault(x => x.MoldId == item.MoldId.Value);

                var treeParentNode = new MenuNodeViewModel
                {
                    TreeParentNodeId = item.NodeId,
                    ParentId = parentnid,
                    Name = item.NodeName,
                    Checked = false,
                    IsLeaf = item.IsLeaf,
                    IndexUrl = indexUrl,
                    IconSkin = GetIconSkin(item, moldlist),
                    MoldName = mold == null ? string.Empty : mold.MoldName,
                    ContentChangeless = item.ContentChangeless,
                    Archived = item.Archived,
                    NodeStatus = item.NodeStatus
                };
                if (isIncludeLimit)
                {
                    // With isIncludeLimit, a node is disabled only when it has no mold or its mold
                    // type does not match moldType. The mold type's enum name is compared
                    // case-insensitively. The mold null test comes first, so mold is not read
                    // when no mold was found for the node.
                    treeParentNode.DisabledClick = mold == null
                        || !(mold.MoldType.ToString().Equals(moldType, StringComparison.InvariantCultureIgnoreCase));
                }
                else
                {
                    // Without isIncludeLimit, a matching mold is not enough. The node stays
                    // clickable only if its mold is neither PublicInformation nor Archive,
                    // contribution is allowed to All or per UserGroup, the node is not archived
                    // and its status is Open. IsParentAndContentChangeless disables it even then.
                    // For example, an Open node of the requested type with contribute purview None
                    // is disabled.
                    treeParentNode.DisabledClick = mold == null
                        || !(mold.MoldType.ToString().Equals(moldType, StringComparison.InvariantCultureIgnoreCase)
                        && mold.MoldType != MoldType.PublicInformation
                        && mold.MoldType != MoldType.Archive
                        && (item.UserGroupContributePurviewType == UserGroupContributePurviewType.All ||
                            item.UserGroupContributePurviewType == UserGroupContributePurviewType.UserGroup) //auth
                        && !item.Archived && item.NodeStatus == NodeStatus.Open)
                        || item.IsParentAndContentChangeless;
                }
                // Enable always mirrors DisabledClick, so the two flags never disagree.
                treeParentNode.Enable = !treeParentNode.DisabledClick;
                treeParentNodeList.Add(treeParentNode);
            }
            // The flat list is reordered so it can be rendered as a tree in depth-first order.
            treeParentNodeList = SortTreeTreeFolderList(treeParentNodeList);

            return treeParentNodeList;
        }

        /// <summary>
        /// 按上下级排序：每个节点后紧跟它的子孙节点，同级保持原有顺序；上级不在列表中的节点作为根
        /// </summary>
        private static List<MenuNodeViewModel> SortTreeTreeFolderList(List<MenuNodeViewModel> list)
        {
            // Only ids present in this list count as parents.
            var ids = new HashSet<int>(list.Select(n => n.TreeParentNodeId));
            // Nodes are grouped by ParentId. A ParentId that is null, or that names a node outside
            // the list, maps to key 0, so such nodes become roots. ToLookup keeps the list's order
            // inside each group, so siblings stay in their original order.
            var children = list.ToLookup(n => ids.Contains(n.ParentId ?? 0) ? n.ParentId ?? 0 : 0);
            var sorted = new List<MenuNodeViewModel>();
            void AddWithChildren(int parentId)
            {
                foreach (var node in children[parentId])
                {
                    sorted.Add(node);
                    // Skipping recursion when a node names itself as parent, including a root
                    // whose own id is 0, keeps the walk from looping on that node.
                    if (node.TreeParentNodeId != parentId)
                    {
                        AddWithChildren(node.TreeParentNodeId);
                    }
                }
            }
            // Example: [C id3 p2, A id1 p0, B id2 p1, D id4 p9] gives keys 2, 0, 1, 0 (9 is not in
            // the list), and the walk from 0 yields A, B, C, D.
            AddWithChildren(0);
            return sorted;
        }

        /// <summary>
        /// 获取用户组权限列表
        /// </summary>
        /// <returns></returns>
        public IEnumerable<NodeUserGroupPurviewListViewModel> GetNodeUserGroupPurview()
        {
            // The site's nodes are fetched with "Left" as the ordering field, which in a nested
            // set is pre-order, so the listing follows tree order.
            var nodeList = GetMany(n => n.SiteId == SiteContext.Current.SiteId, "Left").ToList();

            // The tree list items supply each node's ParentId for indentation; the Find below
            // expects an item for every node in nodeList.
            var listNodes = GetTreeListItems(n => n.SiteId == SiteContext.Current.SiteId).ToList();

            var list = new List<NodeUserGroupPurviewListViewModel>();
            var nodeIdList = nodeList.Select(n => n.NodeId).AsEnumerable();
            // Purview records for all of the site's nodes are fetched in one query and filtered
            // per node in memory.
            var purviewAllList = nodeUserGroupPurviewLogic.GetMany(ng =>
                 ng.NodeId.HasValue && nodeIdList.Contains(ng.NodeId.Value)).ToList();

            ///节点关联栏目-> ID列表，名称列表
            var moldIdList = nodeList.Where(n => n.MoldId.HasValue).Select(n => n.MoldId!.Value).Distinct().AsEnumerable();
            var molds = contentMoldLogic.GetMany(m => moldIdList.Contains(m.MoldId));

            foreach (var node in nodeList)
            {
                // These are the user group ids that hold list purview on this node; the same is
                // done for content purview next.
                var hasListPurviewUserGroupIds = purviewAllList
                     .Where(x => x.NodeId == node.NodeId && x.ListPurview)
                     .Select(x => x.UserGroupId).ToList();
                var hasContentPurviewUserGroupIds = purviewAllList.Where(x => x.NodeId == node.NodeId && x.ContentPurview)
                     .Select(x => x.UserGroupId).ToList();

                // The site's user groups are read again for each node, narrowed to the ids above,
                // and mapped to UserGroup.
                var userGroups = userProvider.GetCurrentSiteUserGroups();
                var item = new NodeUserGroupPurviewListViewModel
                {
                    NodeId = node.NodeId,
                    SiteId = node.SiteId,
                    PurviewType = node.PurviewType,
                    NodeType = node.NodeType,
                    MoldId = node.MoldId,
                    Mold = molds.FirstOrDefault(m => m.MoldId == node.MoldId),
                    NodeStatus = node.NodeStatus,
                    Archived = node.Archived,
                    NodeName = node.NodeName,
                    ParentId = listNodes.Find(n => n.TreeParentNodeId == node.NodeId).ParentId,//这里的节点缩进，根据树形结构中父节点Id确定

                    ListPurview = userGroups.Where(n => hasListPurviewUserGroupIds.Contains(n.UserGroupId))
                        .ToList().MapToList<UserGroup>().ToList(),
                    ContentPurview = userGroups.Where(n => hasContentPurviewUserGroupIds.Contains(n.UserGroupId))
                        .ToList().MapToList<UserGroup>().ToList(),
                    Left = node.Left,
                    Right = node.Right,
                    Depth = node.Depth
                };

                // Contribute purview depends on the node's setting rather than only on stored
                // records. A setting not covered here leaves ContributePurview as the view model
                // provides it.
                switch (node.UserGroupContributePurviewType)
                {
                    //不需要设置
                    case UserGroupContributePurviewType.None:
                        item.ContributePurview = new List<UserGroup>();
                        break;
                    //所有用户组设置包含此节点
                    case UserGroupContributePurviewType.All:
                        // All yields one placeholder UserGroup that has only a name, a message
                        // built from the UserManage module's display name, so the listing shows a
                        // single label instead of every group.
                        item.ContributePurview = new List<UserGroup> { new UserGroup { UserGroupName = $"所有{DynamicSettingModelProperty.ModuleDisplayName("UserManage", "会员")}都允许投稿" } };
                        break;
                    //按实际情况设置
                    case UserGroupContributePurviewType.UserGroup:
                        // For UserGroup, the result is the related UserGroup of each record that
                        // grants contribute purview on this node.
                        item.ContributePurview = purviewAllList.Where(x => x.NodeId == node.NodeId && x.ContributePurview)
                      .Select(x => x.UserGroup)
                      .ToList();
                        break;
                }

                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// 用户组节点权限设置页面获取节点下的用户组权限列表
        /// </summary>
        /// <param name="id">节点Id</param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public IEnumerable<NodeUserGroupPurviewViewModel> GetUserGroupPermissionSetList(int id, int siteId)
        {
            // A siteId of 0 means the current site.
            var sId = siteId == 0 ? SiteContext.Current.SiteId : siteId;
            var nodeList = GetMany(n => n.SiteId == sId, "Left");
            var listNodes = GetTreeListItems(n => n.SiteId == sId).ToList();

            var list = new List<NodeUserGroupPurviewViewModel>();
            if (nodeList.Any())
            {
                // When the site has nodes, a synthetic "all nodes" row comes first. It has NodeId
                // -1, mold 1, negative Left and Right, Depth 0 and ParentId 0, so it acts as a
                // root entry.
                list.Add(new NodeUserGroupPurviewViewModel
                {
                    NodeId = -1,
                    NodeName = "所有节点",
                    MoldId = 1,
                    Mold = contentMoldLogic.GetEntity(1),
                    Left = -2,
                    Right = -1,
                    Depth = 0,
                    ParentId = 0
                });
            }

            var nodeIds = nodeList.Select(o => o.NodeId);
            // One query loads every purview record of the site's nodes; the flags below are
            // computed from this list in memory.
            var purviewUseGroupList = nodeUserGroupPurviewLogic.GetMany(p => p.NodeId.HasValue && nodeIds.Contains(p.NodeId.Value)).ToList();

            foreach (var node in nodeList)
            {
                // id is matched against UserGroupId. Each row's three flags tell whether that one
                // user group holds content, list or contribute purview on the node, true when any
                // record grants it.
                var nUserGroupPurview = new NodeUserGroupPurviewViewModel
                {
                    NodeId = node.NodeId,
                    NodeName = node.NodeName,
                    PurviewType = node.PurviewType,
                    NodeType = node.NodeType,
                    MoldId = node.MoldId,
                    Mold = node.MoldId == null ? null : contentMoldLogic.GetEntity(node.MoldId.Value),
                    NodeStatus = node.NodeStatus,
                    UserGroupContributePurviewType = node.UserGroupContributePurviewType,
                    Archived = node.Archived,
                    ParentId = listNodes.Find(n => n.TreeParentNodeId == node.NodeId).ParentId,
                    ContentPurview = purviewUseGroupList.Any(x => x.NodeId == node.NodeId && x.ContentPurview && x.UserGroupId == id),
                    ListPurview = purviewUseGroupList.Any(x => x.NodeId == node.NodeId && x.ListPurview && x.UserGroupId == id),
                    ContributePurview = purviewUseGroupList.Any(x => x.NodeId == node.NodeId && x.ContributePurview && x.UserGroupId == id),
                    Left = node.Left,
                    Right = node.Right,
                    Depth = node.Depth
                };
                list.Add(nUserGroupPurview);
            }
            return list;
        }
        #endregion


        /// <summary>
        /// 更新所有节点模板部件关系
        /// </summary>
        public void UpdateAllNodeTemplatePartialRelations()
        {
            var viewModels = new List<TemplateViewModel>();
            // Only nodes that have a mold are processed.
            var nodes = GetMany(x => x.MoldId != null);
            foreach (var node in nodes)
            {
                var viewModel = TemplateViewModelFactory(node);
                // Nodes for which the factory returns null are left out of the batch.
                if (viewModel != null)
                {
                    viewModels.Add(viewModel);
                }
            }
            // All relations are updated in a single call with the collected view models.
            templatePartialRelationLogic.UpdateTemplatePartialRelations(viewModels);
        }
    }
}
