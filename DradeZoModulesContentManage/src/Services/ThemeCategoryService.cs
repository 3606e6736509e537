/*
 * Serves theme categories from a cached repository and builds three views of them: JSON counts of
 * public information per category, select list items, and flat tree nodes. GetThemeCategories
 * first normalises the sort order, then runs PublicInformationService.Search and groups its
 * results by category. GetThemeCategoryTree fills in a department from the current site when none
 * is given, loads every category by Order and hands them to GetTreeListItems.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DepartmentManage.Services;
using Newtonsoft.Json;

namespace DradeZo.Modules.ContentManage.Services
{
    public class ThemeCategoryService : CachedBaseService<ThemeCategory, ContentManageDbContext>
    {
        /// <summary>
        /// Sort key used whenever the caller passes a blank order.
        /// </summary>
        private const string DefaultOrder = "ThemeCategoryId";

        /// <summary>
        /// Used only to find the current site's first department when the tree is requested without
        /// a department.
        /// </summary>
        private readonly GlobalDepartmentService globalDepartmentService;
        
        /// <summary>
        /// 信息公开
        /// </summary>
        private readonly PublicInformationService publicInformationService;

        /// <summary>
        /// 构造
        /// </summary>
        public ThemeCategoryService(GenericCachedRepository<ThemeCategory, ContentManageDbContext> repository, GlobalDepartmentService globalDepartmentService, PublicInformationService publicInformationService, IPowerCache powerCache)
            : base(repository, powerCache)
        {
            this.globalDepartmentService = globalDepartmentService;
            this.publicInformationService = publicInformationService;
        }

        /// <summary>
        /// 按主题分类统计信息公开数量
        /// </summary>
        /// <param name="themeCategoryId">主题分类标识</param>
        /// <param name="departmentCategoryId">机构分类标识</param>
        /// <param name="date">时间</param>
        /// <param name="identifier">索引号</param>
        /// <param name="documentNumber">文号</param>
        /// <param name="searchKeyWord">关键词</param>
        /// <param name="title">标题</param>
        /// <param name="content">内容</param>
        /// <param name="order">排序参数</param>
        /// <returns>JSON 字符串</returns>
        public string GetThemeCategories(int departmentId = 0, int subjectCategoryId = 0, string subjectCategoryIdentifier = "", int themeCategoryId = 0, int departmentCategoryId = 0, DateTime? date = null, string identifier = "", string documentNumber = "",
            string searchKeyWord = "", string title = "", string content = "", string order = "")
        {
            // A null, empty or whitespace order becomes "ThemeCategoryId" here, so Search always
            // receives a sort key.
            order = this.GetThemeCategoryOrder(order);

            // Results with no ThemeCategoryId are dropped. Each remaining group becomes (category
            // id, name taken from the first item's ThemeCategory, item count). For example, three
            // results in category 5 and one with no category give a single tuple (5, name, 3).
            var result = this.publicInformationService.Search(false, 0, departmentId, subjectCategoryId, subjectCategoryIdentifier, themeCategoryId, departmentCategoryId, date, 0, 0, identifier, documentNumber,
                searchKeyWord, title, content, order).GroupBy(pi => pi.ThemeCategoryId).Where(pi => pi.Key.HasValue).Select(pi => new Tuple<int?, string, int>(pi.Key, pi.First().ThemeCategory.ThemeCategoryName, pi.Count()));

            // Newtonsoft writes each Tuple as an object with Item1, Item2 and Item3 properties, so
            // callers read the id, name and count under those keys.
            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// 获取主题分类
        /// </summary>
        /// <returns>列表</returns>
        public virtual IEnumerable<SelectListItem> GetSelectListItems(Expression<Func<ThemeCategory, bool>> where)
        {
            // The caller's predicate filters the categories. Each item shows the category name as
            // its text and uses the id as its value.
            return GetMany(where).BuildList(tc => tc.ThemeCategoryName, tc => tc.ThemeCategoryId);
        }

        /// <summary>
        /// 得到主题分类树形数据
        /// </summary>
        public IEnumerable<TreeThemeCategory> GetThemeCategoryTree(int departmentId)
        {
            // Zero or negative ids both mean no department was chosen, so the first department of
            // the current site is used instead.
            if (departmentId <= 0)
            {
                var siteId = SiteContext.Current.SiteId;
                departmentId = globalDepartmentService.GetSiteFirstDepartment(siteId).DepartmentId;
            }

            // All categories are loaded regardless of department, sorted by Order. They are made
            // into a list so the helper can test Any and then iterate.
            var themeCategories = GetAll().OrderBy(tc => tc.Order).ToList();

            return GetTreeListItems(themeCategories, departmentId);
        }

        /// <summary>
        /// 得到主题分类 树型列表
        /// </summary>
        /// <param name="themeCategories">主题分类</param>
        /// <param name="departmentId">组织机构Id</param>
        /// <param name="check">匹配条件委托</param>
        /// <returns>列表</returns>
        private IEnumerable<TreeThemeCategory> GetTreeListItems(IList<ThemeCategory> themeCategories, int departmentId, Func<ThemeCategory, bool> check = null)
        {
            // Empty input returns null rather than an empty list, so callers of
            // GetThemeCategoryTree must handle null.
            if (!themeCategories.Any())
            {
                return null;
            }
            var result = new List<TreeThemeCategory>();
            foreach (var item in themeCategories)
            {
                // ParentId is 0 for every node, so the tree is flat, with each category a root
                // keyed by its own id. Checked is true only when a check delegate is given and
                // matches. GetThemeCategoryTree passes none, so all nodes come back unchecked.
                var treeItem = new TreeThemeCategory
                {
                    TreeParentNodeId = item.ThemeCategoryId,
                    ParentId = 0,
                    Name = item.ThemeCategoryName,
                    Url = string.Empty,
                    Checked = check != null && check(item),
                    Target = "_self"
                };
                result.Add(treeItem);
            }
            return result;
        }
        
        /// <summary>
        /// 获取排序
        /// </summary>
        /// <param name="order">排序字段</param>
        /// <returns>排序</returns>
        private string GetThemeCategoryOrder(string order = "")
        {
            // For example, " " yields "ThemeCategoryId", while "Order desc" is returned as given.
            return string.IsNullOrWhiteSpace(order)
                       ? DefaultOrder
                       : order;
        }
    }    
}
