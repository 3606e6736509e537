using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Blog;

namespace DradeZo.SiteFactory.IDal.Blog
{
    /// <summary>
    /// 博客标签数据访问接口
    /// </summary>
    public interface IBlogTag
    {
        /// <summary>
        /// 获得最大ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 增加一条数据
        /// </summary>
        bool Add(string tagName);

        /// <summary>
        /// 增加一条数据
        /// </summary>
        int AddTag(string tagName);

        /// <summary>
        /// 根据标签名判断标签是否存在
        /// </summary>
        bool Exists(string tagName);

        /// <summary>
        /// 根据标签名判断标签是否存在
        /// </summary>
        int ExistsTag(string tagName);

        /// <summary>
        /// 修改tag标签名
        /// </summary>
        bool Update(int id, string tagName);

        /// <summary>
        /// 修改tag标签名和tag被引用次数
        /// </summary>
        bool Update(int id, string tagName, int quoteTimes);

        /// <summary>
        /// 修改tag标签的被引用次数
        /// </summary>
        bool UpdateQuote(string tagName);

        /// <summary>
        /// 删除标签
        /// </summary>
        bool Delete(string id);

        /// <summary>
        /// 前100排行的标签
        /// </summary>
        IList<BlogTagInfo> GetHotTagList();

        /// <summary>
        /// 用户最近使用过的标签
        /// </summary>
        IList<BlogTagInfo> GetUserTagList(int blogId);

        /// <summary>
        /// 获得标签数据列表
        /// </summary>
        IList<BlogTagInfo> GetTagList(int startRowIndexId, int maxNumberRows, string keyword, int listType);

        /// <summary>
        /// 返回数据列表记录总数(要调用顺序执行，不可在GetTagList方法前调用)
        /// </summary>
        int GetCountNumber();
    }
}
