/*
 * Manages member group categories as a cached tree. Batch insertion and position updates each
 * clear the cache after writing, and the full set can be turned into tree-shaped dropdown options.
 */
using System;
using System.Collections.Generic;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 会员分组业务类
    /// </summary>
    public class GroupCategoryLogic : CachedTreeLogic<GroupCategory, GenericCachedTreeRepository<GroupCategory, ContentManageDbContext>>
    {
        /// <summary>
        /// Key made of the "Power::" prefix, the entity type name and the type's GUID.
        /// </summary>
        private readonly string cacheKey = string.Format("Power::{0}::{1}", typeof(GroupCategory).Name, typeof(GroupCategory).GUID);

        public GroupCategoryLogic(GenericCachedTreeRepository<GroupCategory, ContentManageDbContext> repository) : base(repository)
        {
        }

        public void BatchAdd(IList<GroupCategory> entities)
        {
            // The batch is saved through the underlying DbContext directly, then the cache is
            // cleared.
            Repository.BatchAdd(entities);
            Repository.DbContext.SaveChanges();
            ClearCache();
        }

        public override void BatchUpdatePosition(ICollection<GroupCategory> models)
        {
            // The cache is cleared after the base update so that the reordered positions are not
            // served from the old cache.
            base.BatchUpdatePosition(models);
            ClearCache();
        }

        /// <summary>
        /// 树形下拉框选项；selected 为 true 的项选中
        /// </summary>
        public IEnumerable<TreeSetNode> GetTreeListItems(Func<GroupCategory, bool> selected = null)
        {
            // Nodes are labelled by GroupCategoryName and keyed by GroupCategoryId; selected
            // decides which nodes are marked.
            return GetAll().BuildTreeSetList(c => c.GroupCategoryName, c => c.GroupCategoryId, selected);
        }
    }
}
