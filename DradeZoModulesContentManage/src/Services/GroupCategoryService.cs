/*
 * Serves group categories stored as a nested-set tree through a cached tree service, and turns
 * them into select-list items or flat tree items. GetGroupCategoryTree resolves a department id,
 * loads every category ordered by Left, and hands the list to GetTreeListItems, which links each
 * category to its parent by nested-set bounds.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.DepartmentManage.Services;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Services
{
    public class GroupCategoryService : CachedTreeService<GroupCategory, ContentManageDbContext>
    {
        private readonly GlobalDepartmentService globalDepartmentService;
        public GroupCategoryService(GenericTreeRepository<GroupCategory, ContentManageDbContext> repository, GlobalDepartmentService globalDepartmentService, IPowerCache powerCache)
            : base(repository, powerCache)
        {
            this.globalDepartmentService = globalDepartmentService;
        }

        public virtual IEnumerable<SelectListItem> GetSelectListItems(System.Linq.Expressions.Expression<Func<GroupCategory, bool>> where)
        {
            // Filters with the given expression, then gives BuildList the name and id selectors,
            // so each item shows the category name and carries its id.
            return GetMany(where).BuildList(gc => gc.GroupCategoryName, gc => gc.GroupCategoryId);
        }
        internal IEnumerable<TreeGroupCategory> GetGroupCategoryTree(int departmentId)
        {
            // A non-positive id is replaced by the lowest DepartmentId of the current site; First
            // throws if that site has no departments.
            if (departmentId <= 0)
            {
                int siteId = SiteContext.Current.SiteId;
                departmentId = this.globalDepartmentService.GetMany(d => d.SiteId == siteId).OrderBy(d => d.DepartmentId).First().DepartmentId;
            }
            // Ordering by Left puts every parent ahead of its descendants, in the pre-order of the
            // nested set.
            var allGroupCategory = this.GetAll().OrderBy(gc => gc.Left).ToList();
            return GetTreeListItems(allGroupCategory, departmentId, null);
        }
        private IEnumerable<TreeGroupCategory> GetTreeListItems(IList<GroupCategory> groupCategories, int departmentId, Func<GroupCategory, bool> check = null)
        {
            if (groupCategories.Any())
            {
                var items = new List<TreeGroupCategory>();
                foreach (var gc in groupCategories)
                {
                    var parentId = 0;
                    if (gc.Depth != 0)
                    {
                        // The parent is the category one level up whose Left/Right range encloses
                        // this one; e.g. with a root at 1..10 (Depth 0), a category at 2..5 (Depth
                        // 1) gets the root as parent. A category with no such parent is left out.
                        var parent = groupCategories.FirstOrDefault(m => m.Depth == gc.Depth - 1 && m.Left < gc.Left && m.Right > gc.Right);
                        if (parent == null)
                            continue;
                        parentId = parent.GroupCategoryId;
                    }
                    var item = new TreeGroupCategory
                    {
                        TreeParentNodeId = gc.GroupCategoryId,
                        ParentId = parentId,
                        Name = gc.GroupCategoryName,
                        Url = string.Empty,
                        Checked = check != null && check(gc),
                        IsLeaf = gc.IsLeaf,
                        Target = "_self",
                    };
                    items.Add(item);
                }
                return items;
            }
            // An empty list yields null rather than an empty sequence, so callers must check for
            // it.
            return null;
        }
    }
}
