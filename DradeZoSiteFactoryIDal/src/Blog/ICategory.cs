using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Blog;

namespace DradeZo.SiteFactory.IDal.Blog
{
    /// <summary>
    /// 博客文摘分类数据访问接口
    /// </summary>
    public interface ICategory
    {
        /// <summary>
        /// 获取最大ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// This is the highest OrderId, not an id.
        /// </summary>
        int GetMaxOrderId();

        /// <summary>
        /// 添加
        /// </summary>
        bool Add(CategoryInfo categoryInfo);

        /// <summary>
        /// 更新
        /// </summary>
        bool Update(CategoryInfo categoryInfo);

        /// <summary>
        /// 删除
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 删除
        /// </summary>
        bool Delete(string id);

        /// <summary>
        /// Never returns null.
        /// </summary>
        CategoryInfo GetCategoryById(int id);

        /// <summary>
        /// Pages are ordered by OrderID ascending with no filter.
        /// </summary>
        IList<CategoryInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 上一次获取列表的记录总数
        /// </summary>
        int GetTotalOfCategory();

        /// <summary>
        /// 是否存在Nums
        /// </summary>
        int IsExistNums(string categoryName);

        /// <summary>
        /// 分页获取列表
        /// </summary>
        IList<CategoryInfo> GetList();

        /// <summary>
        /// 是否存在CategoryName
        /// </summary>
        bool IsExistCategoryName(string categoryName);
    }
}
