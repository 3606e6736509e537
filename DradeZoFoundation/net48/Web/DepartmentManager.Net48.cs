/*
 * Builds department trees and dropdown items from the flat list returned by the registered
 * IDepartmentProvider. The list is stored as a nested set. A department's parent is not a stored
 * field; ParentOf derives it from the Left/Right bounds. GetUserDepartments turns each department
 * into a TreeParentNode with that derived ParentId, where 0 means top level. TreeItems then walks
 * from 0 downward to produce indented SelectListItems. With no provider registered, every query
 * works on an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using DradeZo.Foundation.AppFactory;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 部门（.NET Framework 版）：部门经 <see cref="IDepartmentProvider"/> 读出，构成嵌套集合（Left/Right）表示的树
    /// </summary>
    public static class DepartmentManager
    {
        /// <summary>
        /// The list is fetched anew from the provider on every call; nothing is cached here.
        /// </summary>
        private static IEnumerable<GlobalDepartment> Departments(int? siteId)
        {
            return ProviderFactory.Get<IDepartmentProvider>()?.GetDepartments(siteId) ?? Enumerable.Empty<GlobalDepartment>();
        }

        /// <summary>
        /// 站点的部门树；siteId 为 null 时为所有部门
        /// </summary>
        /// <summary>
        /// 上级部门：嵌套集合中包含该部门的最内层部门
        /// </summary>
        private static GlobalDepartment ParentOf(IEnumerable<GlobalDepartment> all, GlobalDepartment department)
        {
            // Every ancestor's bounds enclose the department, and the nearest one has the largest
            // Left. Take root (1,10), A (2,5) and B (3,4): for B both root and A qualify, and the
            // descending order picks A.
            return all.Where(p => p.Left < department.Left && p.Right > department.Right).OrderByDescending(p => p.Left).FirstOrDefault();
        }

        public static IEnumerable<TreeParentNode> GetUserDepartments(int? siteId)
        {
            var all = Departments(siteId).ToList();
            // ParentOf is evaluated within the same list. A siteId filter therefore parents each
            // department to its innermost ancestor inside that site, and uses 0 when there is
            // none.
            return all.Select(d => new TreeParentNode { TreeParentNodeId = d.DepartmentId, ParentId = ParentOf(all, d)?.DepartmentId ?? 0, Name = d.DepartmentName, Enable = d.Enabled }).ToList();
        }

        public static string GetDepartmentNameById(int departmentId)
        {
            // Searches all sites; an unknown id gives null.
            return Departments(null).FirstOrDefault(d => d.DepartmentId == departmentId)?.DepartmentName;
        }

        /// <summary>
        /// 部门及其所有下级部门的Id
        /// </summary>
        public static IEnumerable<int> GetDepartmentIds(int departmentId)
        {
            var all = Departments(null).ToList();
            var ids = new List<int>();
            // The queue is seeded only if the id exists, so an unknown id returns an empty list.
            var next = new Queue<int>(all.Where(d => d.DepartmentId == departmentId).Select(d => d.DepartmentId));
            while (next.Count > 0)
            {
                int id = next.Dequeue();
                ids.Add(id);
                // Breadth-first walk: children are those whose derived parent is the dequeued id.
                // The Contains check keeps already-collected ids from being queued again. Each
                // step rescans the whole list through ParentOf.
                foreach (GlobalDepartment child in all.Where(d => ParentOf(all, d)?.DepartmentId == id && !ids.Contains(d.DepartmentId)))
                {
                    next.Enqueue(child.DepartmentId);
                }
            }
            return ids;
        }

        /// <summary>
        /// 直接下级部门
        /// </summary>
        public static IEnumerable<TreeParentNode> GetChildsDepartment(int departmentId)
        {
            // Uses the all-site tree; a departmentId of 0 returns the top-level departments.
            return GetUserDepartments(null).Where(d => d.ParentId == departmentId).ToList();
        }

        /// <summary>
        /// 部门的下拉项，按树的层次缩进
        /// </summary>
        public static IEnumerable<SelectListItem> GetAllTreeListItems(int? siteId = null)
        {
            return TreeItems(GetUserDepartments(siteId).ToList(), 0);
        }

        public static IEnumerable<SelectListItem> GetTreeListItems(int siteId)
        {
            return GetAllTreeListItems(siteId);
        }

        /// <summary>
        /// 站点的部门下拉项，selectedId 为选中的部门
        /// </summary>
        public static IEnumerable<SelectListItem> GetTreeListItemsBySiteId(int siteId, int selectedId)
        {
            var items = GetAllTreeListItems(siteId).ToList();
            // Matching is by the string Value, so selectedId 5 selects the item whose Value is
            // "5". An id not in the list leaves nothing selected.
            items.ForEach(i => i.Selected = i.Value == selectedId.ToString());
            return items;
        }

        private static IEnumerable<SelectListItem> TreeItems(List<TreeParentNode> nodes, int parentId, int depth = 0)
        {
            foreach (TreeParentNode node in nodes.Where(n => n.ParentId == parentId))
            {
                // Indentation is one full-width space per level, so a department two levels below
                // the top gets two spaces before its name.
                yield return new SelectListItem { Text = new string('　', depth) + node.Name, Value = node.TreeParentNodeId.ToString() };
                // Recursion runs depth-first, so each department is immediately followed by its
                // whole subtree.
                foreach (SelectListItem child in TreeItems(nodes, node.TreeParentNodeId, depth + 1))
                {
                    yield return child;
                }
            }
        }
    }

    /// <summary>
    /// 部门的来源（公共模块提供）
    /// </summary>
    public interface IDepartmentProvider
    {
        /// <summary>
        /// 站点的部门；siteId 为 null 时为所有部门
        /// </summary>
        IEnumerable<GlobalDepartment> GetDepartments(int? siteId);
    }
}
