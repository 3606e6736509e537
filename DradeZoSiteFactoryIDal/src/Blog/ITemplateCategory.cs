using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Blog;

namespace DradeZo.SiteFactory.IDal.Blog
{
    /// <summary>
    /// 博客模板分类数据访问接口
    /// </summary>
    public interface ITemplateCategory
    {
        /// <summary>
        /// 获取最大ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 添加
        /// </summary>
        bool Add(TemplateCategoryInfo templateCategoryInfo);

        /// <summary>
        /// 模块分类资料更新
        /// </summary>
        bool Update(TemplateCategoryInfo templateCategoryInfo);

        /// <summary>
        /// 模块分类资料删除
        /// </summary>
        bool Delete(string id);

        /// <summary>
        /// 是否存在某个模块分类
        /// </summary>
        bool IsExists(int id);

        /// <summary>
        /// 是否存在s
        /// </summary>
        bool IsExists(string name);

        /// <summary>
        /// 获取TemplateCategoryById
        /// </summary>
        TemplateCategoryInfo GetTemplateCategoryById(int id);

        /// <summary>
        /// 分页获取列表
        /// </summary>
        IList<TemplateCategoryInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 上一次获取列表的记录总数
        /// </summary>
        int GetTotalOfTemplateCategory();

        /// <summary>
        /// 获取TemplateCategory
        /// </summary>
        IList<TemplateCategoryInfo> GetTemplateCategory();

        /// <summary>
        /// 获取BlogTemplate
        /// </summary>
        IList<TemplateCategoryInfo> GetBlogTemplate();
    }
}
