/*
 * Loads every customer category, sorted by Left, and turns the list into flat tree items with
 * parent ids for a tree control. Categories carry nested-set bounds (Left, Right, Depth), and
 * GetTreeListItems finds each category's parent from those bounds. GetSelectListItems builds
 * dropdown entries from a filtered query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Linq.Expressions;
using DradeZo.Modules.DepartmentManage.Services;

namespace DradeZo.Modules.ContentManage.Services
{
    public class CustomerCategoryService : CachedTreeService<CustomerCategory, ContentManageDbContext>
    {
        private readonly GlobalDepartmentService globalDepartmentService;
        public CustomerCategoryService(GenericTreeRepository<CustomerCategory, ContentManageDbContext> repository, GlobalDepartmentService globalDepartmentService, IPowerCache powerCache)
          : base(repository, powerCache)
        {
            this.globalDepartmentService = globalDepartmentService;
        }

        /// <summary>
        /// 【重写】获取指定条件的CustomerCategory的SelectListItem列表
        /// </summary>
        public virtual IEnumerable<SelectListItem> GetSelectListItems(Expression<Func<CustomerCategory, bool>> where)
        {
            // Each item shows CustomerCategoryName as its text and uses CustomerCategoryId as its
            // value.
            var enumerable = GetMany(where);
            return enumerable.BuildList(cc => cc.CustomerCategoryName, cc => cc.CustomerCategoryId);
        }

        /// <summary>
        /// 加载树形结构数据
        /// </summary>
        /// <param name="departmentId">部门Id，小于等于0表示使用站点的第一个部门</param>
        /// <returns></returns>
        public IEnumerable<TreeCustomerCategory> GetCustomerCategoryTree(int departmentId)
        {
            // A departmentId of 0 or below is replaced by the id of the current site's first
            // department.
            if (departmentId <= 0)
            {
                var siteId = SiteContext.Current.SiteId;
                departmentId = globalDepartmentService.GetSiteFirstDepartment(siteId).DepartmentId;
            }

            // Sorting by Left places every parent ahead of its descendants, so the items come out
            // in tree order.
            var customerCategories = GetAll().OrderBy(cc => cc.Left).ToList();
            return GetTreeListItems(customerCategories, departmentId);
        }

        private IEnumerable<TreeCustomerCategory> GetTreeListItems(IList<CustomerCategory> customerCategories, int departmentId, Func<CustomerCategory, bool> check = null)
        {
            // An empty category list gives null, not an empty sequence.
            if (!customerCategories.Any())
            {
                return null;
            }
            var list = new List<TreeCustomerCategory>();
            foreach (var cc in customerCategories)
            {
                var parentId = 0;
                if (cc.Depth != 0)
                {
                    // The parent is the category one level up whose Left/Right range encloses this
                    // one. For example, a Depth 1 item with Left 2 and Right 5 gets the Depth 0
                    // item with Left 1 and Right 10. A non-root category with no such parent is
                    // left out of the result.
                    var parentCustomerCategory = customerCategories.FirstOrDefault(m => m.Depth == cc.Depth - 1 && m.Left < cc.Left && m.Right > cc.Right);
                    if (parentCustomerCategory == null)
                    {
                        continue;
                    }
                    parentId = parentCustomerCategory.CustomerCategoryId;
                }
                var item = new TreeCustomerCategory
                {
                    TreeParentNodeId = cc.CustomerCategoryId,
                    ParentId = parentId,
                    Name = cc.CustomerCategoryName,
                    Url = string.Empty,
                    Checked = check != null && check(cc),
                    IsLeaf = cc.IsLeaf,
                    Target = "_self"
                };
                list.Add(item);
            }
            return list;
        }
    }
}
