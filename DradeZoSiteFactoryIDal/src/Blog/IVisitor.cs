using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Blog;

namespace DradeZo.SiteFactory.IDal.Blog
{
    /// <summary>
    /// 博客访客数据访问接口
    /// </summary>
    public interface IVisitor
    {
        /// <summary>
        /// 增加一条访问记录
        /// </summary>
        bool Add(VisitorInfo visitorInfo);

        /// <summary>
        /// 更新一条访问记录
        /// </summary>
        bool Update(int blogID, string userName);

        /// <summary>
        /// 删除访问记录（多条）
        /// </summary>
        bool Delete(string id);

        /// <summary>
        /// 按日志ID删除其访问记录（多条）
        /// </summary>
        bool DeleteByBlogID(string blogID);

        /// <summary>
        /// 是否已存在某用户的访问记录
        /// </summary>
        bool Exists(int blogID, string userName);

        /// <summary>
        /// 查询访问记录
        /// </summary>
        VisitorInfo GetVisitorInfoById(int id);

        /// <summary>
        /// 获取访问记录（分页）
        /// </summary>
        IList<VisitorInfo> GetVisitorInfoList(int startRowIndexId, int maxNumberRows, string keyword, int listType);

        /// <summary>
        /// 获得数据总数(直接获取当前查询到的记录数量),请在调用GetVisitorInfoList后使用
        /// </summary>
        int GetCountNumber();

        /// <summary>
        /// 获取最大ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 删除访问记录
        /// </summary>
        bool Delete(int id, int blogID);
    }
}
