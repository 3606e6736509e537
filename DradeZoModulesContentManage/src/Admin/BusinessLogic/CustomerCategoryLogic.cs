/*
 * Cached tree logic over CustomerCategory records, with a method that builds tree-shaped dropdown
 * options.
 */
using System.Collections.Generic;
using System;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class CustomerCategoryLogic : CachedTreeLogic<CustomerCategory, GenericCachedTreeRepository<CustomerCategory, ContentManageDbContext>>
    {
        public CustomerCategoryLogic(GenericCachedTreeRepository<CustomerCategory, ContentManageDbContext> repository)
            : base(repository)
        {
        }

        /// <summary>
        /// 树形下拉框选项；selected 为 true 的项选中
        /// </summary>
        public IEnumerable<TreeSetNode> GetTreeListItems(Func<CustomerCategory, bool> selected = null)
        {
            // Loads every category, uses CustomerCategoryName as the label and CustomerCategoryId
            // as the value, and passes the selected predicate, null by default, straight to
            // BuildTreeSetList.
            return GetAll().BuildTreeSetList(c => c.CustomerCategoryName, c => c.CustomerCategoryId, selected);
        }
    }
}
