using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Blog;

namespace DradeZo.SiteFactory.IDal.Blog
{
    /// <summary>
    /// 博客模板数据访问接口
    /// </summary>
    public interface IBlogTemplate
    {
        /// <summary>
        /// 获取最大ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 添加
        /// </summary>
        bool Add(BlogTemplateInfo templateInfo);

        /// <summary>
        /// 更新
        /// </summary>
        bool Update(BlogTemplateInfo templateInfo);

        /// <summary>
        /// 删除
        /// </summary>
        bool Delete(string id);

        /// <summary>
        /// 设置Default
        /// </summary>
        bool SetDefault(string id);

        /// <summary>
        /// Never returns null.
        /// </summary>
        BlogTemplateInfo GetBlogTemplateById(int id);

        /// <summary>
        /// 获取DefaultBlogTemplateId
        /// </summary>
        int GetDefaultBlogTemplateId();

        /// <summary>
        /// Gets one page of templates, newest id first.
        /// </summary>
        IList<BlogTemplateInfo> GetList(int startRowIndexId, int maxNumberRows, string searchType, string field, string keyword);

        /// <summary>
        /// 上一次获取列表的记录总数
        /// </summary>
        int GetTotalOfTemplate();

        /// <summary>
        /// 获取Template
        /// </summary>
        IList<BlogTemplateInfo> GetTemplate();

        /// <summary>
        /// 获取BlogTemplateInfoByUserName
        /// </summary>
        BlogTemplateInfo GetBlogTemplateInfoByUserName(string userName);

        /// <summary>
        /// Unlike GetBlogTemplateInfoByUserName, this returns the blogger's full template row.
        /// </summary>
        BlogTemplateInfo GetTemplateInfoByUserName(string userName);
    }
}
