/*
 * Manages the rows that grant member groups purview on content nodes, stored through a cached
 * repository. Rows are added in bulk and saved in one call. They are removed in bulk by node, by
 * member group, or by node and group together. The delete-by-id methods first gather the ids of
 * matching rows, delete only when any were found, and then clear the cache.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic;

    public class NodeUserGroupPurviewLogic : CachedBaseLogic<NodeUserGroupPurview, GenericCachedRepository<NodeUserGroupPurview, ContentManageDbContext>>
    {

        public NodeUserGroupPurviewLogic(GenericCachedRepository<NodeUserGroupPurview, ContentManageDbContext> repository)
            : base(repository)
        {

        }

        public void BatchCreate(IList<NodeUserGroupPurview> nodeUserGroupPurviewList)
        {
            Repository.AddRange(nodeUserGroupPurviewList);
            // Save runs once after the whole list is added, so the rows are persisted together.
            Repository.Save();
        }

        /// <summary>
        /// 批量删除主系统栏目权限
        /// </summary>
        public void BatchDeleteNodePurview(IEnumerable<int> nodeIds)
        {
            var ids = GetMany(n => n.NodeId.HasValue && nodeIds.Contains(n.NodeId.Value)).Select(x => x.Id).ToList();
            // An empty id list, or ids that match no row, leave both the data and the cache
            // untouched.
            if (ids.Any())
            {
                this.BatchDelete(ids);
                ClearCache();
            }
        }

        /// <summary>
        /// 按会员组批量删除主系统栏目权限
        /// </summary>
        public void BatchDeletePurviewByUserGroupId(List<int> userGroupIds)
        {
            var ids = GetMany(n => n.UserGroupId.HasValue && userGroupIds.Contains(n.UserGroupId.Value)).Select(x => x.Id).ToList();
            if (ids.Any())
            {
                this.BatchDelete(ids);
                ClearCache();
            }
        }

        public void BatchDeleteNodeUserGroupPurview(NodeUserGroupViewModel nodeUserGroup, List<int> nodeIdList)
        {
            var nodeUserGroupPurview = GetMany(x => nodeIdList.Contains(x.NodeId.Value)).ToList();
            if (nodeUserGroupPurview.Any())
            {
                // Rows for these nodes are cleared for every member group when a specific node is
                // given or when the new purview replaces rather than appends. With NodeId 0 and
                // PurviewAppend true, the existing rows are kept.
                if (nodeUserGroup.NodeId > 0 || !nodeUserGroup.PurviewAppend)
                {
                    this.BatchDelete(x => nodeIdList.Contains(x.NodeId.Value));
                }
            }
        }

        public void BatchDeleteNodeUserGroupPurview(List<int> userGroupIdList, List<int> nodeIdList)
        {
            var nodeUserGroupPurview = GetMany(x => nodeIdList.Contains(x.NodeId.Value)).ToList();
            if (nodeUserGroupPurview.Any())
            {
                //清空指定栏目下当前会员组在该栏目下指定的权限
                this.BatchDelete(x => nodeIdList.Contains(x.NodeId.Value) && userGroupIdList.Contains(x.UserGroupId.Value));
            }
        }
    }
