using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Blog;

namespace DradeZo.SiteFactory.IDal.Blog
{
    /// <summary>
    /// 博主自定义分类数据访问接口
    /// </summary>
    public interface IUserCategory
    {
        /// <summary>
        /// 删除ByBlogID
        /// </summary>
        bool DeleteByBlogID(string blogID);

        /// <summary>
        /// 添加
        /// </summary>
        bool Add(UserCategoryInfo userCategoryInfo);

        /// <summary>
        /// 更新
        /// </summary>
        bool Update(UserCategoryInfo userCategoryInfo);

        /// <summary>
        /// 更新2
        /// </summary>
        bool Update2(UserCategoryInfo userCategoryInfo);

        /// <summary>
        /// 删除
        /// </summary>
        bool Delete(string id);

        /// <summary>
        /// 删除博客对应位置分类。
        /// </summary>
        bool Delete2(int blogId, int orderID);

        /// <summary>
        /// 获取UserCategoryInfoById
        /// </summary>
        UserCategoryInfo GetUserCategoryInfoById(int id);

        /// <summary>
        /// 获取CategoryListByBlogId
        /// </summary>
        IList<UserCategoryInfo> GetCategoryListByBlogId(int blogId);

        /// <summary>
        /// 获取UserCategoryInfoList
        /// </summary>
        IList<UserCategoryInfo> GetUserCategoryInfoList(int startRowIndexId, int maxNumberRows, string keyword, int listType);

        /// <summary>
        /// 获取CountNumber
        /// </summary>
        int GetCountNumber();

        /// <summary>
        /// With no match this returns the bool-constructor instance, never null.
        /// </summary>
        UserCategoryInfo GetUserCategoryInfo(int blogID, string categoryName);
    }
}
