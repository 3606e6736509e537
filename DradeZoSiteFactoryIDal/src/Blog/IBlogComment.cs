using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Blog;

namespace DradeZo.SiteFactory.IDal.Blog
{
    /// <summary>
    /// 博文评论数据访问接口
    /// </summary>
    public interface IBlogComment
    {
        /// <summary>
        /// 获得最大ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 增加一条新日志评论
        /// </summary>
        bool Add(BlogCommentInfo bgCommentInfo);

        /// <summary>
        /// 更新评论
        /// </summary>
        bool Update(BlogCommentInfo bgCommentInfo);

        /// <summary>
        /// 将所有用户名为userName的博文评论中的用户名设为空
        /// </summary>
        bool UpdateUserName(string userName);

        /// <summary>
        /// 批量改变评论状态
        /// </summary>
        bool SetStatus(string id, int status);

        /// <summary>
        /// 批量删除评论
        /// </summary>
        bool Delete(string id);

        /// <summary>
        /// 通过log删除对应的评论
        /// </summary>
        bool DeleteByLogID(string logID);

        /// <summary>
        /// 通过id得到评论实体
        /// </summary>
        BlogCommentInfo GetCommentInfoById(int id);

        /// <summary>
        /// 获得评论数据列表
        /// </summary>
        IList<BlogCommentInfo> GetCommentInfoList(int startRowIndexId, int maxNumberRows, int status, string keyword, int listType);

        /// <summary>
        /// 返回数据列表记录总数(要调用顺序执行，不可在GetCommentInfoList方法前调用)
        /// </summary>
        int GetCountNumber();
    }
}
