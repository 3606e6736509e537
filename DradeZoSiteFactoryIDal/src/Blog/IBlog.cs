using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Blog;

namespace DradeZo.SiteFactory.IDal.Blog
{
    /// <summary>
    /// 博客数据访问接口
    /// </summary>
    public interface IBlog
    {
        /// <summary>
        /// 增加一条新博客
        /// </summary>
        bool Add(BlogInfo blogInfo);

        /// <summary>
        /// 根据博客ID更新博客信息，模板、模块除外
        /// </summary>
        bool Update(BlogInfo blogInfo);

        /// <summary>
        /// 批量删除博客
        /// </summary>
        bool Delete(string id);

        /// <summary>
        /// 通过id得到blog实体
        /// </summary>
        BlogInfo GetBlogInfoById(int id);

        /// <summary>
        /// 获取选中博客
        /// </summary>
        IList<BlogInfo> GetBlogInfoById(string id);

        /// <summary>
        /// 通过 用户名 得到博客的所有信息
        /// </summary>
        BlogInfo GetBlogInfoByUserName(string userName);

        /// <summary>
        /// 获得博客数据列表
        /// </summary>
        IList<BlogInfo> GetBlogInfoList(int startRowIndexId, int maxNumberRows, string keyword, int listType);

        /// <summary>
        /// 批量改变博客状态
        /// </summary>
        bool SetStatus(string id, int status);

        /// <summary>
        /// 返回数据列表记录总数(要调用顺序执行，不可在GetBlogInfoList方法前调用)
        /// </summary>
        int GetCountNumber();

        /// <summary>
        /// 获得最大ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 修改博客模板
        /// </summary>
        bool UpdateTemplate(int templateId, string userName);

        /// <summary>
        /// 修改博客模块
        /// </summary>
        bool UpdateModule(string module, string userName);

        /// <summary>
        /// 前台调用的方法，获得博客信息
        /// </summary>
        BlogInfo GetBlogInfoByVisitorName(string userName);

        /// <summary>
        /// 修改博客名称
        /// </summary>
        bool UpdateBlogName(string blogname, string userName);

        /// <summary>
        /// 修改博客的个性资料
        /// </summary>
        bool UpdateUserInfo(BlogInfo blogInfo);
    }
}
